/*
 * Validates and edits backup Access database files through the Jet OLE DB provider, holding two
 * shared static connections: one to a directory data file and one to a message file.
 * BackupDatabaseFilesPresent and BackupMessageFilePresent open these connections and check that
 * the required tables are present. The query helpers then pick a connection by finding "Messages"
 * (and in some helpers "MDBVersion") in the SQL text or table name; OpenDataReader picks one by
 * the IsMessageBackup flag instead. CheckMessageBackupForNewAlias visits each message file beside
 * the directory file, reusing the message connection for each one, and rewrites sender and
 * recipient aliases. A shared zip object extracts message attachments:
 * IsSecureMessagePasswordValid tests a password on one secure attachment and stores it for later
 * UnzipFile calls.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Data.OleDb;
using Calranex.Utility;

/******************************************
 * This class is a sealed non-instantiable
 * complename class that provides access to 
 * underlying Access databases in a 
 * COBRAS Unity Directory Backup output file.
 * It contains methods that get a result set
 * based on ad hoc sql queries, read some
 * rows from the database and a normal
 * set of methods that do the work, 
 * leveraging the methods to do the work
 * **************************************/

namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// Every member is static, so the connections, the backup folder path and the zip object are
    /// shared by all callers. Opening a file on a connection closes whatever file that connection
    /// held before.
    /// </summary>
    public static class DirectoryBackupDatabaseFunctions
    {
        /// <summary>
        /// The zip engine is shared by IsSecureMessagePasswordValid and UnzipFile. Its encryption
        /// and password settings stay set between calls, so each use starts from whatever the
        /// previous caller left.
        /// </summary>
        public static Chilkat.Zip _zip = new Chilkat.Zip();

        /// <summary>
        /// Runs once, before the class is first used. An unlock failure is only logged with a
        /// dialog, and the class stays usable afterwards.
        /// </summary>
        static DirectoryBackupDatabaseFunctions()
        {
            if (_zip.UnlockComponent("ZIP_UNLOCK_CODE_PLACEHOLDER") != true)
            {
                Logger.Log("(error) ZIP library not registered properly in UnzipFile - unable to do message extraction.  Try reinstalling COBRAS Data Viewer and trying again.", true, true, pDisplayErrorDialog: true);
            }
        }

        /// <summary>
        /// Connection to the current message file. BackupMessageFilePresent and
        /// ConnectToMessageBackupFile repoint it, and CheckMessageBackupForNewAlias calls
        /// ConnectToMessageBackupFile once per message file.
        /// </summary>
        private static OleDbConnection _backupMessageConnection = new OleDbConnection();

        /// <summary>
        /// Folder of the last directory file opened by BackupDatabaseFilesPresent, ending in a
        /// backslash. CheckMessageBackupForNewAlias calls Trim on it and searches it for message
        /// files, so BackupDatabaseFilesPresent must have opened a file before that method runs.
        /// </summary>
        private static string _selectedDataBackupPath;
        /// <summary>
        /// Connection to the directory data file, used by every query that does not route to the
        /// message connection.
        /// </summary>
        private static readonly OleDbConnection _backupMdbConnection = new OleDbConnection();

        /// <summary>
        /// Opens the given file on the message connection and accepts it only when MDBVersion and
        /// Messages both exist and each holds at least one row. The connection stays open even when
        /// a later check fails, so later message queries run against this file whatever the result.
        /// </summary>
        public static bool BackupMessageFilePresent(string pPathToBackupDatabase,
                                                     bool pDisplayErrorDialog = true)
        {
            Logger.Log("[debug] entering BackupMessageFilePresent in DirectoryBackupDatabaseFunctions: " + pPathToBackupDatabase, true, true, false, true);

            //pre-filter to make sure this operation can work
            if (string.IsNullOrEmpty(pPathToBackupDatabase) || File.Exists(pPathToBackupDatabase) != true)
            {
                // A null, empty or missing path returns false with nothing logged, and the
                // existing connection is left untouched.
                return false;
            }
             
            //prepare connection string based upon selected file
            String ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + pPathToBackupDatabase;

            // The connection must be closed first because an OleDbConnection does not accept a new
            // connection string while it is open.
            if (_backupMessageConnection.State == ConnectionState.Open)
            {
                _backupMessageConnection.Close();
            }
            _backupMessageConnection.ConnectionString = ConnectionString;

            //open the mdb file - make sure we handle all the error gracefully - we might have been pointed to a non-existent or unreadable file

            try
            {
                // Each failure type logs its own message, and pDisplayErrorDialog decides whether
                // the user sees it as a dialog.
                _backupMessageConnection.Open();
            }
            catch (InvalidOperationException ex)
            {
                Logger.Log("(error) Failed to open backup MDB file in BackupMessageFilePresent with an InvalidOperatonException:" + ex.Message, true,
                           true, pDisplayErrorDialog: pDisplayErrorDialog);
                return false;
            }
            catch (OleDbException ex)
            {
                Logger.Log("(error) Failed to open backup MDB file in BackupMessageFilePresent with an OleDbException:" + ex.Message, true,
                           true, pDisplayErrorDialog: pDisplayErrorDialog);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) Failed to open backup MDB file in BackupMessageFilePresent:" + ex.Message, true, true, pDisplayErrorDialog: pDisplayErrorDialog);
                return false;
            }

            //make sure this is a valid backup file, by checking a few of its core tables and columns

            if (IsTablesNameExit("MDBVersion", pDisplayErrorDialog) == true)
            {
                // GetCount also returns 0 on any query error, so a failed count is reported the
                // same way as an empty table.
                if (GetCount("SELECT COUNT(*) FROM MDBVersion") < 1)
                {
                    Logger.Log("Selected UnityMessage_Backup_ File contains an empty table for version info data - this is invalid.", true,
                               true, pDisplayErrorDialog: pDisplayErrorDialog);
                    return false;
                }
            }
            else
            {
                return false;
            }
            // Messages is checked only after MDBVersion passes, so the first missing or empty
            // table decides which error is shown.
            if (IsTablesNameExit("Messages", pDisplayErrorDialog) == true)
            {
                if (GetCount("SELECT COUNT(*) FROM Messages") < 1)
                {
                    Logger.Log("Selected UnityMessage_Backup_ File contains an empty table for messages data.", true,
                               true, pDisplayErrorDialog: pDisplayErrorDialog);
                    return false;
                }
            }
            else
            {
                return false;
            }
            // Reaching this line means both tables exist exactly once as user tables and neither
            // is empty.
            return true;
        }



        /// <summary>
        /// Opens the given file on the directory connection and accepts it only when VersionInfo,
        /// Subscribers and CallHandlers each exist with at least one row and the file is writable.
        /// The backup folder is recorded as soon as the open succeeds, before any table check. A
        /// file rejected later therefore still sets the folder that CheckMessageBackupForNewAlias
        /// searches.
        /// </summary>
        public  static bool BackupDatabaseFilesPresent(string pPathToBackupDatabase,
                                                     bool pDisplayErrorDialog = true)  
        {
            Logger.Log("[debug] entering BackupDatabaseFilesPresent in DirectoryBackupDatabaseFunctions: " + pPathToBackupDatabase, true, true, false, true);

            //pre-filter to make sure this operation can work
            if (string.IsNullOrEmpty(pPathToBackupDatabase) || File.Exists(pPathToBackupDatabase) != true)

            {
                return false;
            }

            //prepare connection string based upon selected file
            String ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + pPathToBackupDatabase;

            // Same close-then-reassign sequence as BackupMessageFilePresent, applied to the
            // directory connection.
            if (_backupMdbConnection.State == ConnectionState.Open)
            {
                _backupMdbConnection.Close();
            }
            _backupMdbConnection.ConnectionString = ConnectionString;

            //open the mdb file - make sure we handle all the error gracefully - we might have been pointed to a non-existent or unreadable file

            try
            {
                _backupMdbConnection.Open();

                // The stored folder gets a trailing backslash. For a file at C:\Backup\data.mdb
                // the stored value is C:\Backup\, and the message-file search trims it again
                // before use.
                FileInfo fileObj = new FileInfo(pPathToBackupDatabase);

                //this is used to write/read backup message files
                _selectedDataBackupPath = fileObj.DirectoryName.Trim() + "\\";
            }
            catch (InvalidOperationException ex)
            {
                Logger.Log("(error) Failed to open backup MDB file in BackupDatabaseFilesPresent with an InvalidOperatonException:" + ex.Message, true,
                           true, pDisplayErrorDialog: pDisplayErrorDialog);
                return false;
            }
            catch (OleDbException ex)
            {
                Logger.Log("(error) Failed to open backup MDB file in BackupDatabaseFilesPresent with an OleDbException:" + ex.Message, true,
                           true, pDisplayErrorDialog: pDisplayErrorDialog);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) Failed to open backup MDB file in BackupDatabaseFilesPresent:" + ex.Message, true, true, pDisplayErrorDialog: pDisplayErrorDialog);
                return false;
            }

            //make sure this is a valid backup file, by checking a few of its core tables and columns

            if (IsTablesNameExit("VersionInfo", pDisplayErrorDialog) == true)
            {
                // Each required table goes through the same check: IsTablesNameExit must find
                // exactly one user table with that name, then a count below 1 rejects the file.
                if (GetCount("SELECT COUNT(*) FROM VersionInfo") < 1)
                {
                    Logger.Log("Selected UnityDBData_ File contains an empty table for version info data - this is invalid.", true,
                               true, pDisplayErrorDialog: pDisplayErrorDialog);
                    return false;
                }
            }
            else
            {
                return false;
            }
            if (IsTablesNameExit("Subscribers", pDisplayErrorDialog) == true)
            {
                if (GetCount("SELECT COUNT(*) FROM Subscribers") < 1)
                {
                    Logger.Log("Selected UnityDBData_ File contains an empty table for subscribers data - this is invalid.", true,
                               true, pDisplayErrorDialog: pDisplayErrorDialog);
                    return false;
                }
            }
            else
            {
                return false;
            }


            if (IsTablesNameExit("CallHandlers", pDisplayErrorDialog) == true)
            {
                if (GetCount("SELECT COUNT(*) FROM CallHandlers") < 1)
                {
                    Logger.Log("Selected UnityDBData_ File contains an empty table for call handler data - this is invalid.", true,
                               true, pDisplayErrorDialog: pDisplayErrorDialog);
                    return false;
                }
            }
            else
            {
                return false;
            }


            // The read-only attribute is checked last because updates through ExecuteNonQuery need
            // write access. The connection stays open when this check fails.
            FileInfo fi = new FileInfo(pPathToBackupDatabase);

            if (fi.IsReadOnly)
            {
                Logger.Log("MDB file is marked for read only - COBRAS Backup Editor needs to update values in the database.  Please make sure the file is set for read/write access before continuing.", true, true, pDisplayErrorDialog: pDisplayErrorDialog);
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only when exactly one user table has this exact name. Only the names "Messages" and
        /// "MDBVersion", the tables of a message file, are looked up on the message connection;
        /// every other name uses the directory connection.
        /// Views and system tables do not match, because TABLE_TYPE must be 'TABLE'.
        /// </summary>
        public static bool IsTablesNameExit(String pTableName,bool pDisplayErrorDialog =true)
        {
            OleDbConnection pConnectionObject = null;

            Logger.Log("[debug] Entering IsTablesNameExit constructor in DirectoryBackupDatabaseFunctions.cs", true, true, false, true);

            // The comparison is exact and case-sensitive, so a name such as "messages" is looked
            // up on the directory connection.
            if (pTableName.Equals("Messages") || pTableName.Equals("MDBVersion"))
            {
                pConnectionObject = _backupMessageConnection;
            }
            else
            {
                pConnectionObject = _backupMdbConnection;
            }
            
            // A connection that was never opened, or that CloseDatabase has closed, fails here and
            // returns false without showing a dialog.
            if (pConnectionObject == null || pConnectionObject.State != ConnectionState.Open)
            {
                Logger.Log("(error) database connection in DirectoryBackupDatabaseFunctions is not attached to an open database in IsTablesNameExit.", true, true);
                return false;
            }
            // GetSchema("Tables") returns one row per table or view, and TABLE_TYPE tells them
            // apart. For pTableName Subscribers the filter is TABLE_NAME='Subscribers' AND
            // TABLE_TYPE='TABLE', and a match count of 0 rejects the file.
            DataTable schemaTable = pConnectionObject.GetSchema("Tables");
            if (schemaTable.Select("TABLE_NAME='" + pTableName + "' AND TABLE_TYPE='TABLE'").Length != 1)
            {
                Logger.Log("The selected file does not look like a valid COBRAS UnityDBData_Backup_ file. Be sure to select the directory backup file from a COBRAS Export.", true, true, pDisplayErrorDialog: pDisplayErrorDialog);
                return false;
            }
            return true;
        }

        //returns a single integer value as the first value of the result set of the query passed in
        //useful for queries that just select "COUNT(*)" from a table with parameters to it, etc.
        //on failure, return 0
        public static int GetCount(string pCountQueryString, params object[] pParams)
        {
            Logger.Log("[debug] entering GetCount in DirectoryBackupDatabaseFunctions: " + pCountQueryString, true, true, false, true);
            OleDbConnection pConnectionObject = null;
            // Routing is by query text: any query containing "Messages" or "MDBVersion", including
            // one that only mentions it in a column or string, runs against the message file.
            if (pCountQueryString.Contains("Messages") || pCountQueryString.Contains("MDBVersion"))
            {
                pConnectionObject = _backupMessageConnection;
            }
            else
            {
                pConnectionObject = _backupMdbConnection;
            }
                // A closed connection returns 0 here, which callers cannot tell apart from a real
                // count of zero.
                if (pConnectionObject == null || pConnectionObject.State != ConnectionState.Open)
            {
                Logger.Log("(error) COBRAS Backup database is not open in GetCount on DirectoryBackupDatabaseFunctions", true, true);
                return 0;
            }
            OleDbCommand objCommand = new OleDbCommand();
            objCommand.Parameters.Clear();
            objCommand.CommandType = CommandType.Text;
            objCommand.Connection = pConnectionObject;
            objCommand.CommandText = pCountQueryString;
            // OLE DB binds parameters by position. The empty names are ignored, and each ?
            // placeholder is filled in the order pParams lists the values.
            foreach (Object obj in pParams)
            {
                objCommand.Parameters.AddWithValue("", obj);
            }
            try
            {
                object returnObject = objCommand.ExecuteScalar();
                // A null scalar gives 0. A DBNull or a scalar that is not Int32 fails the cast and
                // is caught below, so it also gives 0.
                return (returnObject == null ? 0 : (Int32)returnObject);
            }
            catch (Exception ex)
            {
                Logger.Log("(error) in GetCount on DirectoryBackupDatabaseFunctions:" + ex.Message, true, true);
                return 0;
            }
            finally
            {
                // Disposal runs in finally, so the command is released on both the success and the
                // error path.
                if (objCommand != null)
                {
                    objCommand.Dispose();
                }
            }
        }

        //returns a single result set into a datatable objet passed in, based upon the ad hoc sql, which can have any number of parameters required
        public static bool FillDataTableBlocking(string pQueryString, out DataTable pDataTable, bool pFailIfNoData = false, params object[] pParams)
        {
            // The out table is created before any check, so callers always receive a non-null
            // table, which may be empty, even when the method returns false.
            pDataTable = new DataTable();         

            OleDbConnection pConnectionObject = null;
            // Only "Messages" routes to the message connection here. Unlike GetCount, a query on
            // MDBVersion goes to the directory connection.
            if (pQueryString.Contains("Messages"))
            {
                pConnectionObject = _backupMessageConnection;
            }
            else
            {
                pConnectionObject = _backupMdbConnection;
            }
            if (pConnectionObject == null || pConnectionObject.State != ConnectionState.Open)
            {
                Logger.Log("(error) ConnectionObject is not open in FillDataSetBlocking on DirectoryBackupDatabaseFunctions.cs", true, true, pDisplayErrorDialog: true);
                return false;
            }
            pDataTable.Clear();
            using (var cmd = new OleDbCommand(pQueryString, pConnectionObject))
            {
                // pParams follows the optional pFailIfNoData, so a caller that passes parameters
                // must also pass pFailIfNoData positionally before them.
                foreach (object obj in pParams)
                {
                    cmd.Parameters.AddWithValue("", obj);
                }
                using (var da = new OleDbDataAdapter(cmd))
                {
                    try
                    {

                        da.Fill(pDataTable);
                    }
                    catch (Exception ex)
                    {
                        // With a debugger attached, a failed fill pauses here before the error is
                        // logged. Without one, the method just logs and returns false.
                        if (System.Diagnostics.Debugger.IsAttached)
                        {
                            System.Diagnostics.Debugger.Break();
                        }
                        Logger.Log("(error) in FillDataSetBlocking on DirectoryBackupDatabaseFunctions:" + ex.Message, true, true);
                        return false;

                    }
                }
            }
            // When pFailIfNoData is set, an empty result returns false even though the query ran,
            // and the empty table is still handed back.
            if (pFailIfNoData && pDataTable.Rows.Count == 0)
            {
                return false;
            }
            return true;
        }

        //returns a single variant object (as a string) as the first value of the result set of the query passed in, which can have any number of parameters needed
        //useful for queries that just select "FirstName" from a table with parameters to it, etc.
        //on failure, returns an empty string
        public static string GetSingleValueFromQuery(string pQueryString, bool pSuppressErrorOnNoData = false, String pNoDataReturnString = "", params object[] pParams)
        {
            Logger.Log("[debug] entering GetSingleValueFromQuery on DirectoryBackupDatabaseFunctions - pQueryString=" + pQueryString, true, false, true, true);
            // Same text-based routing as GetCount: a query containing "Messages" reads the message file.
            OleDbConnection pConnectionObject = pQueryString.Contains("Messages") ? _backupMessageConnection : _backupMdbConnection;
            // Routing uses only the word "Messages", as in FillDataTableBlocking. A closed
            // connection returns an empty string and shows a dialog.
            if (pConnectionObject == null || pConnectionObject.State != ConnectionState.Open)
            {
                Logger.Log("(error) Connection is not open in GetSingleValueFromQuery on DirectoryBackupDatabaseFunctions", true, true, pDisplayErrorDialog: true);
                return "";
            }
            // If ExecuteReader throws, dataReader stays null and the method returns an empty
            // string. A query with no rows returns pNoDataReturnString. Otherwise the first column
            // of the first row is returned through ToString, so a DBNull value comes back as an
            // empty string.
            string returnString = "";
            OleDbDataReader dataReader = null;
            using (OleDbCommand objCommand = new OleDbCommand())
            {
                objCommand.Parameters.Clear();
                objCommand.CommandType = CommandType.Text;
                objCommand.Connection = pConnectionObject;
                objCommand.CommandText = pQueryString;
                // Because pParams comes after two optional arguments, a caller passing query
                // parameters must first give pSuppressErrorOnNoData and pNoDataReturnString
                // explicitly.
                foreach (Object obj in pParams)
                {
                    objCommand.Parameters.AddWithValue("", obj);
                }
                try
                {
                    dataReader = objCommand.ExecuteReader();
                }
                catch (InvalidOperationException ex)
                {
                    Logger.Log("(error) invalid operation exception in GetSingleValueFromQuery on DirectoryBackupDatabaseFunctions:" + ex.Message, true, true);
                }
                catch (Exception ex)
                {
                    Logger.Log("(error) in GetSingleValueFromQuery on DirectoryBackupDatabaseFunctions:" + ex.Message, true, true);
                }
                // HasRows is checked before Read so that the no-data case can log and return the
                // caller's fallback string instead of the empty default.
                if (dataReader != null && dataReader.HasRows != true)
                {
                    if (pSuppressErrorOnNoData != true)
                    {
                        Logger.Log("(error) Query returned no rows in GetSingleValueFromQuery on DirectoryBackupDatabaseFunctions:" + pQueryString, true, true);
                    }
                    returnString = pNoDataReturnString;
                }
                else if (dataReader != null && dataReader.Read())
                {
                        returnString = dataReader[0].ToString();
                }
                // The reader is outside any using block, so it is disposed here before the
                // command's using block ends.
                if (dataReader != null)
                {
                    dataReader.Dispose();
                }
                return returnString;
            }
        }

        /// <summary>
        /// Closes only the directory connection. The message connection stays open until
        /// ConnectToMessageBackupFile or BackupMessageFilePresent replaces it.
        /// </summary>
        public static void CloseDatabase()
        {
            if (_backupMdbConnection == null || _backupMdbConnection.State != ConnectionState.Open)
            {
                return;
            }
            _backupMdbConnection.Close();
        }
        //returns the dataadapter supplied by the parameter passed in based upon the sql statement
        public static Boolean OpenDataReader(string pSql, out OleDbDataReader pDataReader, params object[] pParams)
        {            
            // Unlike the other query helpers, this one chooses the connection by the
            // IsMessageBackup property rather than the SQL text. Callers must set that flag to
            // reach the message connection.
            pDataReader = null;
            Logger.Log("[debug] entering OpenDataReader in DirectoryBackupDatabaseFunctions: " + pSql, true, true, false, true);
            OleDbConnection pConnectionObject = null;
            if (IsMessageBackup)
            {
                pConnectionObject = _backupMessageConnection;
            }
            else
            {
                pConnectionObject = _backupMdbConnection;
            }
            if (pConnectionObject == null || pConnectionObject.State != ConnectionState.Open)
            {
                Logger.Log("(error) COBRAS Backup database is not open in OpenDataReader on DirectoryBackupDatabaseFunctions", true, true);
                return false;
            }
            using (OleDbCommand objCommand = new OleDbCommand())
            {
                objCommand.Parameters.Clear();
                objCommand.CommandType = CommandType.Text;
                objCommand.Connection = pConnectionObject;
                objCommand.CommandText = pSql;
                foreach (Object obj in pParams)
                {
                    objCommand.Parameters.AddWithValue("", obj);
                }
                try
                {
                    // On success the caller owns the returned reader and must dispose it. On any
                    // failure pDataReader is null and false is returned.
                    pDataReader = objCommand.ExecuteReader();
                }
                catch (Exception ex)
                {
                    Logger.Log("(error) in OpenDataReader on DirectoryBackupDatabaseFunctions:" + ex.Message, true, true);
                    return false;
                }
                return true;
            }
        }

        public static Boolean ExecuteNonQuery(string pCountQueryString, params object[] pParams)
        {
            Logger.Log("[debug] entering ExecuteNonQuery in DirectoryBackupDatabaseFunctions: " + pCountQueryString, true, true, false, true);
            OleDbConnection pConnectionObject = null;
            // Routes by the word "Messages" in the SQL, as FillDataTableBlocking does. The
            // affected-row count is discarded, so true means only that the command ran, even when
            // no row changed.
            if (pCountQueryString.Contains("Messages"))
            {
                pConnectionObject = _backupMessageConnection;
            }
            else
            {
                pConnectionObject = _backupMdbConnection;
            }
            // A closed connection returns false without running the statement.
            if (pConnectionObject == null || pConnectionObject.State != ConnectionState.Open)
            {
                Logger.Log("(error) COBRAS Backup database is not open in ExecuteNonQuery on DirectoryBackupDatabaseFunctions", true, true);
                return false;
            }
            using (OleDbCommand objCommand = new OleDbCommand())
            {
                objCommand.Parameters.Clear();
                objCommand.CommandType = CommandType.Text;
                objCommand.Connection = pConnectionObject;
                objCommand.CommandText = pCountQueryString;
                foreach (Object obj in pParams)
                {
                    objCommand.Parameters.AddWithValue("", obj);
                }
                try
                {
                    objCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Logger.Log("(error) in ExecuteNonQuery on DirectoryBackupDatabaseFunctions:" + ex.Message, true, true);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Renames an alias in every message file in the backup folder, rewriting both the
        /// fromAlias and the toAlias columns. Each file in turn replaces the message connection, so
        /// after this method returns the connection points at the last file processed. A file that
        /// cannot be opened is skipped. A file without a Messages table, with an empty one, or with
        /// a failed update stops the run with false, and files handled earlier keep their changes.
        /// </summary>
        public static bool CheckMessageBackupForNewAlias(String pOldAlias,string pNewAlias)
        {
            // get all Message file .mdb from the folder of the directory backup
            string[] files = Directory.GetFiles(_selectedDataBackupPath.Trim(), "UnityMessage_*.MDB", SearchOption.TopDirectoryOnly);
            // When no files match there is nothing to rename, and the method returns true.
            if (files.Length != 0)
            {
                foreach (string pathVariable in files)
                {
                    // creates message connection with message .mdb file
                    if (ConnectToMessageBackupFile(pathVariable))
                    {
                        var fileVariable = new FileInfo(pathVariable);

                        // IsTablesNameExit is called without a flag, so its default shows a dialog
                        // when the Messages table is missing.
                        if (IsTablesNameExit("Messages") == true)
                        {
                            if (GetCount("SELECT COUNT(*) FROM Messages") < 1)
                            {
                                Logger.Log("Selected UnityMessage_ File: " + fileVariable.Name + " contain an empty table for Messages data -invalid file: " + pathVariable, true, true, pDisplayErrorDialog: true);
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        // check message file contains any messages from the old alias
                        if (GetCount("SELECT COUNT(*) FROM Messages WHERE fromAlias = ?", pOldAlias) >= 1)
                        {
                            // Parameter order follows the placeholders: pNewAlias fills the SET
                            // value and pOldAlias the WHERE value. Swapped, they would match no
                            // old rows. The count check before this only skips the update and its
                            // log lines when no row matches.
                            if (ExecuteNonQuery("Update Messages set fromAlias = ? where fromAlias = ?", pNewAlias, pOldAlias) != true)
                            {
                                Logger.Log("(error) Unable to update 'fromAlias' field in UnityMessage_ File: " + fileVariable.Name + " for alias: " + pOldAlias, true, true);
                                return false;
                            }
                            Logger.Log("Updating in Message file: " + fileVariable.Name, true, true);
                            Logger.Log("Subscriber updated Successfully; old fromAlias: " + pOldAlias + " to new fromAlias: " + pNewAlias, true, true);
                        }

                        // check message file contains any messages to the old alias
                        if (GetCount("SELECT COUNT(*) FROM Messages WHERE toAlias = ?", pOldAlias) >= 1)
                        {
                            // The toAlias pass runs after the fromAlias pass on the same file, so
                            // a message sent both from and to the old alias is updated in both
                            // columns.
                            if (ExecuteNonQuery("Update Messages set toAlias = ? where toAlias = ?", pNewAlias, pOldAlias) != true)
                            {
                                Logger.Log("(error) Unable to update 'toAlias' field in UnityMessage_ File:" + fileVariable.Name + " for alias: " + pOldAlias, true, true);
                                return false;
                            }
                            Logger.Log("Updating in Message file: " + fileVariable.Name, true, true);
                            Logger.Log("Subscriber updated Successfully; old toAlias: " + pOldAlias + " to new toAlias: " + pNewAlias, true, true);
                        }
                    }
                }
            }
            // True also covers the case where no file held the old alias.
            return true;
        }

        //opens a connection to the message backup file - it's a single backup .MDB file for each DVD that has messages on it
        private static Boolean ConnectToMessageBackupFile(string pMessageBackupPath)
        {
            // Same reopen steps as BackupMessageFilePresent but without the table checks, and
            // every error here shows a dialog.
            string ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + pMessageBackupPath;

            if (_backupMessageConnection.State == ConnectionState.Open)
            {
                _backupMessageConnection.Close();
            }
            _backupMessageConnection.ConnectionString = ConnectionString;

            //open the mdb file - make sure we handle all the error gracefully - we might have been pointed to a non-existent or unreadable file

            try
            {
                _backupMessageConnection.Open();
            }
            catch (InvalidOperationException ex)
            {
                 Logger.Log("(error) Failed to open backup Message file in ConnectToMessageBackupFile with an InvalidOperatonException:" + ex.Message, true, true, pDisplayErrorDialog: true);
                 return false;
            }
            catch (OleDbException ex)
            {
                 Logger.Log("(error) Failed to open backup Message file in ConnectToMessageBackupFile with an OleDbException:" + ex.Message, true, true, pDisplayErrorDialog: true);
                 return false;
            }
            catch (Exception ex)
            {
                 Logger.Log("(error) Failed to open backup Message file in ConnectToMessageBackupFile:" + ex.Message, true, true, pDisplayErrorDialog: true);
                 return false;
            }
            // On true, the message connection points at pMessageBackupPath and whatever file it
            // held before has been closed.
            return true;
        }

        // determines whether any message in the message file is marked secure
        public static bool AreAnyMessagesMarkedSecure()
        {
            // A closed connection, a zero count and a query error all give false. A false result
            // therefore does not prove the file has no secure messages.
            Logger.LogMethodEntry("AreAnyMessagesMarkedSecure","DirectoryBackupDatabaseFunctions");

            if (_backupMessageConnection == null || _backupMessageConnection.State != ConnectionState.Open)
            {
                 Logger.Log("(error) message connection not established in AreAnyMessagesMarkedSecure",true,true);
                 return false;
            }

            // IsSecure <> 0 treats any non-zero value as secure, so both -1 and 1 are counted.
            using (var cmd = new OleDbCommand("SELECT COUNT(*) FROM Messages WHERE IsSecure <> 0", _backupMessageConnection))
            {
                try
                {
                    // The cast unboxes the COUNT(*) scalar. A DBNull or a value of another type
                    // throws and lands in the catch, which falls through to false.
                    if ((int) cmd.ExecuteScalar() > 0)
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("(error in AreAnyMessagesMarkedSecure:" + ex, true, true);
                }
            }

            return false;
        }

        /// <summary>
        /// Tests a password by extracting the attachment of the first secure message into a
        /// temporary file and asking the zip object to verify the password against it. A file with
        /// no secure messages returns true without storing anything. A passing check stores the
        /// password in SecureMessagePassword, which UnzipFile uses when decrypting.
        /// </summary>
        public static bool IsSecureMessagePasswordValid(string pPassword)
        {
            Logger.LogMethodEntry("IsSecureMessagePasswordValie", "DirectoryBackupDatabaseFunctions");

            if (_backupMessageConnection == null || _backupMessageConnection.State != ConnectionState.Open)
            {
                Logger.Log("(error) message connection not established in IsSecureMessagePasswordValid", true, true);
                return false;
            }
            
            // A new GUID keeps the temp file name unique for each call. The extension is zip when
            // IsMessageBackup is set and wav otherwise.
            string testFilePath = Path.GetTempPath() + Guid.NewGuid() + "." + (IsMessageBackup ? "zip" : "wav");
            
           using (var cmd = new OleDbCommand("SELECT TOP 1 * FROM Messages WHERE IsSecure <> 0", _backupMessageConnection))
            {
                try
                {
                    using (var reader = cmd.ExecuteReader())
                    {

                        // No secure message means there is nothing to unlock, so any password is
                        // accepted.
                        if (reader == null || reader.HasRows != true)
                        {
                            return true;
                        }

                        // Read moves to the first row, and UnPackBlobFromMdb reads the attachment
                        // column from that current row.
                        reader.Read();

                        if (UnPackBlobFromMdb(reader, "MessageAttachment", testFilePath) != true)
                        {
                            Logger.Log("(error) unpacking test file in IsSecureMessagePasswordValid", true, true);
                            return false;
                        }

                        // These are the same encryption settings UnzipFile applies when
                        // decrypting. They remain on the shared zip object after this call.
                        _zip.Encryption = 3;
                        _zip.EncryptKeyLength = 128;
                        _zip.DecryptPassword = pPassword;

                        // If the archive does not open, the temp file is removed and the password
                        // is rejected.
                        if (_zip.OpenZip(testFilePath) != true)
                        {
                            File.Delete(testFilePath);
                            return false;
                        }

                        // VerifyPassword checks the DecryptPassword set above against the opened
                        // archive. Only a true result updates SecureMessagePassword, so a wrong
                        // guess leaves any earlier accepted password in place.
                        bool result = _zip.VerifyPassword();
                        if (result)
                        {
                            SecureMessagePassword = pPassword;
                        }
                        _zip.CloseZip();
                        // A failure to delete the temp file is ignored, so it cannot change the
                        // result.
                        try
                        {
                            File.Delete(testFilePath);
                        }
                        catch
                        {
                            // ignored
                        }

                        return result;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one from the reader or from the unpack step, is
                    // logged and falls through to the false return.
                    Logger.Log("(error in IsSecureMessagePasswordValid:" + ex, true, true);
                }
            }
            return false;
        }

        /// <summary>
        /// Classifies the open message file by the FromAddress of its first message. A non-empty
        /// value that, lower-cased, does not contain "/o=" sets IsConnectionMessageBackup and
        /// returns true. A value starting "/O=" returns false, and so does an empty table or a null
        /// FromAddress, because GetSingleValueFromQuery then returns an empty string.
        /// </summary>
        public static bool IsMessageBackupFromConnection()
        {
            // The flag is cleared first, so every false return leaves it false.
            IsConnectionMessageBackup = false;
            if (_backupMessageConnection == null || _backupMessageConnection.State != ConnectionState.Open)
            {
                Logger.Log("(error) message connection not open in IsMEssageBackupFromConnection on DirectoryBackupDatabaseFunctions", true, true);
                return false;
            }
            // Passing true suppresses the no-rows error log. The query text contains "Messages",
            // so it runs on the message connection.
            string firstFromAlias = GetSingleValueFromQuery("SELECT TOP 1 Messages.FromAddress from Messages", true);
            if (string.IsNullOrEmpty(firstFromAlias))
            {
                // With a debugger attached, an empty first address pauses here before returning
                // false.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
                return false;
            }
            if (firstFromAlias.ToLower().Contains("/o=") != true)
            {
                IsConnectionMessageBackup = true;
                return true;
            }
            return false;
        }

        // determines whether message file is for Unified Messaging Service/ commserver
        public static bool IsMessageBackup { get; set; }

        /// <summary>
        /// Set only by IsMessageBackupFromConnection.
        /// </summary>
        public static bool IsConnectionMessageBackup { get; private set; }

        /// <summary>
        /// Null until IsSecureMessagePasswordValid verifies a password, and set only there.
        /// UnzipFile reads it when asked to decrypt.
        /// </summary>
        public static String SecureMessagePassword { get; private set; }


        /// <summary>
        /// Performs the same chunked extraction as UnPackBlobFromMdb, but keeps the byte count in a
        /// variable outside the loop.
        /// </summary>
        public static bool UnPackBlobFromMdbold(OleDbDataReader pOleDbReader, string pColumnName, string pPathToTargetBinaryFile)
        {
            Logger.LogMethodEntry("UnPackBlobFromMdb", "DirectoryBackupDatabaseFunctions");
            if (pOleDbReader == null || pOleDbReader.HasRows != true)
            {
                Logger.Log("(error) OleDbDataReader referenced passed to UnPackBLOBFromMDB not open", true, true);
                return false;
            }
            if (string.IsNullOrEmpty(pColumnName) | string.IsNullOrEmpty(pPathToTargetBinaryFile) == true)
            {
                Logger.Log("(error) empty string parameter passed to UnPackBLOBFromMDB on DirectoryBackupDatabaseFunctions.cs", true, true);
                return false;
            }
            // Directory.GetParent gives the folder of the target path. The folder must already
            // exist, because only the file is created later.
            if (Directory.Exists(Directory.GetParent(pPathToTargetBinaryFile).ToString()) != true)
            {
                Logger.Log("(error) Target binary file path passed in references a directory that does not exist in UnPackBLOBFromMDB:" + pPathToTargetBinaryFile, true, true);
                return false;
            }
            // A file already at the target is deleted first. If it cannot be deleted, the method
            // stops before writing anything.
            if (File.Exists(pPathToTargetBinaryFile))
            {
                try
                {
                    File.Delete(pPathToTargetBinaryFile);
                }
                catch (Exception ex)
                {
                    Logger.Log(string.Format("(error) unable to delete existing file in the target binary file location in UnpackBLOBFromMDB. File=[{0}], Error={1}", pPathToTargetBinaryFile, ex.Message), true, true);
                    return false;
                }
            }
            FileStream pFileStream = null;
            BinaryWriter pBinaryWriter = null;
            const int bufferSize = 1000;
            var pByteArray = new Byte[bufferSize];
            long lngStartIndex = 0;
            long retval = 0;
            try
            {
                pFileStream = new FileStream(pPathToTargetBinaryFile, FileMode.Create, FileAccess.Write);
                pBinaryWriter = new BinaryWriter(pFileStream);
                int columnOrdinal = pOleDbReader.GetOrdinal(pColumnName);
                if (columnOrdinal < 0)
                {
                    Logger.Log("(error) column name not found in data reader passed to UnpackBLOBFromMDB:" + pColumnName, true, true);
                    return false;
                }
                while (true)
                {
                    retval = pOleDbReader.GetBytes(columnOrdinal, lngStartIndex, pByteArray, 0, bufferSize);
                    if (retval == 0)
                    {
                        break;
                    }
                    pBinaryWriter.Write(pByteArray, 0, (int)retval);
                    lngStartIndex = lngStartIndex + retval;
                }
                pBinaryWriter.Flush();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(string.Format("(error) Could not fetch binary data from MDB file in UnPackBLOBFromMDB. Target file={0}, Error={1}", pPathToTargetBinaryFile, ex.Message), true, true);
                return false;
            }
            finally
            {
                if (pBinaryWriter != null)
                {
                    pBinaryWriter.Close();
                }
                if (pFileStream != null)
                {
                    pFileStream.Close();
                }
            }
        }

        // takes the class that creates this binary out of an MDB back into a file
        public static bool UnPackBlobFromMdb(OleDbDataReader pOleDbReader, string pColumnName, string pPathToTargetBinaryFile)
        {
            // Copies one binary column of the reader's current row into a new file, so the caller
            // must have called Read first; HasRows only shows that the result is not empty. Any
            // existing file at the target path is deleted first. False is returned on empty
            // arguments, a missing target folder, or any read or write error.
            Logger.LogMethodEntry("UnPackBlobFromMdb", "DirectoryBackupDatabaseFunctions");

            // check parameters for validity
            if (pOleDbReader == null || pOleDbReader.HasRows != true)
            {
                Logger.Log("(error) OleDbDataReader referenced passed to UnPackBLOBFromMDB not open", true, true);
                return false;
            }
            if (string.IsNullOrEmpty(pColumnName) | string.IsNullOrEmpty(pPathToTargetBinaryFile) == true)
            {
                Logger.Log("(error) empty string parameter passed to UnPackBLOBFromMDB on DirectoryBackupDatabaseFunctions.cs", true, true);
                return false;
            }
            if (Directory.Exists(Directory.GetParent(pPathToTargetBinaryFile).ToString()) != true)
            {
                Logger.Log("(error) Target binary file path passed in references a directory that does not exist in UnPackBLOBFromMDB:" + pPathToTargetBinaryFile, true, true);
                return false;
            }

            // if file already exists in target path, remove it so we can build a new one
            if (File.Exists(pPathToTargetBinaryFile))
            {
                try
                {
                    File.Delete(pPathToTargetBinaryFile);
                }
                catch (Exception ex)
                {
                    Logger.Log(string.Format("(error) unable to delete existing file in the target binary file location in UnpackBLOBFromMDB. File=[{0}], Error={1}", pPathToTargetBinaryFile, ex.Message), true, true);
                    return false;
                }
            }

            // setup working vars to build a file out of the binary in the BLOB (formerly known as a ".mdb attachment"!)
            FileStream pFileStream = null;
            BinaryWriter pBinaryWriter = null;
            // A 2,500-byte attachment is read as 1,000, 1,000 and 500 bytes at offsets 0, 1,000
            // and 2,000. The fourth call, at offset 2,500, returns 0 and ends the loop.
            const int bufferSize = 1000;
            var pByteArray = new Byte[bufferSize];
            long lngStartIndex = 0;
            try
            {
                // create new fileStream to write the file we found in the mdb "attachment"
                pFileStream = new FileStream(pPathToTargetBinaryFile, FileMode.Create, FileAccess.Write);
                // FileMode.Create truncates any file that appears at the path after the delete
                // step above.
                pBinaryWriter = new BinaryWriter(pFileStream);

                // seek column that we should read the binary from
                int columnOrdinal = pOleDbReader.GetOrdinal(pColumnName);
                // GetOrdinal looks up the column by name in the reader's schema, and each GetBytes
                // call below uses that position.
                if (columnOrdinal < 0)
                {
                    Logger.Log("(error) column name not found in data reader passed to UnpackBLOBFromMDB:" + pColumnName, true, true);
                    return false;
                }

                // start reading the data - iterate through the binary in the MDB file one block of bufferSize bytes at a time
                while (true)
                {
                    // get the next group of bytes of size bufferSize and retrive how many bytes were written to the target file
                    long retval = pOleDbReader.GetBytes(columnOrdinal, lngStartIndex, pByteArray, 0, bufferSize);

                    // once we have all the data read from the mdb binary, we're good
                    if (retval == 0)
                    {
                        // GetBytes returns 0 only when the start offset reaches the end of the
                        // column data, so this break ends the copy.
                        break;
                    }

                    // write the last block of bytes we got back to the target file
                    pBinaryWriter.Write(pByteArray, 0, (int)retval);

                    // move startIndex up to tell reader to get next set of bytes - startIndex is by absolute index, so increment by however much we read this time
                    lngStartIndex = lngStartIndex + retval;
                }

                // flush the file - the writer and stream are closed below
                pBinaryWriter.Flush();

                // The finally block still closes the writer and the stream after this return, so
                // the file is released before the caller reads it.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(string.Format("(error) Could not fetch binary data from MDB file in UnPackBLOBFromMDB. Target file={0}, Error={1}", pPathToTargetBinaryFile, ex.Message), true, true);
                return false;
            }
            finally
            {
                // Closing the writer also closes its stream. Closing the stream again afterwards
                // has no further effect.
                if (pBinaryWriter != null)
                {
                    pBinaryWriter.Close();
                }

                if (pFileStream != null)
                {
                    pFileStream.Close();
                }
            }
        }

        /// <summary>
        /// Extracts every entry of a zip file into an existing folder, optionally decrypting it
        /// with the stored SecureMessagePassword, and by default deletes the zip afterwards. It
        /// returns true only when at least one entry was written. A count of zero or less gives
        /// false even though the archive opened.
        /// </summary>
        public static bool UnzipFile(string pZipFilePath, string pTargetFolderPath, bool pDecryptFile = false, bool pDeleteZipFile = true)
        {
            if (string.IsNullOrEmpty(pZipFilePath) || File.Exists(pZipFilePath) != true)
            {
                Logger.Log("(error) invalid zip file path passed to UnzipFile in VoiceMessages.cs:" + pZipFilePath, true, true);
                return false;
            }
            if (string.IsNullOrEmpty(pTargetFolderPath) || Directory.Exists(pTargetFolderPath) != true)
            {
                Logger.Log("(error) invalid folder path passed to UnzipFile in VoiceMessages.cs:" + pTargetFolderPath, true, true);
                return false;
            }

            // When pDecryptFile is false, the encryption settings and password stay as earlier
            // calls on the shared zip object left them. When it is true and no password has been
            // verified yet, the password set is null.
            if (pDecryptFile)

            {
                _zip.Encryption = 3;

                _zip.EncryptKeyLength = 128;

                _zip.DecryptPassword = SecureMessagePassword;
            }

            // On an open failure the zip object's LastErrorText is logged, and the zip file is
            // kept.
            if (_zip.OpenZip(pZipFilePath) != true)
            {
                Logger.Log("(error) failed to open ZIP file in UnzipFile on VoiceMessages.cs:" + _zip.LastErrorText, true, true);
                return false;
            }

            // save all the ZIP entries to the target directory
            int count = _zip.Unzip(pTargetFolderPath);
            // Closing the archive before the delete releases it so the file can be removed.
            _zip.CloseZip();
            
            if (pDeleteZipFile)
            {
                try
                {
                    File.Delete(pZipFilePath);
                }
                catch (Exception ex)
                {
                    // A failed delete only logs a warning and does not change the result.
                    Logger.Log("(warning) failed to remove zip file in UnzipFile on DirectoryBackupDtabaseFunctions.cs:" + ex, true, true);
                }
            }

            // Example: an archive with three entries returns true, and an archive whose extraction
            // reports 0 returns false after the zip has already been deleted.
            return count > 0;
        }
    }
}
