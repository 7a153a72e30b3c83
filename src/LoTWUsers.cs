/*
 * Answers call membership queries by always reporting the call as absent.
 */
namespace ZalleDor {
	public static class LoTWUsers {
		public static bool CheckIfInList(string call) {
			return false;
		}
	}
}
