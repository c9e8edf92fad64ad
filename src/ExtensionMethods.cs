using System.Linq;
using LumenWorks.Framework.IO.Csv;

namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// Extension methods used by the pages and the CSV import.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted DataTable.Select filter.
        /// </summary>
        public static string QuerySafe(this string pValue)
        {
            return pValue.Replace("'", "''");
        }

        /// <summary>
        /// The column headings as one CSV line (no line break).
        /// </summary>
        public static string GetHeaderString(this CsvReader pCsv)
        {
            return string.Join(",", pCsv.GetFieldHeaders().Select(ToCsvField));
        }

        /// <summary>
        /// The fields of the current record, one per heading, as one CSV line (no line break).
        /// </summary>
        public static string GetCurrentRecord(this CsvReader pCsv)
        {
            return string.Join(",", Enumerable.Range(0, pCsv.GetFieldHeaders().Length).Select(i => ToCsvField(pCsv[i])));
        }

        /// <summary>
        /// Quotes a field holding a comma, quote or line break, doubling its quotes.
        /// </summary>
        private static string ToCsvField(string pField)
        {
            if (pField.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return pField;
            return "\"" + pField.Replace("\"", "\"\"") + "\"";
        }
    }
}
