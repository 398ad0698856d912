// Stand-in for Android itself: loads the app head, creates its [Application] class and its
// [Activity(MainLauncher = true)] activity, runs their lifecycle on one main thread (the main
// Looper, to which Xamarin.Forms' main-thread dispatch posts), and prints the page the app shows
// each time MainPage or its navigation stack changes.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms;
using Application = Android.App.Application;

namespace AndroidHost {
    public sealed class Host {
        readonly Assembly head;
        readonly Action<string> print;
        readonly ManualResetEventSlim stopped = new ManualResetEventSlim ();
        Activity activity;
        bool printPending;
        int exitCode;

        Host (Assembly head, Action<string> print)
        {
            this.head = head;
            this.print = print;
        }

        public static Host Launch (Assembly head, Action<string> print)
        {
            var host = new Host (head, print);
            Looper.UncaughtException += host.Crash;
            Looper.MainLooper.Post (host.Start, 0);
            return host;
        }

        public void Stop () => Looper.MainLooper.Post (() => {
            if (activity != null && !activity.IsFinishing)
                activity.PerformPause ();
            activity?.PerformStop ();
            activity?.PerformDestroy ();
            stopped.Set ();
        }, 0);

        public void StopAfter (TimeSpan time) => Looper.MainLooper.Post (Stop, (long) time.TotalMilliseconds);

        public int Wait ()
        {
            stopped.Wait ();
            return exitCode;
        }

        // As on Android, an exception nobody catches on the main thread ends the app.
        void Crash (Exception e)
        {
            Console.Error.WriteLine ("FATAL EXCEPTION: main");
            Console.Error.WriteLine (e);
            exitCode = 1;
            stopped.Set ();
        }

        void Start ()
        {
            var types = head.GetTypes ();
            var appType = types.FirstOrDefault (t => typeof (Application).IsAssignableFrom (t) && t.IsDefined (typeof (ApplicationAttribute)));
            var app = appType == null ? new Application ()
                : (Application) Activator.CreateInstance (appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            Application.Context = app;
            app.OnCreate ();

            var activityType = types.Single (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
            Activity.MainLauncherType = activityType;
            activity = (Activity) Activator.CreateInstance (activityType);
            activity.Attach (app);
            activity.PerformCreate (null);
            activity.PerformStart ();
            activity.PerformResume ();

            var forms = Xamarin.Forms.Application.Current;
            forms.PropertyChanged += (s, e) => { if (e.PropertyName == nameof (forms.MainPage)) PrintSoon (); };
            forms.ModalPushed += (s, e) => PrintSoon ();
            forms.ModalPopped += (s, e) => PrintSoon ();
            forms.DescendantAdded += (s, e) => {
                if (e.Element is NavigationPage nav)
                    Watch (nav);
            };
            Watch (forms.MainPage as NavigationPage);
            PrintSoon ();
        }

        void Watch (NavigationPage nav)
        {
            if (nav == null)
                return;
            nav.Pushed += (s, e) => PrintSoon ();
            nav.Popped += (s, e) => PrintSoon ();
            nav.PoppedToRoot += (s, e) => PrintSoon ();
        }

        // Prints once the main thread has run what the change set going.
        void PrintSoon ()
        {
            if (printPending)
                return;
            printPending = true;
            new Handler (Looper.MainLooper).Post (() => {
                printPending = false;
                print (Describe (Xamarin.Forms.Application.Current));
            });
        }

        public static string Describe (Xamarin.Forms.Application app)
        {
            var text = new StringBuilder ();
            var page = app.MainPage;
            var stack = page?.Navigation.ModalStack.LastOrDefault () ?? page;
            text.Append ("=== page shown:");
            for (var p = stack; p != null; p = (p as IPageContainer<Page>)?.CurrentPage) {
                text.Append (' ').Append (p.GetType ().Name);
                if (p is NavigationPage nav)
                    text.Append (" [").Append (string.Join (" > ", nav.Navigation.NavigationStack.Select (x => x.GetType ().Name))).Append (']');
            }
            text.AppendLine (" ===");
            Describe (stack, 0, text);
            return text.ToString ();
        }

        static void Describe (Element element, int depth, StringBuilder text)
        {
            if (element is NavigationPage nav) {
                Describe (nav.CurrentPage, depth, text);
                return;
            }
            text.Append (' ', depth * 2).Append (element.GetType ().Name);
            foreach (var name in new [] { "Title", "Text", "Placeholder" })
                if (element.GetType ().GetProperty (name)?.GetValue (element) is string value && value.Length > 0)
                    text.Append (' ').Append (name).Append (": \"").Append (value.Replace ("\n", "\\n")).Append ('"');
            if (element is VisualElement visual && !visual.IsVisible)
                text.Append (" (hidden)");
            text.AppendLine ();
            foreach (var child in ((IElementController) element).LogicalChildren)
                Describe (child, depth + 1, text);
        }
    }
}
