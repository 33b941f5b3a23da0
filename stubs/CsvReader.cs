// Stand-in for the LumenWorks CSV reader, which no registry here serves: the members that
// PropertyParserCSV calls, with the parsing handed on to CsvHelper's CsvParser.
using System;
using System.Globalization;
using System.IO;
using CsvHelper;

namespace LumenWorks.Framework.IO.Csv
{
    public class CsvReader : IDisposable
    {
        readonly CsvParser parser;
        readonly string[] headers = new string[0];

        /// <summary>
        /// With hasHeaders the first record is read as the header; blank lines are skipped.
        /// </summary>
        public CsvReader(TextReader reader, bool hasHeaders)
        {
            parser = new CsvParser(reader, CultureInfo.InvariantCulture);
            if(hasHeaders && parser.Read())
            {
                headers = parser.Record;
            }
        }

        public int FieldCount
        {
            get { return headers.Length; }
        }

        public string this[int field]
        {
            get { return parser.Record[field]; }
        }

        public string[] GetFieldHeaders()
        {
            return headers;
        }

        public bool ReadNextRecord()
        {
            return parser.Read();
        }

        public void Dispose()
        {
            parser.Dispose();
        }
    }
}
