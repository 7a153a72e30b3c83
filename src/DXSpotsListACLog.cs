/*
 * Holds one process-wide, shared list of watch-list records.
 */
using System.Collections.Generic;

namespace ZalleDor
{
	public class DXSpotsListACLog
		{
		public static List<VariablesWatchListRecords> DXSpotslist = new List<VariablesWatchListRecords>();
		}
	}
