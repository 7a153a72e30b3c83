/*
 * Loads a comma-delimited watch list from the user's settings folder into a shared static list,
 * then answers lookups against it by exact, case-sensitive call match. OpenWatchListFile must run
 * first; until then both searches see an empty list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
	public static class WatchList
	{
		public static void OpenWatchListFile()
		{
			string watchListPath = MainWorker.userPathSettings;
			// The folder is derived by swapping one folder-name segment; if that segment is
			// absent, the path stays unchanged.
			watchListPath = watchListPath.Replace("PA-QSO-Party-OutOfState", "ACLog");

			if (!ApplicationPath.DirectoryExists(watchListPath))
				return;

			watchListPath += "\\WatchList.txt";
			
			try
			{
				// Clearing before the file check means a missing file leaves an empty list rather
				// than stale entries.
				WatchListRecords.WatchlistRecords.Clear();

				if (ApplicationPath.FileExists(watchListPath))
				{
					List<string> Data = FileFunctions.ReadAsciiFile(watchListPath, true);

					foreach (string d in Data)
					{
						VariablesWatchListRecords a = new VariablesWatchListRecords();
						List<string> temp = StringFunctions.ParseCommaDelimitedData(d);

						a.Call = temp[0];
						// A line without a comma gets an empty description; any fields after the
						// second are ignored.
						a.Description = temp.Count > 1 ? temp[1] : "";
						WatchListRecords.WatchlistRecords.Add(a);
						}
					}
				}

			catch (Exception ex) { MessageBox.Show(ex.Message, "Error Opening Watch List", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }
			}

		public static string SearchWatchList(string Callsign)
		{
			VariablesWatchListRecords temp1 = WatchListRecords.WatchlistRecords.Find(pp => pp.Call == Callsign);

			if (temp1 != null)
				return temp1.Description;

			return "";
			}

		public static Boolean SearchWatchListBool(string Callsign)
		{
			try
			{
				VariablesWatchListRecords temp1 = WatchListRecords.WatchlistRecords.Find(pp => pp.Call == Callsign);

				if (temp1 != null)
					return true;

				return false;
				}

			catch { return false;  }
			}
		}

	public class WatchListRecords
		{
		public static List<VariablesWatchListRecords> WatchlistRecords = new List<VariablesWatchListRecords>();
		}

	public class VariablesWatchListRecords
		{
		public string Call;
		public string Description;
		}
	}
