/*
 * Reads a CSV of old-to-new mappings for alias, extension and SMTP address into a DataTable.
 * ConnectAndGetDataFromCsv checks that the file exists and finds the six required columns by their
 * header names. It then reads each record, trims its values and keeps rows that have at least one
 * old and one new value, adding them through AddCSVRecordToDataTable. Kept rows collect in the
 * shared static dtCsvDataTable, which InitializedCsvDataTable creates on first use and clears on
 * later calls, so it must run before any row is added. Rejected rows are counted, some are written
 * to a separate parsing-failures log, and the caller receives a copy of the table.
 */
using System;
using System.Data;
using System.IO;
using Calranex.Utility;
using LumenWorks.Framework.IO.Csv;

namespace Calranex.COBRAS.Backup.Editor
{
    public static class ExtendedCSVFileFunctions
    {
        #region Members

        /// <summary>
        /// Shared across calls and holds only the rows of the most recent parse; callers receive a
        /// copy, never this instance.
        /// </summary>
        internal static DataTable dtCsvDataTable;
        /// <summary>
        /// The setter is public but the getter is private, so only code inside this class can read
        /// these values back.
        /// </summary>
        public static string CSVDirectoryName { private get; set; }
        public static string CSVFileName { private get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Returns false and leaves pdtCsvDataTable null when the file is missing, a required
        /// heading is absent or no row is kept; otherwise returns true with a copy of the parsed
        /// table. Example: a file with two valid rows and one row lacking every old value returns
        /// true and logs good rows=2, bad rows=1.
        /// </summary>
        public static bool ConnectAndGetDataFromCsv(string pCsvFilePath, out DataTable pdtCsvDataTable)
        {
            int intBadRows = 0;
            int intGoodRows = 0;
            pdtCsvDataTable = null;

            int intOldAliasIndex = -1;
            int intOldExtIndex = -1;
            int intNewAliasIndex = -1;
            int intNewExtesnIndex = -1;
            int intOldSmtpAddressIndex = -1;
            int intNewSmtpAddressIndex = -1;

            // When a debugger is attached, execution pauses here before the error is logged and
            // false is returned.
            if (!File.Exists(pCsvFilePath))
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
                Logger.Log("CSV File not found in BulkImportPublicListData on modBulkPublicListImport", true, true, false, false, true, false, false);

                return false;
            }

            using (CsvReader csv = new CsvReader(new StreamReader(pCsvFilePath), true)) //hasHeader = true
            {

                //notify the reader that the number of fields varies
                // csv.ReadNextRecord() will then set missing fields to string.Empty
                csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;

                //Get Headers
                //- doing this separately for 'format' validation (ie assuming there could be different sets of columns for different formats)
                string[] headers = csv.GetFieldHeaders();
                // Matching upper-cases each heading, so case and column order do not matter:
                // "old_alias" or "Old_Alias" at any position works. If a heading repeats, the
                // later column's index wins, and unrecognised headings are ignored.
                for (int i = 0; i < headers.Length; i++)
                    switch (headers[i].ToUpper())
                    {
                        case "OLD_ALIAS":
                            intOldAliasIndex = i;
                            break;
                        case "NEW_ALIAS":
                            intNewAliasIndex = i;
                            break;
                        case "OLD_EXTENSION":
                            intOldExtIndex = i;
                            break;
                        case "NEW_EXTENSION":
                            intNewExtesnIndex = i;
                            break;
                        case "OLD_SMTPADDRESS":
                            intOldSmtpAddressIndex = i;
                            break;
                        case "NEW_SMTPADDRESS":
                            intNewSmtpAddressIndex = i;
                            break;
                    }

                // If unable to find target columns:
                if (intOldAliasIndex < 0 || intNewAliasIndex < 0 ||
                    intOldExtIndex < 0 || intNewExtesnIndex < 0 || intOldSmtpAddressIndex < 0 ||
                    intNewSmtpAddressIndex < 0)
                {
                    // All six indexes must be found; any still at -1 rejects the whole file before
                    // a single row is read.
                    Logger.Log("(error) Invalid CSV format, missing one or more required column headings.  Check the help file for details.", true, true, false, false, true, false, false);
                    return false;
                }

                using (var log = new LoggingEx(pCsvFilePath))
                {
                    // Opens a separate log for rejected records and writes the CSV header line,
                    // prefixed with ERROR_REASON, as its first entry.
                    log.StartLogging("PARSING_FAILURES", Path.GetFileName(pCsvFilePath), "CSV", true);
                    log.Log("ERROR_REASON: " + csv.GetHeaderString(), logToScreen: false, AutoNewLine: false);

                    // Must run before the loop: it builds the six columns on first use and
                    // otherwise empties rows left from an earlier parse, so results never pile up
                    // across calls.
                    InitializedCsvDataTable();

                    while (csv.ReadNextRecord())
                    {
                        // Because missing fields become empty strings, these indexes are valid
                        // even on short records. Trimming makes whitespace-only cells count as
                        // empty.
                        string strOldAlias = csv[intOldAliasIndex].Trim();
                        string strOldExtension = csv[intOldExtIndex].Trim();
                        string strOldSmtpAddress = csv[intOldSmtpAddressIndex].Trim();
                        string strNewAlias = csv[intNewAliasIndex].Trim();
                        string strNewExtension = csv[intNewExtesnIndex].Trim();
                        string strNewSmtpAddress = csv[intNewSmtpAddressIndex].Trim();

                        // A row needs at least one old value. A row with none is counted bad and
                        // written both to the main log, with its raw text, and to the failures
                        // log.
                        if (string.IsNullOrEmpty(strOldAlias) && string.IsNullOrEmpty(strOldExtension) && string.IsNullOrEmpty(strOldSmtpAddress))
                        {
                            Logger.Log("(warning) invalid line in CSV - a record Old_Alias and/or Old_Extension and/or Old_SMTPAddress must be provided:" + csv.GetCurrentRawData(), true, true, false, false, false, false, false);
                            intBadRows++;
                            log.Log("a record Old_Alias and/or Old_Extension and/or Old_SMTPAddress must be provided," + csv.GetCurrentRecord(), logToScreen: false);
                        }
                        else if (string.IsNullOrEmpty(strNewAlias) && string.IsNullOrEmpty(strNewExtension) && string.IsNullOrEmpty(strNewSmtpAddress))
                        {
                            // A row with an old value but no new value is counted bad without any
                            // log entry.
                            intBadRows++;
                        }
                        else
                        {
                            // Fields that were not supplied stay as empty strings rather than
                            // DBNull, and the empty-string filters below depend on that.
                            AddCSVRecordToDataTable(strOldAlias, strOldExtension, strOldSmtpAddress, strNewAlias, strNewExtension, strNewSmtpAddress);
                            intGoodRows++;
                        }

                    }
                    log.StopLogging();

                    // Collect, one column at a time, the rows whose new value is empty.
                    DataRow[] drAlias = dtCsvDataTable.Select("new_alias = ''"); 
                    DataRow[] drExtension = dtCsvDataTable.Select("new_extension = ''");
                    DataRow[] drSmtpAddress = dtCsvDataTable.Select("new_smtpaddress = ''");

                    // Only rows with at least one new value were added, so this test can hold only
                    // when the table has no rows, such as a header-only file or one where every
                    // row was rejected; zero matches then equal zero rows.
                    if (drAlias.Length == dtCsvDataTable.Rows.Count && drExtension.Length == dtCsvDataTable.Rows.Count &&
                        drSmtpAddress.Length == dtCsvDataTable.Rows.Count)
                    {
                        Logger.Log("(error) Empty CSV file. Plase select a vaild csv file.", true, true, false, false, true, false, false);
                        return false;
                    }

                    log.Dispose();
                }

                csv.Dispose();

            }

            Logger.Log("Finished parsing CSV.  Bad rows=" + intBadRows + ", good rows=" + intGoodRows, true, true, false, false, false, false, false);
            // Copy returns a separate table with the same columns and rows, so the caller's data
            // survives when the shared table is cleared on the next parse.
            pdtCsvDataTable = dtCsvDataTable.Copy(); 
            return true;
        }

