/*
 * Second wizard page: loads a CSV of old and new SMTP addresses, rejects it if a new address
 * repeats, matches each row by old SMTP address against subscribers read from the backup database,
 * and shows the matches in a grid led by a check column. The user ticks rows by clicking the first
 * column, double-clicking any cell or using the select-all box laid over the grid's corner. Next
 * turns the ticked rows into UserObjectDetails, stores them in oSelectedSmtpAddressToUpdate and
 * opens the conflict-handling page at the same bounds. _dtUpdatedSmtpAddress is the grid's data
 * source and is rebuilt on each file load. Previous clears the page and returns to the action
 * page.
 */
namespace Calranex.COBRAS.Backup.Editor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Calranex.Utility;

    public partial class Page_2RemapSMTPAddress : Form
    {
        #region "Private Variables"

        /// <summary>
        /// Subscribers read from the backup database, replaced on each load that gets past the CSV
        /// checks and used only for the old-address lookup.
        /// </summary>
        private DataTable _mdbSmtpDataTable = new DataTable();
        /// <summary>
        /// Matched rows shown in the grid; created by InitalizeUpdatedUsersDataTable, given the
        /// leading "selected" column after matching, and rewritten by SetCheckBoxForAllUsers.
        /// </summary>
        private DataTable _dtUpdatedSmtpAddress;
        
        #endregion

        #region "Public Variables"

        /// <summary>
        /// Filled by Next with the ticked rows, in grid order.
        /// </summary>
        public List<UserObjectDetails> oSelectedSmtpAddressToUpdate;

        #endregion
        /// <summary>
        /// The first instance built, by any caller, becomes the shared Default one.
        /// </summary>
        public Page_2RemapSMTPAddress()
        {
            InitializeComponent();
            if ((_defaultInstance == null))
            {
                _defaultInstance = this;
            }
        }

        /// <summary>
        /// Lazily creates the shared page and hooks FormClosed so that closing it empties the slot
        /// and the next access builds a new page.
        /// </summary>
        public static Page_2RemapSMTPAddress Default
        {
            get
            {
                if ((_defaultInstance == null))
                {
                    _defaultInstance = new Page_2RemapSMTPAddress();
                    _defaultInstance.FormClosed += DefaultInstance_FormClosed;
                }

                return _defaultInstance;
            }
        }

        static Page_2RemapSMTPAddress _defaultInstance;

        private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _defaultInstance = null;
        }

        /// <summary>
        /// Drops any initial row highlight so no record looks chosen when the page opens.
        /// </summary>
        private void Page_2RemapSMTPAddress_Load(object sender, EventArgs e)
        {
            CSVdataGridView.ClearSelection();
        }

        /// <summary>
        /// Loads and checks the chosen CSV, matches it to subscribers and binds the result. Once a
        /// file is chosen, every failure path clears the path box, restores the cursor and returns
        /// with the grid empty; cancelling the dialog changes nothing but the row label.
        /// </summary>
        private void btnSelectCSVFile_Click_1(object sender, EventArgs e)
        {
            string selectedFile = string.Empty;
            DataTable dtCSVTable = null;
            var ofd = new OpenFileDialog { Title = "Select CSV file", Filter = "CSV Files |*.csv" };
            lblRowsInGrid.Text = "Users in grid: 0";
            // A blank or whitespace-only setting leaves the dialog on its default folder.
            if (ConfigurationManager.AppSettings["LastSelectedCSVFolderLocation"].ToString().Trim().Length > 0)
            {
                ofd.InitialDirectory = ConfigurationManager.AppSettings["LastSelectedCSVFolderLocation"].ToString();
            }

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                selectedFile = ofd.FileName.Trim();
                txtCSVFileLocation.Text = selectedFile.Trim();
                this.Cursor = Cursors.WaitCursor;
                // The rows of an earlier file go first, so a file refused below leaves none for Next.
                checkSelectAll.Visible = false;
                CSVdataGridView.DataSource = null;

                if (ExtendedCSVFileFunctions.ConnectAndGetDataFromCsv(selectedFile, out dtCSVTable))
                {
                    Logger.Log("Selected CSV file: " + selectedFile, true);
                    foreach (DataRow drNewSMTPAddress in dtCSVTable.Rows)
                    {
                        string newSMTPAddress = drNewSMTPAddress["New_SMTPAddress"].ToString();
                        if (!string.IsNullOrEmpty(newSMTPAddress))
                        {
                            // Each non-empty new address must occur once: Select returns every
                            // matching row, so a value found on two rows gives 2 and rejects the
                            // whole file. Single quotes are doubled to keep the filter valid, e.g.
                            // o'neil@x becomes o''neil@x. The value here is not trimmed, unlike in
                            // the matching loop below.
                            if (dtCSVTable.Select("New_SMTPAddress='" + newSMTPAddress.Replace("'", "''") + "'").Length > 1)
                            {
                                Logger.Log(
                                    "(error) CSV file contain's same new smtp address:" + newSMTPAddress +
                                    " associated with more then one subscribers - invalid CSV file.",
                                    true,
                                    true,
                                    false,
                                    false,
                                    true);

                                txtCSVFileLocation.Text = string.Empty;
                                this.Cursor = Cursors.Default;
                                return;
                            }
                        }
                    }

                    // fetch all users from currently selected cobras database.
                    const string sSelectSql =
                              "SELECT Subscribers.Alias, Subscribers.displayname, Subscribers.smtpaddress, Subscribers.objectid, Subscribers.PartitionObjectID" +
                              " FROM Subscribers INNER JOIN COS ON Subscribers.COSObjectID=COS.ObjectID";

                    // The inner join limits the read to subscribers that have a COS row; a failed
                    // read aborts with nothing bound.
                    if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking(sSelectSql, out _mdbSmtpDataTable, false))
                    {
                        txtCSVFileLocation.Text = string.Empty;
                        Logger.Log("(error) fetching users in btnSelectCSVFile_Click:" + sSelectSql, true, true, false, false, false);
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    // A new table for each load, so rows from an earlier file are never mixed in.
                    InitalizeUpdatedUsersDataTable();

                    int dtCount = dtCSVTable.Rows.Count;
                    for (int ctr = 0; ctr < dtCount; ctr++)
                    {
                        // The CSV column names are spelled in differing case across this method;
                        // DataRow lookup by name falls back to a case-insensitive match, so each
                        // spelling reaches the same column.
                        string oldAlias = dtCSVTable.Rows[ctr]["OLD_ALIAS"].ToString().Trim();
                        string oldSMTPAddress = dtCSVTable.Rows[ctr]["OLD_SMTPAddress"].ToString().Trim();
                        string newSMTPAddress = dtCSVTable.Rows[ctr]["NEW_SMTPAddress"].ToString().Trim();

                        // A row needs an old alias or old address, plus a new address; anything
                        // else is skipped without a log entry.
                        if (!string.IsNullOrEmpty(oldAlias) || !string.IsNullOrEmpty(oldSMTPAddress))
                        {
                            if (!string.IsNullOrEmpty(newSMTPAddress))
                            {

                                // Matching uses only the old SMTP address; the alias is just
                                // copied. A row with only an alias searches for SMTPAddress='' and
                                // matches only if exactly one subscriber has an empty address.
                                // Zero or several matches skip the row silently.
                                DataRow[] drResults = _mdbSmtpDataTable.Select("SMTPAddress='" + oldSMTPAddress.Replace("'", "''") + "'");
                                if (drResults.Length == 1)
                                {
                                    DataRow drDest = _dtUpdatedSmtpAddress.NewRow();

                                    // Values are copied untrimmed from the CSV, while the tests
                                    // above used trimmed copies; display name and IDs come from
                                    // the matched subscriber.
                                    drDest["Alias"] = dtCSVTable.Rows[ctr]["Old_Alias"].ToString();
                                    drDest["OLD_SMTPAddress"] = dtCSVTable.Rows[ctr]["OLD_SMTPAddress"].ToString();
                                    drDest["NEW_SMTPAddress"] = dtCSVTable.Rows[ctr]["NEW_SMTPAddress"].ToString();
                                    drDest["displayname"] = drResults[0]["DisplayName"].ToString();
                                    drDest["objectid"] = drResults[0]["objectid"].ToString();
                                    drDest["PartitionObjectID"] = drResults[0]["PartitionObjectID"].ToString();
                                    _dtUpdatedSmtpAddress.Rows.Add(drDest);

                                    Logger.Log("Subscriber to update, alias : " + oldAlias + " and old SMTP address: " + oldSMTPAddress, true);
                                    Logger.Log("with new SMTP Address : " + newSMTPAddress, true);
                                }
                            }
                        }
                    } // dtCSVTable.Rows.Count

                    // No CSV row matched exactly one subscriber.
                    if (_dtUpdatedSmtpAddress.Rows.Count == 0)
                    {
                        // looks like none of the subscribers found in csv file.
                        txtCSVFileLocation.Text = string.Empty;
                        checkSelectAll.Visible = false;

                        if (CSVdataGridView.DataSource != null)
                        {
                            CSVdataGridView.DataSource = null;
                        }

                        Logger.Log("(error) No good rows found in CSV file, with matching subscribers in target backup file.", true, true, false, false, true);
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    // add selection column first.
                    var ocol = new DataColumn { DataType = typeof(bool), ColumnName = "selected", DefaultValue = false };
                    // Adding the column gives every existing row the default false, so the
                    // Value.Equals(true) checks on the grid never meet a null.
                    _dtUpdatedSmtpAddress.Columns.Add(ocol);
                    // Ordinal 0 makes it the first grid column, which CSVdataGridView_CellClick
                    // relies on by testing ColumnIndex 0.
                    ocol.SetOrdinal(0);

                    CSVdataGridView.DataSource = _dtUpdatedSmtpAddress;
                    AddCSVDataToGrid();
                    // If the box was ticked for an earlier file, unticking it runs
                    // SetCheckBoxForAllUsers(false) and rebinds; if it is already clear, no event
                    // fires.
                    checkSelectAll.Checked = false;

                    if (_dtUpdatedSmtpAddress != null)
                    {
                        _dtUpdatedSmtpAddress.Dispose();
                    }
                    if (dtCSVTable != null)
                    {
                        dtCSVTable.Dispose();
                    }
                    if (_mdbSmtpDataTable != null)
                    {
                        _mdbSmtpDataTable.Dispose();
                    }
                }
                else
                {
                    // The CSV could not be read; the grid was already cleared above.
                    txtCSVFileLocation.Text = string.Empty;
                }
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Resets this page so a later return starts empty, then shows the action page at this
        /// page's position and size.
        /// </summary>
        private void butPrevious_Click(object sender, EventArgs e)
        {
            txtCSVFileLocation.Text = string.Empty;
            checkSelectAll.Visible = false;
            CSVdataGridView.DataSource = null;
            lblRowsInGrid.Text = "Users in grid: 0";
            this.Hide();
            Page_1SelectUserAction.Default.Show();
            Page_1SelectUserAction.Default.Left = this.Left;
            Page_1SelectUserAction.Default.Top = this.Top;
            Page_1SelectUserAction.Default.Width = this.Width;
            Page_1SelectUserAction.Default.Height = this.Height;
        }

        private void checkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            SetCheckBoxForAllUsers(checkSelectAll.Checked);
        }

        /// <summary>
        /// The grid is read-only, so the tick is flipped in code; only the check column and data
        /// rows count, row -1 being the header.
        /// </summary>
        private void CSVdataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 0 || e.RowIndex < 0)
                return;

            CSVdataGridView.Rows[e.RowIndex].Cells["selected"].Value =
                !CSVdataGridView.Rows[e.RowIndex].Cells["selected"].Value.Equals(true);
        }

        /// <summary>
        /// A double click on any cell of a data row flips its tick as well.
        /// </summary>
        private void CSVdataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e == null || e.RowIndex < 0)
                return;

            CSVdataGridView.Rows[e.RowIndex].Cells["selected"].Value =
                !CSVdataGridView.Rows[e.RowIndex].Cells["selected"].Value.Equals(true);
        }

        /// <summary>
        /// Refuses to go on with an empty grid or no ticked row, then snapshots the ticked rows
        /// into oSelectedSmtpAddressToUpdate, logs them, and shows the conflict page at this page's
        /// bounds before hiding this one.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (CSVdataGridView.Rows.Count == 0)
            {
                MessageBox.Show(
                    @"No subscriber found - You must select a CSV file first.",
                    @"Information",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            if (!IsAtLeastOneItemSelectedForRestore())
            {
                MessageBox.Show(
                    @"You must select at least one subscriber record before continuing.",
                    @"Information",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            oSelectedSmtpAddressToUpdate = GetSelectedSMTPAddress();

            Logger.Log("** Subscribers that are selected to remap SMTP Address. **", true);
            foreach (UserObjectDetails userDetails in this.oSelectedSmtpAddressToUpdate)
            {
                Logger.Log("Subscriber: Alias : " + userDetails.Old_Alias + " and old SMTP Address : " + userDetails.Old_SMTPAddress, true);
                Logger.Log("with new SMTP address : " + userDetails.New_SMTPAddress, true);
            }

            Logger.Log("**** User action : 'Resolve New SMTP Address Conflicts' ****", true);

            Page_3SMTPConflictHandling.Default.Show();
            Page_3SMTPConflictHandling.Default.Left = this.Left;
            Page_3SMTPConflictHandling.Default.Top = this.Top;
            Page_3SMTPConflictHandling.Default.Width = this.Width;
            Page_3SMTPConflictHandling.Default.Height = this.Height;

            this.Hide();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            GlobalItems.FinalExit(true);
        }

        #region "Private methods"

        /// <summary>
        /// CaseSensitive false makes Select and Sort on this table ignore letter case. The columns
        /// here, plus "selected" added later, are all the grid shows.
        /// </summary>
        private void InitalizeUpdatedUsersDataTable()
        {
            _dtUpdatedSmtpAddress = new DataTable();
            _dtUpdatedSmtpAddress.CaseSensitive = false;
            _dtUpdatedSmtpAddress.Columns.Add("Alias", typeof(string));
            _dtUpdatedSmtpAddress.Columns.Add("Old_SMTPAddress", typeof(string));
            _dtUpdatedSmtpAddress.Columns.Add("New_SMTPAddress", typeof(string));
            _dtUpdatedSmtpAddress.Columns.Add("displayname", typeof(string));
            _dtUpdatedSmtpAddress.Columns.Add("objectid", typeof(string));
            _dtUpdatedSmtpAddress.Columns.Add("PartitionObjectID", typeof(string));
        }

        /// <summary>
        /// Runs after each binding, which regenerates the grid columns from the table: it sets
        /// headers and hides the two ID columns, and when rows exist freezes the check column,
        /// sorts by alias and lays the select-all box over the grid.
        /// </summary>
        private void AddCSVDataToGrid()
        {
            CSVdataGridView.Columns["selected"].HeaderText = "";
            CSVdataGridView.Columns["Alias"].HeaderText = "Alias";
            CSVdataGridView.Columns["Old_SMTPAddress"].HeaderText = "Old SMTP Address";
            CSVdataGridView.Columns["New_SMTPAddress"].HeaderText = "New SMTP Address";
            CSVdataGridView.Columns["displayname"].HeaderText = "Display Name";
            CSVdataGridView.Columns["objectid"].Visible = false;
            CSVdataGridView.Columns["PartitionObjectID"].Visible = false;

            // With no rows the select-all box stays hidden and the sort and layout steps are
            // skipped.
            if (CSVdataGridView.Rows.Count < 1)
            {
                lblRowsInGrid.Text = "Users in grid: 0";
                checkSelectAll.Visible = false;
                return;
            }

            CSVdataGridView.Columns["selected"].Frozen = true;
            CSVdataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            CSVdataGridView.ColumnHeadersDefaultCellStyle.Font = new Font(CSVdataGridView.Font,
                                                                            FontStyle.Bold);
            CSVdataGridView.Sort(CSVdataGridView.Columns["Alias"], ListSortDirection.Ascending);
            // Offsets of 5 pixels put the box near the grid's top-left corner, over the header of
            // the frozen check column.
            checkSelectAll.Top = CSVdataGridView.Top + 5;
            checkSelectAll.Left = CSVdataGridView.Left + 5;
            checkSelectAll.Visible = true;
            checkSelectAll.BringToFront();
            CSVdataGridView.ForceResize();

            // The count equals the matched CSV rows, since the grid allows no adding or deleting
            // of rows.
            lblRowsInGrid.Text = "Users in grid: " + CSVdataGridView.Rows.Count;

        }

        /// <summary>
        /// Writes the ticks into the table while it is unbound, then rebinds; AddCSVDataToGrid must
        /// follow because the rebind rebuilds the columns and drops the headers, hidden columns and
        /// sort.
        /// </summary>
        private void SetCheckBoxForAllUsers(bool pCheck)
        {
            this.Cursor = Cursors.WaitCursor;
            CSVdataGridView.DataSource = null;

            foreach (DataRow dr in _dtUpdatedSmtpAddress.Rows)
            {
                dr["selected"] = pCheck;
            }
            CSVdataGridView.DataSource = _dtUpdatedSmtpAddress;
            AddCSVDataToGrid();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// True if any grid row has its check cell equal to true; each cell starts as false, so
        /// none is null.
        /// </summary>
        public bool IsAtLeastOneItemSelectedForRestore()
        {
            return CSVdataGridView.Rows.Cast<DataGridViewRow>().Any(oRow => oRow.Cells["selected"].Value.Equals(true));
        }

        /// <summary>
        /// Builds one UserObjectDetails per ticked row, in the grid's displayed order; the alias
        /// and addresses come from the CSV, the display name and IDs from the matched subscriber.
        /// </summary>
        public List<UserObjectDetails> GetSelectedSMTPAddress()
        {
            var oSelectedUser = new List<UserObjectDetails>();
            foreach (DataGridViewRow oRow in CSVdataGridView.Rows)
            {
                if (oRow.Cells["selected"].Value.Equals(true))
                {
                    UserObjectDetails oUserDetails = new UserObjectDetails();
                    oUserDetails.Old_Alias = oRow.Cells["Alias"].Value.ToString();
                    oUserDetails.Old_SMTPAddress = oRow.Cells["Old_SMTPAddress"].Value.ToString();
                    oUserDetails.New_SMTPAddress = oRow.Cells["New_SMTPAddress"].Value.ToString();
                    oUserDetails.ObjectID = oRow.Cells["ObjectID"].Value.ToString();
                    oUserDetails.DisplayName = oRow.Cells["DisplayName"].Value.ToString();
                    oUserDetails.PartitionObjectID = oRow.Cells["PartitionObjectID"].Value.ToString();

                    oSelectedUser.Add(oUserDetails);
                }
            }
            return oSelectedUser;
        }
        #endregion
    }
}
