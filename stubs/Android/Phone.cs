// Stand-in for Xamarin.Forms' Android platform (FormsAppCompatActivity, Forms.Init) and for the
// phone's screen: one UI thread runs the app, and a console screen prints the top page as text and
// takes commands (show, tap, set, pick, answer, back, wait, quit) from standard input or from tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Only the platform services, screen info, phone idiom and a system resources provider are
        /// set up in this stub; the activity and bundle are ignored.
        /// </summary>
        public static void Init(Android.Content.Context activity, Android.OS.Bundle bundle)
        {
            Device.PlatformServices = Phone.Services;
            Device.Info = new Phone.ScreenInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, Phone.SystemResources>();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>
        /// The application goes to the console screen instead of being attached to the activity's
        /// native views.
        /// </summary>
        protected void LoadApplication(Application application) => Phone.Show(application);
    }

    public static class Phone
    {
        public const int ScreenWidth = 400, ScreenHeight = 800;

        static readonly List<string> printed = new List<string>();
        static readonly List<object> dialogs = new List<object>();
        static readonly HashSet<Timer> timers = new HashSet<Timer>();
        static UiThread ui;
        static Exception crash;

        internal static PlatformServices Services { get; private set; }
        public static Application App { get; private set; }
        public static Page TopPage => App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;

        public static void Print(string line)
        {
            lock (printed)
                printed.Add(line);
        }

        static void Start()
        {
            ui?.Stop();
            ui = new UiThread();
            Services = new PlatformServices();
            crash = null;
            lock (printed)
                printed.Clear();
            dialogs.Clear();
        }

        internal static void Show(Application application)
        {
            if (App != null)
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(App, Page.AlertSignalName);
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(App, Page.ActionSheetSignalName);
            }
            App = application;
            application.NavigationProxy.Inner = new Navigation();
            MessagingCenter.Subscribe<Page, AlertArguments>(application, Page.AlertSignalName, (p, a) => dialogs.Add(a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(application, Page.ActionSheetSignalName, (p, a) => dialogs.Add(a));
            Display(application.MainPage);
        }

        // Runs the app's start on the UI thread, as Android does.
        public static void Launch(global::Android.App.Activity activity)
        {
            Start();
            Invoke(() => activity.Create(null));
        }

        // One command, its output and the top page afterwards; an exception in the app's code ends the app.
        public static string Execute(string command)
        {
            var words = command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0] : "show", rest = words.Length > 1 ? words[1] : "";
            switch (verb)
            {
                case "show":
                    break;
                case "wait":
                    Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)));
                    break;
                default:
                    Invoke(() => Command(verb, rest));
                    break;
            }
            return Invoke(Render);
        }

        public static void Run(TextReader input, TextWriter output)
        {
            output.Write(Execute("show"));
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim() != "")
                    output.Write(Execute(line));
            }
        }

        static T Invoke<T>(Func<T> work)
        {
            T result = default(T);
            Invoke(() => { result = work(); });
            return result;
        }

        static void Invoke(Action work)
        {
            if (crash != null)
                throw new InvalidOperationException("The app has closed", crash);
            var done = new ManualResetEventSlim();
            ui.Post(() =>
            {
                try { work(); }
                finally { done.Set(); }
            });
            while (!done.Wait(100) && crash == null) { } // work posted after a crash never runs
            if (crash != null)
                throw new InvalidOperationException("The app has closed", crash);
        }

        static void Command(string verb, string rest)
        {
            var page = TopPage;
            if (verb == "answer")
            {
                var dialog = dialogs.LastOrDefault();
                if (dialog == null)
                {
                    Print("no alert is open");
                    return;
                }
                dialogs.Remove(dialog);
                if (dialog is AlertArguments alert)
                    alert.SetResult(rest == alert.Accept);
                else
                    ((ActionSheetArguments)dialog).SetResult(rest);
                return;
            }
            if (verb == "back")
            {
                if (!page.SendBackButtonPressed() && page != App.MainPage)
                    App.MainPage.Navigation.PopModalAsync();
                return;
            }
            if (verb != "tap" && verb != "set" && verb != "pick")
            {
                Print("unknown command " + verb);
                return;
            }
            var args = rest.Split(new[] { ' ' }, 2);
            var view = Find(page, args[0]);
            if (view == null)
            {
                Print("no view named " + args[0]);
                return;
            }
            if (!view.IsEnabled)
            {
                Print(args[0] + " is disabled");
                return;
            }
            string value = args.Length > 1 ? args[1] : "";
            switch (verb)
            {
                case "tap":
                    if (view is IButtonController button)
                        button.SendClicked();
                    else
                        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                            tap.SendTapped(view);
                    break;
                case "set":
                    if (view is Switch sw)
                        sw.IsToggled = value == "on";
                    else if (view is DatePicker date)
                        date.Date = DateTime.ParseExact(value, "yyyy-MM-dd", null);
                    else
                        ((InputView)view).GetType().GetProperty("Text").SetValue(view, value);
                    break;
                case "pick":
                    var rows = ((ListView)view).ItemsSource?.Cast<object>().Count() ?? 0;
                    if (!int.TryParse(value, out int row) || row < 0 || row >= rows)
                        Print("no row " + value + " in " + args[0]);
                    else
                        ((ListView)view).NotifyRowTapped(row, null);
                    break;
            }
        }

        // A view by its x:Name, else by its text.
        static View Find(Page page, string name) =>
            Views(page).FirstOrDefault(v => v.StyleId == name && Visible(v))
            ?? Views(page).FirstOrDefault(v => Text(v) == name && Visible(v));

        static IEnumerable<View> Views(Element root) =>
            ((IElementController)root).LogicalChildren.SelectMany(c => (c is View v ? new[] { v } : new View[0]).Concat(Views(c)));

        static bool Visible(VisualElement view) =>
            view.IsVisible && (!(view.Parent is VisualElement parent) || Visible(parent));

        static string Text(View view) =>
            view is Label l ? l.Text : view is Button b ? b.Text : view is InputView ? (string)view.GetType().GetProperty("Text").GetValue(view)
            : view is Switch s ? (s.IsToggled ? "on" : "off") : view is DatePicker d ? d.Date.ToString("yyyy-MM-dd") : null;

        static string Render()
        {
            var page = TopPage;
            Display(page);
            var text = new StringBuilder();
            lock (printed)
            {
                foreach (var line in printed)
                    text.AppendLine(line);
                printed.Clear();
            }
            text.AppendLine("=== " + page.GetType().Name);
            foreach (var view in Views(page).Where(v => !(v is Layout) && Visible(v)))
            {
                text.Append(view.StyleId ?? "-").Append(' ').Append(view.GetType().Name);
                if (Text(view) != null)
                    text.Append(" \"").Append(Text(view)).Append('"');
                if (!view.IsEnabled)
                    text.Append(" (disabled)");
                text.AppendLine();
                if (view is ListView list && list.ItemsSource != null)
                {
                    int row = 0;
                    foreach (var item in list.ItemsSource)
                    {
                        var cell = (ViewCell)list.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        var labels = new[] { cell.View }.OfType<View>().Concat(Views(cell.View)).OfType<Label>().Where(Visible);
                        text.Append("  ").Append(row++).Append(": ").AppendLine(string.Join(" | ", labels.Select(Describe)));
                    }
                }
            }
            foreach (var dialog in dialogs)
            {
                if (dialog is AlertArguments alert)
                    text.AppendLine($"alert: {alert.Title}: {alert.Message} [{string.Join("] [", new[] { alert.Accept, alert.Cancel }.Where(b => b != null))}]");
                else if (dialog is ActionSheetArguments sheet)
                    text.AppendLine($"sheet: {sheet.Title} [{string.Join("] [", new[] { sheet.Cancel, sheet.Destruction }.Concat(sheet.Buttons).Where(b => b != null))}]");
            }
            return text.ToString();
        }

        static string Describe(Label label) =>
            label.TextColor == Color.Default ? label.Text : label.Text + " {" + ColourName(label.TextColor) + "}";

        static string ColourName(Color colour) =>
            typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(Color) && (Color)f.GetValue(null) == colour)
                .Select(f => f.Name).FirstOrDefault() ?? colour.ToHex();

        // A page on the screen: its views are on the platform and laid out at the phone's size.
        static void Display(Page page)
        {
            Enable(page);
            page.Layout(new Rectangle(0, 0, ScreenWidth, ScreenHeight));
        }

        static void Enable(Element element)
        {
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren)
                Enable(child);
        }

        // The size a native control would ask for: a line of text, or what it is given.
        internal static SizeRequest NativeSize(VisualElement view, double width, double height)
        {
            double w = Math.Min(width, 200), h = 40;
            if (view is Label label)
            {
                var lines = (label.Text ?? "").Split('\n');
                w = Math.Min(width, 8 * lines.Max(l => l.Length));
                h = 20 * lines.Length;
            }
            else if (view is ListView list)
            {
                w = width;
                h = 40 * (list.ItemsSource?.Cast<object>().Count() ?? 0);
            }
            else if (view is SKCanvasView)
                w = width;
            return new SizeRequest(new Size(w, h));
        }

        // The screen as the phone's window draws it: white, with each canvas view of the top page.
        public class DecorView : global::Android.Views.View
        {
            public override int Width => ScreenWidth;
            public override int Height => ScreenHeight;

            public override void Draw(global::Android.Graphics.Canvas canvas)
            {
                canvas.Sk.Clear(SKColors.White);
                foreach (var view in Views(TopPage).OfType<SKCanvasView>().Where(v => Visible(v) && v.Snapshot != null))
                {
                    var bounds = view.Bounds;
                    for (var parent = view.Parent as VisualElement; parent != null; parent = parent.Parent as VisualElement)
                        bounds = bounds.Offset(parent.X, parent.Y);
                    canvas.Sk.DrawImage(view.Snapshot, (float)bounds.X, (float)bounds.Y);
                }
                canvas.Sk.Flush();
            }
        }

        class Navigation : INavigation
        {
            readonly List<Page> modals = new List<Page>();

            public IReadOnlyList<Page> ModalStack => modals;
            public IReadOnlyList<Page> NavigationStack => new Page[0];

            public Task PushModalAsync(Page page) => PushModalAsync(page, true);

            /// <summary>
            /// The page is added and laid out at once; the animated flag is ignored and the
            /// returned task is already complete.
            /// </summary>
            public Task PushModalAsync(Page page, bool animated)
            {
                modals.Add(page);
                Display(page);
                return Task.CompletedTask;
            }

            public Task<Page> PopModalAsync() => PopModalAsync(true);

            /// <summary>
            /// The animated flag is ignored and the task is already complete; only the removed page
            /// is told that it disappears.
            /// </summary>
            public Task<Page> PopModalAsync(bool animated)
            {
                var page = modals.Last();
                modals.RemoveAt(modals.Count - 1);
                page.SendDisappearing();
                return Task.FromResult(page);
            }

            public void InsertPageBefore(Page page, Page before) => throw new NotSupportedException();
            public Task<Page> PopAsync() => throw new NotSupportedException();
            public Task<Page> PopAsync(bool animated) => throw new NotSupportedException();
            public Task PopToRootAsync() => throw new NotSupportedException();
            public Task PopToRootAsync(bool animated) => throw new NotSupportedException();
            public Task PushAsync(Page page) => throw new NotSupportedException();
            public Task PushAsync(Page page, bool animated) => throw new NotSupportedException();
            public void RemovePage(Page page) => throw new NotSupportedException();
        }

        // The phone's one UI thread; await continuations come back to it.
        class UiThread : SynchronizationContext
        {
            readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();
            public readonly Thread Thread;

            public UiThread()
            {
                Thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
                Thread.Start();
            }

            public void Post(Action action)
            {
                try { work.Add(action); }
                catch (InvalidOperationException) { } // a stopped app takes no more work
            }

            public void Stop() => work.CompleteAdding();

            public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == Thread)
                    d(state);
                else
                    Invoke(() => d(state));
            }

            void Loop()
            {
                SetSynchronizationContext(this);
                foreach (var action in work.GetConsumingEnumerable())
                {
                    try
                    {
                        if (crash == null)
                            action();
                    }
                    catch (Exception e)
                    {
                        crash = e;
                        Console.Error.WriteLine(e);
                    }
                }
            }
        }

        internal class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => Thread.CurrentThread != ui.Thread;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Always light in this stub, whereas Android follows the device's theme setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => ui.Post(action);

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                var thread = ui;
                Timer timer = null;
                timer = new Timer(_ => thread.Post(() =>
                {
                    if (callback())
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                        lock (timers) timers.Remove(timer);
                }), null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
                lock (timers)
                    timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size == NamedSize.Large ? 22 : size == NamedSize.Medium ? 18 : size == NamedSize.Small ? 14 : size == NamedSize.Micro ? 10 : 16;

            /// <summary>
            /// Every name gives Color.Default in this stub, whereas Android looks the name up among
            /// its system colours.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                NativeSize(view, widthConstraint, heightConstraint);

            /// <summary>
            /// In this stub these services throw, so there is no animation ticker, stream download,
            /// isolated storage or URI opening, all of which Xamarin.Forms provides on Android.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
        }

        internal class ScreenInfo : DeviceInfo
        {
            /// <summary>
            /// A fixed 400 by 800 screen at scale 1 in this stub, instead of the device's measured
            /// display.
            /// </summary>
            public override Size PixelScreenSize => new Size(ScreenWidth, ScreenHeight);
            public override Size ScaledScreenSize => PixelScreenSize;
            public override double ScalingFactor => 1;
        }

        internal class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// An empty dictionary in this stub, so the system styles that Xamarin.Forms supplies
            /// on Android are absent.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
