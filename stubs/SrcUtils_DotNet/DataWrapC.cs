// Replacement for DataWrapC of the outside SrcUtils_DotNet library, which can't be had here.
// It holds only the members GeocodeUserModify calls: it reads a comma-separated file whose first
// line holds the field names, one record at a time, with TextFieldParser doing the parsing.
using System;
using Microsoft.VisualBasic.FileIO;

namespace SrcUtils_DotNet
{
    public class DataWrapC : IDisposable
    {
        public class FieldInfo
        {
            public string strFieldName;
        }

        private TextFieldParser m_parser;
        private string[] m_fieldNames;
        private string[] m_currentRecord;

        public DataWrapC(string fileName)
        {
            m_parser = new TextFieldParser(fileName);
            m_parser.TextFieldType = FieldType.Delimited;
            m_parser.SetDelimiters(",");
            m_parser.HasFieldsEnclosedInQuotes = true;

            // the first line holds the field names
            m_fieldNames = m_parser.ReadFields() ?? new string[0];
        }

        public int GetNumFields()
        {
            return m_fieldNames.Length;
        }

        public FieldInfo GetFieldInfo(int index)
        {
            FieldInfo info = new FieldInfo();
            info.strFieldName = m_fieldNames[index];
            return info;
        }

        public bool GetNextRecord()
        {
            m_currentRecord = m_parser.ReadFields();
            return (null != m_currentRecord);
        }

        public string GetFieldAsString(int index)
        {
            return m_currentRecord[index];
        }

        public void Close()
        {
            if (null != m_parser)
            {
                m_parser.Close();
                m_parser = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
