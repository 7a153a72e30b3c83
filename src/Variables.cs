/*
 * Shared static band and mode, updated from the form's band and mode boxes on every change.
 */
namespace ZalleDor
{
    public class Variables
    {
        public static string currentBand = "";
        public static string currentMode = "";
    }
}
