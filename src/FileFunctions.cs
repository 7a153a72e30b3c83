/*
 * Reads a text file into a list of its lines, optionally dropping the blank ones.
 */
using System.Collections.Generic;
using System.IO;

namespace ZalleDor
{
    public class FileFunctions
    {
        public static List<string> ReadAsciiFile(string FileName, bool SkipBlankLines)
        {
            List<string> Lines = new List<string>();

            foreach (string line in File.ReadAllLines(FileName))
            {
                // With SkipBlankLines false every line is kept; when it is true, a line of only
                // spaces counts as blank.
                if (!SkipBlankLines || line.Trim().Length > 0)
                {
                    Lines.Add(line);
                }
            }

            return Lines;
        }
    }
}
