/*
 * Holds static state shared by the Android code: the OneDrive client and the activity, which
 * MainActivity sets at startup, plus a background-task marker that worker threads set and clear.
 */
using Com.Cloudrail.SI;
using Com.Cloudrail.SI.Services;
using Android.Content;

namespace ObservAsst.Droid {
    public static class DroidProfile
    {
        public static OneDrive ThisOneDrive { get; set; }
        public static OneDrive ThisOneDrive2 { get; set; }
        public static Context ThisThis { get; set; }
        public static string ThisBackground { get; set; }
        public static string ThisFileContents { get; set; }
        public static string ThisFileName { get; set; }
        public static Android.App.Activity ThisActivity { get; set; }
    }
}