        /// <summary>
        /// Appends one row to the shared table and assumes InitializedCsvDataTable has already run,
        /// since dtCsvDataTable is null before that.
        /// </summary>
        private static void AddCSVRecordToDataTable(string strOldAlias, string strOldExtension, string strOldSmtpAddress, 
            string strNewAlias = "", string strNewExtension = "", string strNewSmtpAddress = "")
        {
            DataRow drNewRow = dtCsvDataTable.NewRow();
            drNewRow["old_alias"] = strOldAlias;
            drNewRow["new_alias"] = strNewAlias;
            drNewRow["old_extension"] = strOldExtension;
            drNewRow["new_extension"] = strNewExtension;
            drNewRow["old_smtpaddress"] = strOldSmtpAddress;
            drNewRow["new_smtpaddress"] = strNewSmtpAddress;
            dtCsvDataTable.Rows.Add(drNewRow);
        }

        private static void InitializedCsvDataTable()
        {
            if (dtCsvDataTable == null)
            {
                // CaseSensitive = false makes string comparisons in Select filters on this table
                // ignore case.
                dtCsvDataTable = new DataTable {CaseSensitive = false};
                dtCsvDataTable.Columns.Add("old_alias", typeof(string));
                dtCsvDataTable.Columns.Add("new_alias", typeof(string));
                dtCsvDataTable.Columns.Add("old_extension", typeof(string));
                dtCsvDataTable.Columns.Add("new_extension", typeof(string));
                dtCsvDataTable.Columns.Add("old_smtpaddress", typeof(string));
                dtCsvDataTable.Columns.Add("new_smtpaddress", typeof(string));
            }
            else
            {
                dtCsvDataTable.Clear();
            }
        }
        #endregion
    }
}
