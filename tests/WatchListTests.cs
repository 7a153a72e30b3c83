/*
 * Checks that the watch list is read from WatchList.txt in the ACLog folder next to the program's
 * settings folder. A quoted field keeps its comma, a call after a blank line is still found, and
 * an unknown call reports false.
 */
using System.IO;
using Xunit;

namespace ZalleDor.Tests
{
    public class WatchListTests
    {
        [Fact]
        public void WatchListIsReadFromTheACLogFolder()
        {
            string software = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "N3FJP Software");
            MainWorker.userPathSettings = Path.Combine(software, "PA-QSO-Party-OutOfState");
            Directory.CreateDirectory(Path.Combine(software, "ACLog"));
            File.WriteAllText(Path.Combine(software, "ACLog", "WatchList.txt"), "W1AW,\"ARRL, Newington\"\r\n\r\nK3ABC,Rover\r\n");

            WatchList.OpenWatchListFile();

            Assert.Equal("ARRL, Newington", WatchList.SearchWatchList("W1AW"));
            Assert.True(WatchList.SearchWatchListBool("K3ABC"));
            Assert.False(WatchList.SearchWatchListBool("N0CALL"));
        }
    }
}
