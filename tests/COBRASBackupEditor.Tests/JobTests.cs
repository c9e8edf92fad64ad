/*
 * Runs each job of the program through its pages' click handlers, called by name through Ui.Click,
 * then checks the backup files with direct queries. Default pages are single instances shared
 * between tests, so several tests hide them or set their controls back at the end; others build
 * fresh pages. Dialogs answers the message boxes, file pickers and password prompts the handlers
 * raise. The last test starts the built program under mono and clicks it through xdotool.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calranex.COBRAS.Backup.Editor;
using Xunit;

namespace COBRASBackupEditor.Tests
{
    /// <summary>
    /// One test a job, each run through the pages' own handlers as a user's clicks run them.
    /// </summary>
    public class JobTests : TestBase
    {
        private static string Scalar(string sql, params object[] args)
        {
            // Reads one value from the open backup with fixed values for the two middle arguments,
            // to check what an update wrote.
            return DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery(sql, true, "", args);
        }

        [Fact]
        public void Start_page_exit_answered_no_keeps_the_window()
        {
            Page_1SelectUserAction page = Page_1SelectUserAction.Default;
            page.Show();
            // Answering No must leave the window open after the single exit prompt.
            using (var dialogs = new Dialogs(DialogResult.No))
            {
                Ui.Click(page, "btnExit_Click");
                Assert.Equal(new[] { "Exit application?: Are you sure you want to exit?" }, dialogs.Shown);
            }
            Assert.True(page.Visible);
            page.Hide();
        }

        [Fact]
        public void Start_page_opens_a_directory_backup_and_refuses_a_file_that_is_no_database()
        {
            Page_1SelectUserAction page = Page_1SelectUserAction.Default;
            page.Show();
            TextBox file = Ui.Get<TextBox>(page, "txtBackupFileLocation");

            // OleDbConnection.Open throws for this file, so Next must leave the start page
            // showing.
            file.Text = _dir + "notadatabase.mdb";
            Ui.Click(page, "btnNext_Click");
            Assert.True(page.Visible);

            using (var dialogs = new Dialogs { FilePath = _dir + "UnityDBData_sample.mdb" })
            {
                // The browse handler must put the path chosen in the file dialog into the text
                // box.
                Ui.Click(page, "btnBrowse_Click");
            }
            Assert.Equal(_dir + "UnityDBData_sample.mdb", file.Text);
            Ui.Click(page, "btnNext_Click");
            Assert.False(page.Visible);
            Assert.True(Page_2ViewBackupData.Default.Visible);
            // Previous on the view page must bring the start page back.
            Ui.Click(Page_2ViewBackupData.Default, "buttonPrevious_Click");
            Assert.True(page.Visible);
            page.Hide();
        }

        [Fact]
        public void View_backup_data_lists_the_subscribers_of_a_range_and_of_a_pattern()
        {
            Assert.True(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + "UnityDBData_sample.mdb", false));
            var page = new Page_2ViewBackupData();
            page.Show();
            var combo = Ui.Get<ComboBox>(page, "comboObjectSelectionType");
            var grid = Ui.Get<CustomDataGridView>(page, "ViewMDBdataGrid");

            combo.SelectedIndex = 2; // Users in this extension range
            // Both bounds are inclusive: 4399 itself is listed along with 4301 to 4307.
            Ui.Get<TextBox>(page, "textExtLow").Text = "4300";
            Ui.Get<TextBox>(page, "textExtHigh").Text = "4399";
            Ui.Click(page, "butAddUsers_Click");
            Assert.Equal(new[] { "4301", "4302", "4303", "4304", "4305", "4306", "4307", "4399" }, Ui.Column(grid, "dtmfAccessId").OrderBy(x => x));

            combo.SelectedIndex = 1; // Users with this extension
            // Two LIKE patterns separated by a semicolon, which together give nine subscribers.
            Ui.Get<TextBox>(page, "textExtLow").Text = "43%;99%";
            Ui.Click(page, "butAddUsers_Click");
            Assert.Equal(9, grid.Rows.Count);
            Assert.Contains("agreen", Ui.Column(grid, "alias"));
            page.Hide();
        }

        [Fact]
        public void Export_to_csv_writes_the_ticked_subscribers()
        {
            Assert.True(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + "UnityDBData_sample.mdb", false));
            var page = new Page_2ExportBackupToCSV();
            page.Show();
            Ui.Get<ComboBox>(page, "comboObjectSelectionType").SelectedIndex = 3; // alias text
            // The alias text "white" is expected to find exactly two subscribers, and select-all
            // ticks both for export.
            Ui.Get<TextBox>(page, "textGeneric").Text = "white";
            Ui.Click(page, "buttonAddRowsToGrid_Click");
            Ui.Get<CheckBox>(page, "checkSelectAll").Checked = true;
            Ui.Get<TextBox>(page, "txtCSVFileLocation").Text = _dir;
            using (new Dialogs(DialogResult.No))
            {
                Ui.Click(page, "btnExport_Click");
            }
            string[] lines = File.ReadAllLines(_dir + "UnityDBData_UNITY01_240305_14_30_15.CSV");
            Assert.Equal("OLD_ALIAS,NEW_ALIAS,OLD_EXTENSION,NEW_EXTENSION,OLD_SMTPADDRESS,NEW_SMTPADDRESS", lines[0]);
            // The rows are sorted before comparing because the export order is not checked; every
            // field is quoted and the new columns are left empty.
            Assert.Equal(new[] { "\"cwhite\",\"\",\"5000\",\"\",\"cwhite@example.com\",\"\"", "\"ewhite\",\"\",\"4303\",\"\",\"ewhite@example.com\",\"\"" },
                         lines.Skip(1).OrderBy(l => l));
            page.Hide();
        }

        [Fact]
        public void Remap_alias_and_extension_updates_subscribers_members_and_message_files()
        {
            Assert.True(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + "UnityDBData_sample.mdb", false));
            Page2_RemapAliasOrExtension page2 = Page2_RemapAliasOrExtension.Default;
            page2.Show();
            using (new Dialogs { FilePath = _dir + "remap.csv" })
            {
                Ui.Click(page2, "btnSelectCSVFile_Click");
            }
            // All 11 data rows of remap.csv load into the grid before any are unticked.
            Assert.Equal(11, page2.CSVdataGridView.Rows.Count);
            // untick every row that the backup would refuse, keep the others
            foreach (DataGridViewRow row in page2.CSVdataGridView.Rows)
                row.Cells["selected"].Value = !string.IsNullOrEmpty(row.Cells["New_Alias"].Value.ToString()) && row.Cells["Old_Alias"].Value.ToString() != "gblue"
                                              || row.Cells["Old_Alias"].Value.ToString() == "mjones";

            var page3 = new Page_3Conflicthandling();
            page3.Show();
            var grid = Ui.Get<CustomDataGridView>(page3, "dataGridView");
            // The conflict page is built after the ticks are set, and every ticked row must show
            // New, with no conflict row among them.
            Assert.Equal(new[] { "New" }, Ui.Column(grid, "Status").Distinct());
            using (new Dialogs(DialogResult.No))
            {
                Ui.Click(page3, "btnUpdate_Click");
            }

            // A changed alias must reach both the subscriber and its private list member row, and
            // a changed extension the subscriber.
            Assert.Equal("john.smith", Scalar("SELECT Alias FROM Subscribers WHERE ObjectID=?", "SUB-01"));
            Assert.Equal("4310", Scalar("SELECT DTMFAccessID FROM Subscribers WHERE ObjectID=?", "SUB-02"));
            Assert.Equal("henry.gold", Scalar("SELECT Alias FROM Subscribers WHERE ObjectID=?", "SUB-10"));
            Assert.Equal("henry.gold", Scalar("SELECT Alias FROM PrivateListMembers WHERE ObjectID=?", "SUB-10"));
            foreach (string messages in new[] { "UnityMessage_sample_1.MDB", "UnityMessage_sample_2.MDB" })
            {
                // Each message backup is opened in turn. No message may still name an old alias as
                // sender or recipient, and at least one must now carry the new one.
                Assert.True(DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(_dir + messages, false));
                Assert.Equal(0, DirectoryBackupDatabaseFunctions.GetCount("SELECT COUNT(*) FROM Messages WHERE toAlias IN ('jsmith','hgold','bbrown') OR fromAlias IN ('jsmith','hgold','bbrown')"));
                Assert.True(DirectoryBackupDatabaseFunctions.GetCount("SELECT COUNT(*) FROM Messages WHERE toAlias='john.smith'") > 0);
            }
            page3.Hide();
        }

        [Fact]
        public void Remap_smtp_address_updates_the_subscriber_after_its_conflict_is_resolved()
        {
            Assert.True(DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(_dir + "UnityDBData_sample.mdb", false));
            Page_3SMTPConflictHandling page3 = ConflictPage<Page_3SMTPConflictHandling>(Page_2RemapSMTPAddress.Default, "btnSelectCSVFile_Click_1", "smtp.csv");
            DataGridViewRow conflict = Row(page3, r => r.Cells["Status"].Value.ToString() == "Conflict");
            Assert.Contains("Alice Green", conflict.Cells["Description"].Value.ToString());
            // Saving a fresh address on the conflicting row must return no error.
            Assert.Null(Save(page3, conflict, "textNewSMTPAddress", "mary.jones@example.com"));
            // another program writing to the backup: Update fails (after SQLite's 30 s wait) and stays on for a retry
            var writer = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sqlite3", _dir + "UnityDBData_sample.mdb")
                                                          { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // BEGIN IMMEDIATE and the no-op UPDATE take the write lock. The SELECT echo is read
            // back so the lock is known to be held before Update is clicked.
            writer.StandardInput.WriteLine("BEGIN IMMEDIATE; UPDATE COS SET DisplayName=DisplayName; SELECT 'locked';");
            Assert.Equal("locked", writer.StandardOutput.ReadLine());
            using (var dialogs = new Dialogs())
            {
                Ui.Click(page3, "btnUpdate_Click");
                // The failure shows one dialog and must not end the job.
                Assert.Contains("Unable to update COBRAS backup file", dialogs.Shown.Single());
            }
            // COMMIT releases the lock, and closing standard input ends sqlite3 so WaitForExit
            // returns.
            writer.StandardInput.WriteLine("COMMIT;");
            writer.StandardInput.Close();
            writer.WaitForExit();
            // The button stays enabled so the same update can be retried once the file is free.
            Assert.True(Ui.Get<Button>(page3, "btnUpdate").Enabled);
            using (new Dialogs(DialogResult.No))
            {
                Ui.Click(page3, "btnUpdate_Click");
            }
            Assert.Equal("john.smith@example.com", Scalar("SELECT SMTPAddress FROM Subscribers WHERE ObjectID=?", "SUB-01"));
            // After the retry, the second subscriber holds the address typed on its conflict row.
            Assert.Equal("mary.jones@example.com", Scalar("SELECT SMTPAddress FROM Subscribers WHERE ObjectID=?", "SUB-02"));
            page3.Hide();
        }

        [Fact]
        public void Extract_messages_unzips_a_secure_message_with_the_right_password()
        {
            Page_1SelectUserAction page1 = Page_1SelectUserAction.Default;
            // Choosing the message job before Next makes the start page open the file as a message
            // backup.
            Ui.Get<RadioButton>(page1, "radioExportMessages").Checked = true;
            Ui.Get<TextBox>(page1, "txtBackupFileLocation").Text = _dir + "UnityMessage_sample_2.MDB";
            Ui.Click(page1, "btnNext_Click");
            Assert.True(DirectoryBackupDatabaseFunctions.IsConnectionMessageBackup);

            Page_2ExportMessages page = Page_2ExportMessages.Default;
            Ui.Get<ComboBox>(page, "comboObjectSelectionType").SelectedIndex = 1; // alias text
            Ui.Get<TextBox>(page, "textGeneric").Text = "smith";
            Ui.Click(page, "ButtonAddRowsToGrid_Click");
            // The alias text "smith" lists two messages.
            Assert.Equal(2, page.dataGridView.Rows.Count);
            page.txtExportLocation.Text = _dir + "out";
            // The password answer unlocks the secure message, so its zip attachment can be
            // unpacked.
            using (new Dialogs(DialogResult.No) { Password = "secret" })
            {
                Ui.Click(page, "ButtonExtractMessages_Click");
            }
            // Each message is written as a wav file in a folder named by its alias, with the zip
            // already unpacked.
            Assert.Equal(new[] { "msg201.wav", "msg203.wav" }, Directory.GetFiles(_dir + "out/jsmith").Select(Path.GetFileName).OrderBy(f => f));
            // Going back and setting the default radio button again leaves the shared start page
            // as the other tests expect it.
            Ui.Click(page, "ButPrevious_Click");
            Ui.Get<RadioButton>(page1, "radioViewBackupData").Checked = true;
            page1.Hide();
        }

        [Fact]
        public void Help_on_the_started_program_opens_its_page_through_the_opener()
        {
            string exe = Path.Combine(Ui.RepoRoot(), "src/bin/Debug/net48/COBRASBackupEditor.exe");
            var start = new System.Diagnostics.ProcessStartInfo("mono", exe) { UseShellExecute = false, RedirectStandardOutput = true };
            var program = System.Diagnostics.Process.Start(start);
            System.Threading.Tasks.Task<string> output;
            try
            {
                // timeout caps the wait at 60 seconds while xdotool waits for a visible window
                // with that title owned by the process.
                string window = Ui.Run("timeout", "60 xdotool search --sync --onlyvisible --pid " + program.Id + " --name \"COBRAS Backup Editor\"").Trim();
                // Height comes from the HEIGHT= line of the shell-style geometry, so the click
                // lands 33 pixels above the bottom edge.
                string height = Ui.Run("xdotool", "getwindowgeometry --shell " + window).Split('\n').Single(l => l.StartsWith("HEIGHT=")).Substring(7);
                // The first output line is awaited, and its arrival ends the clicking.
                output = program.StandardOutput.ReadLineAsync();
                // Help sits at the bottom left of the window
                for (int i = 0; i < 20 && !output.Wait(500); i++)
                    Ui.Run("xdotool", "mousemove --window " + window + " 60 " + (int.Parse(height) - 33) + " click 1");
            }
            finally
            {
                // The program is killed whether or not a click worked, so no window is left
                // running.
                program.Kill();
            }
            // Clicks stop after 20 tries of 500 ms, about 10 seconds; no line by then means Help
            // opened nothing.
            Assert.True(output.IsCompleted, "Help opened nothing");
            // The opener's line must name the Help page file.
            Assert.StartsWith("xdg-open: ", output.Result);
            Assert.EndsWith("/Help/COBRASBackupEditorHelp.htm", output.Result);
        }
    }
}
