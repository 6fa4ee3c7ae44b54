// Stand-in for the Android phone's Java and Android types that the app calls (Mono.Android is not
// served here): files live under $EXTERNAL_STORAGE, and what the phone would show (toasts, intents,
// tones) is printed on the console screen of Xamarin.Forms.Platform.Android.Phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms.Platform.Android;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        // Java's File normalises its path: no trailing separator.
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path).TrimEnd('/');
        }

        public string AbsolutePath { get; }

        public override string ToString() => AbsolutePath;
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Provider { }

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public interface IBinder { }

    public interface IParcelable { }

    public enum BuildVersionCodes { Tiramisu = 33 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The SDK level is fixed at 33 in this stub, whereas Android reports the device's own
            /// API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public static class Environment
    {
        public static string DirectoryDocuments = "Documents";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE"), type));
    }

    public static class SystemClock
    {
        public static void Sleep(long ms) => System.Threading.Thread.Sleep((int)ms);
    }

    public static class StrictMode
    {
        /// <summary>
        /// The policy is dropped in this stub; Android applies it to the virtual machine.
        /// </summary>
        public static void SetVmPolicy(VmPolicy policy) { }

        public sealed class VmPolicy
        {
            public class Builder
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string text) => new Uri(text);

        public override string ToString() => text;
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ClipboardService = "clipboard";
        public const string InputMethodService = "input_method";

        static readonly ClipboardManager clipboard = new ClipboardManager();
        static readonly Android.Views.InputMethods.InputMethodManager inputMethod = new Android.Views.InputMethods.InputMethodManager();

        /// <summary>
        /// Only the clipboard and input-method names give a service here. Any other name gives
        /// null, where Android returns the matching system service.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == ClipboardService ? clipboard : name == InputMethodService ? inputMethod : null;

        // Another app would take the intent; the phone prints it.
        public void StartActivity(Intent intent) => Phone.Print("intent: " + intent);
    }

    public class ContextWrapper : Context { }

    public class ClipData : Java.Lang.Object
    {
        public string Label { get; private set; }
        public string Text { get; private set; }

        public static ClipData NewPlainText(string label, string text) => new ClipData { Label = label, Text = text };
    }

    public class ClipboardManager : Java.Lang.Object
    {
        ClipData clip;

        // Another app would paste what is copied; the phone prints it.
        public ClipData PrimaryClip { get => clip; set { clip = value; Phone.Print("clipboard: " + value.Text); } }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly string action;
        readonly Android.Net.Uri data;
        string type;
        readonly List<KeyValuePair<string, string>> extras = new List<KeyValuePair<string, string>>();

        public Intent(string action) { this.action = action; }

        public Intent(string action, Android.Net.Uri data) : this(action) { this.data = data; }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, "[" + string.Join(", ", value) + "]");

        public Intent PutExtra(string name, Android.OS.IParcelable value) => Put(name, value.ToString());

        public Intent SetType(string type)
        {
            this.type = type;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser).Put(ExtraTitle, title).Put(ExtraIntent, target.ToString());

        Intent Put(string name, string value)
        {
            extras.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }

        public override string ToString() =>
            action + (data == null ? "" : " " + data) + (type == null ? "" : " type=" + type)
            + string.Concat(extras.Select(e => " " + e.Key.Substring(e.Key.LastIndexOf('.') + 1) + "=" + e.Value));
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public static class Application
    {
        public static Android.Content.Context Context { get; internal set; }
    }

    public class Activity : Android.Content.ContextWrapper
    {
        public Android.Views.Window Window { get; } = new Android.Views.Window();

        /// <summary>
        /// Always null in this stub, whereas Android gives the view that holds focus.
        /// </summary>
        public Android.Views.View CurrentFocus => null;

        // What Android does to start an activity.
        public void Create(Android.OS.Bundle bundle)
        {
            Application.Context = this;
            OnCreate(bundle);
        }

        protected virtual void OnCreate(Android.OS.Bundle bundle) { }

        // Permissions are granted on this phone.
        public Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;

        /// <summary>
        /// No dialog is shown in this stub. The result comes back at once, inside this call, with
        /// every permission granted, whereas Android asks the user and calls back later.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Android.Content.PM.Permission.Granted).ToArray());

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public virtual int Width => 0;
        public virtual int Height => 0;
        /// <summary>
        /// The view itself in this stub, whereas Android gives the topmost view of the hierarchy it
        /// is attached to.
        /// </summary>
        public View RootView => this;
        public Android.OS.IBinder WindowToken => null;

        public void ClearFocus() { }

        public virtual void Draw(Android.Graphics.Canvas canvas) { }
    }

    public class Window : Java.Lang.Object
    {
        public View DecorView { get; } = new Phone.DecorView();
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    // The console has no soft keyboard to hide.
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        /// <summary>
        /// The context and duration are ignored in this stub.
        /// </summary>
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Phone.Print("toast: " + text);
    }
}

namespace Android.Media
{
    public enum Stream { Alarm = 4 }

    public enum Tone { CdmaAlertCallGuard = 93 }

    public class ToneGenerator : Java.Lang.Object
    {
        public ToneGenerator(Stream streamType, int volume) { }

        /// <summary>
        /// Plays nothing in this stub: the tone is printed and true is returned, and the stream and
        /// volume given to the constructor are ignored.
        /// </summary>
        public bool StartTone(Tone toneType)
        {
            Phone.Print("tone: " + toneType);
            return true;
        }

        public void Release() { }
    }
}

namespace Android.Graphics
{
    using SkiaSharp;

    // Bitmaps and canvases drawn with the real SkiaSharp.
    public class Bitmap : Java.Lang.Object
    {
        internal SKBitmap Sk { get; private set; }

        Bitmap(SKBitmap sk) { Sk = sk; }

        public sealed class Config
        {
            public static readonly Config Argb8888 = new Config();
        }

        public sealed class CompressFormat
        {
            public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);

            internal SKEncodedImageFormat Format { get; }

            CompressFormat(SKEncodedImageFormat format) { Format = format; }
        }

        public static Bitmap CreateBitmap(int width, int height, Config config) =>
            new Bitmap(new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul));

        internal static Bitmap Decode(System.IO.Stream stream) => new Bitmap(SKBitmap.Decode(stream));

        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream) => Sk.Encode(stream, format.Format, quality);

        public void Recycle()
        {
            Sk?.Dispose();
            Sk = null;
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeStream(System.IO.Stream stream) => Bitmap.Decode(stream);
    }

    public class Canvas : Java.Lang.Object
    {
        internal SKCanvas Sk { get; }

        public Canvas(Bitmap bitmap) { Sk = new SKCanvas(bitmap.Sk); }
    }
}
