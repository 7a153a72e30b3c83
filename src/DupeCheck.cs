/*
 * Checks whether a call has already been worked, either by counting matching rows in the Access
 * log file with SQL or by scanning the in-memory QSOList.QSOlist. The file queries each build a
 * SELECT COUNT(*) over tblcontacts and pass it to CheckifDupe, which holds a lock while it reads
 * and returns -1 on failure. The list checks compare records on the current band, the current mode
 * group and the counties through OtherCriteriaForDupesFromList. Other methods list earlier
 * contacts into a ListView, remove exact duplicates and rewrite the database from the list, and
 * map a mode name to a two-letter group.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    class DupeCheck
    {
        /// <summary>
        /// Uses the current band and the mode group that RigInterface.PH_CWorDig gives for the
        /// current mode. A dupe here means the same call, band, mode group and both counties.
        /// Returns the row count, or -1 when the file can't be read.
        /// </summary>
        public static int DupeCheckFromFile(string CallToCheck, string CountyR, string CountyS)
        {
            return CallBandModeContest(CallToCheck, Variables.currentBand, RigInterface.PH_CWorDig(Variables.currentMode), CountyR, CountyS);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Brien
        /// becomes O''Brien. A null value becomes an empty string, so the column is compared with
        /// ''.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// Matches on call and both counties only, on any band and mode.
        /// </summary>
        private static int CallOnly(string CallToCheck, string CountyR, string CountyS)
        {
            return CheckifDupe("SELECT COUNT(*) FROM tblcontacts where fldCall = '" + SqlText(CallToCheck) + "' and fldCountyR = '" + SqlText(CountyR) + "' and fldCountyS = '" + SqlText(CountyS) + "'");
        }

        /// <summary>
        /// Adds band to the call and county match, on any mode.
        /// </summary>
        private static int CallBand(string CallToCheck, string BandToCheck, string CountyR, string CountyS)
        {
            return CheckifDupe("SELECT COUNT(*) FROM tblcontacts where fldCall = '" + SqlText(CallToCheck) + "' and fldBand = '" + SqlText(BandToCheck) + "' and fldCountyR = '" + SqlText(CountyR) + "' and fldCountyS = '" + SqlText(CountyS) + "'");
        }

        private static int CallBandModeContest(string CallToCheck, string BandToCheck, string ModeContestToCheck, string CountyR, string CountyS)
        {
            return CheckifDupe("SELECT COUNT(*) FROM tblcontacts where fldCall = '" + SqlText(CallToCheck) + "' and fldBand = '" + SqlText(BandToCheck) + "' and fldModeContest = '" + SqlText(ModeContestToCheck) + "' and fldCountyR = '" + SqlText(CountyR) + "' and fldCountyS = '" + SqlText(CountyS) + "'");
        }

        /// <summary>
        /// Matches call, mode group and counties on any band.
        /// </summary>
        private static int CallModeContest(string CallToCheck, string ModeContestToCheck, string CountyR, string CountyS)
        {
            return CheckifDupe("SELECT COUNT(*) FROM tblcontacts where fldCall = '" + SqlText(CallToCheck) + "' and fldModeContest = '" + SqlText(ModeContestToCheck) + "' and fldCountyR = '" + SqlText(CountyR) + "' and fldCountyS = '" + SqlText(CountyS) + "'");
        }

        /// <summary>
        /// Shared by every CheckifDupe call, so only one thread at a time opens the file and runs a
        /// count.
        /// </summary>
        private static object DupeCheckLock = new Object();

        /// <summary>
        /// Returns the first column of the first row, which for the COUNT(*) queries above is the
        /// number of matching contacts. If the file is missing or the query returns no rows,
        /// control leaves the lock and reaches the 'Unable to connect' message and -1. An exception
        /// shows a separate message and also returns -1, so callers must treat a negative result as
        /// unknown, not as a count.
        /// </summary>
        private static int CheckifDupe(string SQLCommand)
        {
            lock (DupeCheckLock)
            {
                if (ApplicationPath.FileExists(MainWorker.userPathFile))
                {
                    try
                    {
                        System.Data.DataSet ds = AccessDatabaseManager.GetDatasetResetCounter("Provider=Microsoft.Jet.OLEDB.4.0; Ole DB Services=-4; Data Source=" + MainWorker.userPathFile, SQLCommand);
                        foreach (System.Data.DataRow r in ds.Tables[0].Rows)
                        {
                            return System.Convert.ToInt32(r[0]);
                        }
                    }
                    catch
                    {
                        string mtxt = "Dupe Check Error.  Error accessing\r\n\r\n" + MainWorker.userPathFile;
                        MessageBox.Show(mtxt, "Dupe Check Error.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return (-1);
                    }
                }
            }
            MessageBox.Show("Unable to connect to " + MainWorker.userPathFile, "Unable to read database.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return (-1);
        }

        /// <summary>
        /// Keeps the first occurrence and removes each later record that matches it on call, band,
        /// mode group and both counties. It then recreates the database file and writes the
        /// remaining list back, so the file ends up matching the list. Every pair is compared, so
        /// the cost grows with the square of the list length.
        /// </summary>
        public static void RemoveAllDuplicatesFromFile(System.Windows.Forms.ProgressBar p)
        {
            p.Value = 0;
            p.Maximum = QSOList.QSOlist.Count;
            p.Visible = true;

            for (int i = 0; i < QSOList.QSOlist.Count; i++)
            {
                // Maximum is reset on each pass because removals shrink the list; since i stays
                // below Count, Value stays within range.
                p.Maximum = QSOList.QSOlist.Count;
                p.Value = i;
                for (int j = i + 1; j < QSOList.QSOlist.Count; j++)
                {
                    if (QSOList.QSOlist[j].fldCall == QSOList.QSOlist[i].fldCall)
                    {
                        if (QSOList.QSOlist[j].fldBand == QSOList.QSOlist[i].fldBand)
                        {
                            if (QSOList.QSOlist[j].fldModeContest == QSOList.QSOlist[i].fldModeContest)
                            {
                                if (QSOList.QSOlist[j].fldCountyR == QSOList.QSOlist[i].fldCountyR)
                                {
                                    if (QSOList.QSOlist[j].fldCountyS == QSOList.QSOlist[i].fldCountyS)
                                    {
                                        // After RemoveAt, the next record shifts into index j, so
                                        // j steps back to compare that record too. With duplicates
                                        // at 3 and 4, removing 3 moves the old record 4 into slot
                                        // 3, and it is still checked.
                                        QSOList.QSOlist.RemoveAt(j);
                                        j--;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Starts an empty file at the same path before the records are added again, so every
            // record in the list is rewritten, not only the changed ones.
            MainWorker.CreateNewAccessDatabase(MainWorker.userPathFile);

            int k = 0;
            p.Value = 0;
            p.Maximum = QSOList.QSOlist.Count;
            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                p.Value = k;
                MainWorker.AddRecord(qso, 1);
                k++;
            }
            // Closes the connection that was used while the records were added.
            AccessDatabaseManager.CloseMDBConnection();

            p.Visible = false;
        }

        /// <summary>
        /// Copies each record whose call equals CallToCheck exactly, case-sensitive, into the
        /// cleared temp list. It then passes the ListView and that count to
        /// MainWorker.ListCallsInTempList.
        /// </summary>
        public static void ListPrevousContacts(string CallToCheck, System.Windows.Forms.ListView l)
        {
            QSOListTemp.QSOlistTemp.Clear();

            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                if (qso.fldCall == CallToCheck)
                {
                    QSOListTemp.QSOlistTemp.Add(qso);
                }
            }

            MainWorker.ListCallsInTempList(l, QSOListTemp.QSOlistTemp.Count);
        }

        /// <summary>
        /// Works like ListPrevousContacts but keeps any record whose call contains CallToCheck
        /// anywhere, so 'W1' also picks up 'KW1X'.
        /// </summary>
        public static void ListPrevousContactsIncludingPartials(string CallToCheck, System.Windows.Forms.ListView l)
        {
            QSOListTemp.QSOlistTemp.Clear();

            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                if (qso.fldCall.IndexOf(CallToCheck) > -1)
                {
                    QSOListTemp.QSOlistTemp.Add(qso);
                }
            }

            MainWorker.ListCallsInTempList(l, QSOListTemp.QSOlistTemp.Count);
        }

        /// <summary>
        /// Builds a space-separated list of logged calls that share the current band, the current
        /// mode group and the sent county; CountyR is passed empty, so the non-rover rule applies.
        /// With AnyPortionOfCall false the text must be a prefix, so 'W1' matches 'W1AW' but not
        /// 'KW1X'. With it true, the text may appear anywhere. An empty CallToCheck gives an empty
        /// string.
        /// </summary>
        public static string PossibleDupesFromList(string CallToCheck, bool AnyPortionOfCall, string CountyS)
        {
            string DupesFound = "";

            if (CallToCheck.Length == 0)
            {
                return ("");
            }

            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                if (OtherCriteriaForDupesFromList(qso, CallToCheck, "", CountyS))
                {
                    // Skips calls shorter than the search text, which also keeps the Substring
                    // below within range.
                    if (qso.fldCall.Length >= CallToCheck.Length)
                    {
                        if (AnyPortionOfCall == false)
                        {
                            if (CallToCheck.CompareTo(qso.fldCall.Substring(0, CallToCheck.Length)) == 0)
                            {
                                DupesFound = DupesFound + qso.fldCall + " ";
                            }
                            // Stops once the result passes 130 characters. The last call is added
                            // before this check, so the returned text can run somewhat past 130.
                            if (DupesFound.Length > 130)
                            {
                                return (DupesFound);
                            }
                        }
                        else
                        {
                            if (qso.fldCall.IndexOf(CallToCheck) > -1)
                            {
                                DupesFound = DupesFound + qso.fldCall + " ";
                            }

                            if (DupesFound.Length > 130)
                            {
                                return (DupesFound);
                            }
                        }
                    }
                }

            }//end of for

            return (DupesFound);
        }

        /// <summary>
        /// Returns a message for the first record, in list order, that has exactly this call and
        /// passes OtherCriteriaForDupesFromList, or an empty string if none does. The default empty
        /// CountyR selects the non-rover rule.
        /// </summary>
        public static string DupeCheckFromList(string CallToCheck, string CountyR = "", string CountyS = "")
        {
            string DupeStr = "";

            if (CallToCheck.Length == 0)
            {
                return ("");
            }

            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                if (OtherCriteriaForDupesFromList(qso, CallToCheck, CountyR, CountyS))
                {
                    if (qso.fldCall == CallToCheck)
                    {
                        string f = qso.fldCall + " at ";
                        string d = qso.fldDateStr;
                        string t = qso.fldTimeOnStr;
                        DateTime DT;
                        // When the stored date and time parse, they are reformatted, so a contact
                        // on June 9 at 14:05 shows as 6/09 14:05. Otherwise the raw date string is
                        // shown and the time is left out.
                        if (DateTime.TryParse(d + " " + t, out DT))
                        {
                            d = DT.ToString("M/dd H:mm");
                        }
                        string b = qso.fldBand;
                        string m = qso.fldModeContest;
                        int r = qso.fldPrimaryKey;
                        // The plain 'Duplicate!' text is used when a received county was given or
                        // the record's fldSPCNum isn't "PA"; otherwise the 'Duplicate if not
                        // Rover!' text is used.
                        if (CountyR.Length > 0 || qso.fldSPCNum != "PA")
                        { 
                            DupeStr = "Duplicate!  " + f + d + " on " + b + " " + m + ", Rec# " + r.ToString();
                        }
                        else
                        {
                            DupeStr = "Duplicate if not Rover!  " + f + d + " on " + b + " " + m + ", Rec# " + r.ToString();
                        }
                        // Runs only when a match is found, passing the message to
                        // N3FJPTCP.CallTabDupeEvent before it is returned.
                        N3FJPTCP.CallTabDupeEvent(CallToCheck, DupeStr);

                        return (DupeStr);
                    }
                }

            }//end of for

            return (DupeStr);
        }

        /// <summary>
        /// Both cases require the record's band to equal Variables.currentBand, its mode group to
        /// equal the group for Variables.currentMode, and its fldCountyS to equal CountyS. When
        /// CountyR is non-empty, the record's fldCountyR must also equal it. The two conditions are
        /// exclusive, so exactly one rule applies.
        /// </summary>
        private static bool OtherCriteriaForDupesFromList(VariablesQSORecord qso, string CallToCheck, string CountyR, string CountyS)
        {
            bool OtherCriteria = false;

            if (CountyR.Length == 0) //not rover
            { 
                if (qso.fldBand == Variables.currentBand)
                {
                    if (qso.fldModeContest == RigInterface.PH_CWorDig(Variables.currentMode))
                    {
                        if (qso.fldCountyS == CountyS)
                        {
                            OtherCriteria = true;
                        }
                    }
                }
            }

            if (CountyR.Length > 0) //for rovers
            { 
                if (qso.fldBand == Variables.currentBand)
                {
                    if (qso.fldModeContest == RigInterface.PH_CWorDig(Variables.currentMode))
                    {
                        if (qso.fldCountyR == CountyR)
                        {
                            if (qso.fldCountyS == CountyS)
                            {
                                OtherCriteria = true;
                            }
                        }
                    }
                }
            }

            return (OtherCriteria);
        }

        /// <summary>
        /// Maps a mode name to CW, RY, FM, PH or PK, with PH as the default. The switch ignores
        /// case. After it, any name starting with PSK becomes PK, and any other name longer than
        /// three characters becomes RY, except CW-R and PHONE. So 'SSB' and 'PHONE' stay PH, 'DATA'
        /// and 'MFSK' become RY, and 'PSK31' becomes PK.
        /// </summary>
        public static string PH_CW_RY_PKorFM(string q)
        {
            //could be "CW, CW-R, Phone, Data, Fax, RTTY, MSTV, ROS, SSTV
            string CWonly = "CW";
            string RYonly = "RY";
            string FMonly = "FM";
            string PHonly = "PH";
            string PKonly = "PK";
            string outstr = PHonly;

            switch (q.ToUpper())
            {
                case "CW":
                    outstr = CWonly;
                    break;
                case "CW-R":
                    outstr = CWonly;
                    break;
                case "ATV":
                    outstr = RYonly;
                    break;
                case "FAX":
                    outstr = RYonly;
                    break;
                case "FM":
                    outstr = FMonly;
                    break;
                case "FT8":
                    outstr = RYonly;
                    break;
                case "JT4":
                    outstr = RYonly;
                    break;
                case "JT9":
                    outstr = RYonly;
                    break;
                case "PAX":
                    outstr = RYonly;
                    break;
                case "PK":
                    outstr = PKonly;
                    break;
                case "PKT":
                    outstr = RYonly;
                    break;
                case "Q15":
                    outstr = RYonly;
                    break;
                case "ROS":
                    outstr = RYonly;
                    break;
                case "VOI":
                    outstr = RYonly;
                    break;
                case "FSK":
                    outstr = RYonly;
                    break;
                case "DIG":
                    outstr = RYonly;
                    break;
                case "DG":
                    outstr = RYonly;
                    break;
                case "RY":
                    outstr = RYonly;
                    break;
                case "RTTY":
                    outstr = RYonly;
                    break;
                    
            }

            if (q.Length > 0)
            {
                if (q.Length > 2)
                {
                    if (q.Substring(0, 3).ToUpper() == "PSK")
                    {
                        outstr = PKonly;
                        // Clearing q stops the length test below from turning the PSK result back
                        // into RY.
                        q = "";
                    }

                }
            }
            if (q.Length > 3 && q.ToUpper() != "CW-R" && q.ToUpper() != "PHONE")
            {
                outstr = RYonly;
            }

            return outstr;
        }

    }
}
