/*
 * One logged contact, with fields named after the tblContacts columns; fldPrimaryKey is the record
 * number shown as Rec#.
 */
namespace ZalleDor
{
    public class VariablesQSORecord
    {
        public int fldPrimaryKey;
        public string fldCall;
        public string fldBand;
        public string fldModeContest;
        public string fldCountyR;
        public string fldCountyS;
        public string fldDateStr;
        public string fldTimeOnStr;
        public string fldSPCNum;
    }
}
