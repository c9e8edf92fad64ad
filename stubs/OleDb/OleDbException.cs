// Stand-in for System.Data.OleDb.OleDbException (Jet OLE DB, which does not exist off Windows).
// Thrown by the stand-in OleDbConnection.Open for a file that is missing or is no database.
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
