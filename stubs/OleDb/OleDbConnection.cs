// Stand-in for System.Data.OleDb.OleDbConnection with the Microsoft.Jet.OLEDB.4.0 provider, which
// does not exist off Windows (Mono's OleDb throws NotImplementedException). Only the members the
// program calls. A backup ".mdb" file on this machine is a SQLite database, run by Mono.Data.Sqlite.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        /// <summary>The open SQLite connection, or null while closed.</summary>
        internal SqliteConnection Inner { get; private set; }

        /// <summary>"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=PATH": only Data Source is used.</summary>
        public string ConnectionString { get; set; } = "";

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        /// <summary>
        /// Opens the file named by Data Source. As with Jet, a missing file or a file that is no
        /// database throws OleDbException, and a missing file is never created. Windows
        /// backslashes in the path are read as folder separators.
        /// </summary>
        public void Open()
        {
            var settings = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            string path = settings["Data Source"].ToString().Replace('\\', '/');
            var builder = new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = true };
            var connection = new SqliteConnection(builder.ConnectionString);
            try
            {
                connection.Open();
                // SQLite reads the file header only when a first statement runs.
                using (var probe = new SqliteCommand("SELECT COUNT(*) FROM sqlite_master", connection))
                {
                    probe.ExecuteScalar();
                }
            }
            catch (SqliteException ex)
            {
                connection.Dispose();
                throw new OleDbException(ex.Message, ex);
            }
            Inner = connection;
        }

        public void Close()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }

        /// <summary>
        /// Only the "Tables" collection: one row per table or view with TABLE_NAME and a Jet
        /// TABLE_TYPE ('TABLE' for user tables, 'SYSTEM TABLE' for SQLite's own, 'VIEW').
        /// </summary>
        public DataTable GetSchema(string collectionName)
        {
            var tables = new DataTable("Tables");
            tables.Columns.Add("TABLE_NAME", typeof(string));
            tables.Columns.Add("TABLE_TYPE", typeof(string));
            using (var command = new SqliteCommand("SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view')", Inner))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    string type = reader.GetString(1) == "view" ? "VIEW" : name.StartsWith("sqlite_") ? "SYSTEM TABLE" : "TABLE";
                    tables.Rows.Add(name, type);
                }
            }
            return tables;
        }
    }
}
