/*
 * Thin static wrappers over File.Exists and Directory.Exists, used to check for the log file
 * before reading or replacing it.
 */
using System.IO;

namespace ZalleDor
{
    public class ApplicationPath
    {
        public static bool FileExists(string PathToCheck)
        {
            return File.Exists(PathToCheck);
        }

        public static bool DirectoryExists(string PathToCheck)
        {
            return Directory.Exists(PathToCheck);
        }
    }
}
