/*
 * Runs the backup-data viewer step of the editor: the user picks a search type, types a pattern, a
 * string or an extension range, and matching subscribers from the backup database are shown in a
 * read-only grid. Reload fills the search-type list, UpdateInputOptions shows the inputs that type
 * needs, and butAddUsers_Click validates them and builds a SELECT over Subscribers joined to COS.
 * Most searches run one blocking query whose result replaces dtMDBUser. The range search instead
 * runs AddUsersByExtensionRange on a worker task behind a modal splash, which appends rows one
 * subscriber at a time through AddSubscriberByObjectId and AddUserToGrid. A static Default
 * instance links this form with the previous page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Calranex.Utility;
using Calranex.COBRAS.Backup.Editor.Properties;
using System.Threading.Tasks;

namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// Form for View Users by selection type
    /// </summary>
    public partial class Page_2ViewBackupData : Form
    {
        /// <summary>
        /// Created on the first range search and kept for later ones; the worker closes it through
        /// CloseSplashOnMainThread.
        /// </summary>
        private static FrmSplashScreen _splashScreen;
        /// <summary>
        /// Backing field for Default; it is reset to null when a form made by Default closes, so
        /// the next access builds a fresh form.
        /// </summary>
        private static Page_2ViewBackupData _defaultInstance;
        /// <summary>
        /// Holds the rows bound to the grid; it is replaced by each search, either by a new empty
        /// table or by a query result.
        /// </summary>
        private DataTable dtMDBUser = new DataTable();
        /// <summary>
        /// Object IDs already added during a range search, so a subscriber is appended only once;
        /// only the range case clears it.
        /// </summary>
        private readonly List<string> _objectIdList = new List<string>();

        #region Public Methods

        public Page_2ViewBackupData()
        {
            InitializeComponent();
            // The first form constructed becomes the shared instance, even if it was not created
            // through Default.
            if (_defaultInstance == null)
            {
                _defaultInstance = this;
            }
        }

        /// <summary>
        /// Shared instance of the form
        /// </summary>
        public static Page_2ViewBackupData Default
        {
            // Only a form created here gets the FormClosed handler, so closing it ends the program
            // through GlobalItems.FinalExit(false).
            get
            {
                if (_defaultInstance == null)
                {
                    _defaultInstance = new Page_2ViewBackupData();
                    _defaultInstance.FormClosed += new FormClosedEventHandler(DefaultInstance_FormClosed);
                }
                return _defaultInstance;
            }
        }

        private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            GlobalItems.FinalExit(false);
            // Clearing the field after FinalExit lets Default build a new form rather than return
            // a closed one.
            _defaultInstance = null;
        }

        /// <summary>
        /// On Exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The Exit button calls FinalExit with true, while closing the window through Default
            // passes false.
            GlobalItems.FinalExit(true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds an empty table with five string columns. Their positions matter:
        /// butAddUsers_Click picks the sort column by index, with 1 as alias, 2 as dtmfAccessId and
        /// 3 as smtpaddress, and AddMDBDataToGrid looks the grid columns up by these names.
        /// </summary>
        private void InitalizeMDBDataTable()
        {
            dtMDBUser = new DataTable();
            dtMDBUser.Columns.Add("displayname", typeof(System.String));
            dtMDBUser.Columns.Add("alias", typeof(System.String));
            dtMDBUser.Columns.Add("dtmfAccessId", typeof(System.String));
            dtMDBUser.Columns.Add("smtpaddress", typeof(System.String));
            dtMDBUser.Columns.Add("objectID", typeof(System.String));
        }

        /// <summary>
        /// Query the backup database for the subscribers matching the selected search criteria
        /// and show them in the grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butAddUsers_Click(object sender, EventArgs e)
        {
            ulong iExtensionLow;
            ulong iExtensionHigh;
            string sortColumn;
            string selectSql = "SELECT Subscribers.Alias, Subscribers.displayname, Subscribers.DTMFAccessId,Subscribers.SMTPAddress,Subscribers.objectid FROM Subscribers INNER JOIN COS ON Subscribers.COSObjectID=COS.ObjectID";
            // Unbinds the grid and resets the count before the new search, so a failed or rejected
            // search leaves no stale rows on screen.
            ViewMDBdataGrid.DataSource = null;
            lblRowsInGrid.Text = "Users in grid: 0";
            if ((dtMDBUser != null) && (dtMDBUser.Rows.Count > 0))
            {
                dtMDBUser.Clear();
            }
           
            // Gives the range search an empty table to append to; the other searches replace it
            // with the query result further down.
            InitalizeMDBDataTable();

            this.Cursor = Cursors.WaitCursor;
            // The button stays disabled while the search runs; every exit path below turns it back
            // on.
            buttonAddUsers.Enabled = false;

            // Lowercasing lets the lowercase case labels match the capitalised items that Reload
            // adds.
            switch(comboObjectSelectionType.Text.ToLower())
            {
                case "all users":
                    // Plain query with no WHERE clause, sorted by alias.
                    sortColumn = dtMDBUser.Columns[1].ColumnName;
                    break;

                case "users with this extension":
                    if (textExtLow.Text.Length == 0)
                    {
                        MessageBox.Show("You must enter a search pattern (use semicolon(;) as a seperator) to search as an extension for subscribers.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Cursor = Cursors.Default;
                        buttonAddUsers.Enabled = true;
                        buttonAddUsers.Focus();
                        return;
                    }
                    sortColumn = dtMDBUser.Columns[2].ColumnName;
                    {
                        // Each semicolon-separated part becomes one LIKE term, and the terms are
                        // joined with OR. For "43%;99%" this gives (Subscribers.DTMFAccessID LIKE
                        // '43%' OR Subscribers.DTMFAccessID LIKE '99%').
                        var extensionSplit = textExtLow.Text.Trim().Split(';');
                        var count = extensionSplit.Length;
                        string whereCondition = "(";
                        foreach (string ext in extensionSplit)
                        {
                            // count starts at the number of parts and drops by one per loop, so
                            // only the first part is written without a leading OR.
                            if (extensionSplit.Length == 1 || count == extensionSplit.Length)
                            {
                                // Single quotes are doubled so an input such as 4'3 stays inside
                                // the SQL string literal as 4''3.
                                whereCondition += "Subscribers.DTMFAccessID LIKE '" + ext.Trim().Replace("'", "''") + "'";
                            }
                            else
                            {
                                whereCondition += " OR Subscribers.DTMFAccessID LIKE '" + ext.Trim().Replace("'", "''") + "'";
                            }
                            count--;
                        }
                        whereCondition = whereCondition + ")";
                        selectSql = selectSql + " WHERE " + whereCondition.Trim() + ";";
                    }
                    break;

                case "users with this string in their alias":
                    if (string.IsNullOrEmpty(textGeneric.Text))
                    {
                        MessageBox.Show("You must enter a string to search as an alias for subscribers ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Cursor = Cursors.Default;
                        buttonAddUsers.Enabled = true;
                        buttonAddUsers.Focus();
                        return;
                    }
                    sortColumn = dtMDBUser.Columns[1].ColumnName;
                    // The trimmed, lowercased text is wrapped in % wildcards, so "smi" becomes
                    // LIKE '%smi%' and matches it anywhere in the alias.
                    selectSql = selectSql + " WHERE Subscribers.alias LIKE '%" + textGeneric.Text.Trim().ToLower().Replace("'", "''") + "%'";
                    break;

                case "users in this extension range":
                    // The worker adds to this list, so it is cleared before each range search.
                    _objectIdList.Clear();
                    if (textExtLow.Text.Length == 0)
                    {
                        MessageBox.Show("You must enter a number for the low extension value", "Information",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Cursor = Cursors.Default;
                        buttonAddUsers.Enabled = true;
                        buttonAddUsers.Focus();
                        return;
                    }
                    if (textExtHigh.Text.Length == 0)
                    {
                        MessageBox.Show("You must enter a number for the high extension value", "Information",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Cursor = Cursors.Default;
                        buttonAddUsers.Enabled = true;
                        buttonAddUsers.Focus();
                        return;
                    }

                    // TryParse rejects signs, letters and values beyond ulong; the bad box is
                    // emptied before the message is shown.
                    if (!ulong.TryParse(textExtLow.Text, out iExtensionLow))
                    {
                        textExtLow.Text = string.Empty;
                        MessageBox.Show("Only numbers are allowed for the low extension range value", "Information",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Cursor = Cursors.Default;
                        buttonAddUsers.Enabled = true;
                        buttonAddUsers.Focus();
                        return;
                    }

                    if (!ulong.TryParse(textExtHigh.Text, out iExtensionHigh))
                    {
                        textExtHigh.Text = string.Empty;
                        MessageBox.Show("Only numbers are allowed for the high extension range value",
                                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Cursor = Cursors.Default;
                        buttonAddUsers.Enabled = true;
                        buttonAddUsers.Focus();
                        return;
                    }

                    // Equal bounds pass, so 100 to 100 searches a single extension.
                    if (iExtensionLow > iExtensionHigh || iExtensionLow < 0 || iExtensionHigh < 0)
                    {
                        textExtLow.Text = string.Empty;
                        textExtHigh.Text = string.Empty;
                        MessageBox.Show("The low extension value must be lower than the high extension value",
                                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Cursor = Cursors.Default;
                        buttonAddUsers.Enabled = true;
                        buttonAddUsers.Focus();
                        return;
                    }
                    sortColumn = dtMDBUser.Columns[2].ColumnName;
                    // Started before ShowDialog; ShowDialog keeps this handler waiting while the
                    // form still handles messages, until the worker's finally block closes the
                    // splash.
                    if (_splashScreen == null) _splashScreen = new FrmSplashScreen();
                    {
                        Task.Factory.StartNew(() => AddUsersByExtensionRange(iExtensionLow, iExtensionHigh));
                        _splashScreen.ShowDialog(this);
                    }
                    // By now the worker has appended every match to dtMDBUser, so its row count is
                    // the result of the search.
                    if (dtMDBUser.Rows.Count == 0)
                    {
                        ViewMDBdataGrid.DataSource = null;
                        lblRowsInGrid.Text = "Users in grid: 0";
                        MessageBox.Show("No subscriber found under specified extension range. Retry with another extension range.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Range results are always sorted by extension, column 2.
                        dtMDBUser.DefaultView.Sort = "[" + dtMDBUser.Columns[2].ColumnName + "] asc";
                        ViewMDBdataGrid.DataSource = dtMDBUser.DefaultView.Table;
                        AddMDBDataToGrid();
                    }

                    this.Cursor = Cursors.Default;
                    buttonAddUsers.Enabled = true;
                    buttonAddUsers.Focus();
                    // Returns early because the range search has already filled and bound the
                    // table, and the shared query code below does not apply to it.
                    return;

                case "users with this string in their smtp address":
                    if (string.IsNullOrEmpty(textGeneric.Text))
                    {
                        MessageBox.Show("You must enter a string to search as smtp address for subscribers ", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Cursor = Cursors.Default;
                        buttonAddUsers.Enabled = true;
                        buttonAddUsers.Focus();
                        return;
                    }
                    else
                    {
                        sortColumn = dtMDBUser.Columns[3].ColumnName;
                        // Same wildcard wrapping as the alias search, applied to the SMTP address.
                        selectSql = selectSql + " WHERE Subscribers.smtpaddress LIKE '%" + textGeneric.Text.Trim().ToLower().Replace("'", "''") + "%'";
                    }
                    break;
                default:
                    // Reached only when the combo text matches none of the five items that Reload
                    // adds.
                    Logger.Log("(error) invalid user selection encountered in butAddUsers_Click on Page_2ViewBackupData.cs:", true, true, false, false, false, false, false);
                    return;
            }
            // A search that fails to fill the table is logged, and the cursor and the button are
            // restored so that the user can search again.
            if (selectSql.Length == 0) return;
            // On success the out parameter replaces dtMDBUser with the query result, so the table
            // built by InitalizeMDBDataTable is dropped here.
            if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking(selectSql, out dtMDBUser))
            {
                Logger.Log("(error) fetching subscribers from MDB with: ' " + selectSql + " ' on Page_2ViewBackupData", true, true, false, false, false, false, false);
                this.Cursor = Cursors.Default;
                buttonAddUsers.Enabled = true;
                return;
            }
            // The grid was unbound at the start of the handler, so an empty result leaves it
            // empty.
            if (dtMDBUser.Rows.Count == 0)
            {
                lblRowsInGrid.Text = "Users in grid: 0";
                MessageBox.Show("No subscribers found. Please retry with another value.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // sortColumn was set in the case that built the query, for example alias for an
                // alias search.
                dtMDBUser.DefaultView.Sort = "[" + sortColumn + "] asc";
                ViewMDBdataGrid.DataSource = dtMDBUser.DefaultView.Table;
                AddMDBDataToGrid();
            }
            dtMDBUser.Dispose();
            this.Cursor = Cursors.Default;
            buttonAddUsers.Enabled = true;
            buttonAddUsers.Focus();
        }

        /// <summary>
        /// Runs on a worker task. It reads every subscriber's object ID and extension, keeps those
        /// whose extension parses as a number between the bounds inclusive, and fetches and adds
        /// each match one by one.
        /// </summary>
        private void AddUsersByExtensionRange(UInt64 pExtensionStart, UInt64 pExtensionEnd)
        {
            // Every way out of the worker, a failed query or an exception included, closes the
            // splash, or the caller's ShowDialog never returns.
            try
            {
                DataTable dtUsers;
                // Repeats the caller's bound check; returning here still reaches the finally block
                // and closes the splash.
                if (pExtensionEnd < pExtensionStart)
                {
                    Logger.Log("(error) invalid extension ranges passed to AddUsersbyExtensionRange on Page_2ViewBackupData. Low=" 
                        + pExtensionStart.ToString() + ", high=" + pExtensionEnd.ToString(), true, true, false, false, false, false, false);
                    return;
                }

                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // get a list of users based on the extension in the subscriber table
                if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking("SELECT ObjectID, DTMFAccessID FROM Subscribers",
                    out dtUsers))
                {
                    Logger.Log("(error) fetching users for extension check in AddUsersByExtensionRange on Page_2ViewBackupData:",
                               true, true, false, false, false, false, false);
                    return;
                }

                UInt64 extensionVal;

                // iterate through the users to find the ones within the range specified

                foreach (DataRow dr in dtUsers.Rows)
                {
                    // Extensions that are not plain numbers, such as "12a" or an empty value, are
                    // logged and left out of the range.
                    if (!UInt64.TryParse(dr["DTMFAccessID"].ToString(), out extensionVal))
                    {
                        Logger.Log("(error) converting extension to unsigned long in AddUserByExtensionRange on Page_2ViewBackupData:"
                            + dr["DTMFAccessId"].ToString(),true, true, false, false, false, false, false);
                        continue;
                    }
                    // Both ends are inclusive: with 100 to 200, extensions 100 and 200 are kept
                    // and 201 is not.
                    if (extensionVal <= pExtensionEnd && extensionVal >= pExtensionStart)
                    {
                        AddSubscriberByObjectId(dr["ObjectId"].ToString());
                    }
                }
                dtUsers.Dispose();

                return;
            }
            finally
            {
                CloseSplashOnMainThread();
            }
        }

        /// <summary>
        /// Looks one subscriber up by object ID and passes its fields to AddUserToGrid. It returns
        /// true only when the query succeeds and yields exactly one row; with zero or several rows
        /// nothing is added.
        /// </summary>
        private bool AddSubscriberByObjectId(string pSubscriberObjectId)
        {
            bool retVal = false;

            if (string.IsNullOrEmpty(pSubscriberObjectId))
            {
                Logger.Log("Empty SubscriberObjectID passed into AddSubscriberByObjectID on Page_2ViewBackupData", true, true, false, false, false, false, false);
                return retVal;
            }
            Logger.Log("[debug] AddSubscriberByObjectID - Searching for user by ObjectID=" + pSubscriberObjectId, true, true, false, true, false, false, false);
            //get user data based on unique object
            DataTable dtUser;
            // The object ID is put inside a quoted literal with its single quotes doubled; the
            // inner join on COS means a subscriber without a matching COS row returns no rows.
            if (!DirectoryBackupDatabaseFunctions.FillDataTableBlocking(
                   "SELECT Subscribers.displayname,Subscribers.Alias, Subscribers.DTMFAccessId, Subscribers.SMTPAddress FROM Subscribers INNER JOIN COS ON Subscribers.COSObjectID=COS.ObjectID WHERE Subscribers.Objectid='" +
                   pSubscriberObjectId.Replace("'", "''") + "'", out dtUser))
            {
                Logger.Log( "(error) Error querying database for user based on ObjectID returned from search in AddSubscriberByObjectID on Page_2ViewBackupData:"
                    + pSubscriberObjectId, true, true, false, false, false, false, false);
                // On failure the out table may still be set, so it is disposed only when not null.
                if (dtUser != null)
                {
                    dtUser.Dispose();
                }
                return retVal;
            }
            if (dtUser.Rows.Count == 1)
            {
                DataRow dr = dtUser.Rows[0];
                AddUserToGrid(dr["Alias"].ToString(), dr["DTMFAccessID"].ToString(), dr["DisplayName"].ToString(), dr["SMTPAddress"].ToString(), pSubscriberObjectId);
                retVal = true;
            }
            dtUser.Dispose();
            return retVal;
        }

        /// <summary>
        /// Appends one row to dtMDBUser unless the object ID was already seen in this range search,
        /// in which case the row is logged and skipped.
        /// </summary>
        private void AddUserToGrid(string pAlias, string pExtension, string pDisplayName, string pSMTPAddress, string pObjectId)
        {
            if (_objectIdList.Contains(pObjectId))
            {
                Logger.Log("Duplicate subscriber encountered in AddUserToGrid on Page_2ViewBackupData, Alias=" 
                    + pAlias + ", Display Name=" + pDisplayName + ", OBjectID=" + pObjectId + "\r\nSkipping row",
                    true, true, false, false, false, false, false);
                return;
            }
            else
                _objectIdList.Add(pObjectId);   // add to list to help duplicate checking

            try
            {
                // Rows.Add() with no values adds an empty row to the table at once; the fields are
                // then filled by column name.
                var dr = dtMDBUser.Rows.Add();
                dr["displayname"] = pDisplayName;
                dr["alias"] = pAlias;
                dr["dtmfAccessId"] = pExtension;
                dr["objectID"] = pObjectId;
                dr["smtpaddress"] = pSMTPAddress;
            }
            catch (Exception e)
            {
                Logger.Log("(error) adding user to grid, Alias=" + pAlias + ", Display Name=" + pDisplayName + ", OBjectID=" + pObjectId + "\r\nerror=" + e.Message,
                    true, true, false, false, true, false, false);
                return;
            }
            
        }

        /// <summary>
        /// Go to previous screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            // Clears the grid and resets the search type so the form opens clean if it is shown
            // again.
            ViewMDBdataGrid.DataSource = null;
            comboObjectSelectionType.SelectedIndex = 0;
            lblRowsInGrid.Text = "Users in grid: 0";
            this.Hide();
            // Page 1 takes this form's position and size, so the change of page does not move the
            // window.
            Page_1SelectUserAction.Default.Show();
            Page_1SelectUserAction.Default.Left = this.Left;
            Page_1SelectUserAction.Default.Top = this.Top;
            Page_1SelectUserAction.Default.Width = this.Width;
            Page_1SelectUserAction.Default.Height = this.Height;
        }

        private void Page_2ViewBackupData_Load(object sender, EventArgs e)
        {
            buttonAddUsers.Enabled = true;
            // Reload runs on each Load, so the search-type list is rebuilt every time the form is
            // first shown.
            Reload();
        }

        private void Reload()
        {
            lblRowsInGrid.Text = "Users in grid: 0";
            // Clear resets the selection to none, so setting index 0 below always fires
            // SelectedIndexChanged and runs UpdateInputOptions.
            comboObjectSelectionType.Items.Clear();
            comboObjectSelectionType.Items.Add("All users");
            comboObjectSelectionType.Items.Add("Users with this extension");
            comboObjectSelectionType.Items.Add("Users in this extension range");
            comboObjectSelectionType.Items.Add("Users with this string in their alias");
            comboObjectSelectionType.Items.Add("Users with this string in their smtp address");
            comboObjectSelectionType.SelectedIndex = 0;
            comboObjectSelectionType.Visible = true;

        }

        private void comboObjectSelectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateInputOptions();
        }

        /// <summary>
        /// Switch Input Text to requested details
        /// </summary>
        private void UpdateInputOptions()
        {
            // Every input is hidden first, and each case shows only what its search needs, so no
            // input left from the last choice stays on screen.
            textExtLow.Visible = false;
            textExtHigh.Visible = false;
            labelExtRangeTo.Visible = false;
            labelExtParttenInfo.Visible = false;
            textGeneric.Visible = false;

            // Compares the exact text without changing case, so these labels must match the items
            // in Reload letter for letter.
            switch (comboObjectSelectionType.Text.Trim())
            {
                case "Users with this extension":
                    // textExtLow serves both the extension-pattern search and the low bound of the
                    // range search, so it is cleared on each switch.
                    textExtLow.Text = string.Empty;
                    textExtLow.Visible = true;
                    labelExtParttenInfo.Visible = true;
                    break;
                case "Users with this string in their alias":
                    // textGeneric is shared by the alias and SMTP searches and is cleared when
                    // either is chosen.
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
                case "Users with this string in their smtp address":
                    textGeneric.Text = string.Empty;
                    textGeneric.Visible = true;
                    textGeneric.ReadOnly = false;
                    textGeneric.Enabled = true;
                    break;
                case "All users":
                    break;   // no input required
                default:
                    // Reached only if the combo text matches none of the five items; the choice is
                    // logged and every input stays hidden.
                    Logger.Log("(error) invalid user selection encountered in UpdateInputOptions on AddUserToGrid.cs:", true, true, false, false, false, false, false);
                    break;
            }
        }

        private void AddMDBDataToGrid()
        {
            // These lookups use the names from InitalizeMDBDataTable and give the bound columns
            // readable headers.
            ViewMDBdataGrid.Columns["displayname"].HeaderText = "Display Name";
            ViewMDBdataGrid.Columns["alias"].HeaderText = "Alias";
            ViewMDBdataGrid.Columns["dtmfAccessId"].HeaderText = "Extension";
            ViewMDBdataGrid.Columns["objectID"].HeaderText = "Object ID";
             ViewMDBdataGrid.Columns["smtpaddress"].HeaderText = "SMTP Address";
            
               if (dtMDBUser.Rows.Count < 1)
                {
                    lblRowsInGrid.Text = "Users in grid: 0";
                }
                else
                {
                    ViewMDBdataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                    ViewMDBdataGrid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(ViewMDBdataGrid.Font, System.Drawing.FontStyle.Bold);
                    ViewMDBdataGrid.ForceResize();
                    // The label shows the grid's row count rather than the table's, which is the
                    // number of rows the user sees.
                    lblRowsInGrid.Text = "Users in grid: " + ViewMDBdataGrid.Rows.Count.ToString();
                }
        }

        private void CloseSplashOnMainThread()
        {
            // The worker calls this from its own thread, so the call is sent to the splash's UI
            // thread with Invoke; there InvokeRequired is false and the splash is closed, which
            // ends the ShowDialog call in butAddUsers_Click.
            if (_splashScreen.InvokeRequired)
            {
                _splashScreen.Invoke(new MethodInvoker(CloseSplashOnMainThread));
            }
            else
            {
                _splashScreen.Close();
            }
        }

        #endregion

    }
}
