// Stand-in for the phone's launcher: makes the storage folders (seeding the OneDrive folder from the
// sample of what the Windows side uploads), creates MainActivity, runs its OnCreate as Android
// does, then hands the console to the phone's screen.
using System;
using System.IO;
using ObservAsst.Droid;
using Xamarin.Forms.Platform.Android;

namespace ObservAsst.Launcher
{
    public static class Launcher
    {
        public static void Main()
        {
            Start("phone", "onedrive");
            Phone.Run(Console.In, Console.Out);
        }

        // Folders already set in EXTERNAL_STORAGE and ONEDRIVE_ROOT are kept; else the given ones.
        public static void Start(string phoneDefault, string oneDriveDefault)
        {
            string phone = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE") ?? Path.GetFullPath(phoneDefault);
            string oneDrive = Environment.GetEnvironmentVariable("ONEDRIVE_ROOT") ?? Path.GetFullPath(oneDriveDefault);
            Directory.CreateDirectory(phone);
            if (!Directory.Exists(oneDrive))
                Copy(Path.Combine(AppContext.BaseDirectory, "sample"), oneDrive);
            Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", phone);
            Environment.SetEnvironmentVariable("ONEDRIVE_ROOT", oneDrive);
            Phone.Launch(new MainActivity());
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string dir in Directory.GetDirectories(from))
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }
    }
}
