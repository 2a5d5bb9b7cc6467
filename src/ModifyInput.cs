/*
 * Lets a user step through the address records of an input file in a form, edit each address, send
 * it as an XML request to a native geocoder, and pick one returned candidate per record, then
 * writes the accepted candidates to a quoted comma-separated output file. The input has either 3
 * fields (ID, first line, last line) or 5 (ID, address, city, state, postcode), and that count
 * picks the request, display and output layout throughout. RecordList, currentNode and
 * m_currAddressIndex move together as the user navigates. CurrentResultList runs parallel to the
 * result list box, and OutputList keeps one accepted candidate per record ID. Load reads the file
 * and fills the form, Shown schedules the first geocode, and Finished writes the output and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using SrcUtils_DotNet;

namespace GeocodeUserModify
{
    public partial class ModifyInput : System.Windows.Forms.Form
    {
        /// <summary>
        /// Upper limit on input records; ReadInputFile throws when the file holds more than this.
        /// </summary>
        private const int m_MaxRecords = 5000;

        /// <summary>
        /// Field count of the short layout: record ID, first line and last line.
        /// </summary>
        private const int m_SmallFieldSet = 3;
        /// <summary>
        /// Field count of the long layout: record ID, address, city, state and postcode.
        /// </summary>
        private const int m_LargeFieldSet = 5;

        /// <summary>
        /// Both paths come from the constructor and are made absolute against the executable's
        /// folder in ModifyInput_Load when relative.
        /// </summary>
        private string m_inFileName;
        private string m_outFileName;

        /// <summary>
        /// One input record; the Orig values are kept for display and Revert, while the Edit values
        /// carry the user's changes across Prev/Next navigation.
        /// </summary>
        private class InputRecordNode
        {
            /// <summary>
            /// Copied into every candidate built for this record, so it becomes the OutputList key
            /// and the first output column.
            /// </summary>
            public string m_OrigRecordID;
            public string m_OrigAddressLine;
            public string m_OrigCityLine;
            public string m_OrigState;
            public string m_OrigPostCode;
            /// <summary>
            /// Starts equal to the Orig value and is overwritten by SaveEditInputFields whenever
            /// the user leaves the record.
            /// </summary>
            public string m_EditAddressLine;
            public string m_EditCityLine;
            public string m_EditState;
            public string m_EditPostCode;
        }

        /// <summary>
        /// One output row; also used as fieldNamesNode to hold the input's column names for the
        /// header line.
        /// </summary>
        private struct OutputRecordNode
        {
            public string m_OutRecordID;
            public string m_OutAddressLine;
            public string m_OutCityLine;
            public string m_OutState;
            public string m_OutPostCode;
        }

        /// <summary>
        /// All input records in file order; currentNode always points into this list once loading
        /// succeeds.
        /// </summary>
        private LinkedList<InputRecordNode> RecordList = new System.Collections.Generic.LinkedList<InputRecordNode>();
        /// <summary>
        /// One-based position of currentNode in RecordList, shown in the record-count label and
        /// moved in step with currentNode.
        /// </summary>
        uint m_currAddressIndex;
        /// <summary>
        /// Filled by ReadInputFile; state and postcode names are empty in the 3-field layout and
        /// are not written then.
        /// </summary>
        private OutputRecordNode fieldNamesNode = new OutputRecordNode();
        /// <summary>
        /// Accepted candidates keyed by record ID, so accepting again for the same record replaces
        /// the earlier choice; null until records are loaded.
        /// </summary>
        private System.Collections.Hashtable OutputList;
        /// <summary>
        /// Candidates of the latest geocode, indexed like the list box items; null after
        /// ClearPreviousResults or when the geocoder returned no candidates.
        /// </summary>
        OutputRecordNode[] CurrentResultList;

        /// <summary>
        /// The record shown in the form.
        /// </summary>
        LinkedListNode<InputRecordNode> currentNode;

        /// <summary>
        /// Zero until ReadInputFile stores the input's field count; every layout branch compares it
        /// with the two field-set constants.
        /// </summary>
        int m_numFields;

        /// <summary>
        /// Native library holding both entry points; the request function returns a pointer to an
        /// ANSI string that must be handed back to the free function.
        /// </summary>
        private const string strDll = "GeocoderWrapper_VC10.dll";
        /// <summary>
        /// Raw import; only GeocodeXmlRequest calls it, so each returned pointer is paired with a
        /// free.
        /// </summary>
        [DllImport(strDll, EntryPoint = "GeocodeXmlRequest", CharSet = CharSet.Ansi)]
        private static extern IntPtr GeocodeXmlRequest_Raw(string xmlIn);

        [DllImport(strDll, EntryPoint = "GeocodeXmlRequestFree", CharSet = CharSet.Ansi)]
        private static extern void GeocodeXmlRequestFree(IntPtr xmlOut);
        /// <summary>
        /// Copies the native reply into a managed string before freeing the native buffer, so the
        /// result stays valid after the free. Any exception from loading or calling the library is
        /// shown to the user and yields an empty string, which GeocodeRequestViaXML treats as no
        /// data returned.
        /// </summary>
        private string GeocodeXmlRequest(string xmlIn)
        {
            String strOut = "";
            try
            {
                IntPtr iPtr = GeocodeXmlRequest_Raw(xmlIn);
                strOut = Marshal.PtrToStringAnsi(iPtr);
                GeocodeXmlRequestFree(iPtr);
            }
            catch (Exception e1)
            {
                String strError = "Problem Accessing GeocoderWrapper_VC10.dll: \n" + e1.Message;
                MessageBox.Show(this, strError, "Modify Geocode Input");
            }
            return strOut;
        }

        /// <summary>
        /// Returns the node's text with one leading space, or an empty string when the node is null
        /// or empty, so missing parts add nothing. For example, a StreetPreDir of "N" gives " N",
        /// which appended to "12" makes "12 N".
        /// </summary>
        private string AddToAddressString(XmlNode inNode)
        {
            String tempString = "";
            if ((null != inNode)
             && (inNode.InnerText.Length > 0))
            {
                tempString = " ";
                tempString += inNode.InnerText;
            }
            return tempString;
        }

        /// <summary>
        /// Builds the request from the edit boxes, sends it, and turns each candidate in the reply
        /// into a display line in the list box and an OutputRecordNode in CurrentResultList at the
        /// same index. Error and no-match replies add a message line instead and leave
        /// CurrentResultList null, so AddRecordToOutputList will not accept them. Every failure is
        /// reported in the list box or a message box rather than thrown, so callers only need to
        /// clear results first.
        /// </summary>
        private void GeocodeRequestViaXML()
        {
            try
            {
                StringWriter strOutput = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(strOutput);

                // Root element with three attributes; MaxCandidates caps the candidates the reply
                // may list.
                xmlWriter.WriteStartElement("SrcGeocoderRequest");

                xmlWriter.WriteAttributeString("Geocoder", "PortfolioExplorerUS");
                xmlWriter.WriteAttributeString("MaxCandidates", "10");
                xmlWriter.WriteAttributeString("Version", "1.0");

                xmlWriter.WriteElementString("FirstLine", addressEditText.Text);

                // The short layout sends the city box as one last line; the long layout sends
                // city, state and postcode as separate elements.
                if (m_SmallFieldSet == m_numFields)
                { // only 3 fields
                    xmlWriter.WriteElementString("LastLine", cityEditText.Text);
                }
                else
                { // must be 5 fields
                    xmlWriter.WriteElementString("City", cityEditText.Text);
                    xmlWriter.WriteElementString("Province", stateEditText.Text);
                    xmlWriter.WriteElementString("PostalCode", postcodeEditText.Text);
                }

                xmlWriter.WriteEndElement();
                xmlWriter.Flush();

                String ret = GeocodeXmlRequest(strOutput.ToString());
                // An empty reply also covers the case where GeocodeXmlRequest caught an exception.
                if (ret != "")
                {
                    try
                    {
                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.LoadXml(ret);
                        XmlNode RootNode = xmldoc.DocumentElement;
                        XmlNode tempNode = RootNode.SelectSingleNode("ReturnInfo");
                        if (null != tempNode)
                        {
                            XmlAttribute temp = tempNode.Attributes["MatchStatus"];
                            if (null != temp)
                            {
                                if (temp.InnerXml.Equals("Error"))
                                { // special case of errors
                                    XmlNode ret_ErrorInfo = tempNode.SelectSingleNode("ErrorInfo");
                                    // Shows the geocoder's own error text when it sent any,
                                    // otherwise a generic message.
                                    if ((null != ret_ErrorInfo) && (ret_ErrorInfo.InnerXml.Length > 0))
                                    {
                                        geocodeResultListBox.Items.Add(ret_ErrorInfo.InnerXml);
                                    }
                                    else
                                    {
                                        geocodeResultListBox.Items.Add("Error Geocoding: No Results.");
                                    }
                                }
                                else if (temp.InnerXml.Equals("None"))
                                { // special case of not finding a match
                                    geocodeResultListBox.Items.Add("No Results.");
                                }
                                else
                                {
                                    // The array is sized from the reply's declared candidate
                                    // count, then filled in document order.
                                    XmlAttribute tempNum = tempNode.Attributes["NumCandidatesFound"];
                                    int numCandidates = Convert.ToInt32(tempNum.InnerXml);
                                    Array.Resize<OutputRecordNode>(ref CurrentResultList, numCandidates);
                                    // Walks every child of ReturnInfo; only children with a
                                    // USSpecific element produce a list line and advance i, which
                                    // keeps list box index and CurrentResultList index equal.
                                    XmlNode Address = tempNode.FirstChild;
                                    int i = 0;
                                    while ((Address != null))
                                    {
                                        OutputRecordNode tempRec = new OutputRecordNode();
                                        String tempAdd = "";
                                        XmlNode CommonNode = null;
                                        XmlNode Lat = null;
                                        XmlNode Lon = null;
                                        XmlAttribute tempScore = Address.Attributes["Score"];

                                        // Each candidate carries the current record's ID so that
                                        // accepting it stores it under that record in OutputList.
                                        tempRec.m_OutRecordID = currentNode.Value.m_OrigRecordID;
                                        // parts that the candidate lacks are written out empty
                                        tempRec.m_OutCityLine = tempRec.m_OutState = tempRec.m_OutPostCode = "";

                                        // Lat and Lon are optional; when absent the display line
                                        // just leaves their positions empty.
                                        CommonNode = Address.SelectSingleNode("CommonFields");
                                        if (null != CommonNode)
                                        {
                                            Lat = CommonNode.SelectSingleNode("Lat");
                                            Lon = CommonNode.SelectSingleNode("Lon");
                                        }

                                        // Candidates without USSpecific are skipped entirely:
                                        // nothing is added to the list box or the array.
                                        CommonNode = Address.SelectSingleNode("USSpecific");
                                        if (null != CommonNode)
                                        {
                                            XmlAttribute Granularity = CommonNode.Attributes["GeoLevel"];

                                            // Build up the output Address_line
                                            XmlNode tempNode2 = CommonNode.SelectSingleNode("HouseNumber");
                                            // With no HouseNumber the address line starts as null;
                                            // string concatenation treats null as empty, so the
                                            // line then starts with the space AddToAddressString
                                            // adds.
                                            if (null != tempNode2)
                                            {
                                                tempRec.m_OutAddressLine = tempNode2.InnerText;
                                            }
                                            tempNode2 = CommonNode.SelectSingleNode("StreetPreDir");
                                            tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                            tempNode2 = CommonNode.SelectSingleNode("StreetName");
                                            tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                            tempNode2 = CommonNode.SelectSingleNode("StreetPostType");
                                            tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                            tempNode2 = CommonNode.SelectSingleNode("StreetPostDir");
                                            tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                            tempNode2 = CommonNode.SelectSingleNode("UnitDesignator");
                                            tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                            tempNode2 = CommonNode.SelectSingleNode("UnitNumber");
                                            tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                            // Intersection matches append " &" and the cross
                                            // street, so parts "Oak St" and "Elm Ave" give "Oak St
                                            // & Elm Ave".
                                            if (Granularity.InnerXml.Equals("Intersection"))
                                            { // only add intersection to address if match found is an Intersection
                                                tempRec.m_OutAddressLine += " &";
                                                tempNode2 = CommonNode.SelectSingleNode("IntersectingStreetPreDir");
                                                tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                                tempNode2 = CommonNode.SelectSingleNode("IntersectingStreetName");
                                                tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                                tempNode2 = CommonNode.SelectSingleNode("IntersectingStreetPostType");
                                                tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                                tempNode2 = CommonNode.SelectSingleNode("IntersectingStreetPostDir");
                                                tempRec.m_OutAddressLine += AddToAddressString(tempNode2);
                                            }

                                            // Zip5-level matches show a "[Zip5]" tag in place of
                                            // the street part of the display line, though
                                            // m_OutAddressLine is still built and written out.
                                            if (Granularity.InnerXml.Equals("Zip5"))
                                            { // special case where we only return a Zip5
                                                tempAdd = "[Zip5]   ";
                                            }
                                            else
                                            {
                                                tempAdd += tempRec.m_OutAddressLine;
                                                tempAdd += ", ";
                                            }

                                            // The short layout takes the reply's single LastLine;
                                            // the long layout takes City, StateAbbrev and Zip
                                            // separately, adding each to the display line only
                                            // when present.
                                            if (m_SmallFieldSet == m_numFields)
                                            { // only 3 fields
                                                tempNode2 = CommonNode.SelectSingleNode("LastLine");
                                                if (null != tempNode2)
                                                {
                                                    tempRec.m_OutCityLine = tempNode2.InnerText;
                                                }

                                                // finish up result string
                                                tempAdd += tempRec.m_OutCityLine;
                                            }
                                            else
                                            { // must be 5 fields
                                                tempNode2 = CommonNode.SelectSingleNode("City");
                                                if (null != tempNode2)
                                                {
                                                    tempRec.m_OutCityLine = tempNode2.InnerText;

                                                    // finish up result string
                                                    tempAdd += tempRec.m_OutCityLine;
                                                }

                                                tempNode2 = CommonNode.SelectSingleNode("StateAbbrev");
                                                if (null != tempNode2)
                                                {
                                                    tempRec.m_OutState = tempNode2.InnerText;
                                                    // State follows the city after a comma and the
                                                    // postcode after a space, giving a display tail such
                                                    // as "City, ST 12345".
                                                    tempAdd += ", ";
                                                    tempAdd += tempRec.m_OutState;
                                                }

                                                tempNode2 = CommonNode.SelectSingleNode("Zip");
                                                if (null != tempNode2)
                                                {
                                                    tempRec.m_OutPostCode = tempNode2.InnerText;
                                                    tempAdd += " ";
                                                    tempAdd += tempRec.m_OutPostCode;
                                                }
                                            }

                                            // create a final string out of the data
                                            if (tempScore.InnerXml.Length > 0)
                                            {
                                                tempAdd += " (Score=";
                                                tempAdd += tempScore.InnerXml;
                                            }
                                            tempAdd += " - ";
                                            if (null != Lat)
                                            {
                                                tempAdd += Lat.InnerXml;
                                            }
                                            tempAdd += ", ";
                                            if (null != Lon)
                                            {
                                                tempAdd += Lon.InnerXml;
                                            }
                                            tempAdd += ")";

                                            // build output record node for later use
                                            CurrentResultList[i] = tempRec;

                                            // add the final string to list to show user
                                            geocodeResultListBox.Items.Add(tempAdd);
                                            ++i;
                                        }
                                        Address = Address.NextSibling;
                                    }
                                    // Selection is allowed only after real candidates are listed;
                                    // the first, in reply order, is preselected so Accept can act
                                    // at once.
                                    geocodeResultListBox.SelectionMode = SelectionMode.One;
                                    geocodeResultListBox.SelectedIndex = 0;
                                    acceptButton.Enabled = true;
                                }
                            }
                            else
                            {
                                // A reply without MatchStatus gets a message line instead of
                                // candidates.
                                geocodeResultListBox.Items.Add("Incomplete data returned from GeocoderWrapper--No \"MatchStatus\".");
                            }
                        }
                        else
                        {
                            geocodeResultListBox.Items.Add("Incomplete data returned from GeocoderWrapper--No \"ReturnInfo\".");
                        }
                    }
                    catch (Exception exc)
                    {
                        String strError = "Problem reading returned data from GeocoderWrapper: \n" + exc.Message;
                        MessageBox.Show(this, strError, "Modify Geocode Input");
                    }
                }
                else
                {
                    String strError = "No Geocoding data returned from GeocoderWrapper.";
                    MessageBox.Show(this, strError, "Modify Geocode Input");
                }
            }
            catch (Exception exc)
            {
                String strError = "Problem sending data to the GeocoderWrapper: \n" + exc.Message;
                MessageBox.Show(this, strError, "Modify Geocode Input");
            }
        }

        /// <summary>
        /// Expects at least two entries: the input file name, then the output file name; relative
        /// names are resolved later in ModifyInput_Load.
        /// </summary>
        public ModifyInput(String[] fileNames)
        {
            InitializeComponent();

            m_inFileName = fileNames[0];
            m_outFileName = fileNames[1];

            // Record positions are one-based, matching the "N out of M" label.
            m_currAddressIndex = 1;

            m_numFields = 0;
        }

        /// <summary>
        /// Requires currentNode.Next to be non-null, which holds because the Next button is
        /// disabled on the last record and AddRecordToOutputList checks Next before calling. The
        /// current edits are saved first so they reappear if the user comes back.
        /// </summary>
        private void MoveToNextRecord()
        { // update window contents for the next input record
            SaveEditInputFields();

            currentNode = currentNode.Next;
            ++m_currAddressIndex;
            // Arriving at the last record disables Next; Prev is always possible after a forward
            // move.
            if (null == currentNode.Next)
            {
                nextAddressButton.Enabled = false;
            }
            prevAddressButton.Enabled = true;

            FillInputEditFields();
            FillRecordNumberInfoText();
            GeocodeCurrentAddress();
        }

        /// <summary>
        /// Shows the wait cursor while the synchronous native call blocks the UI thread, and clears
        /// old candidates first so the list never mixes two requests.
        /// </summary>
        private void GeocodeCurrentAddress()
        { // geocode the current address and fill in results
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ClearPreviousResults();
            GeocodeRequestViaXML();
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
        }

        /// <summary>
        /// Also disallows selection and disables Accept, so error or no-match lines added
        /// afterwards cannot be accepted.
        /// </summary>
        private void ClearPreviousResults()
        {
            geocodeResultListBox.Items.Clear();
            CurrentResultList = null;
            geocodeResultListBox.SelectionMode = SelectionMode.None;
            acceptButton.Enabled = false;
        }

        /// <summary>
        /// Example: at record 3 of 12 the label reads "3  out of 12 total records."
        /// </summary>
        private void FillRecordNumberInfoText()
        {
            String tempText = m_currAddressIndex.ToString();
            tempText += "  out of ";
            tempText += RecordList.Count.ToString();
            tempText += " total records.";
            recordNumberInfoLabel.Text = tempText;
        }

        /// <summary>
        /// Copies the current record's original and edited values into the read-only and editable
        /// boxes; in the short layout the state and postcode boxes are emptied instead.
        /// </summary>
        private void FillInputEditFields()
        {
            originalAddText.Text = currentNode.Value.m_OrigAddressLine;
            addressEditText.Text = currentNode.Value.m_EditAddressLine;
            originalCityText.Text = currentNode.Value.m_OrigCityLine;
            cityEditText.Text = currentNode.Value.m_EditCityLine;

            if (m_LargeFieldSet == m_numFields)
            { // must be 5 fields
                originalStateText.Text = currentNode.Value.m_OrigState;
                stateEditText.Text = currentNode.Value.m_EditState;
                originalPostcodeText.Text = currentNode.Value.m_OrigPostCode;
                postcodeEditText.Text = currentNode.Value.m_EditPostCode;
            }
            else
            { // only 3 fields
                originalStateText.Text = "";
                stateEditText.Text = "";
                originalPostcodeText.Text = "";
                postcodeEditText.Text = "";
            }
        }

        /// <summary>
        /// Stores all four edit boxes back into the current record; in the short layout the state
        /// and postcode boxes are disabled and empty, so those values stay empty.
        /// </summary>
        private void SaveEditInputFields()
        {
            currentNode.Value.m_EditAddressLine = addressEditText.Text;
            currentNode.Value.m_EditCityLine = cityEditText.Text;
            currentNode.Value.m_EditState = stateEditText.Text;
            currentNode.Value.m_EditPostCode = postcodeEditText.Text;
        }

        /// <summary>
        /// Stores the selected candidate under its record ID, then either moves on to the next
        /// record, which also starts its geocode, or, on the last record, saves the edits and
        /// empties and disables the editing controls until the user goes back with Prev. Does
        /// nothing when no candidates are held; exceptions are shown in a message box.
        /// </summary>
        private void AddRecordToOutputList()
        {
            try
            {
                // The length check guards the array index against a selection beyond the stored
                // candidates.
                if ((null != OutputList) && (null != CurrentResultList) && (CurrentResultList.Length > geocodeResultListBox.SelectedIndex))
                {
                    OutputList[CurrentResultList[geocodeResultListBox.SelectedIndex].m_OutRecordID] = CurrentResultList[geocodeResultListBox.SelectedIndex];

                    if (null != currentNode.Next)
                    {
                        MoveToNextRecord();
                    }
                    else
                    { // last record--clear all answer fields
                        // Prev stays usable only if there is an earlier record to return to.
                        if (null != currentNode.Previous)
                        {
                            prevAddressButton.Enabled = true;
                        }
                        else
                        {
                            prevAddressButton.Enabled = false;
                        }
                        // Saves before the boxes are cleared, so the edits survive and are shown
                        // again after Prev and Next.
                        SaveEditInputFields();

                        originalAddText.Text = "";
                        addressEditText.Text = "";
                        originalCityText.Text = "";
                        cityEditText.Text = "";
                        originalStateText.Text = "";
                        stateEditText.Text = "";
                        originalPostcodeText.Text = "";
                        postcodeEditText.Text = "";
                        revertAddressButton.Enabled = false;
                        testGecodeAddressButton.Enabled = false;

                        ClearPreviousResults();
                    }
                }
            }
            catch (Exception exc)
            {
                string strError = "Problem saving accepted address: \n" + exc.Message;
                MessageBox.Show(this, strError, "Modify Geocode Input");
            }
        }

        /// <summary>
        /// Reads the field names and then the records into RecordList, setting m_numFields on the
        /// way. A field count other than 3 or 5, or more than m_MaxRecords records, is reported by
        /// throwing an Exception whose message continues the "could not be read" text shown by
        /// ModifyInput_Load.
        /// </summary>
        private void ReadInputFile()
        {
            using (SrcUtils_DotNet.DataWrapC inFileWrapper = new DataWrapC(m_inFileName))
            {
                try
                {
                    DataWrapC.FieldInfo fieldInfo;
                    m_numFields = inFileWrapper.GetNumFields();

                    // Field 0 is the record ID, 1 the address or first line, 2 the city or last
                    // line, and in the long layout 3 the state and 4 the postcode.
                    if ((m_SmallFieldSet == m_numFields) || (m_LargeFieldSet == m_numFields))
                    {
                        fieldInfo = inFileWrapper.GetFieldInfo(0);
                        fieldNamesNode.m_OutRecordID = fieldInfo.strFieldName;
                        fieldInfo = inFileWrapper.GetFieldInfo(1);
                        fieldNamesNode.m_OutAddressLine = fieldInfo.strFieldName;
                        fieldInfo = inFileWrapper.GetFieldInfo(2);
                        fieldNamesNode.m_OutCityLine = fieldInfo.strFieldName;

                        if (m_LargeFieldSet == m_numFields)
                        {
                            fieldInfo = inFileWrapper.GetFieldInfo(3);
                            fieldNamesNode.m_OutState = fieldInfo.strFieldName;
                            fieldInfo = inFileWrapper.GetFieldInfo(4);
                            fieldNamesNode.m_OutPostCode = fieldInfo.strFieldName;
                        }
                        else
                        {
                            fieldNamesNode.m_OutState = "";
                            fieldNamesNode.m_OutPostCode = "";
                        }

                        // Up to m_MaxRecords + 1 records are read, so one record past the limit
                        // is enough to reject the file as too many.
                        int cnt = 0;
                        // With exactly 5000 records the 5001st pass finds no record and breaks,
                        // leaving 5000 records, which passes the check below.
                        while (cnt <= m_MaxRecords)
                        {
                            ++cnt;
                            InputRecordNode tempNode = new InputRecordNode();

                            // The loop also ends when GetNextRecord returns false.
                            if (!inFileWrapper.GetNextRecord())
                            {
                                break;
                            }

                            tempNode.m_OrigRecordID = inFileWrapper.GetFieldAsString(0);
                            // Original and edit copies start equal so Revert and the first geocode
                            // use the file's values.
                            tempNode.m_OrigAddressLine = tempNode.m_EditAddressLine = inFileWrapper.GetFieldAsString(1);
                            tempNode.m_OrigCityLine = tempNode.m_EditCityLine = inFileWrapper.GetFieldAsString(2);
                            if (m_LargeFieldSet == m_numFields)
                            {
                                tempNode.m_OrigState = tempNode.m_EditState = inFileWrapper.GetFieldAsString(3);
                                tempNode.m_OrigPostCode = tempNode.m_EditPostCode = inFileWrapper.GetFieldAsString(4);
                            }
                            else
                            {
                                tempNode.m_OrigState = tempNode.m_EditState = "";
                                tempNode.m_OrigPostCode = tempNode.m_EditPostCode = "";
                            }

                            RecordList.AddLast(tempNode);
                        }

                        if (RecordList.Count > m_MaxRecords)
                        {
                            String message = "It contains too many records.\n\nThe input must be limited to ";
                            message += m_MaxRecords.ToString();
                            message += " records.";
                            throw new Exception(message);
                        }
                    }
                    else
                    {
                        String message = "It contains an incorrect number of fields.\n\nThere must be either ";
                        message += m_SmallFieldSet.ToString();
                        message += " or ";
                        message += m_LargeFieldSet.ToString();
                        message += " fields per record.";
                        throw new Exception(message);
                    }
                }
                catch (Exception exc)
                {
                    // Passes errors on to ModifyInput_Load, which shows them and writes an output
                    // file.
                    throw exc;
                }
                inFileWrapper.Close();
            }
        }

        /// <summary>
        /// Wraps text in double quotes and doubles any inner quotes, so He said "hi" becomes "He
        /// said ""hi""", keeping commas and quotes inside one output field.
        /// </summary>
        private string QuoteTextForOutput(string inputText)
        {
            string outputString = "\"";
            inputText = inputText.Replace("\"", "\"\"");
            outputString += inputText;
            outputString += "\"";
            return outputString;
        }

        /// <summary>
        /// Writes a header of the input's field names, unquoted, then one quoted row per accepted
        /// candidate, with state and postcode columns only in the long layout. Records never
        /// accepted get no row. The input file is deleted only after the output was written without
        /// an exception; any failure is shown in a message box and not thrown.
        /// </summary>
        private void WriteOutputFile()
        {
            try
            {
                using (System.IO.StreamWriter outFile = new System.IO.StreamWriter(m_outFileName))
                {
                    string RecordString;

                    RecordString = fieldNamesNode.m_OutRecordID;
                    RecordString += ',';
                    RecordString += fieldNamesNode.m_OutAddressLine;
                    RecordString += ',';
                    RecordString += fieldNamesNode.m_OutCityLine;
                    if (m_LargeFieldSet == m_numFields)
                    {
                        RecordString += ',';
                        RecordString += fieldNamesNode.m_OutState;
                        RecordString += ',';
                        RecordString += fieldNamesNode.m_OutPostCode;
                    }
                    outFile.WriteLine(RecordString);

                    // OutputList is null when loading failed before records were read; then only
                    // the header is written.
                    if (null != OutputList)
                    {
                        foreach (System.Collections.DictionaryEntry tempDicEntry in OutputList)
                        {
                            // Rows follow the Hashtable's enumeration order.
                            OutputRecordNode tempOutNode = (OutputRecordNode)tempDicEntry.Value;

                            RecordString = QuoteTextForOutput(tempOutNode.m_OutRecordID);
                            RecordString += ',';
                            RecordString += QuoteTextForOutput(tempOutNode.m_OutAddressLine);
                            RecordString += ',';
                            RecordString += QuoteTextForOutput(tempOutNode.m_OutCityLine);
                            if (m_LargeFieldSet == m_numFields)
                            {
                                RecordString += ',';
                                RecordString += QuoteTextForOutput(tempOutNode.m_OutState);
                                RecordString += ',';
                                RecordString += QuoteTextForOutput(tempOutNode.m_OutPostCode);
                            }
                            outFile.WriteLine(RecordString);
                        }
                    }

                    outFile.Close();
                }

                System.IO.File.Delete(m_inFileName);
            }
            catch (Exception exc)
            {
                string strError = "Problem writing output file: \n" + exc.Message;
                MessageBox.Show(this, strError, "Modify Geocode Input");
            }
        }

        /// <summary>
        /// Used when the input file does not exist: writes only a fixed five-column header and
        /// deletes nothing.
        /// </summary>
        private void WriteDummyOutput()
        {
            try
            {
                using (System.IO.StreamWriter outFile = new System.IO.StreamWriter(m_outFileName))
                {
                    string RecordString;

                    RecordString = "RecordID_Temp";
                    RecordString += ',';
                    RecordString += "Address";
                    RecordString += ',';
                    RecordString += "City";
                    RecordString += ',';
                    RecordString += "State";
                    RecordString += ',';
                    RecordString += "ZIP";
                    outFile.WriteLine(RecordString);

                    outFile.Close();
                }
            }
            catch (Exception exc)
            {
                string strError = "Problem writing output file: \n" + exc.Message;
                MessageBox.Show(this, strError, "Modify Geocode Input");
            }
        }

        /// <summary>
        /// Holds the one-shot timer created in ModifyInput_Shown until its first tick disposes it
        /// and sets it to null.
        /// </summary>
        System.Windows.Forms.Timer firstDisplayTimer;
        /// <summary>
        /// The timer is a one-shot: it is stopped before the geocode, so a message box shown by
        /// it can't let the timer tick again, and disposed after it.
        /// </summary>
        private void RunFirstGeocode(object obj, EventArgs eArgs)
        {
            firstDisplayTimer.Stop();
            GeocodeCurrentAddress();
            firstDisplayTimer.Dispose();
            firstDisplayTimer = null;
        }

        /// <summary>
        /// Resolves relative file names against the executable's folder, then reads the input and
        /// prepares the first record. Three outcomes close the form at once: no input file writes
        /// the fixed header, an empty file writes the output, and a read error is shown before
        /// writing the output.
        /// </summary>
        private void ModifyInput_Load(object sender, EventArgs e)
        {
            try
            {
                String moduleName = "GeocodeUserModify.exe";
                System.Reflection.Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Cutting the module name's length off the module's full path leaves its folder
                // with the trailing separator.
                System.Reflection.Module thisModule = thisAssembly.GetModule(moduleName);
                String exeFolder = thisModule.FullyQualifiedName;
                exeFolder = exeFolder.Remove(exeFolder.Length - moduleName.Length);

                if (!System.IO.Path.IsPathRooted(m_inFileName))
                {
                    m_inFileName = System.IO.Path.Combine(exeFolder, m_inFileName);
                }
                if (!System.IO.Path.IsPathRooted(m_outFileName))
                {
                    m_outFileName = System.IO.Path.Combine(exeFolder, m_outFileName);
                }

                if (System.IO.File.Exists(m_inFileName))
                {
                    ReadInputFile();

                    // Writing the output here also deletes the empty input file.
                    if (0 == RecordList.Count)
                    { // nothing to edit
                        WriteOutputFile();
                        Close();
                    }
                    else
                    {
                        // Sized to the record count, since each record ID holds at most one
                        // accepted candidate.
                        OutputList = new System.Collections.Hashtable(RecordList.Count);
                        currentNode = RecordList.First;
                        FillInputEditFields();

                        acceptButton.Enabled = false;
                        // With a single record there is nothing to move to.
                        if (RecordList.Count < 2)
                        {
                            nextAddressButton.Enabled = false;
                        }
                        prevAddressButton.Enabled = false;

                        // The short layout has no state or postcode, so those boxes are disabled
                        // for the whole session.
                        if (m_SmallFieldSet == m_numFields)
                        { // only 3 fields
                            stateEditText.Enabled = false;
                            postcodeEditText.Enabled = false;
                        }

                        FillRecordNumberInfoText();
                    }
                }
                else
                {
                    WriteDummyOutput();
                    Close();
                }
            }
            catch (Exception exc)
            {
                String strError = "The input file could not be read:\n" + exc.Message;
                MessageBox.Show(this, strError, "Modify Geocode Input");
                WriteOutputFile();
                Close();
            }
        }

        /// <summary>
        /// Starts a 1 ms timer whose tick runs the first geocode from the message loop after Shown
        /// has returned, so the form is visible before the blocking native call.
        /// </summary>
        private void ModifyInput_Shown(object sender, EventArgs e)
        { // run the first geocode once the window is visible
            firstDisplayTimer = new System.Windows.Forms.Timer();
            firstDisplayTimer.Interval = 1;
            firstDisplayTimer.Tick += new EventHandler(RunFirstGeocode);
            firstDisplayTimer.Start();
        }

        private void nextAddressButton_Click(object sender, EventArgs e)
        {
            MoveToNextRecord();
        }

        /// <summary>
        /// Prev is enabled only when a previous record exists; edits are saved before moving so
        /// they are kept.
        /// </summary>
        private void prevAddressButton_Click(object sender, EventArgs e)
        {
            SaveEditInputFields();

            currentNode = currentNode.Previous;
            --m_currAddressIndex;
            if (null == currentNode.Previous)
            {
                prevAddressButton.Enabled = false;
            }
            nextAddressButton.Enabled = true;

            FillInputEditFields();
            FillRecordNumberInfoText();
            GeocodeCurrentAddress();

            // Re-enables the buttons that accepting the last record disables.
            revertAddressButton.Enabled = true;
            testGecodeAddressButton.Enabled = true;
        }

        private void testGecodeAddressButton_Click(object sender, EventArgs e)
        {
            GeocodeCurrentAddress();
        }

        /// <summary>
        /// Writes whatever has been accepted so far, which also deletes the input file on success,
        /// then closes.
        /// </summary>
        private void completeButton_Click(object sender, EventArgs e)
        {
            WriteOutputFile();
            Close();
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            AddRecordToOutputList();
        }

        /// <summary>
        /// Restores the file's original values in the edit boxes without geocoding; the stored edit
        /// values change only when the user leaves the record.
        /// </summary>
        private void revertAddressButton_Click(object sender, EventArgs e)
        {
            addressEditText.Text = currentNode.Value.m_OrigAddressLine;
            cityEditText.Text = currentNode.Value.m_OrigCityLine;
            stateEditText.Text = currentNode.Value.m_OrigState;
            postcodeEditText.Text = currentNode.Value.m_OrigPostCode;
        }

        /// <summary>
        /// Only disables Accept when the selection is cleared; Accept is enabled again only by a
        /// geocode that lists candidates.
        /// </summary>
        private void gecodeResultListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (-1 == geocodeResultListBox.SelectedIndex)
            {
                acceptButton.Enabled = false;
            }
        }

        /// <summary>
        /// A double-click on a selected line accepts it the same way as the Accept button,
        /// including the move to the next record.
        /// </summary>
        private void gecodeResultListBox_DoubleClick(object sender, EventArgs e)
        {
            if (-1 != geocodeResultListBox.SelectedIndex)
            {
                AddRecordToOutputList();
            }
        }
    }
}
