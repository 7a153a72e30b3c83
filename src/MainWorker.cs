/*
 * Creates, fills and reads the contest log database, and shows cached records in a list view. Each
 * database call builds a Jet connection string from the file name and goes through
 * AccessDatabaseManager's shared connection. OpenLogFile replaces QSOList.QSOlist with every row,
 * sorted by key, and AddRecord writes one row at a time.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ZalleDor
{
    public class MainWorker
    {
        public static string userPathSettings = "";
        public static string userPathFile = "";

        private static string ConnectionString(string FileName)
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0; Ole DB Services=-4; Data Source=" + FileName;
        }

        public static void CreateNewAccessDatabase(string FileName)
        {
            // Closing first forces the DROP and CREATE to run on a new connection to this file
            // instead of one left open by earlier calls.
            AccessDatabaseManager.CloseMDBConnection();
            // Only tblContacts is dropped and recreated, so every earlier contact in an existing
            // file is lost.
            if (ApplicationPath.FileExists(FileName))
            {
                AccessDatabaseManager.ExecuteNonQuery(ConnectionString(FileName), "DROP TABLE tblContacts");
            }
            AccessDatabaseManager.ExecuteNonQuery(ConnectionString(FileName), "CREATE TABLE tblContacts (fldPrimaryKey INTEGER PRIMARY KEY, fldCall TEXT, fldBand TEXT, fldModeContest TEXT, fldCountyR TEXT, fldCountyS TEXT, fldDateStr TEXT, fldTimeOnStr TEXT, fldSPCNum TEXT)");
            AccessDatabaseManager.CloseMDBConnection();
        }

        public static void AddRecord(VariablesQSORecord qso, int StayOpen)
        {
            // Builds the VALUES list: the key unquoted, then eight text fields, each quoted.
            // Embedded single quotes are doubled and null is written as empty text, so N3'X
            // becomes 'N3''X'.
            string Values = qso.fldPrimaryKey.ToString();
            foreach (string s in new string[] { qso.fldCall, qso.fldBand, qso.fldModeContest, qso.fldCountyR, qso.fldCountyS, qso.fldDateStr, qso.fldTimeOnStr, qso.fldSPCNum })
            {
                Values += ", '" + (s == null ? "" : s.Replace("'", "''")) + "'";
            }

            AccessDatabaseManager.ExecuteNonQuery(ConnectionString(userPathFile), "INSERT INTO tblContacts (fldPrimaryKey, fldCall, fldBand, fldModeContest, fldCountyR, fldCountyS, fldDateStr, fldTimeOnStr, fldSPCNum) VALUES (" + Values + ")");

            // Passing 1 keeps the shared connection open for a run of inserts; any other value
            // closes it after this row.
            if (StayOpen != 1)
            {
                AccessDatabaseManager.CloseMDBConnection();
            }
        }

        public static void ListCallsInTempList(ListView l, int Count)
        {
            l.BeginUpdate();
            l.Items.Clear();
            // Count must not exceed the length of the temp list, or the indexer throws.
            for (int i = 0; i < Count; i++)
            {
                VariablesQSORecord qso = QSOListTemp.QSOlistTemp[i];
                l.Items.Add(new ListViewItem(new string[] { qso.fldCall, qso.fldDateStr, qso.fldTimeOnStr, qso.fldBand, qso.fldModeContest, qso.fldCountyR, qso.fldCountyS, qso.fldPrimaryKey.ToString() }));
            }
            l.EndUpdate();
        }

        public static void OpenLogFile()
        {
            // Without a log file the cached list is left as it was.
            if (!ApplicationPath.FileExists(userPathFile))
                return;

            QSOList.QSOlist.Clear();
            DataSet ds = AccessDatabaseManager.GetDatasetResetCounter(ConnectionString(userPathFile), "SELECT * FROM tblContacts ORDER BY fldPrimaryKey");
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                VariablesQSORecord qso = new VariablesQSORecord();
                qso.fldPrimaryKey = Convert.ToInt32(r["fldPrimaryKey"]);
                // Text columns are read with ToString, so a database null becomes an empty string.
                qso.fldCall = r["fldCall"].ToString();
                qso.fldBand = r["fldBand"].ToString();
                qso.fldModeContest = r["fldModeContest"].ToString();
                qso.fldCountyR = r["fldCountyR"].ToString();
                qso.fldCountyS = r["fldCountyS"].ToString();
                qso.fldDateStr = r["fldDateStr"].ToString();
                qso.fldTimeOnStr = r["fldTimeOnStr"].ToString();
                qso.fldSPCNum = r["fldSPCNum"].ToString();
                QSOList.QSOlist.Add(qso);
            }
        }
    }
}
