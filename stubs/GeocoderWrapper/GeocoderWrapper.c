/* Stand-in for GeocoderWrapper_VC10.dll, the wrapper of a commercial US geocoding engine and its
 * national data, which can't be had here. A table of a dozen US places stands in for that data:
 * the request's address is split into its street parts, its place is found by ZIP or by city
 * (and state), scored, and the candidates are returned in the XML shape that ModifyInput reads.
 * Built as libGeocoderWrapper_VC10.so, the name under which Mono loads "GeocoderWrapper_VC10.dll". */
#include <ctype.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
    const char *city, *state, *zip;
    double lat, lon;
} Place;

static const Place places[] =
{
    { "Springfield", "IL", "62701", 39.8017, -89.6436 },
    { "Springfield", "MA", "01103", 42.1029, -72.5916 },
    { "Chicago", "IL", "60601", 41.8857, -87.6181 },
    { "New York", "NY", "10001", 40.7506, -73.9972 },
    { "Los Angeles", "CA", "90012", 34.0614, -118.2385 },
    { "Seattle", "WA", "98101", 47.6114, -122.3305 },
    { "Denver", "CO", "80202", 39.7528, -104.9991 },
    { "Austin", "TX", "78701", 30.2713, -97.7426 },
    { "Boston", "MA", "02108", 42.3576, -71.0640 },
    { "Miami", "FL", "33130", 25.7670, -80.2044 },
    { "Atlanta", "GA", "30303", 33.7527, -84.3891 },
    { "Redlands", "CA", "92373", 34.0417, -117.1853 },
};
#define NUM_PLACES ((int)(sizeof(places) / sizeof(places[0])))

/* spelled-out word and its abbreviation */
static const char *directions[][2] =
{
    { "NORTH", "N" }, { "SOUTH", "S" }, { "EAST", "E" }, { "WEST", "W" },
    { "NORTHEAST", "NE" }, { "NORTHWEST", "NW" }, { "SOUTHEAST", "SE" }, { "SOUTHWEST", "SW" },
    { NULL, NULL }
};
static const char *streetTypes[][2] =
{
    { "STREET", "ST" }, { "AVENUE", "AVE" }, { "BOULEVARD", "BLVD" }, { "ROAD", "RD" },
    { "DRIVE", "DR" }, { "LANE", "LN" }, { "COURT", "CT" }, { "PLACE", "PL" },
    { "PARKWAY", "PKWY" }, { "HIGHWAY", "HWY" }, { "TERRACE", "TER" }, { "CIRCLE", "CIR" },
    { "WAY", "WAY" },
    { NULL, NULL }
};
static const char *unitDesignators[][2] =
{
    { "APARTMENT", "APT" }, { "SUITE", "STE" }, { "UNIT", "UNIT" }, { "#", "#" },
    { NULL, NULL }
};

#define MAX_TOKENS 32
#define FIELD_LEN 256

typedef struct
{
    char houseNumber[FIELD_LEN], preDir[FIELD_LEN], name[FIELD_LEN], postType[FIELD_LEN], postDir[FIELD_LEN];
    char unitDesignator[FIELD_LEN], unitNumber[FIELD_LEN];
} Street;

/* growing output buffer */
typedef struct
{
    char *text;
    size_t length, size;
} Buffer;

static void Append(Buffer *buf, const char *format, ...)
{
    va_list args;
    va_start(args, format);
    int needed = vsnprintf(NULL, 0, format, args);
    va_end(args);
    if (buf->length + needed + 1 > buf->size)
    {
        buf->size = (buf->length + needed + 1) * 2;
        buf->text = realloc(buf->text, buf->size);
    }
    va_start(args, format);
    vsnprintf(buf->text + buf->length, needed + 1, format, args);
    va_end(args);
    buf->length += needed;
}

static void AppendEscaped(Buffer *buf, const char *text)
{
    for (; *text; ++text)
    {
        switch (*text)
        {
        case '&': Append(buf, "&amp;"); break;
        case '<': Append(buf, "&lt;"); break;
        case '>': Append(buf, "&gt;"); break;
        case '"': Append(buf, "&quot;"); break;
        case '\'': Append(buf, "&apos;"); break;
        default: Append(buf, "%c", *text); break;
        }
    }
}

