// Stand-in for System.Data.OleDb.OleDbDataReader (Jet OLE DB, which does not exist off Windows).
// Only the members the program calls; it reads a Mono.Data.Sqlite reader. GetBytes reads a blob
// in blocks at increasing offsets and gives 0 past its end, as the program's copy loop expects.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader _inner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            _inner = inner;
        }

        public bool HasRows
        {
            get { return _inner.HasRows; }
        }

        public object this[int ordinal]
        {
            get { return _inner.GetValue(ordinal); }
        }

        public bool Read()
        {
            return _inner.Read();
        }

        /// <summary>Column names are matched without regard to case, as with Jet.</summary>
        public int GetOrdinal(string name)
        {
            return _inner.GetOrdinal(name);
        }

        public object GetValue(int ordinal)
        {
            return _inner.GetValue(ordinal);
        }

        public long GetBytes(int ordinal, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            return _inner.GetBytes(ordinal, dataIndex, buffer, bufferIndex, length);
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
