/*
 * Checks the program's backup, CSV and log functions end to end against the sample files in _dir,
 * with the OleDb classes running each statement on SQLite through Mono.Data.Sqlite. Directory and
 * message backups are opened through DirectoryBackupDatabaseFunctions before anything is queried.
 * The later query, reader and blob calls take no file name, so each test opens its file first. The
 * CSV tests go through ExtendedCSVFileFunctions and its CsvHelper-based reader. The log tests
 * compare Logger's counts and the text Ui.LogText returns.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Calranex.COBRAS.Backup.Editor;
using Calranex.Utility;
using Xunit;

namespace COBRASBackupEditor.Tests
{
    /// <summary>
    /// Opening and reading the backup files, the CSV import and the log, through the program's
    /// own functions and the stand-ins beneath them.
    /// </summary>
    public class BackupFileTests : TestBase
    {
        [Theory]
        [InlineData("notadatabase.mdb", "with an OleDbException")]
        [InlineData("UnityDBData_nocallhandlers.mdb", "does not look like a valid COBRAS UnityDBData_Backup_ file")]
        [InlineData("UnityDBData_emptysubscribers.mdb", "contains an empty table for subscribers data")]
        [InlineData("readonly.mdb", "MDB file is marked for read only")]
        public void A_directory_backup_is_refused_with_its_reason(string file, string reason)
        {
            // Every case makes the read-only copy, though only the readonly.mdb case asks for it.
            File.Copy(_dir + "UnityDBData_sample.mdb", _dir + "readonly.mdb");
            File.SetAttributes(_dir + "readonly.mdb", FileAttributes.ReadOnly);
            // The good sample must be accepted first, so a refusal that follows comes from the
            // named file and not from the setup.
            Assert.True(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + "UnityDBData_sample.mdb", false));

            // notadatabase.mdb fails inside OleDbConnection.Open, whose probe statement makes
            // SQLite read the file header, so the OleDbException is raised at open time and
            // logged.
            Assert.False(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + file, false));
            Assert.Contains(reason, Ui.LogText());
        }

        [Theory]
        [InlineData("UnityMessage_sample_1.MDB", false)]
        [InlineData("UnityMessage_sample_2.MDB", true)]
        public void A_message_backup_opens_alone_and_tells_zip_attachments_from_unity_ones(string file, bool zipStyle)
        {
            // Closing first makes the message backup open with no directory backup in place.
            DirectoryBackupDatabaseFunctions.CloseDatabase();
            Assert.True(DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(_dir + file, false));
            Assert.Equal(zipStyle, DirectoryBackupDatabaseFunctions.IsMessageBackupFromConnection());
            // A directory backup offered as a message backup must be refused.
            Assert.False(DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(_dir + "UnityDBData_sample.mdb", false));
        }

        [Fact]
        public void Queries_run_as_on_jet_counts_top_index_and_parameters_in_order()
        {
            Assert.True(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + "UnityDBData_sample.mdb", false));
            // The ? marker takes "43%" by position. SQLite returns COUNT(*) as Int64, and
            // ExecuteScalar turns it into Int32 so it can match the int 9.
            Assert.Equal(9, DirectoryBackupDatabaseFunctions.GetCount("SELECT COUNT(*) FROM Subscribers WHERE DTMFAccessID LIKE ?", "43%"));
            // The three values bind to alias, DTMFAccessID and objectID in the order given, since
            // parameter names are dropped.
            Assert.True(DirectoryBackupDatabaseFunctions.ExecuteNonQuery("Update Subscribers SET  alias=?, DTMFAccessID=? WHERE objectID=?", "carol", "4390", "SUB-05"));
            // The lookup by "CAROL" is expected to find the row just written as "carol".
            Assert.Equal("4390", DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT DTMFAccessID FROM Subscribers WHERE Alias=?", false, "", "CAROL"));

            Assert.True(DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(_dir + "UnityMessage_sample_1.MDB", false));
            // index is a bare column name, so JetSql turns this into "SELECT [index], toAlias,
            // Subject FROM Messages" before SQLite runs it.
            Assert.True(DirectoryBackupDatabaseFunctions.FillDataTableBlocking("SELECT index, toAlias, Subject FROM Messages", out DataTable messages));
            Assert.Equal(new[] { 1, 2, 3, 4 }, messages.Rows.Cast<DataRow>().Select(r => (int)r["index"]).OrderBy(i => i));
            // TOP 1 becomes a trailing LIMIT: "SELECT DisplayName FROM Subscribers WHERE
            // PartitionObjectID=? ORDER BY ObjectID LIMIT 1".
            Assert.Equal("John Smith", DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT TOP 1 DisplayName FROM Subscribers WHERE PartitionObjectID=? ORDER BY ObjectID", false, "", "PART-1"));
        }

        [Fact]
        public void A_message_attachment_is_copied_out_whole_in_blocks()
        {
            Assert.True(DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(_dir + "UnityMessage_sample_1.MDB", false));
            DirectoryBackupDatabaseFunctions.IsMessageBackup = true;
            // WHERE Index=4 reaches SQLite as WHERE [Index]=4.
            Assert.True(DirectoryBackupDatabaseFunctions.OpenDataReader("SELECT * FROM Messages WHERE Index=4", out var reader));
            reader.Read();
            // The attachment is read through GetBytes in blocks at rising offsets until it returns
            // 0 past the end, so all 3000 bytes must arrive with the RIFF header intact.
            Assert.True(DirectoryBackupDatabaseFunctions.UnPackBlobFromMdb(reader, "MessageAttachment", _dir + "4.wav"));
            reader.Dispose();
            byte[] wav = File.ReadAllBytes(_dir + "4.wav");
            Assert.Equal(3000, wav.Length);
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wav, 0, 4));
        }

        [Fact]
        public void The_secure_message_password_is_checked_and_a_zip_attachment_unzips()
        {
            Assert.True(DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(_dir + "UnityMessage_sample_2.MDB", false));
            DirectoryBackupDatabaseFunctions.IsMessageBackup = true;
            // A wrong password must fail before the right one is accepted on the same open file.
            Assert.False(DirectoryBackupDatabaseFunctions.IsSecureMessagePasswordValid("wrong"));
            Assert.True(DirectoryBackupDatabaseFunctions.IsSecureMessagePasswordValid("secret"));

            Assert.True(DirectoryBackupDatabaseFunctions.OpenDataReader("SELECT * FROM Messages WHERE Index=1", out var reader));
            reader.Read();
            Assert.True(DirectoryBackupDatabaseFunctions.UnPackBlobFromMdb(reader, "MessageAttachment", _dir + "1.zip"));
            reader.Dispose();
            Directory.CreateDirectory(_dir + "out");
            // Besides the extracted message, the zip itself is expected to be gone afterwards.
            Assert.True(DirectoryBackupDatabaseFunctions.UnzipFile(_dir + "1.zip", _dir + "out"));
            Assert.True(File.Exists(_dir + "out/msg201.wav"));
            Assert.False(File.Exists(_dir + "1.zip"));
        }

        [Fact]
        public void The_csv_import_reads_quoted_and_short_rows_and_writes_rows_without_old_values_to_the_failures_file()
        {
            // This row has two fields only. The reader gives an empty string for each field it
            // lacks, so the row still loads with empty extension and address values.
            File.AppendAllText(_dir + "remap.csv", "lshort,lee.short\n");
            Assert.True(ExtendedCSVFileFunctions.ConnectAndGetDataFromCsv(_dir + "remap.csv", out DataTable csv));
            Assert.Equal(12, csv.Rows.Count);
            // The quoted field keeps its comma and angle brackets as one value.
            Assert.Equal("Green, Kim <kgreen@example.com>", csv.Select("old_alias='kgreen'")[0]["old_smtpaddress"]);
            Assert.Equal("", csv.Select("old_alias='lshort'")[0]["new_smtpaddress"]);

            // Single throws unless exactly one failures file exists.
            string[] failures = File.ReadAllLines(Directory.GetFiles(_dir, "PARSING_FAILURES*").Single());
            Assert.Equal(2, failures.Length);
            Assert.Contains("OLD_ALIAS,NEW_ALIAS,OLD_EXTENSION,NEW_EXTENSION,OLD_SMTPADDRESS,NEW_SMTPADDRESS", failures[0]);
            // Only the row without old values lands there: new alias nobody and new extension
            // 4998, with the old extension and both addresses empty.
            Assert.EndsWith(",nobody,,4998,,", failures[1]);
        }

        [Theory]
        [InlineData("OLD_ALIAS,NEW_ALIAS,OLD_EXTENSION,OLD_SMTPADDRESS,NEW_SMTPADDRESS\njsmith,john,,,\n", "missing one or more required column headings")]
        [InlineData("OLD_ALIAS,NEW_ALIAS,OLD_EXTENSION,NEW_EXTENSION,OLD_SMTPADDRESS,NEW_SMTPADDRESS\njsmith,,4301,,,\n", "Empty CSV file")]
        public void A_csv_without_a_heading_or_without_new_values_is_refused(string content, string reason)
        {
            // The first case lacks NEW_EXTENSION in its heading. The second has all headings, but
            // its only row has no new values, which the log reports as an empty CSV file.
            File.WriteAllText(_dir + "bad.csv", content);
            Assert.False(ExtendedCSVFileFunctions.ConnectAndGetDataFromCsv(_dir + "bad.csv", out DataTable csv));
            // A refused file also leaves the out table null.
            Assert.Null(csv);
            Assert.Contains(reason, Ui.LogText());
        }

        [Fact]
        public void The_log_counts_error_and_warning_lines()
        {
            // The counts are compared against values read first rather than against zero.
            int errors = Logger.ErrorCount, warnings = Logger.WarningCount;
            Logger.Log("(error) one", true, true);
            Logger.Log("(warning) two", true);
            // A marker in the middle of a line must not count, so each count rises by exactly one.
            Logger.Log("three mentions (error) inside", true);
            Assert.Equal(errors + 1, Logger.ErrorCount);
            Assert.Equal(warnings + 1, Logger.WarningCount);
            Assert.Contains("(warning) two", Ui.LogText());
        }

        [Fact]
        public void A_query_safe_value_with_a_quote_matches_inside_a_select_filter()
        {
            var table = new DataTable();
            table.Columns.Add("Alias");
            table.Rows.Add("o'brien");
            table.Rows.Add("obrien");
            // DataTable.Select reads a doubled quote as a quote inside a literal, and the filter
            // must match o'brien only, not obrien.
            Assert.Single(table.Select("Alias = '" + "o'brien".QuerySafe() + "'"));
        }
    }
}