/* an element only when it has a value */
static void AppendElement(Buffer *buf, const char *tag, const char *value)
{
    if (value[0])
    {
        Append(buf, "<%s>", tag);
        AppendEscaped(buf, value);
        Append(buf, "</%s>", tag);
    }
}

/* text of <tag>...</tag> (or empty for <tag /> or no tag), unescaped and in upper case */
static void ReadElement(const char *xml, const char *tag, char *out)
{
    static const char *entities[][2] =
    {
        { "&amp;", "&" }, { "&lt;", "<" }, { "&gt;", ">" }, { "&quot;", "\"" }, { "&apos;", "'" }
    };
    size_t tagLength = strlen(tag);
    const char *p = xml;
    out[0] = '\0';
    while ((p = strchr(p, '<')) != NULL)
    {
        ++p;
        if ((strncmp(p, tag, tagLength) == 0) && strchr(" />", p[tagLength]))
        {
            break;
        }
    }
    if ((NULL == p) || ((p = strchr(p, '>')) == NULL) || ('/' == p[-1]))
    {
        return;
    }
    size_t n = 0;
    for (++p; *p && (*p != '<') && (n < FIELD_LEN - 1); ++p)
    {
        char c = *p;
        if ('&' == c)
        {
            for (int e = 0; e < 5; ++e)
            {
                size_t len = strlen(entities[e][0]);
                if (strncmp(p, entities[e][0], len) == 0)
                {
                    c = entities[e][1][0];
                    p += len - 1;
                    break;
                }
            }
        }
        out[n++] = (char)toupper((unsigned char)c);
    }
    out[n] = '\0';
}

/* splits text at blanks and commas; '&' is a token of its own */
static int Tokenize(const char *text, char *storage, char *tokens[])
{
    int count = 0;
    char *s = storage;
    for (const char *p = text; *p;)
    {
        while (*p && (isspace((unsigned char)*p) || (',' == *p)))
        {
            ++p;
        }
        if (!*p || (count == MAX_TOKENS))
        {
            break;
        }
        tokens[count++] = s;
        if ('&' == *p)
        {
            *s++ = *p++;
        }
        else
        {
            while (*p && !isspace((unsigned char)*p) && (',' != *p) && ('&' != *p))
            {
                *s++ = *p++;
            }
            if ((s - 1 > tokens[count - 1]) && ('.' == s[-1]))
            { // "St." is "St"
                --s;
            }
        }
        *s++ = '\0';
    }
    return count;
}

/* the abbreviation of a word of the table, or NULL */
static const char *Abbreviate(const char *table[][2], const char *word)
{
    for (int i = 0; table[i][0]; ++i)
    {
        if ((strcmp(word, table[i][0]) == 0) || (strcmp(word, table[i][1]) == 0))
        {
            return table[i][1];
        }
    }
    return NULL;
}

static void JoinTokens(char *tokens[], int first, int end, char *out)
{
    out[0] = '\0';
    for (int i = first; i < end; ++i)
    {
        if (strlen(out) + strlen(tokens[i]) + 2 > FIELD_LEN)
        {
            break;
        }
        if (i > first)
        {
            strcat(out, " ");
        }
        strcat(out, tokens[i]);
    }
}

/* [number] [pre-dir] name [type] [post-dir] [unit designator and number] */
static void ParseStreet(char *tokens[], int first, int end, int withNumber, Street *street)
{
    const char *abbreviation;
    memset(street, 0, sizeof(*street));
    if (withNumber && (first < end) && isdigit((unsigned char)tokens[first][0]))
    {
        snprintf(street->houseNumber, FIELD_LEN, "%s", tokens[first++]);
    }
    for (int i = first + 1; i < end - 1; ++i)
    {
        if ((abbreviation = Abbreviate(unitDesignators, tokens[i])) != NULL)
        {
            snprintf(street->unitDesignator, FIELD_LEN, "%s", abbreviation);
            JoinTokens(tokens, i + 1, end, street->unitNumber);
            end = i;
            break;
        }
    }
    if ((end - first > 1) && (abbreviation = Abbreviate(directions, tokens[first])) != NULL)
    {
        snprintf(street->preDir, FIELD_LEN, "%s", abbreviation);
        ++first;
    }
    if ((end - first > 1) && (abbreviation = Abbreviate(directions, tokens[end - 1])) != NULL)
    {
        snprintf(street->postDir, FIELD_LEN, "%s", abbreviation);
        --end;
    }
    if ((end - first > 1) && (abbreviation = Abbreviate(streetTypes, tokens[end - 1])) != NULL)
    {
        snprintf(street->postType, FIELD_LEN, "%s", abbreviation);
        --end;
    }
    JoinTokens(tokens, first, end, street->name);
}

