// Stand-in for LumenWorks.Framework.IO.Csv.CsvReader and MissingFieldAction of the LumenWorks
// CSV reader (not served by any registry here). Only the members ExtendedCSVFileFunctions
// calls; the parsing (quotes, commas inside quotes, line ends) is done by CsvHelper's CsvParser.
using System;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>What a record with fewer fields than asked for gives; the program asks only for empty fields.</summary>
    public enum MissingFieldAction
    {
        /// <summary>A missing field reads as an empty string.</summary>
        ReplaceByEmpty
    }

    public class CsvReader : IDisposable
    {
        private readonly CsvParser _parser;
        private readonly bool _hasHeaders;
        private string[] _headers;
        private string[] _record;
        private string _rawData;
        private bool _disposed;

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            _parser = new CsvParser(reader, new CsvConfiguration(CultureInfo.InvariantCulture));
            _hasHeaders = hasHeaders;
        }

        public MissingFieldAction MissingFieldAction { get; set; }

        /// <summary>The first record when the reader has headers, else no names.</summary>
        public string[] GetFieldHeaders()
        {
            ReadHeaders();
            return _headers;
        }

        /// <summary>Moves to the next record after the headers; false at the end of the data.</summary>
        public bool ReadNextRecord()
        {
            ReadHeaders();
            if (!_parser.Read())
            {
                _record = null;
                _rawData = null;
                return false;
            }
            _record = _parser.Record;
            _rawData = _parser.RawRecord;
            return true;
        }

        /// <summary>A field of the current record; a field the record lacks reads as empty.</summary>
        public string this[int field]
        {
            get { return _record != null && field < _record.Length ? _record[field] : string.Empty; }
        }

        /// <summary>The current record as it stands in the file, without its line end.</summary>
        public string GetCurrentRawData()
        {
            return _rawData == null ? string.Empty : _rawData.TrimEnd('\r', '\n');
        }

        /// <summary>Closes the parser and its reader; later calls do nothing.</summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            _parser.Dispose();
        }

        private void ReadHeaders()
        {
            if (_headers != null)
            {
                return;
            }
            _headers = _hasHeaders && _parser.Read() ? _parser.Record : new string[0];
        }
    }
}
