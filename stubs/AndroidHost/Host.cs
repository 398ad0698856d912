// Stand-in for Android itself: loads the app head, creates its [Application] class and its
// [Activity(MainLauncher = true)] activity, runs their lifecycle on one main thread (the main
// Looper, to which Xamarin.Forms' main-thread dispatch posts), and prints the page the app shows
// each time MainPage or its navigation stack changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms;
using Application = Android.App.Application;

namespace AndroidHost {
    public sealed partial class Host {
        readonly Assembly head;
        readonly Action<string> print;
        readonly ManualResetEventSlim stopped = new ManualResetEventSlim ();
        Activity activity;
        bool printPending;
        string printed;
        List<object> shown = new List<object> ();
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

        /// <summary>The activity in front, which the user's input reaches.</summary>
        public Activity Front => activity;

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

        // Prints once the main thread has run what the change set going; a page printed already
        // is not printed again.
        void PrintSoon ()
        {
            if (printPending)
                return;
            printPending = true;
            new Handler (Looper.MainLooper).Post (() => {
                printPending = false;
                var page = DescribeShown ();
                if (page != printed)
                    print (printed = page);
            });
        }

        // What the screen shows now: the Forms page, its elements numbered as `tap` and `type` take them.
        string DescribeShown ()
        {
            var targets = new List<object> ();
            var text = Describe (Xamarin.Forms.Application.Current, targets);
            shown = targets;
            return text;
        }

        public static string Describe (Xamarin.Forms.Application app) => Describe (app, new List<object> ());

        static string Describe (Xamarin.Forms.Application app, List<object> targets)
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
            if (stack != null)
                Describe (stack, 0, text, targets);
            return text.ToString ();
        }

        static readonly string[] TextProperties = { "Title", "Text", "Detail", "Placeholder", "Image" };

        static void Describe (Element element, int depth, StringBuilder text, List<object> targets)
        {
            if (element is NavigationPage nav) {
                Describe (nav.CurrentPage, depth, text, targets);
                return;
            }
            text.Append (' ', depth * 2).Append ('[').Append (targets.Count).Append ("] ").Append (element.GetType ().Name);
            targets.Add (element);
            foreach (var (name, value) in Texts (element))
                text.Append (' ').Append (name).Append (": \"").Append (value.Replace ("\n", "\\n")).Append ('"');
            if (element is VisualElement visual && !visual.IsVisible)
                text.Append (" (hidden)");
            if (element is VisualElement { IsEnabled: false } || element.GetType ().GetProperty ("IsDisabled")?.GetValue (element) is true)
                text.Append (" (disabled)");
            if (element is Switch { IsToggled: true } || element is CheckBox { IsChecked: true })
                text.Append (" (on)");
            text.AppendLine ();
            foreach (var child in Children (element))
                Describe (child, depth + 1, text, targets);
        }

        internal static IEnumerable<(string Name, string Value)> Texts (Element element)
        {
            foreach (var name in TextProperties)
                if (element.GetType ().GetProperty (name)?.GetValue (element) is string value && value.Length > 0)
                    yield return (name, value);
            if (element is Label { FormattedText: { } formatted })
                yield return ("Text", string.Concat (formatted.Spans.Select (s => s.Text)));
        }

        // The elements shown inside an element: its logical children, a list's cells and the views
        // made from a collection's items (the renderers make these on Android).
        static IEnumerable<Element> Children (Element element)
        {
            switch (element) {
            case ViewCell cell:
                return cell.View == null ? Enumerable.Empty<Element> () : new [] { cell.View };
            case Xamarin.Forms.ListView list:
                return ((IElementController) list).LogicalChildren.Concat (Cells (list));
            case ItemsView items:
                Realize (items);
                break;
            }
            return ((IElementController) element).LogicalChildren;
        }

        static IEnumerable<Element> Cells (Xamarin.Forms.ListView list)
        {
            ITemplatedItemsList<Cell> cells = list.TemplatedItems;
            if (!list.IsGroupingEnabled)
                return cells;
            return Enumerable.Range (0, cells.Count).SelectMany (i => {
                var group = cells.GetGroup (i);
                return new Element [] { group.HeaderContent }.Where (h => h != null).Concat (group);
            });
        }

        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> realized = new ConditionalWeakTable<ItemsView, Dictionary<object, View>> ();

        // Each item of a collection gets the view its template makes, bound to the item.
        static void Realize (ItemsView items)
        {
            var views = realized.GetOrCreateValue (items);
            var current = items.ItemsSource?.Cast<object> ().ToList () ?? new List<object> ();
            foreach (var stale in views.Keys.Except (current).ToList ()) {
                items.RemoveLogicalChild (views[stale]);
                views.Remove (stale);
            }
            foreach (var item in current) {
                if (item == null || views.ContainsKey (item))
                    continue;
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate (item, items) : items.ItemTemplate;
                var view = template?.CreateContent () as View ?? new Label { Text = item.ToString () };
                view.BindingContext = item;
                views[item] = view;
                items.AddLogicalChild (view);
            }
        }
    }
}