static int IsZip(const char *text)
{
    for (int i = 0; i < 5; ++i)
    {
        if (!isdigit((unsigned char)text[i]))
        {
            return 0;
        }
    }
    return ('\0' == text[5]) || ('-' == text[5]);
}

/* "City, ST 12345" into its parts */
static void ParseLastLine(const char *lastLine, char *city, char *state, char *zip)
{
    char storage[2 * FIELD_LEN];
    char *tokens[MAX_TOKENS];
    int end = Tokenize(lastLine, storage, tokens);
    state[0] = zip[0] = '\0';
    if ((end > 0) && IsZip(tokens[end - 1]))
    {
        snprintf(zip, FIELD_LEN, "%s", tokens[--end]);
    }
    if ((end > 1) && (strlen(tokens[end - 1]) == 2) && isalpha((unsigned char)tokens[end - 1][0]))
    {
        snprintf(state, FIELD_LEN, "%s", tokens[--end]);
    }
    JoinTokens(tokens, 0, end, city);
}

static int SameText(const char *a, const char *b)
{
    for (; *a && (toupper((unsigned char)*a) == toupper((unsigned char)*b)); ++a, ++b)
    {
    }
    return toupper((unsigned char)*a) == toupper((unsigned char)*b);
}

/* 100 when each part given agrees with the place; 5 off for each one missing, 10 for each corrected */
static int Score(const Place *place, const char *city, const char *state, const char *zip)
{
    int score = 100;
    score -= !city[0] ? 5 : (SameText(city, place->city) ? 0 : 10);
    score -= !state[0] ? 5 : (SameText(state, place->state) ? 0 : 10);
    score -= !zip[0] ? 5 : (strncmp(zip, place->zip, 5) == 0 ? 0 : 10);
    return score;
}

static void AppendStreet(Buffer *buf, const Street *street, const char *prefix)
{
    static const char *tags[] = { "PreDir", "Name", "PostType", "PostDir" };
    const char *values[] = { street->preDir, street->name, street->postType, street->postDir };
    char tag[64];
    for (int i = 0; i < 4; ++i)
    {
        snprintf(tag, sizeof(tag), "%sStreet%s", prefix, tags[i]);
        AppendElement(buf, tag, values[i]);
    }
}

