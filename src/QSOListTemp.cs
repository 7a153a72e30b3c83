/*
 * A second static contact list, which ListCallsInTempList reads by index.
 */
using System.Collections.Generic;

namespace ZalleDor
{
    public class QSOListTemp
    {
        public static List<VariablesQSORecord> QSOlistTemp = new List<VariablesQSORecord>();
    }
}
