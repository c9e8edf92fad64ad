// Stand-in for System.Data.OleDb.OleDbCommand and OleDbParameterCollection (Jet OLE DB, which does
// not exist off Windows). Only the members the program calls. The statement runs on SQLite through
// Mono.Data.Sqlite after the Jet forms the program uses are turned into SQLite ones (see JetSql).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommand : IDisposable
    {
        private readonly SqliteCommand _inner = new SqliteCommand();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        /// <summary>Kept as set; the statements are always run as text.</summary>
        public CommandType CommandType { get; set; } = CommandType.Text;

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        /// <summary>Jet gives COUNT(*) as Int32 where SQLite gives Int64, so integers come back as Int32.</summary>
        public object ExecuteScalar()
        {
            object value = Prepare().ExecuteScalar();
            return value is long ? (object)Convert.ToInt32((long)value) : value;
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Prepare().ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return Prepare().ExecuteNonQuery();
        }

        public void Dispose()
        {
            _inner.Dispose();
        }

        /// <summary>Sets up the SQLite command from this one: connection, translated text, ? values in order.</summary>
        internal SqliteCommand Prepare()
        {
            _inner.Connection = Connection.Inner;
            _inner.CommandText = JetSql.ToSqlite(CommandText);
            _inner.Parameters.Clear();
            foreach (object value in Parameters.Values)
            {
                _inner.Parameters.Add(new SqliteParameter { Value = value });
            }
            return _inner;
        }
    }

    public class OleDbParameterCollection
    {
        internal List<object> Values { get; } = new List<object>();

        public void Clear()
        {
            Values.Clear();
        }

        /// <summary>Jet binds ? markers by position, so the name is not used.</summary>
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }

    /// <summary>The Jet SQL forms of the program that SQLite does not take.</summary>
    internal static class JetSql
    {
        // A string literal (left alone), or the word index used bare as a column name.
        private static readonly Regex IndexColumn = new Regex(@"'(?:[^']|'')*'|(?<![\w\[])index(?![\w\]])", RegexOptions.IgnoreCase);

        // SELECT TOP n ... [;]
        private static readonly Regex SelectTop = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// "SELECT index, toAlias FROM Messages WHERE Index=5" becomes "SELECT [index], toAlias
        /// FROM Messages WHERE [Index]=5"; "SELECT TOP 1 * FROM Messages" becomes
        /// "SELECT * FROM Messages LIMIT 1".
        /// </summary>
        internal static string ToSqlite(string jetSql)
        {
            string sql = IndexColumn.Replace(jetSql, m => m.Value.StartsWith("'") ? m.Value : "[" + m.Value + "]");
            return SelectTop.Replace(sql, "SELECT $2 LIMIT $1");
        }
    }
}
