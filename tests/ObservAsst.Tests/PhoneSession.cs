using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObservAsst.Tests
{
    // The app started through the launcher on fresh temporary folders, driven by the screen's commands.
    public class PhoneSession
    {
        public readonly string Phone, OneDrive;

        public PhoneSession()
        {
            string root = Path.Combine(Path.GetTempPath(), "observasst-" + Guid.NewGuid().ToString("N"));
            Phone = Path.Combine(root, "phone");
            OneDrive = Path.Combine(root, "onedrive");
            Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Phone);
            Environment.SetEnvironmentVariable("ONEDRIVE_ROOT", OneDrive);
            Restart();
        }

        public string Screen { get; private set; }

        public string Observations => Path.Combine(Phone, "Documents", "Observations");

        // A new process: the app's static state starts afresh.
        public void Restart()
        {
            foreach (var type in typeof(Profile).Assembly.GetTypes().Where(t => t.Namespace?.StartsWith("ObservAsst") == true))
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    field.SetValue(null, field.GetValue(null) is Array array
                        ? Array.CreateInstance(array.GetType().GetElementType(), Enumerable.Range(0, array.Rank).Select(array.GetLength).ToArray())
                        : null);
            Launcher.Launcher.Start(Phone, OneDrive);
            Screen = Xamarin.Forms.Platform.Android.Phone.Execute("show");
        }

        // What all the commands printed; Screen keeps the last one's.
        public string Do(params string[] commands)
        {
            string printed = "";
            foreach (var command in commands)
                printed += Screen = Xamarin.Forms.Platform.Android.Phone.Execute(command);
            return printed;
        }

        // The row of a list on the screen whose text holds the given text.
        public int Row(string text)
        {
            var line = Screen.Split('\n').First(l => l.StartsWith("  ") && l.Contains(text));
            return int.Parse(line.Trim().Split(':')[0]);
        }

        public string Pick(string list, string text) => Do($"pick {list} {Row(text)}");

        // Imports the sample through the main page's Import.
        public string Import()
        {
            Do("answer Ok", "tap ImportB1", "wait 2.5");
            return Screen;
        }

        public string[] Files(string folder) =>
            Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
    }
}
