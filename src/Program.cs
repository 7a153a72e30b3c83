/*
 * Starts the logger. It points the settings folder and LogData.mdb at N3FJP Software under My
 * Documents, then loads the log and the watch list. It opens the TCP API on port 1100 and runs the
 * main form until it closes.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZalleDor
{
    static class Program
    {
        [STAThread]
        public static void Main()
        {
            MainWorker.userPathSettings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "N3FJP Software", "PA-QSO-Party-OutOfState");
            MainWorker.userPathFile = Path.Combine(MainWorker.userPathSettings, "LogData.mdb");

            MainWorker.OpenLogFile();
            WatchList.OpenWatchListFile();
            N3FJPTCP.StartServer(1100);

            Application.Run(new MainForm());
        }
    }
}
