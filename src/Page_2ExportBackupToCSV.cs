/*
 * Lets the user pick subscribers from a directory backup database and write them to a CSV file
 * whose "new" columns are left empty. On load, ReloadData fills the search-type combo and builds
 * the column layout of _mdbDataTable. The Add button then fills that table and binds it to the
 * grid in one of two ways. Three search types run one parameterized SELECT. The extension-range
 * type runs AddUsersByExtensionRange on a worker task, which adds matches one at a time through
 * AddSubscriberByObjectId and AddUserToGrid, while a modal splash blocks the UI. Export copies the
 * ticked grid rows into DtSelectedRecords, asks GenerateCSVFileName for a path, and
 * ExportUserFromMdbToCsvFile writes one quoted line per row.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq;
using System.Configuration;
using Calranex.Utility;
using System.Threading.Tasks;


namespace Calranex.COBRAS.Backup.Editor
{
	/// <summary>
	/// Wizard page reached from and returning to Page_1SelectUserAction; the instance used for
	/// navigation is shared through the static Default property.
	/// </summary>
	public class Page_2ExportBackupToCSV : System.Windows.Forms.Form
	{
		/// <summary>
		/// Snapshot of the ticked grid rows taken at export time. Only the Old_ columns are filled;
		/// the New_ columns stay empty and come out as "" in the CSV. It is created on the first
		/// GetSelectedRecords call and cleared on later calls.
		/// </summary>
		protected DataTable DtSelectedRecords;

		#region "Constructors"

		/// <summary>
		/// Created on the first extension-range search and reused after that. It is shown modally
		/// while the worker task runs and closed by CloseSplashOnMainThread.
		/// </summary>
		private static FrmSplashScreen _splashScreen;
		/// <summary>
		/// ObjectIDs already added during the current extension-range search, so each subscriber
		/// enters _mdbDataTable at most once. Cleared at the start of every range search.
		/// </summary>
		private readonly List<string> _objectIdList = new List<string>();
		#endregion

		#region "Properties"

		#region "Private Properties" 

		//The DataTable for storing MDB records from Directory.mdb
		private DataTable _mdbDataTable = new DataTable();

		// The CSV directory containing generated CSV file.
		private string CurrentCsvFileName { get; set; }

		#endregion "Properties"

		#endregion

		/// <summary>
		/// The first instance built becomes the default instance, unless Default has already
		/// created one.
		/// </summary>
		public Page_2ExportBackupToCSV()
		{
			// This call is required by the designer.
			InitializeComponent();

			// Add any initialization after the InitializeComponent() call.
			if (_defaultInstance == null)
				_defaultInstance = this;
		}


		#region "Default instance"

		/// <summary>
		/// Backing field for Default; set by the constructor or by Default itself, and cleared on
		/// close.
		/// </summary>
		private static Page_2ExportBackupToCSV _defaultInstance;

		/// <summary>
		/// Lazily creates the shared page. Only an instance created here gets the FormClosed
		/// handler that resets the field and runs the final exit.
		/// </summary>
		public static Page_2ExportBackupToCSV Default
		{
			get
			{
				if (_defaultInstance == null)
				{
					_defaultInstance = new Page_2ExportBackupToCSV();
					_defaultInstance.FormClosed += DefaultInstance_FormClosed;
				}
				return _defaultInstance;
			}
		}

		private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Cleared so the next Default access builds a fresh form instead of returning the
			// closed one.
			_defaultInstance = null;
			GlobalItems.FinalExit(false);
		}
		#endregion

		#region "UI event handlers"

		/// <summary>
		/// Starts the folder dialog at the last saved folder. It then puts the chosen folder in the
		/// text box with a trailing backslash and saves that folder to the exe config for later
		/// runs.
		/// </summary>
		private void btnBrowse_Click(System.Object sender, System.EventArgs e)
		{
			folderCSVBrowser.Description = "Select CSV file destination";
			if (ConfigurationManager.AppSettings["LastSelectedCSVFolderLocation"].ToString().Trim().Length > 0)
			{
				folderCSVBrowser.SelectedPath = ConfigurationManager.AppSettings["LastSelectedCSVFolderLocation"].ToString();
			}
			if (folderCSVBrowser.ShowDialog() == DialogResult.Cancel)
				return;

			// GenerateCSVFileName appends the file name directly to this text, so it must end in a
			// backslash. For example, "C:\Out" becomes "C:\Out\", and the file becomes
			// "C:\Out\UnityDBData_...CSV".
			if (folderCSVBrowser.SelectedPath.EndsWith("\\"))
			{
				txtCSVFileLocation.Text = folderCSVBrowser.SelectedPath;
			}
			else
			{
				txtCSVFileLocation.Text = folderCSVBrowser.SelectedPath + "\\";
			}
			try
			{
				Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
				// The key is removed first, so the Add below writes a single fresh entry for it.
				config.AppSettings.Settings.Remove("LastSelectedCSVFolderLocation");
				config.AppSettings.Settings.Add("LastSelectedCSVFolderLocation", txtCSVFileLocation.Text.Trim());
				config.Save(ConfigurationSaveMode.Modified);
				// Without the refresh, later reads of ConfigurationManager.AppSettings in this run
				// would still return the cached old folder.
				ConfigurationManager.RefreshSection("appSettings");
			}
			catch (Exception ex)
			{
				// A failed save is only logged; the text box already holds the chosen folder, so
				// export still works in this session.
				Logger.Log("(error) saving last selected CSV folder location in btnBrowse_Click on Page_2ExportBackupToCSV:" + ex.Message, true, true, false, false, false, false, false);
			}
		}

		//Page_2ExportBackupToCSV_Load used to initialize form values
		private void Page_2ExportBackupToCSV_Load(object sender, System.EventArgs e)
		{
			btnExport.Enabled = true;
			// Fills the combo and prepares _mdbDataTable's columns before the first Add click.
			ReloadData();
		}

		#region "Button event handlers"

		private void Page_2ExportBackupToCSV_FormClosing(object sender, FormClosingEventArgs e)
		{
			//When the user exit by clicking "x" on the form. We need to execute the code for exiting application functionality as per the current implementation.
			if (GlobalItems.FinalExit(true) == false)
			{
				// Cancelling the close keeps the form open when FinalExit(true) reports that the
				// exit should not go ahead.
				e.Cancel = true;
				return;
			}
		}

		private void CheckSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckBoxForAllUsers(checkSelectAll.Checked); //Check all checkbox is clicked directly.
		}

		/// <summary>
		/// Only clicks in the first column toggle a row, and that column is "selected" because the
		/// grid column is moved to ordinal 0. The header row (index -1) is ignored.
		/// </summary>
		private void ExportCSVGrid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Make sure the clicked row/column is valid
			if (e.ColumnIndex != 0 || e.RowIndex < 0)
				return;
			// A cell holding DBNull or false is not equal to true, so either flips to checked. The
			// grid is read-only, so ticks change only through this handler, the double-click
			// handler and SetCheckBoxForAllUsers.
			ExportCSVGrid.Rows[e.RowIndex].Cells["selected"].Value = !ExportCSVGrid.Rows[e.RowIndex].Cells["selected"].Value.Equals(true);
		}

		private void ExportCSVGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			//failsafe
			if (e == null || e.RowIndex < 0)
				return;
			// Unlike a single click, a double click in any column of a data row toggles the tick.
			ExportCSVGrid.Rows[e.RowIndex].Cells["selected"].Value = !ExportCSVGrid.Rows[e.RowIndex].Cells["selected"].Value.Equals(true);
		}

		/// <summary>
		/// Checks run in a fixed order: rows loaded, output folder chosen, at least one row ticked.
		/// Only then are the rows copied and written. A successful write disables Export until
		/// buttonPrevious turns it back on.
		/// </summary>
		private void btnExport_Click(System.Object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;

			if (ExportCSVGrid.DataSource == null)
			{
				buttonAddRowsToGrid.Focus();
				MessageBox.Show("You must load subscriber records first by clicking on Add button, before proceeding.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				Cursor = Cursors.Default;
				return;
			}

			//---
			//Check for CSV file location
			if (txtCSVFileLocation.Text.Trim() == string.Empty)
			{
				MessageBox.Show("You must select a output root folder for CSV file.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				Cursor = Cursors.Default;
				return;
			}

			//---
			//Check if subscriber has been selected. Perform Export action for any other value.
			if (IsAtLeastOneItemSelectedForRestore() == true)
			{
				// Must run before ExportUserFromMdbToCsvFile, which only reads DtSelectedRecords.
				GetSelectedRecords();
			}
			else
			{
				MessageBox.Show("No subscriber selected to export. You must select atleast one subscriber record before continuing.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				Cursor = Cursors.Default;
				return;
			}
			if ((DtSelectedRecords != null) && (DtSelectedRecords.Rows.Count != 0))
			{

				if (ExportUserFromMdbToCsvFile() == true)
				{
					if ((DtSelectedRecords != null))
						DtSelectedRecords.Dispose();

					if (MessageBox.Show("Complete -view CSV file?", "Complete", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// CurrentCsvFileName holds the full path that GenerateCSVFileName built
						// for this export.
						System.Diagnostics.Process.Start("notepad.exe", CurrentCsvFileName);
					}
					btnExport.Enabled = false;
				}
			}
			else
			{
				MessageBox.Show("(error) while getting selected records from data grid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Cursor = Cursors.Default;
			// Reached only after the three checks above pass; the early returns skip the flush.
			Logger.FlushLogging();
		}

		private void comboObjectSelectionType_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateInputOptions();
		}

		#endregion

		/// <summary>
		/// Loads rows into the grid for the chosen search type. The three query-based types share
		/// one base SELECT that inner-joins COS, so a subscriber without a matching COS row is
		/// never listed. The range type goes through the worker and returns early.
		/// </summary>
		private void buttonAddRowsToGrid_Click(object sender, System.EventArgs e)
		{
			_mdbDataTable.Clear();

			lblRowsInGrid.Text = "Users in grid: 0";
			Cursor = Cursors.WaitCursor;

			// Searching to be performed on columns Subscribers.Alias, Subscribers.displayname, Subscribers.SMTPAddress, and Subscribers.DTMFAccessId in Subscribers JOIN COS table.
			string sSQLQuery = "SELECT Subscribers.Alias, Subscribers.displayname, Subscribers.SMTPAddress, Subscribers.DTMFAccessId FROM Subscribers INNER JOIN COS ON Subscribers.COSObjectID=COS.ObjectID";
			// Values are bound in list order to the "?" placeholders added to the query below.
			List<object> queryParams = new List<object>();
			// Add stays disabled while a search runs, so a second click cannot start another one.
			buttonAddRowsToGrid.Enabled = false;
			ExportCSVGrid.DataSource = null;
			checkSelectAll.Checked = false;
			checkSelectAll.Visible = false;
			string sortByColumn;
			// The combo text is lowercased so it matches these lowercase labels whatever the case
			// of the items added in ReloadData.
			switch (comboObjectSelectionType.Text.ToLower())
			{
				case "all users":
					// Sort column names are read by position from whatever table _mdbDataTable
					// holds right now: the table set up by InitalizeMDBDataTable or an earlier
					// result, both in the column order of the query below after "selected".
					sortByColumn = _mdbDataTable.Columns[1].ColumnName;
					break;
				case "users with this extension":
					if (textGeneric.Text.Length == 0)
					{
						MessageBox.Show("You must enter a search pattern (use semicolon(;) as a seperator) to search as an extension for subscribers.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						Cursor = Cursors.Default;
						textGeneric.Focus();
						buttonAddRowsToGrid.Enabled = true;
						return;
					}
					// Index 4 is the extension column, the last of the four query columns after
					// "selected".
					sortByColumn = _mdbDataTable.Columns[4].ColumnName;

					// Searching to be performed on columns Subscribers.Alias, Subscribers.displayname, Subscribers.SMTPAddress, and Subscribers.DTMFAccessId in Subscribers JOIN COS table.
					string[] patterns = textGeneric.Text.Trim().Split(';');
					string whereCondition = string.Empty;
					int count = patterns.Length;
					whereCondition = "(";
					foreach (string pattern in patterns)
					{
						// count equals patterns.Length only on the first pass, so only the first
						// term goes in without " OR ".
						if (patterns.Length == 1 || count == patterns.Length)
						{
							whereCondition += "Subscribers.DTMFAccessID LIKE ?";
						}
						else
						{
							whereCondition += " OR Subscribers.DTMFAccessID LIKE ?";
						}
						queryParams.Add(pattern.Trim());
						count--;
					}
					whereCondition += ")";
					// Example result: base SELECT + " WHERE (Subscribers.DTMFAccessID LIKE ?);"
					// when a single pattern is given.
					sSQLQuery = sSQLQuery + " WHERE " + whereCondition.Trim() + ";";
					break;
				case "users with this string in their alias":
					// Searching to be performed on columns Subscribers.Alias, Subscribers.displayname, Subscribers.SMTPAddress, and Subscribers.DTMFAccessId in Subscribers JOIN COS table.
					if (string.IsNullOrEmpty(textGeneric.Text))
					{
						MessageBox.Show("You must enter a string to search as an alias for subscribers. ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						textGeneric.Focus();
						Cursor = Cursors.Default;
						buttonAddRowsToGrid.Enabled = true;
						return;
					}
					else
					{
						sortByColumn = _mdbDataTable.Columns[1].ColumnName;
						sSQLQuery = sSQLQuery + " WHERE Subscribers.alias LIKE ?";
						// The trimmed, lowercased text is wrapped in % so any alias containing it
						// matches. For example, "Ann" becomes "%ann%".
						queryParams.Add("%" + textGeneric.Text.Trim().ToLower() + "%");
					}
					break;
				case "users in this extension range":
					// A fresh range search starts with an empty dedupe list.
					_objectIdList.Clear();
					if (textExtLow.Text.Length == 0)
					{
						MessageBox.Show("You must enter a number for the low extension value.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						textExtLow.Focus();
						buttonAddRowsToGrid.Enabled = true;
						Cursor = Cursors.Default;
						return;
					}
					if (textExtHigh.Text.Length == 0)
					{
						MessageBox.Show("You must enter a number for the high extension value.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						textExtHigh.Focus();
						buttonAddRowsToGrid.Enabled = true;
						Cursor = Cursors.Default;
						return;
					}
					ulong iExtensionLow;
					ulong iExtensionHigh;
					// Only unsigned whole numbers parse. For example, "-5" or "12a" is rejected
					// here and the box is cleared.
					if (!ulong.TryParse(textExtLow.Text, out iExtensionLow))
					{
						textExtLow.Text = string.Empty;
						textExtLow.Focus();
						MessageBox.Show("Only numbers are allowed for the low extension range value.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						buttonAddRowsToGrid.Enabled = true;
						Cursor = Cursors.Default;
						return;
					}
					if (!ulong.TryParse(textExtHigh.Text, out iExtensionHigh))
					{
						textExtHigh.Text = string.Empty;
						textExtHigh.Focus();
						MessageBox.Show("Only numbers are allowed for the high extension range value.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						buttonAddRowsToGrid.Enabled = true;
						Cursor = Cursors.Default;
						return;
					}
					// Low must not exceed high; equal values are accepted and search a single
					// extension.
					if ((iExtensionLow > iExtensionHigh) || (iExtensionLow < 0) || (iExtensionHigh < 0))
					{
						textExtLow.Text = string.Empty;
						textExtHigh.Text = string.Empty;
						textExtLow.Focus();
						MessageBox.Show("The low extension value must be lower than the high extension value.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						buttonAddRowsToGrid.Enabled = true;
						Cursor = Cursors.Default;
						return;
					}

					//---
					//Process the input by asking to display the splash form and waiting for the search to complete.
					//Create new form if not already created
					if ((_splashScreen == null))
					{
						_splashScreen = new FrmSplashScreen();
					}
					//Process extension range in a seperate thread.
					Task.Factory.StartNew(() => AddUsersByExtensionRange(iExtensionLow, iExtensionHigh));

					// Returns only when CloseSplashOnMainThread closes the splash.
					_splashScreen.ShowDialog(this);
					if (_mdbDataTable.Rows.Count == 0)
					{
						lblRowsInGrid.Text = "Users in grid: 0";
						textExtLow.Focus();
						MessageBox.Show("No subscriber found under specified extension range. Retry with another extension range.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						try
						{
							checkSelectAll.Visible = true;
							// The extension column holds strings, so this sort is textual: "100"
							// sorts before "20".
							_mdbDataTable.DefaultView.Sort = "[" + _mdbDataTable.Columns[4].ColumnName + "] asc";
							ExportCSVGrid.DataSource = _mdbDataTable.DefaultView.Table;
							AddMDBDataToGrid();
						}
						catch (Exception ex)
						{
							Logger.Log("(error) binding dataset to grid in buttonAddRowsToGrid_Click on Page_2ExportBackupToCSV:" + ex.Message, true, true, false, false, true, false, false);
						}
					}
					buttonAddRowsToGrid.Enabled = true;
					Cursor = Cursors.Default;
					// The range path has already bound and shown its result, so it returns before
					// the query-based code below.
					return;

				default:
					Logger.Log("(error) invalid user selection encountered in buttonAddRowsToGrid_Click on Page_2ExportBackupToCSV:", true, true, false, false, false, false, false);
					buttonAddRowsToGrid.Enabled = true;
					Cursor = Cursors.Default;
					return;
			}

			//Check Sql Query Variable
			if (sSQLQuery.Length == 0)
			{
				Logger.Log("(error) empty sql query passed to on buttonAddRowsToGrid_Click", true, true, false, false, false, false, false);
				return;
			}
			//Fill the addressbook user datatable with the records found and populate the grid
			ExportCSVGrid.DataSource = _mdbDataTable;
			AddMDBDataToGrid();
			// The out parameter replaces _mdbDataTable with a new table whose columns come from
			// the query. Parameters fill the "?" marks in order.
			if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking(sSQLQuery, out _mdbDataTable, false, queryParams.ToArray()))
			{
				Logger.Log("(error) fetching users in buttonAddRowsToGrid_Click: ' " + sSQLQuery + " ' on Page_2ExportBackupToCSV", true, true, false, false, false, false, false);
				buttonAddRowsToGrid.Enabled = true;
				Cursor = Cursors.Default;
				return;
			}
			//Add checkbox selected column
			var datacol = new DataColumn
			{
				DataType = typeof(bool),
				ColumnName = "selected"
			};
			// The query result has no "selected" column, so one is added here and moved to the
			// front.
			_mdbDataTable.Columns.Add(datacol);
			// Moving it to ordinal 0 shifts the four query columns to indices 1 to 4. The
			// sortByColumn indices and the column-0 test in CellClick rely on that layout.
			datacol.SetOrdinal(0);
			if (_mdbDataTable.Rows.Count == 0)
			{
				ExportCSVGrid.DataSource = null;
				lblRowsInGrid.Text = "Users in grid: 0";
				checkSelectAll.Visible = false;
				textGeneric.Focus();
				MessageBox.Show("No subscribers found. Please retry with another value.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				// Column names come from the query result, so bracketing them keeps the sort
				// expression valid for any name.
				_mdbDataTable.DefaultView.Sort = "[" + sortByColumn + "] asc";
				ExportCSVGrid.DataSource = _mdbDataTable.DefaultView.Table;
				AddMDBDataToGrid();
				// With AllowUserToAddRows off, the grid's row count equals the number of
				// subscribers found.
				lblRowsInGrid.Text = "Users in grid: " + ExportCSVGrid.Rows.Count;
			}
			if (_mdbDataTable != null)
				_mdbDataTable.Dispose();
			Cursor = Cursors.Default;
			buttonAddRowsToGrid.Enabled = true;
		}


		/// <summary>
		/// Resets this page's selection controls and shows page 1 at the same position and size.
		/// Setting SelectedIndex to 0 raises SelectedIndexChanged when the index changes, which
		/// hides the search inputs through UpdateInputOptions.
		/// </summary>
		private void buttonPrevious_Click(System.Object sender, System.EventArgs e)
		{
			//Reset main window controls and variables
			CurrentCsvFileName = string.Empty;
			btnExport.Enabled = true;
			checkSelectAll.Visible = false;
			comboObjectSelectionType.SelectedIndex = 0;
			//Clear Export Grid Item
			ExportCSVGrid.DataSource = null;
			lblRowsInGrid.Text = "Users in grid: 0";
			Hide();
			// Page 1 takes this form's bounds so the wizard appears to stay in place.
			Page_1SelectUserAction.Default.Show();
			Page_1SelectUserAction.Default.Left = Left;
			Page_1SelectUserAction.Default.Top = Top;
			Page_1SelectUserAction.Default.Width = Width;
			Page_1SelectUserAction.Default.Height = Height;
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			// Closing runs FormClosing, which asks GlobalItems.FinalExit(true) whether to go
			// ahead.
			Close();
		}

		#endregion 

		#region "UI Related functions"

		/// <summary>
		/// Rebuilds the search-type list. The item texts must match the case labels in
		/// buttonAddRowsToGrid_Click (lowercased there) and in UpdateInputOptions (compared as
		/// written).
		/// </summary>
		private void ReloadData()
		{
			checkSelectAll.Checked = false;
			lblRowsInGrid.Text = "Users in grid: 0";
			comboObjectSelectionType.Items.Clear();
			comboObjectSelectionType.Items.Add("All users");
			comboObjectSelectionType.Items.Add("Users with this extension");
			comboObjectSelectionType.Items.Add("Users in this extension range");
			comboObjectSelectionType.Items.Add("Users with this string in their alias");

			// Raises SelectedIndexChanged, so UpdateInputOptions sets which inputs are visible.
			comboObjectSelectionType.SelectedIndex = 0;
			comboObjectSelectionType.Visible = true;
			buttonAddRowsToGrid.Visible = true;
			if (ConfigurationManager.AppSettings["LastSelectedCSVFolderLocation"].ToString().Trim().Length > 0)
			{
				txtCSVFileLocation.Text = ConfigurationManager.AppSettings["LastSelectedCSVFolderLocation"].ToString().Trim();
			}
			// Gives _mdbDataTable its column layout so that "All users" can read a sort column by
			// index on the first Add.
			InitalizeMDBDataTable();
		}

		/// <summary>
		/// Relabels the bound columns by name and places the select-all box over the header of the
		/// frozen first column. The grid must already be bound to a table with these five columns.
		/// </summary>
		private void AddMDBDataToGrid()
		{
			//disable resize
			ExportCSVGrid.Columns["selected"].HeaderText = "";
			ExportCSVGrid.Columns["ALIAS"].HeaderText = "Alias";
			ExportCSVGrid.Columns["DTMFAccessID"].HeaderText = "Extension";
			ExportCSVGrid.Columns["DisplayName"].HeaderText = "Display Name";
			ExportCSVGrid.Columns["SMTPAddress"].HeaderText = "SMTP Address";
			ExportCSVGrid.Columns["selected"].Frozen = true;
			ExportCSVGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			ExportCSVGrid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(ExportCSVGrid.Font, System.Drawing.FontStyle.Bold);
			// A 5-pixel offset from the grid's top-left corner puts the check box over the
			// "selected" column header, whose header text is blanked above.
			checkSelectAll.Top = ExportCSVGrid.Top + 5;
			checkSelectAll.Left = ExportCSVGrid.Left + 5;
			checkSelectAll.Visible = true;
			checkSelectAll.BringToFront();
			ExportCSVGrid.ForceResize();
			// Counts the grid rows, which match the bound table's rows because users cannot add
			// rows.
			lblRowsInGrid.Text = "Users in grid: " + ExportCSVGrid.Rows.Count;
		}


		/// <summary>
		/// Sets the tick on every row of _mdbDataTable. The grid is unbound during the loop and
		/// then rebound straight to the table.
		/// </summary>
		private void SetCheckBoxForAllUsers(bool pCheck)
		{
			Cursor = Cursors.WaitCursor;
			ExportCSVGrid.DataSource = null;
			//Note: this grid shoud not be sorted.
			foreach (DataRow mdbRow in _mdbDataTable.Rows)
			{
				// Writes to the table rows, not the grid cells, so rows that a view sort has
				// reordered are all covered.
				mdbRow["selected"] = pCheck;
			}
			ExportCSVGrid.DataSource = _mdbDataTable;
			AddMDBDataToGrid();
			Cursor = Cursors.Default;
		}
		#endregion

		#region "Export related functions"

		public bool IsAtLeastOneItemSelectedForRestore()
		{
			// True if any grid row's "selected" cell holds true; DBNull counts as unticked. An
			// empty grid gives false.
			return ExportCSVGrid.Rows.Cast<DataGridViewRow>().Any(oRow => oRow.Cells["selected"].Value.Equals(true));
		}

		/// <summary>
		/// Copies alias, extension and SMTP address from each ticked grid row, in the grid's
		/// displayed order. The schema is built only once; later calls clear the rows and keep the
		/// columns.
		/// </summary>
		public void GetSelectedRecords()
		{
			if (DtSelectedRecords == null)
			{
				DtSelectedRecords = new System.Data.DataTable();
				DtSelectedRecords.Columns.Add("Old_Alias");
				DtSelectedRecords.Columns.Add("New_Alias");
				DtSelectedRecords.Columns.Add("Old_Extension");
				DtSelectedRecords.Columns.Add("New_Extension");
				DtSelectedRecords.Columns.Add("Old_SMTPAddress");
				DtSelectedRecords.Columns.Add("New_SMTPAddress");
			}
			else DtSelectedRecords.Clear();
			foreach (DataGridViewRow dr in ExportCSVGrid.Rows)
			{
				if (dr.Cells["selected"].Value.Equals(true))
				{
					DataRow drNew = DtSelectedRecords.NewRow();
					// A DBNull cell becomes "" through ToString, so missing values reach the CSV
					// as empty quoted fields.
					drNew["Old_Alias"] = dr.Cells["Alias"].Value.ToString();
					drNew["Old_Extension"] = dr.Cells["DTMFAccessID"].Value.ToString();
					drNew["Old_SMTPAddress"] = dr.Cells["SMTPAddress"].Value.ToString();
					DtSelectedRecords.Rows.Add(drNew);
				}
			}
		}

        /// <summary>
        /// Function used to generate a CSV file name based upon the Unity Directory Backup file.
        /// The full path of the CSV file is stored in CurrentCsvFileName.
        /// </summary>
        private string GenerateCSVFileName()
        {
            string sCsvFileName = string.Empty;
            string modifiedTime;
            // The server name read here also selects the VersionInfo row whose BackupStartTime
            // names the file.
            string UnityServerName = DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("Select UnityServerName from VersionInfo");
            //Generate CSV file name based upon Unity Server Name and Directory BAckup date.
            if (!string.IsNullOrEmpty(UnityServerName))
            {
                // Convert.ToDateTime parses the value with the current culture when the query
                // returns a string.
                DateTime dBackupTime = Convert.ToDateTime(DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("Select BackupStartTime from VersionInfo where UnityServerName=?", false, "", UnityServerName));
                modifiedTime = string.Format("{0:yyMMdd_HH_mm_ss}", dBackupTime);
            }
            else
            {
                Logger.Log("(error) unable to read Connection server name from backup file in GenerateCSVFileName on Page_2ExportBackupToCSV.cs", true, true, false, false, true, false, false);
                return string.Empty;
            }
            // Every dot in the server name and time becomes an underscore. For example, server
            // "s.x" gives "UnityDBData_s_x_" followed by the backup time in the yyMMdd_HH_mm_ss
            // pattern and ".CSV". In that pattern, HH is the 24-hour clock.
            sCsvFileName = ("UnityDBData_" + UnityServerName.Trim() + "_" + modifiedTime.Trim()).Replace(".", "_") + ".CSV";

            //Check if the CSV file already exists, asks the user if should overwrite it.
            CurrentCsvFileName = txtCSVFileLocation.Text.Trim() + sCsvFileName;
            // An existing file is deleted only after the user agrees; answering No ends the export
            // with an empty result.
            if (File.Exists(CurrentCsvFileName))
            {
                //If the user replies No, then cancel writing to file.
                if (MessageBox.Show("CSV file already exists. Do you want to over write it?", "CSV File Exists!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return string.Empty;
                }

                //Overwrite existing file
                try
                {
                    // If the delete fails, for example because the file is open elsewhere, the
                    // export stops here with an empty result.
                    File.Delete(CurrentCsvFileName);
                }
                catch (Exception ex)
                {
                    Logger.Log(string.Format("(error) unable to delete existing CSV file. File Name= [{0}], Error={1}", CurrentCsvFileName, ex.Message), true, true, false, false, true, false, false);
                    return string.Empty;
                }
            }
            Logger.Log("CSV file name: " + sCsvFileName, true, true, false, false, false, false, false);
            Logger.Log("CSV file location: " + txtCSVFileLocation.Text.Trim(), true, true, false, false, false, false, false);
            // Returns the same path it stored in CurrentCsvFileName; the caller only checks
            // whether it is empty.
            return CurrentCsvFileName;
        }

        /// <summary>
        /// Exports user data from MDB to CSV file format.
        /// </summary>
        public bool ExportUserFromMdbToCsvFile()

        {
            CurrentCsvFileName = string.Empty;
            System.IO.StreamWriter sw = null;
            // An empty name covers three cases: no server name, overwrite declined, or delete
            // failed. In each case nothing is written.
            if (String.IsNullOrEmpty(GenerateCSVFileName()))
            {
                return false;
            }

            try
            {
                // FileMode.Create creates the file or truncates an existing one.
                sw = new System.IO.StreamWriter(new System.IO.FileStream(CurrentCsvFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write));
            }
            catch (System.IO.IOException ex)
            {
                Logger.Log("(error) IOException on file open in ExportUserFromMdbToCsvFile: " + ex.Message, true, true, false, false, true, false, false);
                // Clearing the folder makes the next Export click stop at the folder check until
                // Browse is used again.
                txtCSVFileLocation.Text = string.Empty;
                checkSelectAll.Checked = false;
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) Exception on file open in ExportUserFromMdbToCsvFile: " + ex.Message, true, true, false, false, true, false, false);
                txtCSVFileLocation.Text = string.Empty;
                checkSelectAll.Checked = false;
                return false;
            }
            Logger.Log("** Processing subscribers list: **", true, true, false, false, false, false, false);

            //Add a CSV file header.
            sw.WriteLine("OLD_ALIAS,NEW_ALIAS,OLD_EXTENSION,NEW_EXTENSION,OLD_SMTPADDRESS,NEW_SMTPADDRESS");

            foreach (System.Data.DataRow dr in DtSelectedRecords.Rows)
            {
                // The lowercase names still find the Old_ columns because DataRow falls back to a
                // case-insensitive column match. A row with alias "a1", extension "100" and
                // address "x" becomes "a1","","100","","x","".
                StringBuilder sbLine = new StringBuilder("\"" + dr["old_alias"].ToString() + "\"");
                sbLine.Append(",\"\",");
                sbLine.Append("\"" + dr["old_extension"].ToString() + "\"");
                sbLine.Append(",\"\",");
                sbLine.Append("\"" + dr["old_smtpaddress"].ToString() + "\"");
                sbLine.Append(",\"\"");
                try
                {
                    sw.WriteLine(sbLine);
                    Logger.Log("    Subscriber; Old alias: " + dr["Old_Alias"].ToString() + ", old extension: " + dr["Old_Extension"].ToString() + ", old smtp address: " + dr["Old_SMTPAddress"].ToString(), true, true, false, false, false, false, false);
                }
                catch (System.IO.IOException ex)
                {
                    Logger.Log("IOException on file write in ExportUserFromMdbToCsvFile:" + ex.Message, true, true, false, false, true, false, false);
                    txtCSVFileLocation.Text = string.Empty;
                    checkSelectAll.Checked = false;
                    // The writer is closed before returning. Lines already written stay in the
                    // file on disk.
                    sw.Close();
                    return false;
                }
                catch (Exception ex)
                {
                    Logger.Log("Exception on file write in ExportUserFromMdbToCsvFile:" + ex.Message, true, true, false, false, true, false, false);
                    txtCSVFileLocation.Text = string.Empty;
                    checkSelectAll.Checked = false;
                    sw.Close();
                    return false;
                }
            }
            //Clear main variables
            sw.Close();
            Logger.Log("** Export Complete **", true, true, false, false, false, false, false);
            return true;
        }



        //Update controls based upon the selection of the combobox.
        //Shows actual controls on click, and hides those not required.
        private void UpdateInputOptions() 
        {
            // Every input is hidden first, and each case then shows only the controls it needs.
            textExtLow.Visible = false;
            textExtHigh.Visible = false;
            labelExtRangeTo.Visible = false;
            labelExtParttenInfo.Visible = false;
            textGeneric.Visible = false;
            // This comparison is case-sensitive, unlike the lowercase switch in
            // buttonAddRowsToGrid_Click, so it relies on the exact item texts from ReloadData.
            switch (comboObjectSelectionType.Text.Trim())
            {
                case "Users with this extension":
                    textGeneric.Text = string.Empty;
                    textGeneric.Visible = true;
                    labelExtParttenInfo.Visible = true;
                    break;
                case "Users with this string in their alias":
                    textGeneric.Text = string.Empty;
                    textGeneric.Visible = true;
                    textGeneric.ReadOnly = false;
                    textGeneric.Enabled = true;
                    break;
                case "Users in this extension range":
                    textExtLow.Text = string.Empty;
                    textExtHigh.Text = string.Empty;
                    textExtHigh.Visible = true;
                    textExtLow.Visible = true;
                    labelExtRangeTo.Visible = true;
                    break;
                case "All users":
                    break;
                default:
                    Logger.Log("(error) invalid user selection encountered in UpdateInputOptions on Page_2ExportBackupToCSV.cs:", true, true, false, false, false, false, false);
                    break;
            }
        }

        #endregion

        #region "Subscribers retrieval functions"

        /// <summary>
        /// Add all users whose extension exist between the low and high extension range given the Inputs.
        /// </summary>
        private void AddUsersByExtensionRange(ulong pExtensionStart, ulong pExtensionEnd)
        {
            // Every way out of the worker, a failed query or an exception included, closes the
            // splash, or the caller's ShowDialog never returns.
            try
            {
                // Repeats the caller's low/high check; the finally block still closes the splash
                // on this early return.
                if (pExtensionEnd < pExtensionStart)
                {
                    Logger.Log("(error) invalid extension ranges passed to AddUsersbyExtensionRange on Page_2ExportBackupToCSV. Low=" + pExtensionStart + ", high=" + pExtensionEnd, true, true, false, false, false, false, false);
                    return;
                }
                //Clear existing datatable data and setup the datatable columns
                InitalizeMDBDataTable();
                checkSelectAll.Checked = false;
                System.Data.DataTable Dtbl;
                // Reads every subscriber without the COS join. The per-match lookup in
                // AddSubscriberByObjectId joins COS, so a subscriber without a COS row is dropped
                // there.
                if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking("SELECT ObjectID, DTMFAccessID FROM Subscribers", out Dtbl))
                {
                    Logger.Log("(error) fetching users for extension check in AddUsersByExtensionRange in Page_2ExportBackupToCSV:", true, true, false, false, false, false, false);
                    return;
                }
                ulong iExtension;

                foreach (DataRow drow in Dtbl.Rows)
                {
                    // For the range 100–200, "150" is added, "1500" is skipped, and "15a" is
                    // logged and skipped.
                    if (!ulong.TryParse(drow["DTMFAccessID"].ToString(), out iExtension))
                    {
                        Logger.Log("(error) converting extension to unsigned long in AddUserByExtensionRange on Page_2ExportBackupToCSV:" + drow["DTMFAccessId"].ToString(), true, true, false, false, false, false, false);
                        //Do not process this user and continue with next
                    }
                    else if ((iExtension <= pExtensionEnd) & (iExtension >= pExtensionStart))
                    {
                        // Each match runs its own query by ObjectID, so the number of queries
                        // grows with the number of matches.
                        AddSubscriberByObjectId(drow["ObjectId"].ToString());
                    }
                }
                Dtbl.Dispose();
            }
            finally
            {
                // Runs on every exit from the worker, so ShowDialog in buttonAddRowsToGrid_Click
                // always returns.
                CloseSplashOnMainThread();
            }
        }

        /// <summary>
        /// Adds a single subscriber to the data grid based on the input object id.
        /// </summary>
        /// <param name="pSubscriberObjectId"></param>
        private bool AddSubscriberByObjectId(string pSubscriberObjectId)
        {
            //Check called parameters
            if (string.IsNullOrEmpty(pSubscriberObjectId))
            {
                // An empty ID is logged and skipped; the caller's loop goes on with the next row.
                Logger.Log("Empty SubscriberObjectID passed into AddSubscriberByObjectID on Page_2ExportBackupToCSV", true, true, false, false, false, false, false);
                return false;
            }

            //Query database to retrieve directory subscriber with the matching ObjectId
            Logger.Log("[debug] AddSubscriberByObjectID - Searching for user by ObjectID=" + pSubscriberObjectId, true, true, false, true, false, false, false);

            DataTable dtresults;
            bool bResult = false; //assume fail

            string querystring = "SELECT Subscribers.Alias, Subscribers.displayname, Subscribers.SMTPAddress, Subscribers.DTMFAccessId FROM Subscribers INNER JOIN COS ON Subscribers.COSObjectID=COS.ObjectID WHERE Subscribers.Objectid=?";

            // The ObjectID fills the single "?" in the query.
            if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking(querystring, out dtresults, false, pSubscriberObjectId))
            {
                Logger.Log("(error) Error querying database for user based on ObjectID returned from search in AddSubscriberByObjectID on Page_2ExportBackupToCSV:" + pSubscriberObjectId, true, true, false, false, false, false, false);
                if (dtresults != null)
                    dtresults.Dispose();
                return false;
            }
            // A row is added only when the joined query returns exactly one row. No row, such as a
            // subscriber with no COS match, leaves bResult false.
            if (dtresults.Rows.Count == 1)
            {
                //Add the returned user to the grid
                DataRow dr = dtresults.Rows[0];
                AddUserToGrid(dr["Alias"].ToString(), dr["DTMFAccessID"].ToString(), dr["DisplayName"].ToString(), dr["SMTPAddress"].ToString(), pSubscriberObjectId);
                bResult = true;
            }
            dtresults.Dispose();
            return bResult;
        }

        private void AddUserToGrid(string pAlias, string pExtension, string pDisplayName, string pSMTPAddress, string pObjectId)
        {
            // An ObjectID already in the list is logged and skipped, so repeats from the source
            // query add one row.
            if (_objectIdList.Contains(pObjectId))
            {
                Logger.Log("Duplicate subscriber encountered in AddUserToGrid on Page_2ExportBackupToCSV, Alias=" + pAlias + ", Display Name=" + pDisplayName + ", OBjectID=" + pObjectId + "\r\nSkipping row", true, true, false, false, false, false, false);
                return;
            }

            // The ID is recorded before the row is added, so an ID whose row add fails still
            // counts as seen.
            _objectIdList.Add(pObjectId);
            //Add user to main datatable MDBDataTable
            try
            {
                // Rows.Add() with no values appends a row of defaults, and the fields are then set
                // by name.
                DataRow dRow = _mdbDataTable.Rows.Add();
                dRow["selected"] = false;
                dRow["ALIAS"] = pAlias;
                dRow["DTMFAccessID"] = pExtension;
                dRow["DisplayName"] = pDisplayName;
                dRow["SMTPAddress"] = pSMTPAddress;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) adding user to grid, Alias=" + pAlias + ", Display Name=" + pDisplayName + ", OBjectID=" + pObjectId + "\r\nerror=" + ex.Message, true, true, false, false, true, false, false);
            }
        }

        /// <summary>
        /// Purpose: A function that will setup the data table columns for the subscriber grid, in the
        /// order of the search query, as the sort columns are picked by index
        /// </summary>
        private void InitalizeMDBDataTable()
        {
            //Check if we have been called with a previously cleared table to re-use
            if (_mdbDataTable.Columns.Contains("selected"))
            {
                // Keeps the existing columns and their order, and drops only the rows.
                _mdbDataTable.Clear();
                return;
            }
            //Setup the datatable and its columns
            _mdbDataTable.CaseSensitive = false;
            // The column order must follow the query's column order after "selected", because sort
            // columns are read by index 1 and 4.
            _mdbDataTable.Columns.Add("selected", typeof(bool), "");
            _mdbDataTable.Columns.Add("alias", typeof(string));
            _mdbDataTable.Columns.Add("displayname", typeof(string));
            _mdbDataTable.Columns.Add("smtpaddress", typeof(string));
            _mdbDataTable.Columns.Add("dtmfaccessid", typeof(string));
        }

        private void CloseSplashOnMainThread()
        {
            // When called on the worker thread, it runs itself again on the splash's UI thread
            // through Invoke and returns.
            if (_splashScreen.InvokeRequired)
            {
                _splashScreen.Invoke(new MethodInvoker(CloseSplashOnMainThread));
                return;
            }
            // A form shown with ShowDialog is hidden rather than disposed when closed, so the same
            // static splash can be shown again on the next range search.
            _splashScreen.Close();
        }
        #endregion

        #region "Windows Form Designer generated code"

        private System.ComponentModel.IContainer components;
        private CustomDataGridView ExportCSVGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOldAlias;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOldExtension;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOldSMTPAddress;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.FolderBrowserDialog folderCSVBrowser;
        private System.Windows.Forms.Label lblMDBView;
        private System.Windows.Forms.CheckBox checkSelectAll;
        private System.Windows.Forms.ComboBox comboObjectSelectionType;
        /// <summary>
        /// MaxLength 20 matches the 20 digits of ulong.MaxValue. A 20-digit value above that
        /// maximum still fails TryParse.
        /// </summary>
        private System.Windows.Forms.TextBox textExtLow;
        private System.Windows.Forms.Label labelExtParttenInfo;
        private System.Windows.Forms.Button buttonAddRowsToGrid;
        private System.Windows.Forms.TextBox textGeneric;
        private System.Windows.Forms.Label lblRowsInGrid;
        private System.Windows.Forms.Button buttonPrevious;
        private System.Windows.Forms.GroupBox groupBoxSelectCSVFile;
        private System.Windows.Forms.TextBox textExtHigh;
        private System.Windows.Forms.Label labelExtRangeTo;
        public System.Windows.Forms.TextBox txtCSVFileLocation;
        private System.Windows.Forms.Button btnBrowse;

        /// <summary>
        /// Disposes the designer's components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires events. The grid is ReadOnly with EditProgrammatically, so
        /// ticks change only through the click handlers and SetCheckBoxForAllUsers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page_2ExportBackupToCSV));
            this.folderCSVBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.lblMDBView = new System.Windows.Forms.Label();
            this.checkSelectAll = new System.Windows.Forms.CheckBox();
            this.comboObjectSelectionType = new System.Windows.Forms.ComboBox();
            this.textExtLow = new System.Windows.Forms.TextBox();
            this.labelExtParttenInfo = new System.Windows.Forms.Label();
            this.textGeneric = new System.Windows.Forms.TextBox();
            this.lblRowsInGrid = new System.Windows.Forms.Label();
            this.groupBoxSelectCSVFile = new System.Windows.Forms.GroupBox();
            this.txtCSVFileLocation = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.textExtHigh = new System.Windows.Forms.TextBox();
            this.labelExtRangeTo = new System.Windows.Forms.Label();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.buttonAddRowsToGrid = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.ExportCSVGrid = new CustomDataGridView();
            this.groupBoxSelectCSVFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExportCSVGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMDBView
            // 
            this.lblMDBView.AutoSize = true;
            this.lblMDBView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMDBView.Location = new System.Drawing.Point(7, 91);
            this.lblMDBView.Name = "lblMDBView";
            this.lblMDBView.Size = new System.Drawing.Size(286, 13);
            this.lblMDBView.TabIndex = 0;
            this.lblMDBView.Text = "Step 4: MDB Records : (Select records to export)";
            // 
            // checkSelectAll
            // 
            this.checkSelectAll.AutoSize = true;
            this.checkSelectAll.Location = new System.Drawing.Point(292, 150);
            this.checkSelectAll.Name = "checkSelectAll";
            this.checkSelectAll.Size = new System.Drawing.Size(15, 14);
            this.checkSelectAll.TabIndex = 7;
            this.checkSelectAll.UseVisualStyleBackColor = true;
            this.checkSelectAll.Visible = false;
            this.checkSelectAll.CheckedChanged += new System.EventHandler(this.CheckSelectAll_CheckedChanged);
            // 
            // comboObjectSelectionType
            // 
            this.comboObjectSelectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboObjectSelectionType.FormattingEnabled = true;
            this.comboObjectSelectionType.Location = new System.Drawing.Point(5, 62);
            this.comboObjectSelectionType.Name = "comboObjectSelectionType";
            this.comboObjectSelectionType.Size = new System.Drawing.Size(222, 21);
            this.comboObjectSelectionType.TabIndex = 2;
            this.comboObjectSelectionType.SelectedIndexChanged += new System.EventHandler(this.comboObjectSelectionType_SelectedIndexChanged);
            // 
            // textExtLow
            // 
            this.textExtLow.Location = new System.Drawing.Point(243, 63);
            this.textExtLow.MaxLength = 20;
            this.textExtLow.Name = "textExtLow";
            this.textExtLow.Size = new System.Drawing.Size(129, 20);
            this.textExtLow.TabIndex = 3;
            this.textExtLow.Visible = false;
            // 
            // labelExtParttenInfo
            // 
            this.labelExtParttenInfo.AutoSize = true;
            this.labelExtParttenInfo.ForeColor = System.Drawing.Color.Brown;
            this.labelExtParttenInfo.Location = new System.Drawing.Point(289, 89);
            this.labelExtParttenInfo.Name = "labelExtParttenInfo";
            this.labelExtParttenInfo.Size = new System.Drawing.Size(408, 13);
            this.labelExtParttenInfo.TabIndex = 0;
            this.labelExtParttenInfo.Text = "Enter an extension search patterns and use semicolon(;) as a seperator e.g. 43%;99%";
            this.labelExtParttenInfo.Visible = false;
            // 
            // textGeneric
            // 
            this.textGeneric.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textGeneric.Location = new System.Drawing.Point(243, 63);
            this.textGeneric.MaxLength = 120;
            this.textGeneric.Name = "textGeneric";
            this.textGeneric.Size = new System.Drawing.Size(192, 20);
            this.textGeneric.TabIndex = 3;
            this.textGeneric.Visible = false;
            // 
            // lblRowsInGrid
            // 
            this.lblRowsInGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRowsInGrid.AutoSize = true;
            this.lblRowsInGrid.Location = new System.Drawing.Point(12, 524);
            this.lblRowsInGrid.Name = "lblRowsInGrid";
            this.lblRowsInGrid.Size = new System.Drawing.Size(77, 13);
            this.lblRowsInGrid.TabIndex = 0;
            this.lblRowsInGrid.Text = "Rows in grid: 0";
            // 
            // groupBoxSelectCSVFile
            // 
            this.groupBoxSelectCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSelectCSVFile.Controls.Add(this.txtCSVFileLocation);
            this.groupBoxSelectCSVFile.Controls.Add(this.btnBrowse);
            this.groupBoxSelectCSVFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSelectCSVFile.ForeColor = System.Drawing.Color.Black;
            this.groupBoxSelectCSVFile.Location = new System.Drawing.Point(4, 3);
            this.groupBoxSelectCSVFile.Name = "groupBoxSelectCSVFile";
            this.groupBoxSelectCSVFile.Size = new System.Drawing.Size(699, 48);
            this.groupBoxSelectCSVFile.TabIndex = 0;
            this.groupBoxSelectCSVFile.TabStop = false;
            this.groupBoxSelectCSVFile.Text = "Step 3: Please select CSV file location";
            // 
            // txtCSVFileLocation
            // 
            this.txtCSVFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCSVFileLocation.BackColor = System.Drawing.SystemColors.Info;
            this.txtCSVFileLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCSVFileLocation.Location = new System.Drawing.Point(6, 17);
            this.txtCSVFileLocation.Name = "txtCSVFileLocation";
            this.txtCSVFileLocation.ReadOnly = true;
            this.txtCSVFileLocation.Size = new System.Drawing.Size(606, 20);
            this.txtCSVFileLocation.TabIndex = 0;
            this.txtCSVFileLocation.TabStop = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBrowse.Location = new System.Drawing.Point(618, 14);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // textExtHigh
            // 
            this.textExtHigh.Location = new System.Drawing.Point(398, 64);
            this.textExtHigh.MaxLength = 20;
            this.textExtHigh.Name = "textExtHigh";
            this.textExtHigh.Size = new System.Drawing.Size(129, 20);
            this.textExtHigh.TabIndex = 4;
            this.textExtHigh.Visible = false;
            // 
            // labelExtRangeTo
            // 
            this.labelExtRangeTo.AutoSize = true;
            this.labelExtRangeTo.Location = new System.Drawing.Point(376, 67);
            this.labelExtRangeTo.Name = "labelExtRangeTo";
            this.labelExtRangeTo.Size = new System.Drawing.Size(16, 13);
            this.labelExtRangeTo.TabIndex = 0;
            this.labelExtRangeTo.Text = "to";
            this.labelExtRangeTo.Visible = false;
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrevious.Image = Properties.Resources.left_2_arrow_24;
            this.buttonPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrevious.Location = new System.Drawing.Point(389, 524);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(101, 36);
            this.buttonPrevious.TabIndex = 8;
            this.buttonPrevious.Text = "  &Previous";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonAddRowsToGrid
            // 
            this.buttonAddRowsToGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddRowsToGrid.Image = Properties.Resources.more_24;
            this.buttonAddRowsToGrid.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddRowsToGrid.Location = new System.Drawing.Point(622, 54);
            this.buttonAddRowsToGrid.Name = "buttonAddRowsToGrid";
            this.buttonAddRowsToGrid.Size = new System.Drawing.Size(75, 30);
            this.buttonAddRowsToGrid.TabIndex = 5;
            this.buttonAddRowsToGrid.Text = "&Add  ";
            this.buttonAddRowsToGrid.UseVisualStyleBackColor = true;
            this.buttonAddRowsToGrid.Click += new System.EventHandler(this.buttonAddRowsToGrid_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Image = Properties.Resources.door_back_24;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.Location = new System.Drawing.Point(602, 524);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(101, 36);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "&Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Image = Properties.Resources.Excel_icon3;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExport.Location = new System.Drawing.Point(496, 524);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(101, 36);
            this.btnExport.TabIndex = 9;
            this.btnExport.Text = "&Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // ExportCSVGrid
            // 
            this.ExportCSVGrid.AllowUserToAddRows = false;
            this.ExportCSVGrid.AllowUserToDeleteRows = false;
            this.ExportCSVGrid.AllowUserToResizeColumns = false;
            this.ExportCSVGrid.AllowUserToResizeRows = false;
            this.ExportCSVGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ExportCSVGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.ExportCSVGrid.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ExportCSVGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ExportCSVGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ExportCSVGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.ExportCSVGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.ExportCSVGrid.Location = new System.Drawing.Point(10, 107);
            this.ExportCSVGrid.MultiSelect = false;
            this.ExportCSVGrid.Name = "ExportCSVGrid";
            this.ExportCSVGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ExportCSVGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ExportCSVGrid.RowHeadersVisible = false;
            this.ExportCSVGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ExportCSVGrid.ShowEditingIcon = false;
            this.ExportCSVGrid.Size = new System.Drawing.Size(693, 411);
            this.ExportCSVGrid.StandardTab = true;
            this.ExportCSVGrid.TabIndex = 6;
            this.ExportCSVGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ExportCSVGrid_CellClick);
            this.ExportCSVGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ExportCSVGrid_CellDoubleClick);
            // 
            // Page_2ExportBackupToCSV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 572);
            this.Controls.Add(this.labelExtRangeTo);
            this.Controls.Add(this.textExtHigh);
            this.Controls.Add(this.groupBoxSelectCSVFile);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.lblRowsInGrid);
            this.Controls.Add(this.textGeneric);
            this.Controls.Add(this.buttonAddRowsToGrid);
            this.Controls.Add(this.labelExtParttenInfo);
            this.Controls.Add(this.textExtLow);
            this.Controls.Add(this.comboObjectSelectionType);
            this.Controls.Add(this.checkSelectAll);
            this.Controls.Add(this.lblMDBView);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.ExportCSVGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(713, 461);
            this.Name = "Page_2ExportBackupToCSV";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Subscriber Data To CSV";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Page_2ExportBackupToCSV_FormClosing);
            this.Load += new System.EventHandler(this.Page_2ExportBackupToCSV_Load);
            this.groupBoxSelectCSVFile.ResumeLayout(false);
            this.groupBoxSelectCSVFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExportCSVGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
