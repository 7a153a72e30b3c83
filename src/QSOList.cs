/*
 * Static list of the contacts loaded from the log, shared across the process.
 */
using System.Collections.Generic;

namespace ZalleDor
{
    public class QSOList
    {
        public static List<VariablesQSORecord> QSOlist = new List<VariablesQSORecord>();
    }
}
