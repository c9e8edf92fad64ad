using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
	public class Page2_RemapAliasOrExtension : System.Windows.Forms.Form
	{

		private DataTable _dtUpdatedUsers;
		public List<UserObjectDetails> oSelectedUserToUpdate;
		private static Page2_RemapAliasOrExtension _defaultInstance;
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public static Page2_RemapAliasOrExtension Default {
			get {
				// The form is created lazily on first use. Once the default instance closes, the
				// next access builds a new one.
				if (_defaultInstance == null) {
					_defaultInstance = new Page2_RemapAliasOrExtension();
					_defaultInstance.FormClosed += DefaultInstance_FormClosed;
				}

				return _defaultInstance;
			}
		}

		/// <summary>
		/// Closing the default instance ends the program through FinalExit(false); the Exit button
		/// passes true instead.
		/// </summary>
		private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
		{
			_defaultInstance = null;
			GlobalItems.FinalExit(false);
		}




		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public Page2_RemapAliasOrExtension()
		{
			InitializeComponent();
			// The first instance built becomes Default, whether it is created here or by the
			// Default getter.
			if (_defaultInstance == null) {
				_defaultInstance = this;
			}
		}



		private DataTable _mdbUsersDataTable = new DataTable();

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page2_RemapAliasOrExtension));
			this.btnSelectCSVFile = new System.Windows.Forms.Button();
			this.txtCSVFileLocation = new System.Windows.Forms.TextBox();
			this.checkSelectAll = new System.Windows.Forms.CheckBox();
			this.lblCSVView = new System.Windows.Forms.Label();
			this.groupBoxSelectCSVFile = new System.Windows.Forms.GroupBox();
			this.lblRowsInGrid = new System.Windows.Forms.Label();
			this.buttonPrevious = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.CSVdataGridView = new CustomDataGridView();
			this.groupBoxSelectCSVFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CSVdataGridView)).BeginInit();
			this.SuspendLayout();
			//
			//btnSelectCSVFile
			//
			this.btnSelectCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectCSVFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSelectCSVFile.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnSelectCSVFile.Location = new System.Drawing.Point(594, 15);
			this.btnSelectCSVFile.Name = "btnSelectCSVFile";
			this.btnSelectCSVFile.Size = new System.Drawing.Size(75, 23);
			this.btnSelectCSVFile.TabIndex = 1;
			this.btnSelectCSVFile.Text = "Browse...";
			this.btnSelectCSVFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSelectCSVFile.UseVisualStyleBackColor = true;
			this.btnSelectCSVFile.Click += new System.EventHandler(this.btnSelectCSVFile_Click);
			//
			//txtCSVFileLocation
			//
			this.txtCSVFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCSVFileLocation.BackColor = System.Drawing.SystemColors.Info;
			this.txtCSVFileLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCSVFileLocation.Location = new System.Drawing.Point(6, 17);
			this.txtCSVFileLocation.Name = "txtCSVFileLocation";
			this.txtCSVFileLocation.ReadOnly = true;
			this.txtCSVFileLocation.Size = new System.Drawing.Size(582, 20);
			this.txtCSVFileLocation.TabIndex = 0;
			this.txtCSVFileLocation.TabStop = false;
			//
			//checkSelectAll
			//
			this.checkSelectAll.AutoSize = true;
			this.checkSelectAll.Location = new System.Drawing.Point(244, 136);
			this.checkSelectAll.Name = "checkSelectAll";
			this.checkSelectAll.Size = new System.Drawing.Size(15, 14);
			this.checkSelectAll.TabIndex = 2;
			this.checkSelectAll.UseVisualStyleBackColor = true;
			this.checkSelectAll.Visible = false;
			this.checkSelectAll.CheckedChanged += new System.EventHandler(this.CheckSelectAll_CheckedChanged);
			//
			//lblCSVView
			//
			this.lblCSVView.AutoSize = true;
			this.lblCSVView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCSVView.Location = new System.Drawing.Point(12, 58);
			this.lblCSVView.Name = "lblCSVView";
			this.lblCSVView.Size = new System.Drawing.Size(287, 13);
			this.lblCSVView.TabIndex = 0;
			this.lblCSVView.Text = "Step 4: CSV Records : (Select records to update)";
			//
			//groupBoxSelectCSVFile
			//
			this.groupBoxSelectCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxSelectCSVFile.Controls.Add(this.btnSelectCSVFile);
			this.groupBoxSelectCSVFile.Controls.Add(this.txtCSVFileLocation);
			this.groupBoxSelectCSVFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxSelectCSVFile.ForeColor = System.Drawing.Color.Black;
			this.groupBoxSelectCSVFile.Location = new System.Drawing.Point(10, 7);
			this.groupBoxSelectCSVFile.Name = "groupBoxSelectCSVFile";
			this.groupBoxSelectCSVFile.Size = new System.Drawing.Size(675, 48);
			this.groupBoxSelectCSVFile.TabIndex = 0;
			this.groupBoxSelectCSVFile.TabStop = false;
			this.groupBoxSelectCSVFile.Text = "Step 3: Please select CSV file";
			//
			//lblRowsInGrid
			//
			this.lblRowsInGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblRowsInGrid.AutoSize = true;
			this.lblRowsInGrid.Location = new System.Drawing.Point(7, 375);
			this.lblRowsInGrid.Name = "lblRowsInGrid";
			this.lblRowsInGrid.Size = new System.Drawing.Size(77, 13);
			this.lblRowsInGrid.TabIndex = 0;
			this.lblRowsInGrid.Text = "Rows in grid: 0";
			//
			//buttonPrevious
			//
			this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonPrevious.Image = Calranex.COBRAS.Backup.Editor.Properties.Resources.left_2_arrow_24;
			this.buttonPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonPrevious.Location = new System.Drawing.Point(371, 375);
			this.buttonPrevious.Name = "buttonPrevious";
			this.buttonPrevious.Size = new System.Drawing.Size(101, 36);
			this.buttonPrevious.TabIndex = 3;
			this.buttonPrevious.Text = "  &Previous";
			this.buttonPrevious.UseVisualStyleBackColor = true;
			this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
			//
			//btnExit
			//
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.Image = Calranex.COBRAS.Backup.Editor.Properties.Resources.door_back_24;
			this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnExit.Location = new System.Drawing.Point(584, 375);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(101, 36);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "&Exit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			//
			//btnNext
			//
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Image = Calranex.COBRAS.Backup.Editor.Properties.Resources.arrow_24;
			this.btnNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnNext.Location = new System.Drawing.Point(478, 375);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(101, 36);
			this.btnNext.TabIndex = 4;
			this.btnNext.Text = "&Next";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			//
			//CSVdataGridView
			//
			this.CSVdataGridView.AllowUserToAddRows = false;
			this.CSVdataGridView.AllowUserToDeleteRows = false;
			this.CSVdataGridView.AllowUserToResizeColumns = false;
			this.CSVdataGridView.AllowUserToResizeRows = false;
			this.CSVdataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.CSVdataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this.CSVdataGridView.BackgroundColor = System.Drawing.SystemColors.ControlDark;
			this.CSVdataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.CSVdataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.CSVdataGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this.CSVdataGridView.Location = new System.Drawing.Point(10, 74);
			this.CSVdataGridView.MultiSelect = false;
			this.CSVdataGridView.Name = "CSVdataGridView";
			this.CSVdataGridView.ReadOnly = true;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.CSVdataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.CSVdataGridView.RowHeadersVisible = false;
			this.CSVdataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.CSVdataGridView.ShowEditingIcon = false;
			this.CSVdataGridView.Size = new System.Drawing.Size(675, 295);
			this.CSVdataGridView.StandardTab = true;
			this.CSVdataGridView.TabIndex = 2;
			this.CSVdataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CSVdataGridView_CellClick);
			this.CSVdataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CSVdataGridView_CellDoubleClick);
			//
			//Page2_RemapAliasOrExtension
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(697, 423);
			this.Controls.Add(this.lblRowsInGrid);
			this.Controls.Add(this.groupBoxSelectCSVFile);
			this.Controls.Add(this.buttonPrevious);
			this.Controls.Add(this.lblCSVView);
			this.Controls.Add(this.checkSelectAll);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.CSVdataGridView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(713, 461);
			this.Name = "Page2_RemapAliasOrExtension";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Remap Alias And/Or Primary Extension";
			this.Load += new System.EventHandler(this.Page2_RemapAliasOrExtension_Load);
			this.groupBoxSelectCSVFile.ResumeLayout(false);
			this.groupBoxSelectCSVFile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.CSVdataGridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.Button btnSelectCSVFile;
		public System.Windows.Forms.TextBox txtCSVFileLocation;
		public CustomDataGridView CSVdataGridView;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnExit;
		public System.Windows.Forms.CheckBox checkSelectAll;
		private System.Windows.Forms.Label lblCSVView;

		private System.Windows.Forms.Button buttonPrevious;
		private System.Windows.Forms.GroupBox groupBoxSelectCSVFile;
		public System.Windows.Forms.Label lblRowsInGrid;

		private void btnSelectCSVFile_Click(System.Object sender, System.EventArgs e)
		{
			string strCSVFilename = string.Empty;
			DataTable dtCSVContents = null;
			OpenFileDialog oCSVOpenFileDialog = new OpenFileDialog();
			oCSVOpenFileDialog.Title = "Select CSV file";
			oCSVOpenFileDialog.Filter = "CSV Files |*.csv";

			lblRowsInGrid.Text = "Users in grid: 0";
            // The LastSelectedCSVFolderLocation setting must be present. A blank value leaves the
            // dialog on its own default folder.
            if (System.Configuration.ConfigurationManager.AppSettings["LastSelectedCSVFolderLocation"].ToString().Trim().Length > 0)
            {
                oCSVOpenFileDialog.InitialDirectory = System.Configuration.ConfigurationManager.AppSettings["LastSelectedCSVFolderLocation"].ToString();
            }
            if (oCSVOpenFileDialog.ShowDialog() == DialogResult.OK) {
                strCSVFilename = oCSVOpenFileDialog.FileName.Trim();
				txtCSVFileLocation.Text = strCSVFilename.Trim();

				Cursor = Cursors.WaitCursor;
				// The rows of an earlier file go first, so a file refused below leaves none for Next.
				checkSelectAll.Visible = false;
				// Until a file passes every check below, the grid stays empty, so Next reports
				// that no subscriber was found.
				CSVdataGridView.DataSource = null;

				//Open CSV file and populate dataset
				if (ExtendedCSVFileFunctions.ConnectAndGetDataFromCsv(strCSVFilename, out dtCSVContents)) {

					Calranex.Utility.Logger.Log("Selected CSV file: " + strCSVFilename, true, true, false, false, false, false,
						false);

					//Check CSV for duplicate New_Alias and duplicate New_Extension
					foreach (DataRow drCSVRow in dtCSVContents.Rows) {
						string strNewAlias = drCSVRow["New_Alias"].ToString();
						if (!string.IsNullOrEmpty(strNewAlias)) {
							// The row always matches its own alias, so more than one match means
							// another row has the same new alias and the whole file is refused.
							if (dtCSVContents.Select("New_Alias = '" + strNewAlias.QuerySafe() + "'").Length > 1) {
								Calranex.Utility.Logger.Log("(error) CSV file contain's same new alias:" + strNewAlias + " associated with more then one subscribers - invalid CSV file.",
									true, true, false, false, true, false, false);
								txtCSVFileLocation.Text = string.Empty;
								Cursor = Cursors.Default;
								return;
							}
						}

						string strNewExtension = drCSVRow["New_Extension"].ToString();
						if (!string.IsNullOrEmpty(strNewExtension)) {
							//remove + sign (if needed) from new extension
							if (strNewExtension.StartsWith("+")) {
								int newExtensionLength = strNewExtension.Length;
								strNewExtension = strNewExtension.Substring(1, newExtensionLength - 1);
							}
							// The current row always matches one of the two patterns, so more than
							// one match means a duplicate.
							DataRow[] drFoundRows = dtCSVContents.Select("New_Extension LIKE '" + strNewExtension.QuerySafe() + "' OR New_Extension LIKE '+" + strNewExtension.QuerySafe() + "'");
							// The value is reloaded as written, so the error log shows it with its
							// plus sign.
							strNewExtension = drCSVRow["New_Extension"].ToString();
							if (drFoundRows.Length > 1) {
								Calranex.Utility.Logger.Log("(error) CSV file contain's same new extension:" + strNewExtension + " associated with more then one subscribers - invalid CSV file.",
									true, true, false, false, true, false, false);
								txtCSVFileLocation.Text = string.Empty;
								Cursor = Cursors.Default;
								return;
							}
						}
					}

					//Loading users in dataset from backup database
					string strQuery =
						"SELECT Subscribers.Alias, Subscribers.displayname, Subscribers.DTMFAccessId, Subscribers.objectid, Subscribers.PartitionObjectID FROM Subscribers INNER JOIN COS ON Subscribers.COSObjectID=COS.ObjectID";
					// Because of the inner join with COS, a subscriber without a matching COS row
					// is not loaded and so can never be matched.
					if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking(strQuery, out _mdbUsersDataTable)) {
						txtCSVFileLocation.Text = string.Empty;
						Calranex.Utility.Logger.Log("(error) fetching subscribers in btnSelectCSVFile_Click:" + strQuery, true, true, false,
							false, false, false, false);
						Cursor = Cursors.Default;
						return;
					}

					// Every loaded subscriber row is written to the console output and is not read
					// back.
					Console.WriteLine();
					foreach (DataRow row in _mdbUsersDataTable.Rows) {
						Console.Write("Row:");
						foreach (DataColumn col in row.Table.Columns) {
							Console.Write("{0},", row[col]);
						}
						Console.WriteLine();
					}

					//*******For Each CSV file, fill data grid with resolved users only ********* 

					InitalizeUpdatedUsersDataTable();

					// iterate each row on CSV data
					int i;
					int iCount = dtCSVContents.Rows.Count;
					for (i = 0; i < iCount; i++) {

						string strOldAlias = dtCSVContents.Rows[i]["OLD_ALIAS"].ToString().Trim();
						string strOldExtension = dtCSVContents.Rows[i]["Old_Extension"].ToString().Trim();
						string strNewAlias = dtCSVContents.Rows[i]["NEW_ALIAS"].ToString().Trim();
						// These names differ in case from the headers used in the duplicate check.
						// DataTable column lookup falls back to a case-insensitive match, so both
						// spellings resolve.
						string strNewExtension = dtCSVContents.Rows[i]["NEW_EXTENSION"].ToString().Trim();
						//Ignore the rows
						// 'Where OLD_ALIAS and Old_Extension are both empty
						// 'Where NEW_ALIAS and NEW_EXTENSION are both empty
                        if (!(string.IsNullOrEmpty(strOldAlias) & string.IsNullOrEmpty(strOldExtension)))
                        {
                            if (!(string.IsNullOrEmpty(strNewAlias) & string.IsNullOrEmpty(strNewExtension)))
                            {
                                // search alias, but escape the ' in the alias name, if if any.
                                DataRow[] drFoundRows;
                                // When both old values are given, a subscriber must match both;
                                // otherwise only the one given is used.
                                if (!string.IsNullOrEmpty(strOldAlias) & !string.IsNullOrEmpty(strOldExtension))
                                {
                                    drFoundRows = _mdbUsersDataTable.Select("ALIAS='" + strOldAlias.QuerySafe() + "' AND DTMFAccessID='" + strOldExtension.QuerySafe() + "'");
                                }
                                else if (!string.IsNullOrEmpty(strOldAlias))
                                {
                                    drFoundRows = _mdbUsersDataTable.Select("ALIAS='" + strOldAlias.QuerySafe() + "'");
                                }
                                else
                                {
                                    drFoundRows = _mdbUsersDataTable.Select("DTMFAccessID='" + strOldExtension.QuerySafe() + "'");
                                }
                                // A CSV row that matches no subscriber, or more than one, is
                                // dropped without a log entry. For example, an old extension
                                // shared by two subscribers gives two matches.
                                if (drFoundRows.Length == 1)
                                {

                                    //found 1 user which can be updated
                                    //At this point we know it's a single match on the subscribers
                                    DataRow drFoundRow = drFoundRows[0];

                                    DataRow drNewRow = _dtUpdatedUsers.NewRow();
                                    //add the important data from the csv - new alias/extension; the old alias is the
                                    //subscriber's own, as a row may be matched by its old extension alone
                                    drNewRow["Old_Alias"] = drFoundRow["Alias"].ToString();
                                    drNewRow["New_Alias"] = dtCSVContents.Rows[i]["New_Alias"].ToString();
                                    // Old_Extension is the CSV value, not the subscriber's
                                    // DTMFAccessId, so it stays empty for a row matched by alias
                                    // alone.
                                    drNewRow["Old_Extension"] = dtCSVContents.Rows[i]["Old_Extension"].ToString();
                                    drNewRow["New_Extension"] = dtCSVContents.Rows[i]["New_Extension"].ToString();
                                    //add the relevant data from the subscriber record
                                    drNewRow["displayname"] = drFoundRow["DisplayName"].ToString();
                                    drNewRow["objectid"] = drFoundRow["objectid"].ToString();
                                    drNewRow["PartitionObjectID"] = drFoundRow["PartitionObjectID"].ToString();
                                    _dtUpdatedUsers.Rows.Add(drNewRow);
                                    Calranex.Utility.Logger.Log("Subscriber to update, old alias: " + strOldAlias + " and old extension: " + strOldExtension, true, true, false, false, false, false, false);
                                    if (!string.IsNullOrEmpty(strNewAlias))
                                    {
                                        Calranex.Utility.Logger.Log("with new alias : " + strNewAlias, true, true, false, false, false, false, false);
                                    }
                                    if (!string.IsNullOrEmpty(strNewExtension))
                                    {
                                        Calranex.Utility.Logger.Log("with new extension : " + strNewExtension, true, true, false, false, false, false, false);
                                    }
                                }
                            }
                        }
					}

					//Check for no found entries and CSV file without any OLD_ALIAS entry in it
					if (_dtUpdatedUsers.Rows.Count == 0) {
						txtCSVFileLocation.Text = string.Empty;
						checkSelectAll.Visible = false;
						if (!(CSVdataGridView.DataSource == null)) {
							CSVdataGridView.DataSource = null;
						}
						Calranex.Utility.Logger.Log("(error) No good rows found in CSV file, with matching subscribers in target backup file.",
							true, true, false, false, true, false, false);
						Cursor = Cursors.Default;
						return;
					}

					//*********************************************

					//add column checkbox to the 'Update table'
					DataColumn cbColumn = new DataColumn() { DataType = typeof(bool), ColumnName = "selected", DefaultValue = false };
					// The column is added after the rows exist, so every row takes the default of
					// false; the Value.Equals(true) checks rely on it never being null.
					_dtUpdatedUsers.Columns.Add(cbColumn);
					// This puts the column first, because CellClick treats column index 0 as the
					// checkbox column.
					cbColumn.SetOrdinal(0);

					CSVdataGridView.DataSource = _dtUpdatedUsers;
					AddCSVDataToGrid();
					checkSelectAll.Checked = false;

					//dispose tables
					if (_dtUpdatedUsers != null) {
						_dtUpdatedUsers.Dispose();
					}
					if (dtCSVContents != null) {
						dtCSVContents.Dispose();
					}

					if (_mdbUsersDataTable != null) {
						_mdbUsersDataTable.Dispose();
					}
				} else {
					txtCSVFileLocation.Text = string.Empty;
				}
			}
			Cursor = Cursors.Default;
		}

		private void CheckSelectAll_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			SetCheckBoxForAllUsers(checkSelectAll.Checked);
		}

		private void CSVdataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clicks on the header row come with RowIndex -1, and clicks outside the checkbox
			// column leave the selection alone.
			if (e.ColumnIndex != 0 || e.RowIndex < 0) {
				return;
			}
			this.CSVdataGridView.Rows[e.RowIndex].Cells["selected"].Value = !this.CSVdataGridView.Rows[e.RowIndex].Cells["selected"].Value.Equals(true);
		}


		private void CSVdataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e == null || e.RowIndex < 0) {
				return;
			}
			// A double click anywhere on a data row toggles that row's selection.
			this.CSVdataGridView.Rows[e.RowIndex].Cells["selected"].Value = !this.CSVdataGridView.Rows[e.RowIndex].Cells["selected"].Value.Equals(true);
		}


		private void Page2_RemapAliasOrExtension_Load(object sender, System.EventArgs e)
		{
			CSVdataGridView.ClearSelection();
		}

		private void btnNext_Click(System.Object sender, System.EventArgs e)
		{
			//check for empty grid
			if (CSVdataGridView.Rows.Count == 0) {
				MessageBox.Show("No subscriber found - You must select a CSV file first.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			//check for user selection
			if (!IsAtLeastOneItemSelectedForRestore()) {
				MessageBox.Show("You must select at least one subscriber record before continuing.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			//update & display list of users to update (alias and/or extension) if any
			oSelectedUserToUpdate = GetSelectedUsers();
			Calranex.Utility.Logger.Log("**** Subscribers that are selected to remap alias and/or extension. ****", true, true, false, false, false, false, false);
			foreach (UserObjectDetails oUser in oSelectedUserToUpdate) {
				Calranex.Utility.Logger.Log("Subscriber: old Alias : " + oUser.Old_Alias + " and old extension : " + oUser.Old_Extension, true, true, false, false, false, false, false);
				if (!string.IsNullOrEmpty(oUser.New_Alias)) {
					Calranex.Utility.Logger.Log("with new alias :" + oUser.New_Alias, true, true, false, false, false, false, false);
				}
				if (!string.IsNullOrEmpty(oUser.New_Extension)) {
					Calranex.Utility.Logger.Log("with new extension :" + oUser.New_Extension, true, true, false, false, false, false, false);
				}
			}
			Calranex.Utility.Logger.Log("**** User action : 'Resolve New Alias and/or New Extension Conflict' ****", true, true, false, false, false,
				false, false);

			// The next page takes this window's position and size. This form is hidden, not
			// closed, so its grid and ticks remain.
			Page_3Conflicthandling.Default.Show();
			Page_3Conflicthandling.Default.Left = this.Left;
			Page_3Conflicthandling.Default.Top = this.Top;
			Page_3Conflicthandling.Default.Width = this.Width;
			Page_3Conflicthandling.Default.Height = this.Height;
			this.Hide();
		}

		private void buttonPrevious_Click(object sender, System.EventArgs e)
		{
			// Going back clears the chosen file and the grid, so a file has to be chosen again on
			// return.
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

		private void btnExit_Click(System.Object sender, System.EventArgs e)
		{
			GlobalItems.FinalExit(true);
        }


        // this will update the alias list sheet data that is displayed in a grid in the current window
        private void AddCSVDataToGrid()
        {

            // These names must match the columns built in InitalizeUpdatedUsersDataTable plus the
            // added selected column, or the indexer fails.
            CSVdataGridView.Columns["selected"].HeaderText = "";        //check box for select 
            CSVdataGridView.Columns["Old_Alias"].HeaderText = "Old Alias";
            CSVdataGridView.Columns["Old_Extension"].HeaderText = "Old Extension";
            CSVdataGridView.Columns["New_Alias"].HeaderText = "New Alias";
            CSVdataGridView.Columns["New_Extension"].HeaderText = "New Extension";
            CSVdataGridView.Columns["displayname"].HeaderText = "Display Name";
            CSVdataGridView.Columns["objectid"].Visible = false;
            CSVdataGridView.Columns["PartitionObjectID"].Visible = false;

            if (CSVdataGridView.Rows.Count < 1)
            {
                lblRowsInGrid.Text = "Users in grid: 0";
                checkSelectAll.Visible = false;
            }
            else
            {
                // Freezing keeps the checkbox column, and the select-all box placed over its
                // header, in view while the grid scrolls sideways.
                CSVdataGridView.Columns["selected"].Frozen = true;
                CSVdataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                CSVdataGridView.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(this.CSVdataGridView.Font, System.Drawing.FontStyle.Bold);
                // The sort runs after every rebind. Because the table is not case sensitive,
                // aliases sort without regard to case.
                CSVdataGridView.Sort(CSVdataGridView.Columns["Old_Alias"], System.ComponentModel.ListSortDirection.Ascending);
                // This places the select-all box 5 pixels inside the grid's top-left corner, over
                // the selected column's empty header.
                checkSelectAll.Top = CSVdataGridView.Top + 5;
                checkSelectAll.Left = CSVdataGridView.Left + 5;
                checkSelectAll.Visible = true;
                checkSelectAll.BringToFront();
                CSVdataGridView.ForceResize();
                lblRowsInGrid.Text = "Users in grid: " + CSVdataGridView.Rows.Count.ToString();
            }
        }


        private void SetCheckBoxForAllUsers(bool pCheck)
		{
			Cursor = Cursors.WaitCursor;
			// The rows are set while unbound and then rebound. Rebinding regenerates the columns,
			// so the header texts, hidden columns and sort from AddCSVDataToGrid have to be
			// applied again.
			CSVdataGridView.DataSource = null;

			foreach (DataRow oRow in _dtUpdatedUsers.Rows) {
				oRow["selected"] = pCheck;
			}

			CSVdataGridView.DataSource = _dtUpdatedUsers;
			AddCSVDataToGrid();
			Cursor = Cursors.Default;
		}

		public bool IsAtLeastOneItemSelectedForRestore()
		{
			// Every row holds a bool here, because the selected column defaults to false.
			return CSVdataGridView.Rows.Cast<DataGridViewRow>().Any(oRow => oRow.Cells["selected"].Value.Equals(true));
		}

		public List<UserObjectDetails> GetSelectedUsers()
		{
			List<UserObjectDetails> selectedUsersDetailsList = new List<UserObjectDetails>();

			foreach (DataGridViewRow dgvRow in CSVdataGridView.Rows) {
				if (dgvRow.Cells["selected"].Value.Equals(true)) {
					UserObjectDetails oUser = new UserObjectDetails();
					oUser.Old_Alias = dgvRow.Cells["Old_Alias"].Value.ToString();
					oUser.New_Alias = dgvRow.Cells["New_Alias"].Value.ToString();
					oUser.Old_Extension = dgvRow.Cells["Old_Extension"].Value.ToString();
					oUser.New_Extension = dgvRow.Cells["New_Extension"].Value.ToString();
					oUser.ObjectID = dgvRow.Cells["ObjectID"].Value.ToString();
					oUser.DisplayName = dgvRow.Cells["DisplayName"].Value.ToString();
					oUser.PartitionObjectID = dgvRow.Cells["PartitionObjectID"].Value.ToString();
					selectedUsersDetailsList.Add(oUser);
				}
			}
			return selectedUsersDetailsList;
		}

		/// <summary>
		/// A new table is built for each file, so rows from an earlier file never carry over.
		/// </summary>
		private void InitalizeUpdatedUsersDataTable()
		{
			_dtUpdatedUsers = new DataTable();
			// Comparisons in Select and in sorting on this table ignore case.
			_dtUpdatedUsers.CaseSensitive = false;
			_dtUpdatedUsers.Columns.Add("Old_Alias", typeof(string));
			_dtUpdatedUsers.Columns.Add("New_Alias", typeof(string));
			_dtUpdatedUsers.Columns.Add("Old_Extension", typeof(string));
			_dtUpdatedUsers.Columns.Add("New_Extension", typeof(string));
			_dtUpdatedUsers.Columns.Add("displayname", typeof(string));
			_dtUpdatedUsers.Columns.Add("objectid", typeof(string));
			_dtUpdatedUsers.Columns.Add("PartitionObjectID", typeof(string));
		}
	}
}
