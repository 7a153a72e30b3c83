/*
 * Tests DupeCheck, the log rewrite and the mode mapping against a real log file. The constructor
 * builds the log in a random temp folder with five contacts: W1AW three times, twice on 20 PH and
 * once on 40 CW. It reloads them through OpenLogFile and then sets band 20 and mode USB. Parallel
 * runs are turned off because the tests share the static paths, lists, connection and TCP clients.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalleDor.Tests
{
    public class DupeCheckTests
    {
        //a log made in a temp folder, read back as the start does
        public DupeCheckTests()
        {
            MainWorker.userPathSettings = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "N3FJP Software", "PA-QSO-Party-OutOfState");
            Directory.CreateDirectory(MainWorker.userPathSettings);
            MainWorker.userPathFile = Path.Combine(MainWorker.userPathSettings, "LogData.mdb");
            MainWorker.CreateNewAccessDatabase(MainWorker.userPathFile);
            Add(1, "W1AW", "20", "PH", "", "CT");
            Add(2, "K3ABC", "20", "PH", "ALLE", "PA");
            Add(3, "N3'X", "20", "PH", "", "NY");
            Add(4, "W1AW", "40", "CW", "", "CT");
            Add(5, "W1AW", "20", "PH", "", "CT");
            MainWorker.OpenLogFile();
            Variables.currentBand = "20";
            Variables.currentMode = "USB";
        }

        private static void Add(int Key, string Call, string Band, string Mode, string CountyR, string SPC)
        {
            VariablesQSORecord qso = new VariablesQSORecord { fldPrimaryKey = Key, fldCall = Call, fldBand = Band, fldModeContest = Mode, fldCountyR = CountyR, fldCountyS = "", fldDateStr = "2026/04/11", fldTimeOnStr = "14:05", fldSPCNum = SPC };
            // Passing 0 closes the shared connection after each insert.
            MainWorker.AddRecord(qso, 0);
        }

        [Fact]
        public void DupeCheckFromListTellsDupesAndSendsTheApiEvent()
        {
            N3FJPTCP.StartServer(11100);
            using (TcpClient client = new TcpClient("localhost", 11100))
            {
                client.ReceiveTimeout = 5000;
                // Repeats the check until bytes arrive, at most 50 times 100 ms apart, because the
                // accept thread may register the client after the first check.
                for (int i = 0; i < 50 && client.Available == 0; i++)
                {
                    Assert.StartsWith("Duplicate!  W1AW at 4/11 14:05 on 20 PH, Rec# 1", DupeCheck.DupeCheckFromList("W1AW"));
                    Thread.Sleep(100);
                }
                // ReadLine strips the CRLF that CallTabDupeEvent appends, leaving only the
                // command.
                string line = new StreamReader(client.GetStream()).ReadLine();
                Assert.Equal("<CMD><CALLTABDUPEEVENT><CALL>W1AW</CALL><VALUE>Duplicate!  W1AW at 4/11 14:05 on 20 PH, Rec# 1</VALUE></CMD>", line);
            }
            // K3ABC was logged with county ALLE received. With no county given, the result starts
            // with a Rover warning, and giving county BUCK returns an empty string.
            Assert.StartsWith("Duplicate if not Rover!", DupeCheck.DupeCheckFromList("K3ABC", "", ""));
            Assert.Equal("", DupeCheck.DupeCheckFromList("K3ABC", "BUCK", ""));
            Assert.Equal("", DupeCheck.DupeCheckFromList("W1AW", "", "BUCK"));
        }

        [Fact]
        public void DupeCheckFromFileCountsMatchingRecords()
        {
            // Expects W1AW to count as 2 under band 20 and mode USB, matching the two records
            // logged on 20 PH and not the one on 40 CW.
            Assert.Equal(2, DupeCheck.DupeCheckFromFile("W1AW", "", ""));
            Assert.Equal(1, DupeCheck.DupeCheckFromFile("N3'X", "", ""));
            Assert.Equal(0, DupeCheck.DupeCheckFromFile("K3ABC", "BUCK", ""));
        }

        [Fact]
        public void PossibleDupesFromListMatchesStartOrAnyPortion()
        {
            // Without any-portion, only calls that start with the text match, so 1A finds nothing;
            // each match adds the call and a space.
            Assert.Equal("W1AW W1AW ", DupeCheck.PossibleDupesFromList("W1", false, ""));
            Assert.Equal("", DupeCheck.PossibleDupesFromList("1A", false, ""));
            Assert.Equal("W1AW W1AW ", DupeCheck.PossibleDupesFromList("1A", true, ""));
            Assert.Equal("", DupeCheck.PossibleDupesFromList("", true, ""));
        }

        [Fact]
        public void PreviousContactsAreListed()
        {
            ListView l = new ListView();
            DupeCheck.ListPrevousContacts("W1AW", l);
            Assert.Equal(new[] { "1", "4", "5" }, l.Items.Cast<ListViewItem>().Select(i => i.SubItems[7].Text));
            Assert.Equal(new[] { "W1AW", "2026/04/11", "14:05", "40", "CW", "", "", "4" }, l.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            // Any call containing 3 is listed, here K3ABC and N3'X, in place of the earlier items.
            DupeCheck.ListPrevousContactsIncludingPartials("3", l);
            Assert.Equal(new[] { "K3ABC", "N3'X" }, l.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void RemoveAllDuplicatesFromFileRewritesTheLog()
        {
            DupeCheck.RemoveAllDuplicatesFromFile(new ProgressBar());
            // Record 5 repeats record 1 on the same band and mode and is removed; record 4 on 40
            // CW is kept.
            Assert.Equal(new[] { 1, 2, 3, 4 }, QSOList.QSOlist.Select(q => q.fldPrimaryKey));
            // Reloading from the file checks that the rewrite reached the database and not only
            // the cached list.
            MainWorker.OpenLogFile();
            Assert.Equal(new[] { 1, 2, 3, 4 }, QSOList.QSOlist.Select(q => q.fldPrimaryKey));
            Assert.Equal("N3'X", QSOList.QSOlist[2].fldCall);
        }

        [Theory]
        [InlineData("CW", "CW", "CW")]
        [InlineData("CW-R", "CW", "CW")]
        [InlineData("USB", "PH", "PH")]
        [InlineData("FM", "FM", "PH")]
        [InlineData("Phone", "PH", "PH")]
        [InlineData("RTTY", "RY", "DIG")]
        [InlineData("PSK31", "PK", "DIG")]
        [InlineData("OLIVIA", "RY", "DIG")]
        public void ModesMapToContestModes(string Mode, string Short, string Contest)
        {
            // The first mapping gives CW, PH, FM, RY or PK. PH_CWorDig turns PH and FM into PH,
            // and RY and PK into DIG.
            Assert.Equal(Short, DupeCheck.PH_CW_RY_PKorFM(Mode));
            Assert.Equal(Contest, RigInterface.PH_CWorDig(Mode));
        }
    }
}
