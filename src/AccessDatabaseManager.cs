/*
 * Runs SQL against a database file through one static OLE DB connection shared by every caller.
 * Both query methods get their connection from GetConnection, which reuses the open one while the
 * connection string is unchanged. CloseMDBConnection drops it, so the next call opens a new
 * connection.
 */
using System.Data;
using System.Data.OleDb;

namespace ZalleDor
{
    public class AccessDatabaseManager
    {
        private static OleDbConnection Connection;
        private static string ConnectionString = "";

        //keeps one connection open for the connection string last asked for
        private static OleDbConnection GetConnection(string ConnectionStringToUse)
        {
            // Asking for a different string closes the old connection first, so at most one
            // connection is open at a time.
            if (Connection == null || ConnectionString != ConnectionStringToUse)
            {
                CloseMDBConnection();
                Connection = new OleDbConnection(ConnectionStringToUse);
                Connection.Open();
                ConnectionString = ConnectionStringToUse;
            }
            return Connection;
        }

        public static DataSet GetDatasetResetCounter(string ConnectionStringToUse, string SQLCommand)
        {
            DataSet ds = new DataSet();
            new OleDbDataAdapter(SQLCommand, GetConnection(ConnectionStringToUse)).Fill(ds);
            return ds;
        }

        public static int ExecuteNonQuery(string ConnectionStringToUse, string SQLCommand)
        {
            return new OleDbCommand(SQLCommand, GetConnection(ConnectionStringToUse)).ExecuteNonQuery();
        }

        public static void CloseMDBConnection()
        {
            if (Connection != null)
            {
                Connection.Close();
                // Nulling the field makes the next GetConnection open a new connection instead of
                // reusing the closed one.
                Connection = null;
            }
        }
    }
}
