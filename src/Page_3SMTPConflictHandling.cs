using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// This page lists the subscribers chosen on page 2 with their new SMTP addresses, marks those
    /// clashing with the backup file, lets each conflict be edited, and writes all rows back.
    /// </summary>
    public class Page_3SMTPConflictHandling : Form
    {
        /// <summary>
        /// Status is a string column. The enum is stored by name and compared or parsed back by
        /// name, so renaming a member changes the stored text.
        /// </summary>
        private enum RowState
        {
            Conflict = 1,
            New = 2
        }
        private enum TableColumnNames
        {
            DisplayName ,
            Alias,
            Old_SMTPAddress,
            New_SMTPAddress,
            PartitionObjectID,
            ObjectId,
            Status,
            Description
        }

        public string CurrentlySelectedObjectId;
        public string CurrentSelectedPartitionObjectId;
        public string CurrentSelectedAlias;
        public string CurrentSmtpAddress;
        private static Calranex.Utility.FrmSplashScreen _splashScreen;
        private DataTable _dtSelectedSMTPAddressToUpdate;
        private enum MatchType
        {
            New,
            Conflict
        }
        private static Page_3SMTPConflictHandling _defaultInstance;
        public Page_3SMTPConflictHandling()
			: base()
        {
            //This call is required by the designer.
            InitializeComponent();
        }
        /// <summary>
        /// The instance is lazily created. It is reset to null on FormClosed and by Previous, so a
        /// later access builds a new form.
        /// </summary>
        public static Page_3SMTPConflictHandling Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page_3SMTPConflictHandling();
                    _defaultInstance.FormClosed += DefaultInstance_FormClosed;
                }
                return _defaultInstance;
            }
        }
        /// <summary>
        /// Closing this page by any route other than Previous ends the application through
        /// GlobalItems.FinalExit.
        /// </summary>
        private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _defaultInstance = null;
            GlobalItems.FinalExit(false);
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page_3SMTPConflictHandling));
            this.btnUpdate = new System.Windows.Forms.Button();
            this.lblConflictHandling = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.textNewSMTPAddress = new System.Windows.Forms.TextBox();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.grpUpdateBox = new System.Windows.Forms.GroupBox();
            this.labelNewSMTPAddress = new System.Windows.Forms.Label();
            this.dataGridView = new CustomDataGridView();
            this.grpUpdateBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.CSVicon11;
            this.btnUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUpdate.Location = new System.Drawing.Point(492, 375);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(101, 36);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "&Update  ";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // lblConflictHandling
            // 
            this.lblConflictHandling.AutoSize = true;
            this.lblConflictHandling.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F);
            this.lblConflictHandling.Location = new System.Drawing.Point(12, 9);
            this.lblConflictHandling.Name = "lblConflictHandling";
            this.lblConflictHandling.Size = new System.Drawing.Size(344, 22);
            this.lblConflictHandling.TabIndex = 0;
            this.lblConflictHandling.Text = "Resolve Users Conflict for SMTP Address";
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.door_back_24;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.Location = new System.Drawing.Point(598, 375);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(101, 36);
            this.btnExit.TabIndex = 6;
            this.btnExit.Text = "&Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Enabled = false;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.buttonSave.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.disk_241;
            this.buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSave.Location = new System.Drawing.Point(259, 18);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(99, 36);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "&Save    ";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // textNewSMTPAddress
            // 
            this.textNewSMTPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textNewSMTPAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.textNewSMTPAddress.Location = new System.Drawing.Point(96, 27);
            this.textNewSMTPAddress.MaxLength = 50;
            this.textNewSMTPAddress.Name = "textNewSMTPAddress";
            this.textNewSMTPAddress.Size = new System.Drawing.Size(157, 20);
            this.textNewSMTPAddress.TabIndex = 2;
            this.textNewSMTPAddress.TextChanged += new System.EventHandler(this.textNewSMTPAddress_TextChanged);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrevious.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.left_2_arrow_24;
            this.buttonPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrevious.Location = new System.Drawing.Point(385, 375);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(101, 36);
            this.buttonPrevious.TabIndex = 4;
            this.buttonPrevious.Text = "  &Previous";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(381, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Step 5: MDB Records Conflict: (Select records to resolve conflict)";
            // 
            // grpUpdateBox
            // 
            this.grpUpdateBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.grpUpdateBox.Controls.Add(this.buttonSave);
            this.grpUpdateBox.Controls.Add(this.textNewSMTPAddress);
            this.grpUpdateBox.Controls.Add(this.labelNewSMTPAddress);
            this.grpUpdateBox.Enabled = false;
            this.grpUpdateBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.grpUpdateBox.ForeColor = System.Drawing.Color.Black;
            this.grpUpdateBox.Location = new System.Drawing.Point(12, 357);
            this.grpUpdateBox.Name = "grpUpdateBox";
            this.grpUpdateBox.Size = new System.Drawing.Size(364, 62);
            this.grpUpdateBox.TabIndex = 2;
            this.grpUpdateBox.TabStop = false;
            this.grpUpdateBox.Text = "Step 6: Resolve conflicts";
            // 
            // labelNewSMTPAddress
            // 
            this.labelNewSMTPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelNewSMTPAddress.AutoSize = true;
            this.labelNewSMTPAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelNewSMTPAddress.Location = new System.Drawing.Point(6, 24);
            this.labelNewSMTPAddress.Name = "labelNewSMTPAddress";
            this.labelNewSMTPAddress.Size = new System.Drawing.Size(74, 26);
            this.labelNewSMTPAddress.TabIndex = 0;
            this.labelNewSMTPAddress.Text = "New SMTP \nAddress:";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridView.Location = new System.Drawing.Point(14, 55);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.ShowEditingIcon = false;
            this.dataGridView.Size = new System.Drawing.Size(685, 298);
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 1;
            this.dataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            // 
            // Page_3SMTPConflictHandling
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 423);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.lblConflictHandling);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grpUpdateBox);
            this.Controls.Add(this.dataGridView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(713, 461);
            this.Name = "Page_3SMTPConflictHandling";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resolve New SMTP Address Conflicts";
            this.Load += new System.EventHandler(this.Page_3SMTPConflictHandling_Load);
            this.grpUpdateBox.ResumeLayout(false);
            this.grpUpdateBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private Button btnUpdate;
        private Label lblConflictHandling;
        private Button btnExit;
        private Button buttonSave;
        private TextBox textNewSMTPAddress;
        private Button buttonPrevious;
        private Label label1;
        private GroupBox grpUpdateBox;
        private Label labelNewSMTPAddress;
        private CustomDataGridView dataGridView;

        #region Load

        /// <summary>
        /// The table must exist before ReloadData's worker fills it.
        /// </summary>
        private void Page_3SMTPConflictHandling_Load(System.Object sender, System.EventArgs e)
        {
            InitalizeDataTable();
            ReloadData();
        }
        #endregion
        #region Grid
        private void dataGridView_CellFormatting(
            System.Object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The row colour is set only when column 0 is formatted, so it is applied once per
                // row rather than once per cell. Failures here only go to the console.
                if (e.ColumnIndex == 0)
                {
                    DataGridViewRow row = this.dataGridView.Rows[e.RowIndex];
                    //If the row is in conflict, make it red
                    if (row.Cells[TableColumnNames.Status.ToString()].Value .ToString()
                        .Equals(RowState.Conflict.ToString()))
                    {
                        row.DefaultCellStyle.BackColor = Color.PaleVioletRed;
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = Color.White;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        private void dataGridView_SelectionChanged(object sender, System.EventArgs e)
        {
            // DataSource is null while ReloadData fills the table and after Previous, so selection
            // events in those windows are ignored.
            if (this.dataGridView.SelectedRows.Count < 1) return;
            if (dataGridView.DataSource == null) return;

            DataGridViewRow dataGridViewRow = this.dataGridView.SelectedRows[0];

            CurrentlySelectedObjectId = dataGridViewRow.Cells[TableColumnNames.ObjectId.ToString()].Value.ToString().Trim();
            CurrentSelectedPartitionObjectId = dataGridViewRow.Cells[TableColumnNames.PartitionObjectID.ToString()].Value.ToString().Trim();
            CurrentSelectedAlias = dataGridViewRow.Cells[TableColumnNames.Alias.ToString()].Value.ToString().Trim();
            CurrentSmtpAddress = dataGridViewRow.Cells[TableColumnNames.Old_SMTPAddress.ToString()].Value.ToString().Trim();
            RowState parsedConflictState;
            string rowState = dataGridViewRow.Cells[TableColumnNames.Status.ToString()].Value.ToString();
            // The parse ignores case. Anything that is not a RowState name is logged and leaves
            // the edit controls unchanged.
            if (!Enum.TryParse(rowState, true, out parsedConflictState))
            {
                Calranex.Utility.Logger.Log("(error) parsing user state in dataGridView_SelectionChanged on Page_3Conflicthandling.cs:" + rowState, true, true, false, false, true, false, false);
                return;
            }
            switch (parsedConflictState)
            {
                case RowState.Conflict:
                    {
                        grpUpdateBox.Enabled = true;
                        textNewSMTPAddress.Enabled = true;
                        textNewSMTPAddress.Text = dataGridViewRow.Cells[TableColumnNames.New_SMTPAddress.ToString()].Value.ToString();
                        break;
                    }
                case RowState.New:
                    {
                        // Rows already in New state cannot be edited.
                        grpUpdateBox.Enabled = false;
                        textNewSMTPAddress.Text = dataGridViewRow.Cells[TableColumnNames.New_SMTPAddress.ToString()].Value.ToString();
                        break;
                    }
                default:
                    {
                        Calranex.Utility.Logger.Log("(error) invalid user state encountered in dataGridView_SelectionChanged on FormConflictResolutionUsers.cs:" + rowState, true, true, false, false, true, false, false);
                        return;
                    }
            }
            // Setting textNewSMTPAddress.Text above raises TextChanged, which enables Save. Save
            // must therefore be disabled after the switch, or merely selecting a row would offer
            // an unedited address for saving.
            buttonSave.Enabled = false;

        }
        #endregion
        #region Buttons

        private void textNewSMTPAddress_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textNewSMTPAddress.Text))
            {
                MessageBox.Show("You must enter a string for new SMTP address", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The trimmed text is validated, while the untrimmed text is what gets checked against
            // the backup and stored.
            if (!IsValidEmail(textNewSMTPAddress.Text.Trim()))
            {
                MessageBox.Show("You must enter a valid string for new SMTP address", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            else if (!string.IsNullOrEmpty(textNewSMTPAddress.Text))
            {
                // The lookup is case-insensitive because the table sets CaseSensitive to false.
                // The selected row's own current value is also in the table, so saving an address
                // identical to it is reported as a conflict.
                if (_dtSelectedSMTPAddressToUpdate.Select("New_SMTPAddress='" + textNewSMTPAddress.Text.Trim() + "'").Length > 0)
                {
                    MessageBox.Show("Conflict within new SMTP address for subscriber.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            string overWriteDescription;
            string strShortError;

            if (ConflictsInAccessDatabase(textNewSMTPAddress.Text, CurrentSelectedPartitionObjectId,
                                                                 CurrentSelectedAlias, CurrentlySelectedObjectId,
                                                                 out overWriteDescription, out strShortError))
            {
                MessageBox.Show("Conflict on target backup file:" + overWriteDescription, "Warning",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }
            dataGridView.CurrentRow.Cells[TableColumnNames.New_SMTPAddress.ToString()].Value = textNewSMTPAddress.Text;
            dataGridView.CurrentRow.Cells[TableColumnNames.Description.ToString()].Value = string.Empty;
            dataGridView.CurrentRow.Cells[TableColumnNames.Status.ToString()].Value = RowState.New;
            buttonSave.Enabled = false;
            // Re-running the selection handler picks up the row's new New status. That closes the
            // edit group and leaves Save disabled.
            dataGridView_SelectionChanged(this, new EventArgs());
            dataGridView.Refresh();
            dataGridView.ForceResize();
            Calranex.Utility.Logger.Log("Conflict resolved for subscriber; alias :" + CurrentSelectedAlias + ", old smtp address: " + CurrentSmtpAddress + ", new smtp address: " + textNewSMTPAddress.Text, true, true, false, false, false, false, false);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            GlobalItems.FinalExit(true);
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            CurrentlySelectedObjectId = string.Empty;
            CurrentSelectedAlias = string.Empty;
            CurrentSelectedPartitionObjectId = string.Empty;
            this.dataGridView.DataSource = null;
            textNewSMTPAddress.Text = string.Empty;
            grpUpdateBox.Enabled = false;
            _defaultInstance = null;
            // The form is hidden rather than closed. Closing would raise FormClosed, whose handler
            // calls GlobalItems.FinalExit. Clearing _defaultInstance makes the next Default build
            // a fresh page.
            Hide();
            Page_2RemapSMTPAddress.Default.Show();
            // Page 2 takes over this form's position and size.
            Page_2RemapSMTPAddress.Default.Left = Left;
            Page_2RemapSMTPAddress.Default.Top = Top;
            Page_2RemapSMTPAddress.Default.Width = Width;
            Page_2RemapSMTPAddress.Default.Height = Height;
        }
        #endregion
        #region Update Subscriber

        /// <summary>
        /// There are two passes. The first refuses to write while any row is still in Conflict. The
        /// second writes row by row and returns at the first failed update, so rows before it have
        /// already been written.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            btnUpdate.Enabled = false;
            foreach (DataGridViewRow gridRow in dataGridView.Rows)
            {
                if (gridRow.Cells[TableColumnNames.Status.ToString()].Value.ToString().Equals(RowState.Conflict.ToString()))
                {
                    // Moving CurrentCell selects the conflicting row, which fires SelectionChanged
                    // and opens the edit box for it.
                    dataGridView.CurrentCell = gridRow.Cells[0];
                    MessageBox.Show(
                        "One or more subscribers selected to update have a conflict with existing items in the target backup file. Please resolve all conflicts before proceeding.",
                        "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnUpdate.Enabled = true;
                    return;
                }
            }
            foreach (DataGridViewRow gridRow in dataGridView.Rows)
            {
                string alias = gridRow.Cells[TableColumnNames.Alias.ToString()].Value.ToString().Trim();
                string old_smtpaddress = gridRow.Cells[TableColumnNames.Old_SMTPAddress.ToString()].Value.ToString().Trim();
                string new_smtpaddress = gridRow.Cells[TableColumnNames.New_SMTPAddress.ToString()].Value.ToString().Trim();
                string objectid = gridRow.Cells[TableColumnNames.ObjectId.ToString()].Value.ToString().Trim();
                // The ? placeholders are positional, so the parameter array must stay in the order
                // SMTPAddress, then objectID.
                if (Calranex.COBRAS.Backup.Editor.DirectoryBackupDatabaseFunctions.ExecuteNonQuery("Update Subscribers SET SMTPAddress =? WHERE objectID=?",
                                                                                            new object[] { new_smtpaddress, objectid }))
                {
                    Calranex.Utility.Logger.Log("Subscriber updated Successfully; alias:" + alias + ", old smtp address: " + old_smtpaddress.Trim() + ", with new smtp address: " + new_smtpaddress.Trim(), true, true, false, false, false, false, false);
                }
                else
                {
                    Calranex.Utility.Logger.Log("(error) Unable to update COBRAS backup file for more info please look into log file.", true, true, false, false, true, false, false);
                    btnUpdate.Enabled = true;
                    return;
                }
            }
            // After every row is written, page 2's CSV grid, file path and row count are cleared.
            Page_2RemapSMTPAddress.Default.checkSelectAll.Visible = false;
            Page_2RemapSMTPAddress.Default.CSVdataGridView.DataSource = null;
            Page_2RemapSMTPAddress.Default.txtCSVFileLocation.Text = string.Empty;
            Page_2RemapSMTPAddress.Default.lblRowsInGrid.Text = "Users in grid: 0";
            MessageBox.Show("COBRAS backup files updated successfully.", "Complete", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
            // The log is flushed before its error and warning counts are shown and the file is
            // opened.
            Calranex.Utility.Logger.FlushLogging();
            if (MessageBox.Show(
                string.Format(
                    "Remaping complete. {0} error(s) and {1} warning(s) encountered.  Review the log file now?",
                    Calranex.Utility.Logger.ErrorCount, Calranex.Utility.Logger.WarningCount), "Remaping Complete",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                System.Diagnostics.Process.Start("notepad.exe", Calranex.Utility.Logger.CurrentLogFileName);
            }
        }

        #endregion
        #region Helper Methods

        /// <summary>
        /// Clear removes rows but keeps columns. Calling this twice on the same table would add
        /// duplicate column names and throw.
        /// </summary>
        private void InitalizeDataTable()
        {
            if (_dtSelectedSMTPAddressToUpdate == null)
            {
                _dtSelectedSMTPAddressToUpdate = new DataTable();
            }
            else
            {
                _dtSelectedSMTPAddressToUpdate.Clear();
            }
            // This setting governs the duplicate-address Select in buttonSave_Click.
            _dtSelectedSMTPAddressToUpdate.CaseSensitive = false;
            foreach (var strColumnName in Enum.GetNames(typeof(TableColumnNames)))
            {
                _dtSelectedSMTPAddressToUpdate.Columns.Add(strColumnName, typeof(string));
            }

        }

        private void UpdateGridDisplay()
        {
            this.dataGridView.Columns[TableColumnNames.Old_SMTPAddress.ToString()].HeaderText = "Old SMTP Address";
            this.dataGridView.Columns[TableColumnNames.New_SMTPAddress.ToString()].HeaderText = "New SMTP Addres";
            this.dataGridView.Columns[TableColumnNames.DisplayName.ToString()].HeaderText = "Display Name";
            dataGridView.Columns[TableColumnNames.ObjectId.ToString()].Visible = false;
            dataGridView.Columns[TableColumnNames.PartitionObjectID.ToString()].Visible = false;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView.AutoSize = true;
            dataGridView.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(dataGridView.Font, FontStyle.Bold);
            this.dataGridView.Sort(dataGridView.Columns[TableColumnNames.Alias.ToString()], System.ComponentModel.ListSortDirection.Ascending);
            dataGridView.ForceResize();
        }
        /// <summary>
        /// The order matters. The grid is unbound before the worker fills the table, so the grid
        /// never reacts to rows added off the UI thread. ShowDialog blocks here until the worker
        /// closes the splash, and only then is the filled table bound.
        /// </summary>
        private void ReloadData()
        {
            dataGridView.DataSource = null;

            // A form closed after ShowDialog is hidden, not disposed, so this one static splash
            // can be shown again by later instances.
            if (_splashScreen == null)
            {
                _splashScreen = new Calranex.Utility.FrmSplashScreen();
            }
            System.Threading.Tasks.Task.Factory.StartNew(() => { BackgroundLoadData(); });
            _splashScreen.ShowDialog(this);

            dataGridView.DataSource = _dtSelectedSMTPAddressToUpdate;
            UpdateGridDisplay();
            _dtSelectedSMTPAddressToUpdate.Dispose();
        }	
        #endregion
        #region Background Loading

        private void BackgroundLoadData()
        {
            // Every way out of the worker, an exception included, closes the splash, or
            // ReloadData's ShowDialog never returns.
            try
            {
                string strShortError = string.Empty;
                string overWriteDescription = string.Empty;
                _dtSelectedSMTPAddressToUpdate.Clear();

                foreach (UserObjectDetails user in Page_2RemapSMTPAddress.Default.GetSelectedSMTPAddress())
                {
                    MatchType matchType;
                    // ConflictsInAccessDatabase resets both out strings on every call, so a row
                    // with no conflict gets an empty description rather than the previous user's
                    // text.
                    if (ConflictsInAccessDatabase(user.New_SMTPAddress, user.PartitionObjectID,
                                                  user.Old_Alias, user.ObjectID,
                                                  out overWriteDescription, out strShortError))
                    {
                        matchType = MatchType.Conflict;
                    }
                    else
                    {
                        matchType = MatchType.New;
                    }
                    AddUserToGrid(user.Old_Alias, user.Old_SMTPAddress, user.New_SMTPAddress, user.ObjectID, user.PartitionObjectID, user.DisplayName, strShortError, matchType);
                }
            }
            finally
            {
                CloseSplashOnMainThread();
            }
        }
        #endregion
        #region Column Management
        /// <summary>
        /// A conflict means another subscriber (a different ObjectId) in the same partition already
        /// holds the new address. It is reported only when the query yields a non-empty display
        /// name.
        /// </summary>
        private bool ConflictsInAccessDatabase(string pNewSMTPAddress, string pPartitionObjectId, string pAlias, string pExcludeObjectId,
            out string strError, out string strShortError)
        {
            strError = "";
            strShortError = "";
            string DisplayName = DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT DisplayName FROM Subscribers WHERE ObjectId <> ? AND SMTPAddress=? AND PartitionObjectID=?", true, "", new object[] { pExcludeObjectId, pNewSMTPAddress, pPartitionObjectId });
            if (!string.IsNullOrEmpty(DisplayName))
            {
                strError = "The new SMTP address conflicts with a subscriber set to be restored from backup into the selected partition" + " - display name ="+ DisplayName;
                strShortError = "New SMTP Address conflict, subscriber: " + DisplayName;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Rows.Add() puts the row in the table before its fields are set. An exception after that
        /// leaves a partly filled row, and the error is only logged.
        /// </summary>
        private void AddUserToGrid(string pAlias, string pOld_SMTPAddress, string pNew_SMTPAddress, string pObjectID, string pPartitionObjectID, string pDisplayName, string pOverwriteDescription, MatchType pMatchType)
        {
            try
            {
                DataRow dataRow = _dtSelectedSMTPAddressToUpdate.Rows.Add();
                dataRow[TableColumnNames.DisplayName.ToString()] = pDisplayName;
                dataRow[TableColumnNames.ObjectId.ToString()] = pObjectID;
                dataRow[TableColumnNames.Alias.ToString()] = pAlias;
                dataRow[TableColumnNames.Old_SMTPAddress.ToString()] = pOld_SMTPAddress;
                dataRow[TableColumnNames.New_SMTPAddress.ToString()] = pNew_SMTPAddress;
                dataRow[TableColumnNames.PartitionObjectID.ToString()] = pPartitionObjectID;
                Calranex.Utility.Logger.Log("Subscriber details; alias:" + pAlias + " and old SMTP address: " + pOld_SMTPAddress, true, true, false, false, false, false, false); 
                Calranex.Utility.Logger.Log("new SMTP address: " + pNew_SMTPAddress, true, true, false, false, false, false, false);
                switch (pMatchType)
                {
                    case MatchType.New:
                        {
                            // The enum is converted to its name by the string column, which is the
                            // form CellFormatting and btnUpdate_Click compare against.
                            dataRow[TableColumnNames.Status.ToString()] = RowState.New;
                            Calranex.Utility.Logger.Log("Status: New", true, true, false, false, false, false, false); 
                            break;
                        }
                    case MatchType.Conflict:
                        {
                            dataRow[TableColumnNames.Status.ToString()] = RowState.Conflict;
                            Calranex.Utility.Logger.Log("Status: Conflict", true, true, false, false, false, false, false); 
                            break;
                        }
                }
                dataRow[TableColumnNames.Description.ToString()] = pOverwriteDescription;
                Calranex.Utility.Logger.Log("Description: " + pOverwriteDescription, true, true, false, false, false, false, false); 
            }
            catch (Exception e)
            {
                Calranex.Utility.Logger.Log("(error) adding subscriber to grid, display name=" + pDisplayName + ", object id=" + pObjectID + "\r\nerror=" + e.Message, true, true, false, false, true, false, false);
            }
        }
        #endregion
        #region Conflict Handler
        public static bool IsValidEmail(string smtpaddress)
        {
            Regex objEmailPattern = new Regex("^([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,}|[0-9]{1,3})(\\]?)$");
            if (objEmailPattern.IsMatch(smtpaddress))
            {
                return true;
            }
            else
            {
                return false;
            } 
        }
        #endregion
 		#region Event Handlers to Split Threading
		
        /// <summary>
        /// Invoke is synchronous, so the worker waits until the splash has closed on the UI thread.
        /// </summary>
        private void CloseSplashOnMainThread()
        {
            if (_splashScreen.InvokeRequired)
            {
                MethodInvoker methodInvoker = CloseSplashOnMainThread;
                _splashScreen.Invoke(methodInvoker);
            }
            else
            {
                _splashScreen.Close();
            }
        }
 		#endregion		

    }
}
