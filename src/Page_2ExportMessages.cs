/*
 * Lets the user load messages from a backup database into a grid, tick the ones wanted, and write
 * each one into a per-alias subfolder of an export folder. On load the filter choices and a
 * default export path are set up. The Add button builds a SELECT with an optional LIKE filter,
 * fills _dataTableMessages, adds a leading boolean "selected" column and binds it to the grid.
 * UpdateGridDisplay then applies headers, sorting and the select-all box. The Extract button
 * checks the selection and the folder, and gets and validates a password (cached in
 * _securePassword) when a ticked row is secure. It then calls ExtractSingleMessage for each ticked
 * row. A single shared instance is exposed through Default and dropped when that form closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    public partial class Page_2ExportMessages : System.Windows.Forms.Form
    {
        #region Form code

        /// <summary>
        /// Backing field for Default: null until first use, and set back to null when that instance
        /// closes.
        /// </summary>
        private static Page_2ExportMessages _defaultInstance;

        /// <summary>
        /// Creates the shared form on first use; after it closes, the next access builds a new form
        /// instead of returning the closed one.
        /// </summary>
        public static Page_2ExportMessages Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page_2ExportMessages();
                    // Only the instance made here is hooked, so closing any other instance leaves
                    // this field alone.
                    _defaultInstance.FormClosed += DefaultInstance_FormClosed;
                }
                return _defaultInstance;
            }
        }

        private static void DefaultInstance_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            _defaultInstance = null;
        }

        #endregion

        /// <summary>
        /// The query result bound to the grid; AddMessagesToGrid replaces it on each Add, and
        /// SetCheckBoxForAllRows edits its rows directly.
        /// </summary>
        System.Data.DataTable _dataTableMessages = new System.Data.DataTable();
        /// <summary>
        /// Empty means no secure-message password is established; it is filled from the password
        /// dialog, cleared when validation fails, and otherwise kept for later extractions on this
        /// form.
        /// </summary>
        string _securePassword = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public Page_2ExportMessages()
        {
            InitializeComponent();
        }

        public bool IsAtLeastOneItemSelectedForExtraction()
        {
            // Any stops at the first row whose "selected" cell holds true; an empty grid gives
            // false.
            return dataGridView.Rows.Cast<DataGridViewRow>().Any(oRow => oRow.Cells["selected"].Value.Equals(true));
        }

        public bool IsAtLeastOneItemSelectedForExtractionSecure()
        {
            // True only when some row is both ticked and flagged IsSecure; the non-short-circuit &
            // reads both cells on every row it checks.
            return dataGridView.Rows.Cast<DataGridViewRow>().Any(oRow => (oRow.Cells["selected"].Value.Equals(true)) & (oRow.Cells["IsSecure"].Value.Equals(true)));
        }

        /// <summary>
        /// Reload all data
        /// </summary>
        private void ReloadData()
        {
            // empty row total
            lblRowsInGrid.Text = "Messages in grid: 0";

            // reset select all check to unchecked
            checkSelectAll.Checked = false;

            // setup combobox selection choices
            comboObjectSelectionType.Items.Clear();
            // These texts, lowercased, must match the case labels in UpdateInputOptions and
            // ButtonAddRowsToGrid_Click; reworded items fall to no case and do nothing.
            comboObjectSelectionType.Items.Add("All messages");
            comboObjectSelectionType.Items.Add("Messages for users with this string in their alias");
            comboObjectSelectionType.Items.Add("Messages with this string in their subject");
            comboObjectSelectionType.Items.Add("Messages with this string in their ani");
            // Items.Clear left the index at -1, so this raises SelectedIndexChanged, which runs
            // UpdateInputOptions and hides the filter box for "All messages".
            comboObjectSelectionType.SelectedIndex = 0;

            // control visibility
            buttonAddRowsToGrid.Visible = true;
            comboObjectSelectionType.Visible = true;
        }

        /// <summary>
        /// (routine)
        /// Update input options based on current user action
        /// </summary>
        private void UpdateInputOptions()
        {
            // Clears the filter on every choice change so text typed for one filter is not reused
            // for another.
            textGeneric.Text = "";
            // Lowercased so the match does not depend on the item's capitalisation; an unknown
            // text leaves the box as it was.
            switch (comboObjectSelectionType.Text.ToLower())
            {
                case "all messages":
                    textGeneric.Visible = false;
                    break;
                case "messages for users with this string in their alias":
                case "messages with this string in their subject":
                case "messages with this string in their ani":
                    textGeneric.Visible = true;
                    textGeneric.ReadOnly = false;
                    textGeneric.Enabled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// (routine)
        /// Update grid column headings and total searched and selected
        /// </summary>
        private void UpdateGridDisplay()
        {
            // With no data source bound there are no columns, and the name lookups below need the
            // bound columns; the query yields eleven columns once "selected" is added.
            if (dataGridView.Columns.Count < 4)
                return;

            // update column headings and position
            dataGridView.Columns["selected"].HeaderText = " ";
            dataGridView.Columns["ToAlias"].HeaderText = "To Alias";
            // Places ToAlias right after the "selected" checkbox column.
            dataGridView.Columns["ToAlias"].DisplayIndex = 1;
            dataGridView.Columns["CallerANI"].HeaderText = "Caller ANI";
            dataGridView.Columns["FromAddress"].HeaderText = "From";
            dataGridView.Columns["ArrivalTime"].HeaderText = "Arrival Time";
            dataGridView.Columns["IsSecure"].HeaderText = "Secure";
            dataGridView.Columns["SensitivityPrivate"].HeaderText = "Private";
            dataGridView.Columns["PriorityUrgent"].HeaderText = "Urgent";

            // hide the index key
            dataGridView.Columns["index"].Visible = false;

            // check if we have no rows
            if (dataGridView.Rows.Count < 1)
            {
                // empty row total
                lblRowsInGrid.Text = "Messages in grid: 0";
                // The select-all box is hidden whenever the grid has no rows, so it can't act on
                // nothing.
                checkSelectAll.Visible = false;
                return;
            }

            // freeze the selected checkbox colum
            dataGridView.Columns["selected"].Frozen = true;

            // make column headers uniform and non-resizable
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // A bold copy of the grid's own font, applied to every header.
            dataGridView.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(this.dataGridView.Font, System.Drawing.FontStyle.Bold);

            // Orders grid rows by alias ascending; this is the order the extraction loop later
            // walks.
            dataGridView.Sort(dataGridView.Columns["ToAlias"], System.ComponentModel.ListSortDirection.Ascending);

            // update select all position and make visible
            checkSelectAll.Top = this.dataGridView.Top + 5;
            // Puts the select-all box over the header cell of the first, frozen "selected" column
            // so it acts as a header checkbox.
            checkSelectAll.Left = this.dataGridView.Left + 5;
            checkSelectAll.Visible = true;
            checkSelectAll.BringToFront();

            // update row total
            lblRowsInGrid.Text = "Messages in grid: " + dataGridView.Rows.Count.ToString();
        }

        /// <summary>
        /// (routine)
        /// Sets the selected checkbox on all rows in the grid
        /// </summary>
        /// <param name="pCheck"></param>
        private void SetCheckBoxForAllRows(bool pCheck)
        {
            // Shows a wait cursor while every row is rewritten.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Unbinds before editing the table. Rebinding regenerates the columns with default
            // headers, which is why UpdateGridDisplay runs again afterwards.
            dataGridView.DataSource = null;
            foreach (System.Data.DataRow oRow in _dataTableMessages.Rows)
            {
                oRow["selected"] = pCheck;
            }
            // Binds the same table that AddMessagesToGrid bound, now with every "selected" value
            // set to pCheck.
            dataGridView.DataSource = _dataTableMessages;
            this.UpdateGridDisplay();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// (routine)
        /// Adds the message rows to the grid
        /// </summary>
        /// <param name="pToAliasFilter"></param>
        /// <param name="pSubjectFilter"></param>
        /// <param name="pAniFilter"></param>
        private void AddMessagesToGrid(string pToAliasFilter = "", string pSubjectFilter = "", string pAniFilter = "")
        {


            // create sql statement based on an optional parameters
            string oSqlSelect = "SELECT index, toAlias, Subject, fromAddress, CallerANI, ArrivalTime, [Read], IsSecure, SensitivityPrivate, PriorityUrgent " +
                "FROM Messages";
            // WHERE is added once if any filter is non-empty; ButtonAddRowsToGrid_Click passes at
            // most one non-empty filter, so one condition follows.
            if ((pToAliasFilter.Length > 0) | (pSubjectFilter.Length > 0) | (pAniFilter.Length > 0))
            {
                oSqlSelect += " WHERE ";
            }
            if (pToAliasFilter.Length > 0)
            {
                // Quotes are doubled and % wraps the text, so a filter of O'Ne gives ToAlias LIKE
                // '%O''Ne%', which matches the text anywhere in the alias.
                oSqlSelect += string.Format(" ToAlias LIKE '%{0}%'", pToAliasFilter.Replace("'", "''"));
            }
            if (pSubjectFilter.Length > 0)
            {
                oSqlSelect += string.Format(" Subject LIKE '%{0}%'", pSubjectFilter.Replace("'", "''"));
            }
            if (pAniFilter.Length > 0)
            {
                oSqlSelect += string.Format(" CallerANI LIKE '%{0}%'", pAniFilter.Replace("'", "''"));
            }

            // populate data table
            DirectoryBackupDatabaseFunctions.FillDataTableBlocking(oSqlSelect, out _dataTableMessages);

            // add selected column
            System.Data.DataColumn selectedColumn = new System.Data.DataColumn()
            {
                DataType = typeof(bool),
                ColumnName = "selected"
            };
            // Every fetched row starts ticked, so a fresh result is fully selected by default.
            selectedColumn.DefaultValue = true;
            // The column exists only in memory; it is never part of the SQL result.
            _dataTableMessages.Columns.Add(selectedColumn);
            // Putting it first is what DataGridView_CellClick relies on when it treats column
            // index 0 as the checkbox.
            selectedColumn.SetOrdinal(0); // Sets 'selected' column to the front.


            // bind results to the grid
            if (_dataTableMessages.Rows.Count == 0)
            {
                // An empty result unbinds the grid, leaving no columns, so UpdateGridDisplay
                // returns at its column-count check.
                dataGridView.DataSource = null;
                lblRowsInGrid.Text = "Messages in grid: 0";

                // There are no rows to select, so the select-all box is hidden.
                checkSelectAll.Visible = false;
            }
            else
            {
                // The sort is set on the view, but the grid is bound to the view's Table, the
                // table itself; the visible order comes from the Sort call in UpdateGridDisplay.
                _dataTableMessages.DefaultView.Sort = "[ToAlias] asc";
                dataGridView.DataSource = _dataTableMessages.DefaultView.Table;

                // Read after binding, so the count is the number of grid rows created from the
                // table.
                lblRowsInGrid.Text = "Messages in grid: " + dataGridView.Rows.Count.ToString();

            }

            // select all checkboxes
            checkSelectAll.Checked = true;

            // format the result grid
            UpdateGridDisplay();


        }

        /// <summary>
        /// Extract a single message using the primary key
        /// </summary>
        private void ExtractSingleMessage(int pMessageIndex)
        {

            // Declared outside the try so the finally block can dispose it on every exit,
            // including the early returns.
            System.Data.OleDb.OleDbDataReader oDataReader = null;
            try
            {
                string extractionFileExtension;
                // Message backups store a zip that is unpacked later; other backups store the
                // audio directly as a wav.
                if (DirectoryBackupDatabaseFunctions.IsConnectionMessageBackup)
                    extractionFileExtension = "zip";
                else
                    extractionFileExtension = "wav";

              
                // The index is an int, so the query holds only digits, e.g. SELECT * FROM Messages
                // WHERE Index=42.
                DirectoryBackupDatabaseFunctions.OpenDataReader("SELECT * FROM Messages WHERE Index=" + pMessageIndex, out oDataReader);
                // A missing row is logged and skipped; the caller's loop goes on to the next
                // message.
                if (oDataReader == null || !oDataReader.HasRows)
                {
                    Calranex.Utility.Logger.Log("(error) invalid message index passed to ExtractSingleMessage:" + pMessageIndex);
                    return;
                }

                // Only the first row is read, since the index identifies one message.
                oDataReader.Read();

                // test if a valid password if message is secure
                bool oIsSecure;
                // The value is parsed from its string form; a value that doesn't parse, such as an
                // empty string, leaves oIsSecure false.
                bool.TryParse(oDataReader.GetValue(oDataReader.GetOrdinal("IsSecure")).ToString(), out oIsSecure);
                // Guards direct calls without a password; the extract button normally sets and
                // validates one before the loop.
                if ((oIsSecure) && (String.IsNullOrEmpty(_securePassword)))
                {
                    Calranex.Utility.Logger.Log("(error) secure message passed to ExtractSingleMessage with no secure password established - skipping index=" + pMessageIndex); return;
                }


                string oToAlias = oDataReader.GetValue(oDataReader.GetOrdinal("ToAlias")).ToString();
                // One folder per recipient alias, e.g. export folder C:\Out and alias jdoe give
                // C:\Out\jdoe.
                string oMessagesDirectory = string.Format("{0}\\{1}", txtExportLocation.Text, oToAlias);

                // check if user sub folder exists, create it if it does not exist
                if (!System.IO.Directory.Exists(oMessagesDirectory))
                {
                    try
                    {
                        // Created only when missing; a failure skips this message after logging.
                        System.IO.Directory.CreateDirectory(oMessagesDirectory);
                    }
                    catch (Exception ex)
                    {
                        Calranex.Utility.Logger.Log("(error) creating sub folder in ExtractSingleMessage:" + ex, alsoSendToConsole: true);
                        return;
                    }
                }

                // A new GUID per file keeps several messages for the same alias from overwriting
                // each other, e.g. C:\Out\jdoe\{guid}.wav.
                string oMessageFile = string.Format("{0}\\{1}\\{2}.{3}", txtExportLocation.Text, oToAlias, Guid.NewGuid(), extractionFileExtension);

                // extract message
                if (!DirectoryBackupDatabaseFunctions.UnPackBlobFromMdb(oDataReader, "MessageAttachment", oMessageFile))
                {
                    // Nothing more is done for this message; later ones still run.
                    Calranex.Utility.Logger.Log("(error) extracting message - skipping message");
                    return;
                }


                // The secure flag read above is passed on to the unzip step, and the unzipped
                // files land in the alias folder.
                if (DirectoryBackupDatabaseFunctions.IsConnectionMessageBackup)
                {
                    // unzip attached zip file and delete the zip
                    if (!DirectoryBackupDatabaseFunctions.UnzipFile(oMessageFile, oMessagesDirectory, oIsSecure, true))
                    {
                        // Logged only; the user is not told which message failed.
                        Calranex.Utility.Logger.Log("ZIP file failed to extract properly - skipping message");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Breaks into an attached debugger; otherwise the error is only logged, so one bad
                // message does not end the extraction loop.
                if (System.Diagnostics.Debugger.IsAttached) { System.Diagnostics.Debugger.Break(); }
                Calranex.Utility.Logger.Log("(error) in ExtractSingleMessage on Page_2ExportMessages:" + ex);
            }
            finally
            {
                // Runs for every exit path, including the early returns inside the try.
                if (oDataReader != null) { oDataReader.Dispose(); }
            }
        }


        //
        // MAIN RANDOM EVENTS AREA
        //

        /// <summary>
        /// Add Rows to Grid
        /// </summary>
        private void ButtonAddRowsToGrid_Click(object sender, EventArgs e)
        {
            // Sends the filter text to the parameter matching the chosen option; an empty text box
            // adds no WHERE, so it returns every message, the same as "All messages".
            switch (comboObjectSelectionType.Text.ToLower())
            {
                case "all messages":
                    AddMessagesToGrid();
                    break;
                case "messages for users with this string in their alias":
                    AddMessagesToGrid(textGeneric.Text);
                    break;
                case "messages with this string in their subject":
                    AddMessagesToGrid("", textGeneric.Text);
                    break;
                case "messages with this string in their ani":
                    AddMessagesToGrid("", "", textGeneric.Text);
                    break;
            }

        }

        /// <summary>
        /// Form load
        /// </summary>
        private void Page_2ExportMessages_Load(object sender, EventArgs e)
        {
            // Runs again through the SelectedIndexChanged event when ReloadData sets the index to
            // 0.
            UpdateInputOptions();
            ReloadData();

            // Defaults to a Messages folder beside the executable; ButtonExtractMessages_Click
            // creates it if it is missing.
            txtExportLocation.Text = System.IO.Directory.GetParent(System.Windows.Forms.Application.ExecutablePath).ToString() + "\\Messages";
        }

        /// <summary>
        /// select or unselect all check boxes in the grid
        /// </summary>
        private void CheckSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires when code changes Checked, as in AddMessagesToGrid, which then rewrites
            // every row's "selected" value.
            SetCheckBoxForAllRows(checkSelectAll.Checked);
        }

        /// <summary>
        /// User Action Selections Changed
        /// </summary>
        private void ComboObjectSelectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows or hides the filter box for the new choice and clears its text.
            UpdateInputOptions();
        }

        /// <summary>
        /// DatagridView Cell Click
        /// </summary>
        private void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // logic here is 0 the selected columns is always the 0 index in this form and -1 is column heading
            if ((e.ColumnIndex != 0) | (e.RowIndex == -1))
                return;

            // Column 0 is the "selected" column because of SetOrdinal(0) in AddMessagesToGrid;
            // header clicks (row -1) are ignored, and the value is flipped by hand because the
            // grid is read-only.
            dataGridView.Rows[e.RowIndex].Cells["selected"].Value = !(dataGridView.Rows[e.RowIndex].Cells["selected"].Value.Equals(true));
        }

        /// <summary>
        /// DatagridView Double Click
        /// </summary>
        private void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e == null) || (e.RowIndex == -1))
                return;

            // A double-click on any column of a data row flips the row's tick.
            dataGridView.Rows[e.RowIndex].Cells["selected"].Value = !(dataGridView.Rows[e.RowIndex].Cells["selected"].Value.Equals(true));
        }

        /// <summary>
        /// Exit
        /// </summary>
        private void BtnExit_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, where GlobalItems.FinalExit can cancel it.
            this.Close();
        }

        /// <summary>
        /// Previous
        /// </summary>
        private void ButPrevious_Click(object sender, EventArgs e)
        {
            // Clears this page's results so it shows an empty grid when opened again.
            checkSelectAll.Visible = false;
            comboObjectSelectionType.SelectedIndex = 0;
            dataGridView.DataSource = null;
            lblRowsInGrid.Text = "Messages in grid: 0";

            // Hidden rather than closed, so Default keeps this instance along with its export path
            // and cached password.
            this.Hide();
            Page_1SelectUserAction.Default.Show();
            // The previous page takes this page's position and size so the switch does not move
            // the window.
            Page_1SelectUserAction.Default.Left = this.Left;
            Page_1SelectUserAction.Default.Top = this.Top;
            Page_1SelectUserAction.Default.Width = this.Width;
            Page_1SelectUserAction.Default.Height = this.Height;
        }

        /// <summary>
        /// Extract the selected messages to the export folder
        /// </summary>
        private void ButtonExtractMessages_Click(object sender, EventArgs e)
        {
            // check that at least one a row is selected
            if (!this.IsAtLeastOneItemSelectedForExtraction())
            {
                // Nothing is extracted unless at least one row is ticked.
                System.Windows.Forms.MessageBox.Show("You need to select at least one message for extraction");
                return;
            }

            // check that export location is populated
            if (String.IsNullOrEmpty(txtExportLocation.Text))
            {
                // Blocks extraction when no export folder is set.
                System.Windows.Forms.MessageBox.Show("You need to select a location for messages to be extracted to.");
                return;
            }

            // check if folder exists
            if (!System.IO.Directory.Exists(txtExportLocation.Text))
            {
                try
                {
                    // Creates the whole path if missing; a failure is logged and extraction stops
                    // with no message box.
                    System.IO.Directory.CreateDirectory(txtExportLocation.Text);
                }
                catch (Exception ex)
                {
                    Calranex.Utility.Logger.Log("Failed creating directory for extraction location in buttonExtractMessages_Click:" + ex, alsoSendToConsole: true);
                    return;
                }
            }

            // The password step runs only when a ticked row is secure; plain selections skip it.
            if (IsAtLeastOneItemSelectedForExtractionSecure())
            {
                // check for valid password
                if (String.IsNullOrEmpty(_securePassword))
                {
                    // The dialog appears only when no password is cached from an earlier
                    // extraction.
                    using (FormGatherSecureMessagePassword oForm = new FormGatherSecureMessagePassword())
                    {
                        if (oForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            _securePassword = oForm.SecureMessagePassword;
                        }
                        else
                        {
                            // Cancelling the dialog stops the whole extraction, including
                            // non-secure messages.
                            MessageBox.Show("You must provide a secure message password to extract secure messages.  Either provide a valid password or unselect secure messages for extraction.");
                            return;
                        }
                    }
                }

                // Checked on every extraction, cached or new; a wrong one is cleared so the next
                // try prompts again.
                if (!DirectoryBackupDatabaseFunctions.IsSecureMessagePasswordValid(_securePassword))
                {
                    MessageBox.Show("Password entered does not match the password used to backup secure messages.");
                    this._securePassword = "";
                    return;
                }
            }

            // Walks the grid rows, so messages are written in the grid's alias order; each failure
            // is logged inside ExtractSingleMessage and the loop continues.
            foreach (DataGridViewRow oRow in dataGridView.Rows)
            {
                if (oRow.Cells["selected"].Value.Equals(true))
                {
                    // The unboxing cast needs the hidden index cell to hold an Int32.
                    this.ExtractSingleMessage((int)oRow.Cells["index"].Value);
                }
            }

            // ask to view output folder
            if (MessageBox.Show("Message extraction complete.  View output folder now?", "Export Complete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Opens Explorer on the export folder.
                System.Diagnostics.Process.Start("explorer.exe", txtExportLocation.Text);
            }
        }

        /// <summary>
        /// Select export folder button pressed
        /// </summary>
        private void btnSelectCSVFile_Click(object sender, EventArgs e)
        {
            // Opens the browser at the current export path.
            this.folderBrowserDialog.SelectedPath = this.txtExportLocation.Text;
            // Cancelling keeps the existing path.
            if (this.folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;

            txtExportLocation.Text = this.folderBrowserDialog.SelectedPath;
        }
    }
}
