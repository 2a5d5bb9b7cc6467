/*
 * Exercises the ModifyInput window end to end: each test writes a CSV into its own temporary
 * folder, builds the form with the input and output paths, then fills edit boxes and presses
 * buttons found by control name. xUnit makes a new instance per test, so the constructor's folder
 * and Dispose's cleanup bracket each test. Open must run before Find, Click or Results, since
 * those all read m_form. Assertions check label texts, button states and result list rows, and
 * several tests read the output file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GeocodeUserModify;
using Xunit;

// Drives the real ModifyInput window the way its user does, geocoding through the stand-in
// libGeocoderWrapper_VC10.so built beside this assembly.
public class ModifyInputTests : IDisposable
{
    /// <summary>
    /// Five-field header shared by TwoRecords and the 5000-record test; the output tests expect it
    /// copied unchanged as the first output line.
    /// </summary>
    private const string m_FiveFieldHeader = "ID,Address,City,State,ZIP";
    /// <summary>
    /// Expected first candidate for record 1: matched street, city, state and ZIP, then score,
    /// latitude and longitude in parentheses.
    /// </summary>
    private const string m_SpringfieldRow = "123 N MAIN ST, Springfield, IL 62701 (Score=100 - 39.8017, -89.6436)";

    /// <summary>
    /// A random folder name keeps repeated or parallel runs from sharing files.
    /// </summary>
    private readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly string m_inPath;
    private readonly string m_outPath;
    private ModifyInput m_form;

    public ModifyInputTests()
    {
        Directory.CreateDirectory(m_folder);
        m_inPath = Path.Combine(m_folder, "in.csv");
        m_outPath = Path.Combine(m_folder, "out.csv");
    }

    public void Dispose()
    {
        if (null != m_form)
        {
            m_form.Dispose();
        }
        // Recursive delete removes in.csv and out.csv together with the folder, even when a test
        // never created one of them.
        Directory.Delete(m_folder, true);
    }

    // writes the input, shows the window and waits for the first geocode
    private void Open(params string[] lines)
    {
        File.WriteAllLines(m_inPath, lines);
        m_form = new ModifyInput(new[] { m_inPath, m_outPath });
        m_form.Show();
        // The ten-second limit keeps a geocode that never arrives from hanging the run; the loop
        // also stops if the window hides.
        DateTime end = DateTime.Now.AddSeconds(10);
        while ((m_form.Visible) && (0 == Results.Items.Count) && (DateTime.Now < end))
        {
            // DoEvents pumps the form's pending messages, since no Application.Run loop drives the
            // window in tests.
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    private Control Find(string name)
    {
        // Searching all children reaches boxes inside containers; if no control has the name,
        // indexing [0] throws and fails the test.
        return m_form.Controls.Find(name, true)[0];
    }

    private ListBox Results
    {
        get { return (ListBox)Find("geocodeResultListBox"); }
    }

    private void Click(string name)
    {
        ((Button)Find(name)).PerformClick();
    }

    private void Geocode(string address, string city, string state, string postcode)
    {
        Find("addressEditText").Text = address;
        Find("cityEditText").Text = city;
        Find("stateEditText").Text = state;
        Find("postcodeEditText").Text = postcode;
        // The tests assert right after this click, so they rely on the candidates being listed by
        // the time PerformClick returns.
        Click("testGecodeAddressButton");
    }

    private void AssertEditBoxes(string address, string city, string state, string postcode)
    {
        // The names are in the same order as the expected values, so each box is compared with its
        // own value.
        Assert.Equal(new[] { address, city, state, postcode },
            new[] { "addressEditText", "cityEditText", "stateEditText", "postcodeEditText" }.Select(n => Find(n).Text));
    }

    private string[] TwoRecords()
    {
        // Record 1 geocodes to m_SpringfieldRow; record 2 is the one Next and Accept move to.
        return new[] { m_FiveFieldHeader, "1,123 North Main Street,Springfield,IL,62701", "2,500 Pine Avenue,Seattle,WA,98101" };
    }

    // loading the input
    [Fact]
    public void FiveFieldInputShowsFirstRecord()
    {
        Open(TwoRecords());

        Assert.Equal("123 North Main Street", Find("originalAddText").Text);
        Assert.Equal("62701", Find("originalPostcodeText").Text);
        AssertEditBoxes("123 North Main Street", "Springfield", "IL", "62701");
        // The label text holds two spaces before "out of", and the test matches them exactly.
        Assert.Equal("1  out of 2 total records.", Find("recordNumberInfoLabel").Text);
        Assert.False(Find("prevAddressButton").Enabled);
        Assert.True(Find("nextAddressButton").Enabled);
    }

    [Fact]
    public void ThreeFieldInputDisablesStateAndPostcodeAndGeocodesTheLastLine()
    {
        // The last field is quoted because it holds commas; with three fields the whole last line
        // goes into the city box.
        Open("ID,FirstLine,LastLine", "7,123 Main St,\"Springfield, IL 62701\"");

        Assert.Equal("Springfield, IL 62701", Find("cityEditText").Text);
        Assert.False(Find("stateEditText").Enabled);
        Assert.False(Find("postcodeEditText").Enabled);
        Assert.False(Find("nextAddressButton").Enabled);
        Assert.Equal("123 MAIN ST, Springfield, IL 62701 (Score=100 - 39.8017, -89.6436)", Results.Items[0]);
    }

    [Fact]
    public void MissingInputWritesTheDummyHeader()
    {
        // No input is written and Open is skipped, since there is no geocode to wait for.
        m_form = new ModifyInput(new[] { m_inPath, m_outPath });
        m_form.Show();

        Assert.Equal(new[] { "RecordID_Temp,Address,City,State,ZIP" }, File.ReadAllLines(m_outPath));
    }

    [Fact]
    public void HeaderOnlyInputWritesThatHeader()
    {
        Open(m_FiveFieldHeader);

        Assert.Equal(new[] { m_FiveFieldHeader }, File.ReadAllLines(m_outPath));
    }

    [Fact]
    public void InputOf5000RecordsLoads()
    {
        // 5000 identical rows after the header, checking that the record count reaches the label.
        Open(new[] { m_FiveFieldHeader }.Concat(Enumerable.Range(1, 5000).Select(i => i + ",1 Main St,Boston,MA,02108")).ToArray());

        Assert.Equal("1  out of 5000 total records.", Find("recordNumberInfoLabel").Text);
    }

    // geocoding
    [Fact]
    public void FirstGeocodeListsTheCandidatesAndSelectsTheFirst()
    {
        Open(TwoRecords());

        Assert.Equal(new object[] { m_SpringfieldRow }, Results.Items.Cast<object>());
        Assert.Equal(0, Results.SelectedIndex);
        Assert.True(Find("acceptButton").Enabled);
    }

    [Fact]
    public void GeocodeFormatsIntersectionAndZip5Candidates()
    {
        Open(TwoRecords());

        Geocode("Main Street & Oak Avenue", "Springfield", "IL", "62701");
        // An intersection candidate starts with a space before the street names.
        Assert.Equal(" MAIN ST & OAK AVE, Springfield, IL 62701 (Score=100 - 39.8017, -89.6436)", Results.Items[0]);

        Geocode("", "", "", "62701");
        // A ZIP-only search yields a "[Zip5]" row scored 90 rather than 100.
        Assert.Equal("[Zip5]   Springfield, IL 62701 (Score=90 - 39.8017, -89.6436)", Results.Items[0]);
    }

    [Fact]
    public void UnmatchedOrEmptyAddressShowsOneRowAndDisablesAccept()
    {
        Open(TwoRecords());

        Geocode("1 Main St", "Gotham", "NJ", "");
        Assert.Equal(new object[] { "No Results." }, Results.Items.Cast<object>());
        Assert.False(Find("acceptButton").Enabled);

        Geocode("", "", "", "");
        Assert.Equal(new object[] { "No address was given." }, Results.Items.Cast<object>());
        Assert.False(Find("acceptButton").Enabled);
    }

    // moving between records
    [Fact]
    public void NextThenPrevKeepsWhatWasTyped()
    {
        Open(TwoRecords());
        // The typed text is never geocoded or accepted, yet it must survive moving away and back.
        Find("addressEditText").Text = "9 Typed Rd";

        Click("nextAddressButton");
        Assert.Equal("2  out of 2 total records.", Find("recordNumberInfoLabel").Text);
        Assert.Equal("500 Pine Avenue", Find("addressEditText").Text);
        Assert.Equal("500 PINE AVE, Seattle, WA 98101 (Score=100 - 47.6114, -122.3305)", Results.Items[0]);
        Assert.False(Find("nextAddressButton").Enabled);
        Assert.True(Find("prevAddressButton").Enabled);

        Click("prevAddressButton");
        Assert.Equal("1  out of 2 total records.", Find("recordNumberInfoLabel").Text);
        Assert.Equal("9 Typed Rd", Find("addressEditText").Text);
        Assert.Equal("123 North Main Street", Find("originalAddText").Text);
        Assert.False(Find("prevAddressButton").Enabled);
        Assert.True(Find("nextAddressButton").Enabled);
    }

    // reverting the edits
    [Fact]
    public void RevertRestoresTheOriginal()
    {
        Open(TwoRecords());
        Geocode("9 Typed Rd", "Boston", "MA", "02108");

        Click("revertAddressButton");
        AssertEditBoxes("123 North Main Street", "Springfield", "IL", "62701");
    }

    // accepting a candidate
    [Fact]
    public void AcceptMovesOnAndClearsTheBoxesAfterTheLastRecord()
    {
        Open(TwoRecords());

        // Accept moves on to record 2, geocodes it and selects its first candidate.
        Click("acceptButton");
        Assert.Equal("2  out of 2 total records.", Find("recordNumberInfoLabel").Text);
        Assert.Equal("500 Pine Avenue", Find("originalAddText").Text);
        Assert.Equal(0, Results.SelectedIndex);

        // Accepting on the last record leaves nothing to edit, so the boxes clear and the actions
        // disable.
        Click("acceptButton");
        AssertEditBoxes("", "", "", "");
        Assert.Equal("", Find("originalAddText").Text);
        Assert.Empty(Results.Items);
        Assert.False(Find("revertAddressButton").Enabled);
        Assert.False(Find("testGecodeAddressButton").Enabled);
        Assert.False(Find("acceptButton").Enabled);
    }

    // finishing
    [Fact]
    public void FinishedWritesTheAcceptedCandidatesQuotedAndDeletesTheInput()
    {
        Open(TwoRecords());
        // Record 1 is accepted here, then reopened and accepted again with a new candidate; record
        // 2 is never accepted.
        Click("acceptButton");
        Click("prevAddressButton");
        Geocode("5 \"A\" Street", "Springfield", "IL", "62701");
        Click("acceptButton");

        Click("completeButton");
        // Only record 1 appears, once, holding the later candidate and its original ID "1"; every
        // field is quoted and the embedded quotes are doubled.
        Assert.Equal(new[] { m_FiveFieldHeader, "\"1\",\"5 \"\"A\"\" ST\",\"Springfield\",\"IL\",\"62701\"" }, File.ReadAllLines(m_outPath));
        Assert.False(File.Exists(m_inPath));
        Assert.False(m_form.Visible);
    }
}
