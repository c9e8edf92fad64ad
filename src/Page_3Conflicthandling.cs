/*
 * Lets the user review the subscribers picked on the previous remap page, resolve alias and
 * extension clashes against the backup database, and then write the new values into the backup. On
 * load, a worker task checks each selected user with ConflictsInAccessDatabase and fills
 * _dtSelectedUsersToUpdate through AddUserToGrid, while a modal splash screen blocks the UI. The
 * worker closes the splash, and only then is the table bound to the grid. Selecting a Conflict row
 * enables the edit box, buttonSave checks the entered values against the grid and the backup and
 * marks the row New, and btnUpdate will not run while any Conflict row remains. The update
 * rewrites each row's Subscribers record and, for alias changes, the message backup and
 * PrivateListMembers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calranex.Utility;

namespace Calranex.COBRAS.Backup.Editor
{
    public partial class Page_3Conflicthandling : Form
    {
        /// <summary>
        /// Outcome of a single conflict check. It is kept apart from RowState, which is the value
        /// actually stored in the grid's Status column.
        /// </summary>
        enum MatchType { New, Conflict };
        /// <summary>
        /// Backing table for the grid, with one string column per TableColumnNames member. It is
        /// filled on a worker thread and bound to the grid once loading ends. The Select calls in
        /// buttonSave search it for clashes with other rows.
        /// </summary>
        DataTable _dtSelectedUsersToUpdate = null;
        /// <summary>
        /// Each name serves as both a DataTable column name and the matching grid column name, and
        /// the order here sets the column order. DisplayName must stay first, because
        /// dataGridView_CellFormatting colours a row only when column 0 is formatted.
        /// </summary>
        private enum TableColumnNames { DisplayName, Old_Alias, New_Alias, Old_Extension, New_Extension, PartitionObjectID, ObjectId, Status, Description };
        /// <summary>
        /// Static, so one splash form is shared by every instance of this page. A form shown with
        /// ShowDialog is hidden rather than disposed when closed, so the same instance can be shown
        /// again by a later ReloadData.
        /// </summary>
        static FrmSplashScreen _splashScreen = null;
        /// <summary>
        /// Set by dataGridView_SelectionChanged from the selected row and read by buttonSave_Click.
        /// It is passed to ConflictsInAccessDatabase so that the subscriber does not clash with its
        /// own record.
        /// </summary>
        private string _currentlySelectedObjectId = string.Empty;
        /// <summary>
        /// Partition of the selected row. Extension conflicts are looked up only within this
        /// partition, and buttonSave writes the value back into the row.
        /// </summary>
        private string _currentSelectedPartitionObjectId = string.Empty;
        /// <summary>
        /// Used only to label the log entry written when a conflict is resolved.
        /// </summary>
        private string _currentOldAlias = string.Empty;

        /// <summary>
        /// A form built directly with new becomes the default instance only if none exists yet.
        /// Unlike one made through Default, it gets no FormClosed hook.
        /// </summary>
        public Page_3Conflicthandling()
        {
            InitializeComponent();
            if (_defaultInstance == null)
                _defaultInstance = this;
        }

        #region Default Instance

        /// <summary>
        /// Backing field for Default. buttonPrevious_Click and DefaultInstance_FormClosed set it
        /// back to null, so the next Default access builds a new form, which then reloads its data
        /// in its Load handler.
        /// </summary>
        private static Page_3Conflicthandling _defaultInstance;

        /// <summary>
        /// Lazily creates the shared instance. The FormClosed handler is attached only here, so
        /// closing a form built this way also ends the application through GlobalItems.FinalExit.
        /// </summary>
        public static Page_3Conflicthandling Default
        {
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page_3Conflicthandling();
                    _defaultInstance.FormClosed += new FormClosedEventHandler(DefaultInstance_FormClosed);
                }

                return _defaultInstance;
            }
        }

        /// <summary>
        /// Clears the shared instance before exiting, so nothing holds on to the closed form.
        /// </summary>
        private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _defaultInstance = null;
            GlobalItems.FinalExit(false); // exit the application and skip the dialog
        }
        #endregion
      
       
        #region Form/Grid Events
        /// <summary>
        /// The table columns must exist before ReloadData starts the worker that adds rows to them.
        /// </summary>
        private void Page_3Conflicthandling_Load(object sender, EventArgs e)
        {
            InitalizeDataTable();
            ReloadData();
        }
        /// <summary>
        /// Values stored in the Status column. Enum.TryParse in dataGridView_SelectionChanged also
        /// accepts the numeric forms "1" and "2".
        /// </summary>
        enum RowState { Conflict = 1, New = 2 };
       

        /// <summary>
        /// Colours a whole row pale violet red when its Status is Conflict and white otherwise.
        /// Reacting only to column 0 means each row's style is set once per pass rather than once
        /// per cell.
        /// </summary>
        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0)
                {
                    DataGridViewRow row = dataGridView.Rows[e.RowIndex];
                    // Status is stored as the enum, and the string column holds its name, so the
                    // comparison is against "Conflict". A null cell value throws here, and the
                    // catch below absorbs it.
                    if (row.Cells[TableColumnNames.Status.ToString()].Value.ToString().Equals(RowState.Conflict.ToString()))
                        row.DefaultCellStyle.BackColor = Color.PaleVioletRed;
                    else
                        row.DefaultCellStyle.BackColor = Color.White;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Loads the selected row's identifiers into the _current fields and sets up the edit box
        /// for it. A Conflict row opens the box with only the fields named in its Description
        /// enabled. A New row locks the box but still copies in its values.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing or rebinding the grid raises SelectionChanged with no selection or with no
            // data source, and those cases are skipped here.
            if (dataGridView.SelectedRows.Count < 1)
                return;
            if (dataGridView.DataSource == null)
                return;

            DataGridViewRow dgvrow = dataGridView.SelectedRows[0];
            _currentlySelectedObjectId = dgvrow.Cells[TableColumnNames.ObjectId.ToString()].Value.ToString();
            _currentSelectedPartitionObjectId = dgvrow.Cells[TableColumnNames.PartitionObjectID.ToString()].Value.ToString();
            _currentOldAlias = dgvrow.Cells[TableColumnNames.Old_Alias.ToString()].Value.ToString();
            string strState = dgvrow.Cells[TableColumnNames.Status.ToString()].Value.ToString();
            RowState currentState;

            // An unparsable Status is logged and the handler returns early. In that case the
            // _current fields already hold this row's ids, but the edit box is not updated.
            if (!Enum.TryParse(strState, true, out currentState))
            {
                Logger.Log("(error) parsing user state in dataGridView_SelectionChanged on Page_3Conflicthandling.cs:" + strState, true, true, false, false, true, false, false);
                return;
            }

            switch (currentState)
            {
                // Conflict row: let the user edit whichever values clashed.
                case RowState.Conflict:
                    grpUpdateBox.Enabled = true;
                 
                    // Description holds the short error built by ConflictsInAccessDatabase. For
                    // example, "New Extension conflict, subscriber: Sales" names only Extension,
                    // so only the extension box is enabled. A combined "... and New Alias conflict
                    // ..." message contains both words, so both boxes are enabled.
                    string strDescription = dgvrow.Cells[TableColumnNames.Description.ToString()].Value.ToString();
                    if (strDescription.Contains("Extension") && strDescription.Contains("Alias") == false)
                    {
                        this.textNewAlias.Enabled = false;
                        this.textNewExtension.Enabled = true;
                    }
                    else if (strDescription.Contains("Extension") == false && strDescription.Contains("Alias"))
                    {
                        this.textNewAlias.Enabled = true;
                        this.textNewExtension.Enabled = false;
                    }
                    else
                    {
                        this.textNewAlias.Enabled = true;
                        this.textNewExtension.Enabled = true;
                    }
                    // Assigning Text raises the TextChanged handlers, which enable buttonSave. The
                    // assignment at the end of this method turns it back off.
                    this.textNewExtension.Text = dgvrow.Cells[TableColumnNames.New_Extension.ToString()].Value.ToString();
                    this.textNewAlias.Text = dgvrow.Cells[TableColumnNames.New_Alias.ToString()].Value.ToString();
                    break;
                // A row that is already New cannot be edited, so the group box is disabled.
                case RowState.New:
                    grpUpdateBox.Enabled = false;                   
                    //Set newExtension and newAlias to current value. Required as it contains values from previous selected user.
                    this.textNewExtension.Text = dgvrow.Cells[TableColumnNames.New_Extension.ToString()].Value.ToString();
                    this.textNewAlias.Text = dgvrow.Cells[TableColumnNames.New_Alias.ToString()].Value.ToString();
                    break;
                // Reached when TryParse accepts a number that is not a defined RowState, such as
                // "5".
                default:
                    Logger.Log("(error) invalid user state encountered in dataGridView_SelectionChanged on Page_3Conflicthandling.cs:" + strState, true, true, false, false, true, false, false);
                    return;
            }
            // Runs after the text boxes were loaded, which re-enabled Save through TextChanged.
            // Setting it false last means Save lights up only after the user edits a value.
            buttonSave.Enabled = false;
        }

        /// <summary>
        /// Any edit, including one made from code, counts as a pending change that can be saved.
        /// </summary>
        private void textNewExtension_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        private void textNewAlias_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        /// <summary>
        /// Writes every grid row into the backup database. It first refuses if any row is still a
        /// Conflict, then updates Subscribers, then handles alias changes in the message backup and
        /// PrivateListMembers. Finally it clears Page 2's grid and offers to open the log.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            string strErrorWarnings = string.Empty;
            string strSetClause = string.Empty;
            DataTable dtMemberList = new DataTable();
            // Disabled for the length of the run to prevent a second click. It is re-enabled only
            // on the unresolved-conflict return below, and the other paths leave it disabled.
            btnUpdate.Enabled = false;
           
            // Pre-check over all rows. Setting CurrentCell moves the selection to the first
            // Conflict row, so the edit box opens on it.
            foreach (DataGridViewRow dgRow in dataGridView.Rows)
            {
                string strState = dgRow.Cells[TableColumnNames.Status.ToString()].Value.ToString();
                if (strState.Equals(RowState.Conflict.ToString()))
                {
                    dataGridView.CurrentCell = dgRow.Cells[0];
                    MessageBox.Show("One or more subscribers selected to update have a conflict with existing items in the target backup file. Please resolve all conflicts before proceeding.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnUpdate.Enabled = true;
                    return;
                }
            }

            // Loads a snapshot of PrivateListMembers before any row is changed. The per-row
            // lookups below search this in-memory copy, not the live table.
            if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking("Select * from PrivateListMembers", out dtMemberList))
            {
                Logger.Log("(error) while fetching member data from PrivateMemberList in btnUpdate_Click on Page_3Conflicthandling.cs", true, true, false, false, true, false, false);
                // If the load fails, Page 2's CSV grid, file path and row count are reset before
                // returning, and no subscriber is updated.
                Page2_RemapAliasOrExtension.Default.checkSelectAll.Visible = false;
                if (Page2_RemapAliasOrExtension.Default.CSVdataGridView.DataSource != null)
                    Page2_RemapAliasOrExtension.Default.CSVdataGridView.DataSource = null;
                Page2_RemapAliasOrExtension.Default.txtCSVFileLocation.Text = string.Empty;
                Page2_RemapAliasOrExtension.Default.lblRowsInGrid.Text = "Users in grid: 0";
                return;
            }

            // From this point each row is handled on its own. A failure logs the error and skips
            // to the next row with continue, so earlier rows stay updated.
            foreach (DataGridViewRow dgRow in dataGridView.Rows)
            {
                Logger.Log("*** Starting COBRAS Backup updating process. ***");
                strSetClause = string.Empty;
                string strOldAlias = dgRow.Cells[TableColumnNames.Old_Alias.ToString()].Value.ToString().Trim();
                string strNewAlias = dgRow.Cells[TableColumnNames.New_Alias.ToString()].Value.ToString().Trim();
                string strOldExtension = dgRow.Cells[TableColumnNames.Old_Extension.ToString()].Value.ToString().Trim();
                string strNewExtension = dgRow.Cells[TableColumnNames.New_Extension.ToString()].Value.ToString().Trim();
                string strObjectID = dgRow.Cells[TableColumnNames.ObjectId.ToString()].Value.ToString().Trim();
                List<object> lstParams = new List<object>();

                // Builds a parameterised SET list holding only the non-empty new values. For
                // example, alias "sales" and extension "1234" give " alias=?, DTMFAccessID=?" with
                // parameters sales, 1234 and then the ObjectId. With only the extension, the
                // result is " DTMFAccessID=?".
                if (!string.IsNullOrEmpty(strNewAlias))
                {
                    strSetClause = " alias=?";
                    lstParams.Add(strNewAlias);
                }

                // The comma goes in only when both parts will be present.
                if (!string.IsNullOrEmpty(strNewAlias) && !string.IsNullOrEmpty(strNewExtension))
                    strSetClause += ",";

                if (!string.IsNullOrEmpty(strNewExtension))
                {
                    if (!string.IsNullOrEmpty(strSetClause))
                        strSetClause += " DTMFAccessID=?";
                    else
                        strSetClause = " DTMFAccessID=?";
                    lstParams.Add(strNewExtension);
                }
                // The ObjectId is added last because the WHERE placeholder follows the SET
                // placeholders. OleDb binds ? parameters by position.
                lstParams.Add(strObjectID);

                #region updating data in Subscribers table
                // Logs one line for each value that changed. A failed update skips the alias
                // handling below for this row.
                if (DirectoryBackupDatabaseFunctions.ExecuteNonQuery("Update Subscribers SET " + strSetClause + " WHERE objectID=?", lstParams.ToArray()))
                {
                    if (!string.IsNullOrEmpty(strNewAlias))
                        Logger.Log("Subscriber updated Successfully; old alias: " + strOldAlias + ", updated alias: " + strNewAlias);

                    if (!string.IsNullOrEmpty(strNewExtension))
                        Logger.Log("Subscriber updated Successfully; old extension: " + strOldExtension + ", updated primary extension: " + strNewExtension);
                }
                else
                {
                    if (!string.IsNullOrEmpty(strNewAlias))
                        Logger.Log("(error) unable to update subscriber; old alias: " + strOldAlias + ", new alias: " + strNewAlias);

                    if (!string.IsNullOrEmpty(strNewExtension))
                        Logger.Log("(error) unable to update subscriber; old extension: " + strOldExtension + ", new primary extension: " + strNewExtension);
                    continue;
                }
                #endregion

                #region updating data in PrivateListMembers table
                // Alias changes must also be applied to the message backup and to private list
                // membership. Extension-only changes stop at the Subscribers update.
                if (!string.IsNullOrEmpty(strNewAlias))
                {
                    // When the message backup cannot be updated, PrivateListMembers is left
                    // unchanged for this row.
                    if (!DirectoryBackupDatabaseFunctions.CheckMessageBackupForNewAlias(strOldAlias, strNewAlias))
                    {
                        Logger.Log("(error) unable to update COBRAS Messaeg file.");
                        continue;
                    }

                    // If the snapshot has no members at all, no list can contain this subscriber.
                    if (dtMemberList.Rows.Count == 0)
                        continue;
                    DataRow[] drMemberList = null;
                    // Single quotes are doubled so that the alias is valid as a DataTable.Select
                    // string literal. For example, O'Neil becomes 'O''Neil'. With an empty old
                    // alias, drMemberList stays null and the row is skipped.
                    if (!string.IsNullOrEmpty(strOldAlias))
                        drMemberList = dtMemberList.Select("Alias='" + strOldAlias.Replace("'", "''") + "'");

                    if(drMemberList == null || drMemberList.Length == 0)
                        continue;

                    // The snapshot was searched by old alias, but the update targets rows by
                    // objectID. The snapshot is used only to decide whether the update is needed.
                    strSetClause = " alias=?";
                    if (!DirectoryBackupDatabaseFunctions.ExecuteNonQuery("Update PrivateListMembers SET " + strSetClause + " WHERE objectID=?", new object[] { strNewAlias, strObjectID }))
                        Logger.Log("(error) unable to update alias in PrivateListMembers table; old alias: " + strOldAlias + ", new alias: " + strNewAlias);
                }
                
                #endregion
            }
            Logger.Log("*** Compeleted COBRAS Backup updating process. ***");

            // The remap is finished, so Page 2's loaded CSV data is cleared. A return visit there
            // then starts from an empty grid.
            Page2_RemapAliasOrExtension.Default.checkSelectAll.Visible = false;
            Page2_RemapAliasOrExtension.Default.CSVdataGridView.DataSource = null;
            Page2_RemapAliasOrExtension.Default.txtCSVFileLocation.Text = string.Empty;
            Page2_RemapAliasOrExtension.Default.lblRowsInGrid.Text = "Users in grid: 0";

            MessageBox.Show("COBRAS backup updated successfully.", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The log is flushed before the prompt, so the file opened in Notepad already has this
            // run's entries.
            Logger.FlushLogging();
            if (MessageBox.Show(string.Format("Remaping complete. {0} error(s) and {1} warning(s) encountered.  Review the log file now?", Logger.ErrorCount, Logger.WarningCount), "Remaping Complete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                System.Diagnostics.Process.Start("notepad.exe", Logger.CurrentLogFileName);
        }

        /// <summary>
        /// Checks the edited alias and extension and applies them to the current row if they pass.
        /// Format is checked first, then clashes with other grid rows, then clashes in the backup.
        /// If all pass, the row becomes New.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Only enabled boxes are required. A box disabled by dataGridView_SelectionChanged may
            // stay blank.
            if (this.textNewAlias.Enabled == true && string.IsNullOrEmpty(this.textNewAlias.Text.Trim()))
            {
                this.textNewAlias.Focus();
                MessageBox.Show("You must enter a string as a new alias for subscriber.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Unlike the alias check, this one tests the untrimmed text. Whitespace-only input
            // passes here but fails the digit check once the text is trimmed.
            if (this.textNewExtension.Enabled == true && string.IsNullOrEmpty(this.textNewExtension.Text))
            {
                this.textNewExtension.Focus();
                MessageBox.Show("You must enter a number as a new extension for subscriber.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            // The trimmed text is written back into the box, which raises TextChanged and enables
            // Save again.
            this.textNewExtension.Text = this.textNewExtension.Text.Trim();
            // Accepts digits with an optional single leading '+'. For example, "+4085551234" and
            // "1234" pass, while "12a4" and "++12" are rejected.
            if (textNewExtension.Text.StartsWith("+"))
            {
                int originalLength = this.textNewExtension.Text.Length;
                if (this.textNewExtension.Text.Substring(1, originalLength - 1).Any(oChar => !Char.IsDigit(oChar)))
                {
                    this.textNewExtension.Focus();
                    MessageBox.Show("Only numbers are allowed and '+E164' format for the new extension.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (this.textNewExtension.Text.Any(oChar => !Char.IsDigit(oChar)))
            {
                this.textNewExtension.Focus();
                MessageBox.Show("Only numbers are allowed for the new extension.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Compares against New_Alias in every row of the table. Matching ignores case because
            // the table's CaseSensitive is false. Any matching row counts as a clash within the
            // grid.
            if (this.textNewAlias.Enabled == true && !string.IsNullOrEmpty(this.textNewAlias.Text) && _dtSelectedUsersToUpdate.Select("New_Alias='" + this.textNewAlias.Text.Trim().Replace("'", "''") + "'").Length > 0)
            {
                MessageBox.Show("Conflict within new alias for subscriber.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.textNewAlias.Focus();
                return;
            }
            // The '+' is removed and both forms are tested, so "+1234" and "1234" count as the
            // same number. For example, entering "1234" clashes with a row that holds "+1234".
            if (this.textNewExtension.Enabled == true && !string.IsNullOrEmpty(this.textNewExtension.Text))
            {
                string strNewExtension = this.textNewExtension.Text.Trim();
                if (this.textNewExtension.Text.Trim().StartsWith("+"))
                {
                    int iLength = this.textNewExtension.Text.Length;
                    strNewExtension = this.textNewExtension.Text.Substring(1, iLength - 1);
                }
                if (_dtSelectedUsersToUpdate.Select("New_Extension LIKE '" + strNewExtension + "' OR New_Extension LIKE '+" + strNewExtension + "'").Length > 0)
                {
                    MessageBox.Show("Conflict within new extension for subscriber.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.textNewExtension.Focus();
                    return;
                }
            }

            MatchType matchType;
            string strError;
            string strShortError;
            // The text box is briefly rewritten without its '+', so that ConflictsInAccessDatabase
            // sees the bare number. Its queries add the '+' form themselves. The original text is
            // restored on both outcomes.
            int textNewExtensionLength = this.textNewExtension.Text.Length;
            string oldtextNewExtension = this.textNewExtension.Text;
            if (this.textNewExtension.Text.StartsWith("+"))
                this.textNewExtension.Text = this.textNewExtension.Text.Substring(1, textNewExtensionLength - 1);

            // Passes the alias box's text even when the box is disabled. A non-empty alias from
            // the row is therefore checked again against other subscribers.
            if (ConflictsInAccessDatabase(this.textNewExtension.Text, _currentSelectedPartitionObjectId, this.textNewAlias.Text, _currentlySelectedObjectId, out strError, out strShortError))
            {
                matchType = MatchType.Conflict;
                this.textNewExtension.Text = oldtextNewExtension;
                MessageBox.Show("Conflict on target backup file: " + strError, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                matchType = MatchType.New;
            }

            this.textNewExtension.Text = oldtextNewExtension;

            // Writes the accepted values into the bound row. The empty Description and the New
            // status change the row's colour and lock the edit box.
            if(matchType == MatchType.New)
            {
                dataGridView.CurrentRow.Cells[TableColumnNames.New_Extension.ToString()].Value = this.textNewExtension.Text;
                dataGridView.CurrentRow.Cells[TableColumnNames.New_Alias.ToString()].Value = this.textNewAlias.Text;
                dataGridView.CurrentRow.Cells[TableColumnNames.PartitionObjectID.ToString()].Value = _currentSelectedPartitionObjectId;
                dataGridView.CurrentRow.Cells[TableColumnNames.Description.ToString()].Value = string.Empty;
                dataGridView.CurrentRow.Cells[TableColumnNames.Status.ToString()].Value = RowState.New;
                this.buttonSave.Enabled = false;
                // Rerunning the selection handler reloads the boxes from the updated row and
                // disables the group box. It also leaves Save disabled, because setting Text here
                // raised TextChanged again.
                dataGridView_SelectionChanged(this, new EventArgs());
                dataGridView.Refresh();
                dataGridView.ForceResize();
                Logger.Log("Conflict resolved for subscriber; old_alias :" + _currentOldAlias);
                if (!string.IsNullOrEmpty(this.textNewAlias.Text))
                    Logger.Log("now new alias: " + this.textNewAlias.Text);
                if (!string.IsNullOrEmpty(this.textNewExtension.Text))
                    Logger.Log("now new extension: " + this.textNewExtension.Text);
            }
        }

        /// <summary>
        /// Returns to Page 2 at this form's position and size and hides this form. Clearing the
        /// grid and the _current fields avoids stale values if the form were shown again. Nulling
        /// _defaultInstance makes the next Default access build a new form, which reloads its data.
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            dataGridView.DataSource = null;
            grpUpdateBox.Enabled = false;
            textNewAlias.Text = string.Empty;
            textNewExtension.Text = string.Empty;
            _currentlySelectedObjectId = string.Empty;
            _currentSelectedPartitionObjectId = string.Empty;
            _currentOldAlias = string.Empty;

            _defaultInstance = null;
            Page2_RemapAliasOrExtension.Default.Show();
            Page2_RemapAliasOrExtension.Default.Left = this.Left;
            Page2_RemapAliasOrExtension.Default.Top = this.Top;
            Page2_RemapAliasOrExtension.Default.Width = this.Width;
            Page2_RemapAliasOrExtension.Default.Height = this.Height;
            this.Hide();
        }
        #endregion
       

        /// <summary>
        /// Exits through the shared exit routine with true, whereas the FormClosed handler passes
        /// false.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            GlobalItems.FinalExit(true);
        }

        /// <summary>
        /// Returns true if the proposed extension or alias clashes with something in the backup.
        /// pExcludeObjectId is the subscriber being changed, so its own record never counts as a
        /// clash. Extension checks run in order: non-primary call handlers, interviewers, name
        /// lookup handlers, distribution lists, then subscribers. Each step runs only if the
        /// previous one found nothing, and all of them are limited to pPartitionObjectId.
        /// strShortError feeds the grid's Description column, whose wording
        /// dataGridView_SelectionChanged reads.
        /// </summary>
        bool ConflictsInAccessDatabase(string pExtension, string pPartitionObjectId, string pAlias, string pExcludeObjectId, out string strError, out string strShortError)
        {
            strError = "";
            strShortError = "";
            string strMatchingDisplayName = string.Empty;

            // An empty extension skips every extension check, leaving only the alias check.
            if (!string.IsNullOrEmpty(pExtension))
            {
                // check for extension conflict with other call handlers in the backup
                strMatchingDisplayName = DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT TextName FROM CallHandlers WHERE IsPrimary=0 AND PartitionObjectID=? AND (DTMFAccessID LIKE ? OR DTMFAccessID LIKE ?)", true, "", pPartitionObjectId, "+" + pExtension, pExtension);
                // A non-empty display name from the query counts as a match. Each query tests both
                // "+ext" and "ext", so a stored number matches in either form.
                if (strMatchingDisplayName.Length > 0)
                {
                    strError = "The new extension number conflicts with a call handler set to be restored from backup into the selected partition - display name =" + strMatchingDisplayName;
                    strShortError = "New Extension conflict, call handler: " + strMatchingDisplayName;
                    // With no alias to test, the first extension match settles the result.
                    if (string.IsNullOrEmpty(pAlias))
                        return true; // if new alias is blank, exit at first error
                }

                // check for extension conflict with interview handler in the backup
                if (string.IsNullOrEmpty(strMatchingDisplayName))
                {
                    strMatchingDisplayName = DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT DisplayName FROM Interviewers WHERE PartitionObjectID=? AND (DTMFAccessID LIKE ? OR DTMFAccessID LIKE ?)", true, "", pPartitionObjectId, "+" + pExtension, pExtension);
                    if (strMatchingDisplayName.Length > 0)
                    {
                        strError = "The new extension number conflicts with an interview handler set to be restored from backup into the selected partition - display name =" + strMatchingDisplayName;
                        strShortError = "New Extension conflict, interviewer: " + strMatchingDisplayName;
                        if (string.IsNullOrEmpty(pAlias))
                            return true; // if new alias is blank, exit at first error
                    }
                }

                // check for extension conflict with name lookup handler in the backup
                if (string.IsNullOrEmpty(strMatchingDisplayName))
                {
                    strMatchingDisplayName = DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT DisplayName FROM NameLookupHandlers WHERE PartitionObjectID=? AND (DTMFAccessID LIKE ? OR DTMFAccessID LIKE ?)", true, "", pPartitionObjectId, "+" + pExtension, pExtension);
                    if (strMatchingDisplayName.Length > 0)
                    {
                        strError = "The new extension number conflicts with a name lookup handler set to be restored from backup into the selected partition - display name =" + strMatchingDisplayName;
                        strShortError = "New Extension conflict, name lookup handler: " + strMatchingDisplayName;
                        if (string.IsNullOrEmpty(pAlias))
                            return true; // if new alias is blank, exit at first error
                    }
                }

                // check for extension conflict with name distribution lists in the backup
                if (string.IsNullOrEmpty(strMatchingDisplayName))
                {
                    strMatchingDisplayName = DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT DisplayName FROM PublicDistributionLists WHERE PartitionObjectID=? AND (DTMFAccessID LIKE ? OR DTMFAccessID LIKE ?)", true, "", pPartitionObjectId, "+" + pExtension, pExtension);
                    if (strMatchingDisplayName.Length > 0)
                    {
                        strError = "The new extension number conflicts with a distribution list set to be restored from backup into the selected partition - display name =" + strMatchingDisplayName;
                        strShortError = "New Extension conflict, distribution list: " + strMatchingDisplayName;
                        if (string.IsNullOrEmpty(pAlias))
                            return true; // if new alias is blank, exit at first error
                    }
                }

                // check for extension conflict with other subscribers in the backup
                if (string.IsNullOrEmpty(strMatchingDisplayName))
                {
                    // The subscriber check excludes the subscriber being edited, so keeping its
                    // own current number is not reported.
                    strMatchingDisplayName = DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT DisplayName FROM Subscribers WHERE ObjectId <> ? AND PartitionObjectID=? AND (DTMFAccessID LIKE ? OR DTMFAccessID LIKE ?)", true, "", pExcludeObjectId, pPartitionObjectId, "+" + pExtension, pExtension);
                    if (strMatchingDisplayName.Length > 0)
                    {
                        strError = "The new extension number conflicts with a subscriber set to be restored from backup into the selected partition - display name =" + strMatchingDisplayName;
                        strShortError = "New Extension conflict, subscriber: " + strMatchingDisplayName;
                        if (string.IsNullOrEmpty(pAlias))
                            return true; // if new alias is blank, exit at first error
                    }
                }
            }

            // The alias lookup has no PartitionObjectID condition, so it compares against
            // subscribers in every partition of the backup.
            if (!string.IsNullOrEmpty(pAlias))
            {
                // look for alias conflict with other subscribers in the backup
                string strMatchingDisplayNameForAlias = DirectoryBackupDatabaseFunctions.GetSingleValueFromQuery("SELECT DisplayName FROM Subscribers WHERE ObjectId <> ? AND Alias=?", true, "", pExcludeObjectId, pAlias);
                // When both checks match, the alias message is appended to the extension one. For
                // example, the short error becomes "New Extension conflict, call handler: Sales
                // and New Alias conflict, subscriber: Support".
                if (strMatchingDisplayName.Length > 0 && strMatchingDisplayNameForAlias.Length > 0)
                {
                    strError = strError + " The new alias conflicts with another subscribers set to be restored from backup into the selected partition - display name =" + strMatchingDisplayNameForAlias;
                    strShortError = strShortError + " and New Alias conflict, subscriber: " + strMatchingDisplayNameForAlias;
                    return true;
                }
                else if (strMatchingDisplayNameForAlias.Length > 0 && strMatchingDisplayName.Length == 0)
                {
                    strError = "The new alias conflicts with another subscribers set to be restored from backup into the selected partition - display name =" + strMatchingDisplayNameForAlias;
                    strShortError = "New Alias conflict, subscriber: " + strMatchingDisplayNameForAlias;
                    return true;
                }
            }

            // Reached when an extension matched but the alias was clean.
            if (!string.IsNullOrEmpty(strMatchingDisplayName))
                return true; // exit if we have some errors

            return false; // nothing conflicts found
        }

        /// <summary>
        /// Sets up the backing table's columns from TableColumnNames. CaseSensitive is false so
        /// that Select comparisons in buttonSave ignore case.
        /// </summary>
        private void InitalizeDataTable()
        {
            if (_dtSelectedUsersToUpdate == null)
                _dtSelectedUsersToUpdate = new DataTable();
            else
                _dtSelectedUsersToUpdate.Clear();

            _dtSelectedUsersToUpdate.CaseSensitive = false;

            // Every column is typed as string. Status therefore holds the RowState name, which is
            // what the string comparisons elsewhere expect.
            foreach (string colName in Enum.GetNames(typeof(TableColumnNames)))
            {
                _dtSelectedUsersToUpdate.Columns.Add(colName, typeof(string));
            }
        }

        /// <summary>
        /// Applies header text, hides the two id columns, and sorts by old alias. It must run after
        /// the DataSource is set, because the columns it looks up by name are created by binding.
        /// </summary>
        private void UpdateGridDisplay()
        {
            dataGridView.Columns[TableColumnNames.Old_Alias.ToString()].HeaderText = "Old Alias";
            dataGridView.Columns[TableColumnNames.New_Alias.ToString()].HeaderText = "New Alias";
            dataGridView.Columns[TableColumnNames.Old_Extension.ToString()].HeaderText = "Old Extension";
            dataGridView.Columns[TableColumnNames.New_Extension.ToString()].HeaderText = "New Extension";
            dataGridView.Columns[TableColumnNames.DisplayName.ToString()].HeaderText = "Display Name";
         
            dataGridView.Columns[TableColumnNames.ObjectId.ToString()].Visible = false;
            dataGridView.Columns[TableColumnNames.PartitionObjectID.ToString()].Visible = false;


            // Resets the size modes set in the designer, now that the bound columns exist.
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView.AutoSize = true;
            dataGridView.ColumnHeadersDefaultCellStyle.Font = new Font(dataGridView.Font, FontStyle.Bold);
            // Sorting moves rows away from their insertion order. Later code reaches rows only
            // through the grid, so that order is not relied on.
            dataGridView.Sort(dataGridView.Columns[TableColumnNames.Old_Alias.ToString()], ListSortDirection.Ascending);
            dataGridView.ForceResize();
        }

        /// <summary>
        /// Clears the grid and starts the worker. The UI thread then blocks in the splash's
        /// ShowDialog until the worker closes it, and only then binds the filled table. Binding
        /// after the worker ends means the grid never sees rows being added from another thread.
        /// </summary>
        private void ReloadData()
        {
            dataGridView.DataSource = null;

            if (_splashScreen == null)
                _splashScreen = new FrmSplashScreen();

            // The worker runs on a thread-pool thread. Its only UI call is closing the splash,
            // which is marshalled back through Invoke.
            Task.Factory.StartNew(() => { BackgroundLoadData(); });
            _splashScreen.ShowDialog(this);

            dataGridView.DataSource = _dtSelectedUsersToUpdate;
            UpdateGridDisplay();
            _dtSelectedUsersToUpdate.Dispose();
        }

        /// <summary>
        /// For each user selected on Page 2, runs the conflict check and adds a grid row marked New
        /// or Conflict, with the short error as its description.
        /// </summary>
        private void BackgroundLoadData()
        {
            // Every way out of the worker, an exception included, closes the splash, or
            // ReloadData's ShowDialog never returns.
            try
            {
                _dtSelectedUsersToUpdate.Clear();

                #region Reading ambiguous users 
                // Reads the selection from Page 2's shared instance, so that page must still hold
                // its data when this form loads.
                List<UserObjectDetails> lstSelectedUsers = Page2_RemapAliasOrExtension.Default.GetSelectedUsers();
                foreach (UserObjectDetails userDetails in lstSelectedUsers)
                {
                    string strError = string.Empty;
                    string strShortError = string.Empty;
                    MatchType matchType;
               
                    // The '+' is removed from the user object only while the check runs and is put
                    // back before the row is added. The grid therefore shows the extension as it
                    // was entered.
                    int textNewExtensionLength = userDetails.New_Extension.Length;
                    string oldtextNewExtension = userDetails.New_Extension;
                    if (userDetails.New_Extension.StartsWith("+"))
                        userDetails.New_Extension = userDetails.New_Extension.Substring(1, textNewExtensionLength - 1);

                    if (ConflictsInAccessDatabase(userDetails.New_Extension, userDetails.PartitionObjectID, userDetails.New_Alias, userDetails.ObjectID, out strError, out strShortError))
                    {
                        matchType = MatchType.Conflict;
                    }
                    else {
                        matchType = MatchType.New;
                    }

                    userDetails.New_Extension = oldtextNewExtension;

                    AddUserToGrid(userDetails.Old_Alias, userDetails.New_Alias, userDetails.Old_Extension, userDetails.New_Extension, userDetails.ObjectID, userDetails.PartitionObjectID, userDetails.DisplayName, strShortError, matchType);
                }
                #endregion
            }
            finally
            {
                CloseSplashOnMainThread();
            }
        }

        /// <summary>
        /// Adds one row to the backing table and logs its details. Any exception is logged with the
        /// display name and ObjectId and is not passed on, so loading continues with the next user.
        /// </summary>
        private void AddUserToGrid(string pOld_Alias, string pNew_Alias, string pOld_Extension, string pNew_Extension, string pObjectID, string pPartitionObjectID, string pDisplayName, string pOverwriteDescription, MatchType pMatchType)
        {
            try
            {
                // Rows.Add with no arguments creates and appends an empty row, which is then
                // filled column by column.
                DataRow dr = _dtSelectedUsersToUpdate.Rows.Add();
                dr[TableColumnNames.DisplayName.ToString()] = pDisplayName;
                dr[TableColumnNames.ObjectId.ToString()] = pObjectID;
                
                dr[TableColumnNames.Old_Alias.ToString()] = pOld_Alias;
                dr[TableColumnNames.New_Alias.ToString()] = pNew_Alias;

                dr[TableColumnNames.Old_Extension.ToString()] = pOld_Extension;
                dr[TableColumnNames.New_Extension.ToString()] = pNew_Extension;

                dr[TableColumnNames.PartitionObjectID.ToString()] = pPartitionObjectID;

                Logger.Log("Subscriber details; old_alias :" + pOld_Alias + " and old extension: " + pOld_Extension);
                if (!string.IsNullOrEmpty(pNew_Alias))
                    Logger.Log("new alias: " + pNew_Alias);
                if (!string.IsNullOrEmpty(pNew_Extension))
                    Logger.Log("new extension: " + pNew_Extension);
                                
                // The status is stored as a RowState. The string column keeps its name, such as
                // "New" or "Conflict".
                if (pMatchType == MatchType.New)
                {
                    dr[TableColumnNames.Status.ToString()] = RowState.New;
                    Logger.Log("Status: New");
                }
                else
                {
                    dr[TableColumnNames.Status.ToString()] = RowState.Conflict;
                    Logger.Log("Status: Conflict");
                }
                // An empty description marks a row with no conflict. dataGridView_SelectionChanged
                // reads the words Extension and Alias here to decide which boxes to enable.
                dr[TableColumnNames.Description.ToString()] = pOverwriteDescription;
                Logger.Log("Description: " + pOverwriteDescription);
            }
            catch (Exception ex)
            {
                Logger.Log("(error) adding subscriber to grid, display name=" + pDisplayName + ", object id=" + pObjectID + "\r\nerror=" + ex.Message, true, true, false, false, true, false, false);
            }
        }

        /// <summary>
        /// Called from the worker thread. When it is off the splash's UI thread, it queues itself
        /// through Invoke and runs a second time on that thread, where Close is allowed.
        /// </summary>
        private void CloseSplashOnMainThread()
        {
            if (_splashScreen.InvokeRequired)
            {
                MethodInvoker mi = new MethodInvoker(CloseSplashOnMainThread);
                _splashScreen.Invoke(mi);
            }
            else
            {
                _splashScreen.Close();
            }
        }
    }
}
