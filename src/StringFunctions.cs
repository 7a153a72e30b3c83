/*
 * Splits one comma-separated line into fields in a single pass over its characters, with a flag
 * that toggles at each quote.
 */
using System.Collections.Generic;

namespace ZalleDor
{
    public class StringFunctions
    {
        //fields between commas; a field in double quotes may hold commas and loses its quotes
        public static List<string> ParseCommaDelimitedData(string Line)
        {
            List<string> Fields = new List<string>();
            string Field = "";
            bool InQuotes = false;

            foreach (char c in Line)
            {
                if (c == '"')
                {
                    // A doubled quote toggles twice and adds nothing, and an unmatched quote keeps
                    // the rest of the line in one field.
                    InQuotes = !InQuotes;
                }
                else if (c == ',' && !InQuotes)
                {
                    Fields.Add(Field);
                    Field = "";
                }
                else
                {
                    Field += c;
                }
            }
            // The last field is added after the loop, so an empty line gives one empty field. For
            // example, W1AW,"ARRL, Newington" gives W1AW and ARRL, Newington.
            Fields.Add(Field);

            return Fields;
        }
    }
}
