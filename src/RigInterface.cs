namespace ZalleDor
{
    public class RigInterface
    {
        //the contest mode kept in fldModeContest: CW, PH or DIG
        public static string PH_CWorDig(string Mode)
        {
            switch (DupeCheck.PH_CW_RY_PKorFM(Mode))
            {
                case "CW":
                    return "CW";
                case "PH":
                case "FM":
                    return "PH";
            }
            // anything not CW, PH or FM, such as RY or PK, counts as digital.
            return "DIG";
        }
    }
}