char *GeocodeXmlRequest(const char *xmlIn)
{
    char firstLine[FIELD_LEN], lastLine[FIELD_LEN], city[FIELD_LEN], state[FIELD_LEN], zip[FIELD_LEN];
    char storage[2 * FIELD_LEN];
    char *tokens[MAX_TOKENS];
    Street street, crossStreet;
    int found[NUM_PLACES], scores[NUM_PLACES], numFound = 0;
    Buffer buf = { NULL, 0, 0 };

    const char *maxAttribute = strstr(xmlIn, "MaxCandidates=\"");
    int maxCandidates = maxAttribute ? atoi(maxAttribute + strlen("MaxCandidates=\"")) : 10;

    ReadElement(xmlIn, "FirstLine", firstLine);
    ReadElement(xmlIn, "LastLine", lastLine);
    if (lastLine[0])
    { // three fields: "City, ST 12345"
        ParseLastLine(lastLine, city, state, zip);
    }
    else
    {
        ReadElement(xmlIn, "City", city);
        ReadElement(xmlIn, "Province", state);
        ReadElement(xmlIn, "PostalCode", zip);
    }

    // the street line, and the cross street of "A & B" or "A AND B"
    int numTokens = Tokenize(firstLine, storage, tokens);
    int split = 0;
    for (int i = 1; i < numTokens - 1; ++i)
    {
        if ((strcmp(tokens[i], "&") == 0) || (strcmp(tokens[i], "AND") == 0))
        {
            split = i;
            break;
        }
    }
    ParseStreet(tokens, 0, split ? split : numTokens, !split, &street);
    if (split)
    { // "1st & Main" has no house number
        ParseStreet(tokens, split + 1, numTokens, 0, &crossStreet);
    }

    Append(&buf, "<SrcGeocoderResponse>");
    if (!firstLine[0] && !city[0] && !state[0] && !zip[0])
    {
        Append(&buf, "<ReturnInfo MatchStatus=\"Error\" NumCandidatesFound=\"0\">"
                     "<ErrorInfo>No address was given.</ErrorInfo></ReturnInfo></SrcGeocoderResponse>");
        return buf.text;
    }

    // the place by ZIP, else by city (and state when one of them agrees)
    for (int i = 0; (i < NUM_PLACES) && IsZip(zip); ++i)
    {
        if (strncmp(zip, places[i].zip, 5) == 0)
        {
            found[numFound++] = i;
        }
    }
    if ((0 == numFound) && city[0])
    {
        int stateAgrees = 0;
        for (int i = 0; i < NUM_PLACES; ++i)
        {
            stateAgrees |= SameText(city, places[i].city) && SameText(state, places[i].state);
        }
        for (int i = 0; i < NUM_PLACES; ++i)
        {
            if (SameText(city, places[i].city) && (!stateAgrees || SameText(state, places[i].state)))
            {
                found[numFound++] = i;
            }
        }
    }

    // best score first
    for (int i = 0; i < numFound; ++i)
    {
        scores[i] = Score(&places[found[i]], city, state, zip);
        for (int j = i; (j > 0) && (scores[j] > scores[j - 1]); --j)
        {
            int t = scores[j]; scores[j] = scores[j - 1]; scores[j - 1] = t;
            t = found[j]; found[j] = found[j - 1]; found[j - 1] = t;
        }
    }
    if (numFound > maxCandidates)
    {
        numFound = (maxCandidates > 0) ? maxCandidates : 0;
    }
    if (0 == numFound)
    {
        Append(&buf, "<ReturnInfo MatchStatus=\"None\" NumCandidatesFound=\"0\"/></SrcGeocoderResponse>");
        return buf.text;
    }

    const char *geoLevel = (split && street.name[0] && crossStreet.name[0]) ? "Intersection"
                         : !street.name[0] ? "Zip5"
                         : street.houseNumber[0] ? "Address" : "Street";
    Append(&buf, "<ReturnInfo MatchStatus=\"Found\" NumCandidatesFound=\"%d\">", numFound);
    for (int i = 0; i < numFound; ++i)
    {
        const Place *place = &places[found[i]];
        char placeLastLine[FIELD_LEN];
        snprintf(placeLastLine, FIELD_LEN, "%s, %s %s", place->city, place->state, place->zip);

        Append(&buf, "<Address Score=\"%d\"><CommonFields><Lat>%.4f</Lat><Lon>%.4f</Lon></CommonFields>",
               scores[i], place->lat, place->lon);
        Append(&buf, "<USSpecific GeoLevel=\"%s\">", geoLevel);
        if (strcmp(geoLevel, "Zip5") != 0)
        {
            AppendElement(&buf, "HouseNumber", street.houseNumber);
            AppendStreet(&buf, &street, "");
            AppendElement(&buf, "UnitDesignator", street.unitDesignator);
            AppendElement(&buf, "UnitNumber", street.unitNumber);
            if (split)
            {
                AppendStreet(&buf, &crossStreet, "Intersecting");
            }
        }
        AppendElement(&buf, "LastLine", placeLastLine);
        AppendElement(&buf, "City", place->city);
        AppendElement(&buf, "StateAbbrev", place->state);
        AppendElement(&buf, "Zip", place->zip);
        Append(&buf, "</USSpecific></Address>");
    }
    Append(&buf, "</ReturnInfo></SrcGeocoderResponse>");
    return buf.text;
}

void GeocodeXmlRequestFree(char *xmlOut)
{
    free(xmlOut);
}
