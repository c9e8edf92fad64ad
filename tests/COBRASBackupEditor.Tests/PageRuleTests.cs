/*
 * Drives the editor's pages through their own handlers against a freshly built sample backup, and
 * checks that bad input, conflicts and wrong passwords are refused with the expected message. Each
 * test sets controls by field name with Ui.Get, then runs a handler with Ui.Click. The click is
 * wrapped in a Dialogs answerer, which answers every message box and records it as "caption:
 * text". Because only the newest live Dialogs answers, the one around a click captures that
 * click's messages instead of the base class's error answerer. Conflict tests go through
 * ConflictPage, Row and Save.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calranex.COBRAS.Backup.Editor;
using Xunit;

namespace COBRASBackupEditor.Tests
{
    /// <summary>
    /// The pages' input checks, refusals and conflict rules.
    /// </summary>
    public class PageRuleTests : TestBase
    {
        public PageRuleTests()
        {
            // Every test runs after the fresh sample database has been accepted by
            // BackupDatabaseFilesPresent, and a false result fails the test before any page is
            // built.
            Assert.True(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + "UnityDBData_sample.mdb", false));
        }

        /// <summary>
        /// Search index 1 needs a pattern and index 2 is the extension range. For example, low
        /// "4399" with high "4300" is refused because the low value is not lower, while "100" to
        /// "200" passes the checks but matches no subscriber.
        /// </summary>
        [Theory]
        [InlineData(1, "", "", "You must enter a search pattern")]
        [InlineData(2, "43a", "4399", "Only numbers are allowed for the low extension range value")]
        [InlineData(2, "4399", "4300", "The low extension value must be lower than the high extension value")]
        [InlineData(2, "100", "200", "No subscriber found under specified extension range")]
        public void View_search_mistakes_are_refused_with_their_message(int search, string low, string high, string message)
        {
            var page = new Page_2ViewBackupData();
            page.Show();
            Ui.Get<ComboBox>(page, "comboObjectSelectionType").SelectedIndex = search;
            Ui.Get<TextBox>(page, "textExtLow").Text = low;
            Ui.Get<TextBox>(page, "textExtHigh").Text = high;
            using (var dialogs = new Dialogs())
            {
                Ui.Click(page, "butAddUsers_Click");
                // Single requires exactly one message box during the click, and Contains matches
                // the expected text anywhere in "caption: text".
                Assert.Contains(message, dialogs.Shown.Single());
            }
            // A refused search must leave the result grid empty.
            Assert.Equal(0, Ui.Get<CustomDataGridView>(page, "ViewMDBdataGrid").Rows.Count);
            page.Hide();
        }

        [Fact]
        public void A_search_whose_subscriber_query_fails_closes_the_splash_and_leaves_view_usable()
        {
            // a backup whose Subscribers table has no DTMFAccessID column: every subscriber search fails
            Ui.Run("sqlite3", _dir + "UnityDBData_sample.mdb \"ALTER TABLE Subscribers RENAME COLUMN DTMFAccessID TO Extension\"");
            // After the rename the backup must still be accepted, so the later failure comes from
            // the subscriber query and not from loading the file.
            Assert.True(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + "UnityDBData_sample.mdb", false));
            var view = new Page_2ViewBackupData();
            view.Show();
            // With the combo left at its first choice, the click searches all users, and the add
            // button must be enabled again after the query fails.
            Ui.Click(view, "butAddUsers_Click"); // All users
            Assert.True(Ui.Get<Button>(view, "buttonAddUsers").Enabled);

            var export = new Page_2ExportBackupToCSV();
            export.Show();
            // Both pages get the same extension range, so each search runs the failing query the
            // same way.
            foreach (Form page in new Form[] { view, export })
            {
                Ui.Get<ComboBox>(page, "comboObjectSelectionType").SelectedIndex = 2; // extension range
                Ui.Get<TextBox>(page, "textExtLow").Text = "4300";
                Ui.Get<TextBox>(page, "textExtHigh").Text = "4399";
            }
            // a splash still up after ten seconds is one that nothing closes
            bool stuck = false;
            // The WinForms timer ticks only while a message loop runs, such as the one under a
            // modal dialog. On a tick it closes any visible splash and marks the test stuck.
            using (var guard = new Timer { Interval = 10000 })
            using (var dialogs = new Dialogs())
            {
                guard.Tick += (sender, e) =>
                {
                    foreach (var splash in Application.OpenForms.OfType<Calranex.Utility.FrmSplashScreen>().Where(f => f.Visible).ToList())
                    {
                        stuck = true;
                        splash.Close();
                    }
                };
                guard.Start();
                Ui.Click(view, "butAddUsers_Click");
                Ui.Click(export, "buttonAddRowsToGrid_Click");
                // Assert.All also passes when no dialog was shown, so this checks the wording of
                // whichever messages appear.
                Assert.All(dialogs.Shown, shown => Assert.Contains("No subscriber found under specified extension range", shown));
            }
            // No splash may have needed closing by the guard.
            Assert.False(stuck);
            view.Hide();
            export.Hide();
        }

        [Theory]
        [InlineData(false, "", false, "You must load subscriber records first")]
        [InlineData(true, "", true, "You must select a output root folder")]
        [InlineData(true, "folder", false, "No subscriber selected to export")]
        public void Export_mistakes_are_refused_with_their_message(bool add, string folder, bool tick, string message)
        {
            var page = new Page_2ExportBackupToCSV();
            page.Show();
            if (add) Ui.Click(page, "buttonAddRowsToGrid_Click");
            Ui.Get<CheckBox>(page, "checkSelectAll").Checked = tick;
            // Any non-empty folder argument becomes the sample folder, so "folder" only stands for
            // a usable output folder.
            Ui.Get<TextBox>(page, "txtCSVFileLocation").Text = folder == "" ? "" : _dir;
            using (var dialogs = new Dialogs())
            {
                Ui.Click(page, "btnExport_Click");
                Assert.Contains(message, dialogs.Shown.Single());
            }
            // A refused export writes no CSV into the sample folder.
            Assert.Empty(Directory.GetFiles(_dir, "*.CSV"));
            page.Hide();
        }

        [Fact]
        public void Export_asks_before_overwriting_and_no_keeps_the_file()
        {
            var page = new Page_2ExportBackupToCSV();
            page.Show();
            Ui.Click(page, "buttonAddRowsToGrid_Click");
            Ui.Get<CheckBox>(page, "checkSelectAll").Checked = true;
            Ui.Get<TextBox>(page, "txtCSVFileLocation").Text = _dir;
            // A file already at this name makes the export ask before overwriting.
            string csv = _dir + "UnityDBData_UNITY01_240305_14_30_15.CSV";
            File.WriteAllText(csv, "kept");
            // The default answer No goes to the overwrite question, so the file must still read
            // "kept".
            using (var dialogs = new Dialogs(DialogResult.No))
            {
                Ui.Click(page, "btnExport_Click");
                Assert.StartsWith("CSV File Exists!", dialogs.Shown.Single());
            }
            Assert.Equal("kept", File.ReadAllText(csv));
            // The default is Yes and the queued answers are Yes then No, so the first message box
            // gets Yes, the second No, and any later one Yes.
            using (new Dialogs(DialogResult.Yes, DialogResult.Yes, DialogResult.No))
            {
                Ui.Click(page, "btnExport_Click");
            }
            // The export has replaced "kept" with its full output.
            Assert.Equal(12, File.ReadAllLines(csv).Length);
            page.Hide();
        }

        [Theory]
        [InlineData("remap_missing_heading.csv", "missing one or more required column headings")]
        [InlineData("remap_duplicate_alias.csv", "CSV file contain's same new alias:newuser")]
        public void A_remap_csv_that_breaks_a_rule_is_refused(string file, string reason)
        {
            Page2_RemapAliasOrExtension page = Page2_RemapAliasOrExtension.Default;
            page.Show();
            // FilePath answers the file dialog that the browse handler opens.
            using (new Dialogs { FilePath = _dir + file })
            {
                Ui.Click(page, "btnSelectCSVFile_Click");
            }
            // A refused CSV leaves the location box empty, and its reason is read from the log
            // file.
            Assert.Equal("", page.txtCSVFileLocation.Text);
            Assert.Contains(reason, Ui.LogText());
        }

        /// <summary>
        /// Every conflict test starts from remap.csv loaded on the remap page with all rows ticked.
        /// </summary>
        private Page_3Conflicthandling ConflictPage()
        {
            return ConflictPage<Page_3Conflicthandling>(Page2_RemapAliasOrExtension.Default, "btnSelectCSVFile_Click", "remap.csv");
        }

        [Theory]
        [InlineData("agreen", "New Extension conflict, call handler: Sales Menu")]
        [InlineData("cwhite", "New Extension conflict, interviewer: Survey Line")]
        [InlineData("dblack", "New Extension conflict, name lookup handler: Company Directory")]
        [InlineData("ewhite", "New Extension conflict, distribution list: All Staff")]
        [InlineData("fgray", "New Extension conflict, subscriber: John Smith")]
        [InlineData("gblue", "New Alias conflict, subscriber: Mary Jones")]
        [InlineData("hgold", "")]
        public void Each_kind_of_conflict_is_found_in_the_backup(string oldAlias, string description)
        {
            // Row uses Single, so each old alias must appear in exactly one grid row.
            DataGridViewRow row = Row(ConflictPage(), r => r.Cells["Old_Alias"].Value.ToString() == oldAlias);
            Assert.Equal(description, row.Cells["Description"].Value);
            // An empty description marks a row with no conflict, and its status is New.
            Assert.Equal(description == "" ? "New" : "Conflict", row.Cells["Status"].Value.ToString());
        }

        [Theory]
        [InlineData("", "You must enter a number as a new extension")]
        [InlineData("43a", "Only numbers are allowed for the new extension")]
        [InlineData("+43a", "Only numbers are allowed and '+E164' format")]
        [InlineData("4310", "Conflict within new extension for subscriber")]
        [InlineData("+4302", "Conflict on target backup file: The new extension number conflicts with a subscriber")]
        [InlineData("+4390", null)]
        public void Save_of_an_edited_conflict_checks_the_new_extension(string extension, string message)
        {
            // The agreen row starts as a call handler extension conflict, so each edit starts from
            // Status Conflict.
            Page_3Conflicthandling page = ConflictPage();
            DataGridViewRow row = Row(page, r => r.Cells["Old_Alias"].Value.ToString() == "agreen");
            string shown = Save(page, row, "textNewExtension", extension);
            // A null message means the save showed no message box and the row turned New. For
            // example, "+4390" is accepted, while "+4302" collides with a subscriber in the
            // backup.
            if (message == null) Assert.Null(shown);
            else Assert.Contains(message, shown);
            Assert.Equal(message == null ? "New" : "Conflict", row.Cells["Status"].Value.ToString());
        }

        [Fact]
        public void Update_is_refused_while_a_conflict_remains()
        {
            Page_3Conflicthandling page = ConflictPage();
            using (var dialogs = new Dialogs())
            {
                Ui.Click(page, "btnUpdate_Click");
                Assert.Contains("Please resolve all conflicts before proceeding", dialogs.Shown.Single());
            }
            // The refused update must leave subscriber SUB-01's alias as jsmith in the backup.
            Assert.Equal("jsmith", DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT Alias FROM Subscribers WHERE ObjectID=?", true, "", "SUB-01"));
        }

        [Theory]
        [InlineData("not-an-address", "You must enter a valid string for new SMTP address")]
        [InlineData("john.smith@example.com", "Conflict within new SMTP address")]
        [InlineData("cwhite@example.com", "Conflict on target backup file")]
        public void Save_of_an_smtp_conflict_refuses_a_bad_or_taken_address(string address, string message)
        {
            Page_3SMTPConflictHandling page3 = ConflictPage<Page_3SMTPConflictHandling>(Page_2RemapSMTPAddress.Default, "btnSelectCSVFile_Click_1", "smtp.csv");
            // Single requires the SMTP grid to hold exactly one Conflict row.
            DataGridViewRow conflict = Row(page3, r => r.Cells["Status"].Value.ToString() == "Conflict");
            Assert.Contains(message, Save(page3, conflict, "textNewSMTPAddress", address));
            // Each refused address leaves the row in conflict.
            Assert.Equal("Conflict", conflict.Cells["Status"].Value.ToString());
        }

        [Fact]
        public void Extract_of_a_unity_backup_writes_wav_files_and_a_wrong_password_stops_a_secure_one()
        {
            // Sets the IsMessageBackup flag before the message sample is checked.
            DirectoryBackupDatabaseFunctions.IsMessageBackup = true;
            Assert.True(DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(_dir + "UnityMessage_sample_1.MDB", false));
            // The first sample must make IsMessageBackupFromConnection return false before
            // extraction.
            Assert.False(DirectoryBackupDatabaseFunctions.IsMessageBackupFromConnection());
            var page = new Page_2ExportMessages();
            page.Show();
            Ui.Click(page, "ButtonAddRowsToGrid_Click");
            page.txtExportLocation.Text = _dir + "out";
            // Every message box during extraction is answered No.
            using (new Dialogs(DialogResult.No))
            {
                Ui.Click(page, "ButtonExtractMessages_Click");
            }
            // Each alias's folder under out must hold exactly one wav: 2000 bytes for mjones and
            // 2500 for jsmith.
            Assert.Equal(new long[] { 2000, 2500 }, new[] { "mjones", "jsmith" }.Select(a => new FileInfo(Directory.GetFiles(_dir + "out/" + a, "*.wav").Single()).Length));
            page.Hide();

            Assert.True(DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(_dir + "UnityMessage_sample_2.MDB", false));
            DirectoryBackupDatabaseFunctions.IsMessageBackupFromConnection();
            page = new Page_2ExportMessages();
            page.Show();
            Ui.Click(page, "ButtonAddRowsToGrid_Click");
            page.txtExportLocation.Text = _dir + "secure";
            // The password dialog gets "wrong" with OK, and the one message box must report the
            // mismatch.
            using (var dialogs = new Dialogs { Password = "wrong" })
            {
                Ui.Click(page, "ButtonExtractMessages_Click");
                Assert.Contains("Password entered does not match", dialogs.Shown.Single());
            }
            // After the mismatch nothing is written anywhere under the secure folder.
            Assert.Empty(Directory.GetFiles(_dir + "secure", "*", SearchOption.AllDirectories));
            page.Hide();
        }
    }
}
