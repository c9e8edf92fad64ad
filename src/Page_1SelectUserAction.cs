using System;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// Start page of the wizard: pick a backup file and the action to run on it.
    /// </summary>
    public partial class Page_1SelectUserAction : Form
    {
        private static Page_1SelectUserAction _defaultInstance;

        /// <summary>
        /// The first instance constructed becomes the shared Default.
        /// </summary>
        public Page_1SelectUserAction()
        {
            InitializeComponent();
            if (_defaultInstance == null)
            {
                _defaultInstance = this;
            }
        }

        /// <summary>
        /// Shared instance of the form; every Previous button comes back to it.
        /// </summary>
        public static Page_1SelectUserAction Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page_1SelectUserAction();
                    _defaultInstance.FormClosed += DefaultInstance_FormClosed;
                }
                return _defaultInstance;
            }
        }

        private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _defaultInstance = null;
            GlobalItems.FinalExit(false);
        }

        private void Page_1SelectUserAction_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (GlobalItems.FinalExit(true) == false)
            {
                e.Cancel = true;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Off Windows file name patterns are case-sensitive, and message backups end in .MDB.
            var ofd = new OpenFileDialog { Title = "Select backup file", Filter = "Backup files (*.mdb)|*.mdb;*.MDB" };
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                txtBackupFileLocation.Text = ofd.FileName.Trim();
            }
        }

        /// <summary>
        /// Opens the chosen file as the kind of backup the action needs; a refused file leaves the
        /// user here with the message the check has already shown.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            string strBackupFile = txtBackupFileLocation.Text.Trim();
            if (string.IsNullOrEmpty(strBackupFile))
            {
                MessageBox.Show("You must select a backup file first.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Form nextPage;
            Cursor = Cursors.WaitCursor;
            if (radioExportMessages.Checked)
            {
                if (!DirectoryBackupDatabaseFunctions.BackupMessageFilePresent(strBackupFile))
                {
                    Cursor = Cursors.Default;
                    return;
                }
                // OpenDataReader reads the message file only while IsMessageBackup is set, and
                // IsMessageBackupFromConnection decides between zip and wav extraction.
                DirectoryBackupDatabaseFunctions.IsMessageBackup = true;
                DirectoryBackupDatabaseFunctions.IsMessageBackupFromConnection();
                nextPage = Page_2ExportMessages.Default;
            }
            else
            {
                DirectoryBackupDatabaseFunctions.IsMessageBackup = false;
                if (!DirectoryBackupDatabaseFunctions.BackupDatabaseFilesPresent(strBackupFile))
                {
                    Cursor = Cursors.Default;
                    return;
                }
                if (radioViewBackupData.Checked)
                    nextPage = Page_2ViewBackupData.Default;
                else if (radioExportToCSV.Checked)
                    nextPage = Page_2ExportBackupToCSV.Default;
                else if (radioRemapAliasOrExtension.Checked)
                    nextPage = Page2_RemapAliasOrExtension.Default;
                else
                    nextPage = Page_2RemapSMTPAddress.Default;
            }
            Cursor = Cursors.Default;

            // The next page takes this window's position and size so the wizard appears to stay
            // in one place.
            nextPage.Show();
            nextPage.Left = this.Left;
            nextPage.Top = this.Top;
            nextPage.Width = this.Width;
            nextPage.Height = this.Height;
            this.Hide();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            GlobalItems.OpenHelpFile();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            GlobalItems.FinalExit(true);
        }
    }
}
