// Stand-in for System.Data.OleDb.OleDbConnectionStringBuilder, which Mono does not implement.
// Compiled into Core only off Windows; it parses the connection string like any
// DbConnectionStringBuilder, so DaoContext can remove the OLE DB keywords from it.
using System.Data.Common;

namespace System.Data.OleDb
{
    internal sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OleDbConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }
    }
}
