// Stand-in for the Microsoft Jet OLE DB provider: Mono has no OLE DB and there is no Jet engine
// here. Each class hands the work to the matching Mono.Data.Sqlite class, so the file at
// "Data Source" is a SQLite database. Only the members that AccessDatabaseManager calls.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public SqliteConnection Sqlite;

        public OleDbConnection(string ConnectionString)
        {
            Sqlite = new SqliteConnection(ConnectionString);
        }

        /// <summary>
        /// opening a missing file creates an empty database here, unlike Jet, which throws.
        /// </summary>
        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    public class OleDbCommand
    {
        private SqliteCommand Command;

        public OleDbCommand(string SQLCommand, OleDbConnection Connection)
        {
            Command = new SqliteCommand(SQLCommand, Connection.Sqlite);
        }

        public int ExecuteNonQuery()
        {
            return Command.ExecuteNonQuery();
        }
    }

    public class OleDbDataAdapter
    {
        private SqliteDataAdapter Adapter;

        public OleDbDataAdapter(string SQLCommand, OleDbConnection Connection)
        {
            Adapter = new SqliteDataAdapter(SQLCommand, Connection.Sqlite);
        }

        public int Fill(DataSet ds)
        {
            return Adapter.Fill(ds);
        }
    }
}
