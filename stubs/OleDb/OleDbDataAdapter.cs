// Stand-in for System.Data.OleDb.OleDbDataAdapter (Jet OLE DB, which does not exist off Windows).
// Only the members the program calls: Fill of a DataTable from the select command, done by
// Mono.Data.Sqlite's adapter on the command's SQLite form.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataAdapter : IDisposable
    {
        private readonly OleDbCommand _selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (var adapter = new SqliteDataAdapter(_selectCommand.Prepare()))
            {
                return adapter.Fill(dataTable);
            }
        }

        public void Dispose()
        {
        }
    }
}
