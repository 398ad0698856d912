// Stand-in for Android itself: loads the app head, reads what its manifest would declare (the
// receivers, services and activities its classes are marked as), creates its [Application] class and
// its [Activity(MainLauncher = true)] activity, and then, on one main thread (the main Looper, to which
// Xamarin.Forms' main-thread dispatch posts), starts the activities intents name, finishes them, and
// prints what the activity in front shows each time it changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms;
using Application = Android.App.Application;

namespace AndroidHost {
    public sealed partial class Host {
        readonly Assembly head;
        readonly Action<string> print;
        readonly ManualResetEventSlim stopped = new ManualResetEventSlim ();
        readonly List<Activity> activities = new List<Activity> ();
        readonly Dictionary<Activity, object> tasks = new Dictionary<Activity, object> ();
        readonly HashSet<Activity> outdated = new HashSet<Activity> ();
        Application app;
        Type[] appTypes;
        Xamarin.Forms.Application watched;
        bool printPending, describing;
        string printed;
        int prints;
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
        public Activity Front => activities.LastOrDefault ();

        public void Stop () => Looper.MainLooper.Post (() => {
            Front?.PerformPause ();
            for (var i = activities.Count - 1; i >= 0; i--) {
                activities[i].PerformStop ();
                activities[i].PerformDestroy ();
            }
            activities.Clear ();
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
            // The app's own storage is its home, as on Android (.NET's documents folder is the Documents folder there).
            System.Environment.SetEnvironmentVariable ("HOME", Android.Content.HostPaths.Root);
            System.IO.Directory.CreateDirectory (System.IO.Path.Combine (Android.Content.HostPaths.Root, "Documents"));
            // The app's package: the head and the libraries beside it, whose manifests Android merges.
            appTypes = new [] { head }.Concat (head.GetReferencedAssemblies ().Select (Assembly.Load))
                .Where (a => System.IO.Path.GetDirectoryName (a.Location) == System.IO.Path.GetDirectoryName (head.Location))
                .SelectMany (TypesOf).ToArray ();
            foreach (var type in appTypes.Where (t => t.IsDefined (typeof (BroadcastReceiverAttribute))))
                Context.DeclareReceiver (type, type.GetCustomAttributes<IntentFilterAttribute> ().SelectMany (f => f.Actions).ToArray ());
            // Google's services give the app a push token; here the host makes one up.
            Firebase.Iid.FirebaseInstanceId.Instance.Token ??= "host-" + Guid.NewGuid ().ToString ("N");

            var appType = appTypes.FirstOrDefault (t => typeof (Application).IsAssignableFrom (t) && t.IsDefined (typeof (ApplicationAttribute)));
            app = appType == null ? new Application ()
                : (Application) Activator.CreateInstance (appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            Application.Context = app;
            Context.ActivityStarter = (from, intent) => {
                if (SystemActivity (intent))
                    return;
                var type = Resolve (intent);
                if (type == null)
                    print ($"[android] nothing here handles {intent.Action} {intent.Data}");
                else
                    Looper.MainLooper.Post (() => Show (type, intent), 0);
            };
            Activity.Finished = activity => Looper.MainLooper.Post (() => Finish (activity), 0);
            Activity.MovedToBack = activity => Looper.MainLooper.Post (() => ToBack (activity), 0);
            Activity.ResultRequested = Request;
            NotificationManager.Changed += PrintSoon;
            app.OnCreate ();

            Activity.MainLauncherType = appTypes.Single (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
            Show (Activity.MainLauncherType, new Intent (app, Activity.MainLauncherType).AddCategory (Intent.CategoryLauncher));
            print ("[android] push token: " + Firebase.Iid.FirebaseInstanceId.Instance.Token);
            // The token is there: the app hears of it as Google's services tell it.
            app.StartService (new Intent (Firebase.Iid.FirebaseInstanceId.TokenRefreshAction) { ComponentType = Service (Firebase.Iid.FirebaseInstanceId.TokenRefreshAction) });
        }

        static IEnumerable<Type> TypesOf (Assembly assembly)
        {
            try {
                return assembly.GetTypes ();
            } catch (ReflectionTypeLoadException e) {
                return e.Types.Where (t => t != null);
            }
        }

        /// <summary>The app's service that declares this action, as the manifest's intent filters say.</summary>
        public Type Service (string action) => appTypes.FirstOrDefault (t => typeof (Service).IsAssignableFrom (t)
            && t.GetCustomAttributes<IntentFilterAttribute> ().Any (f => f.Actions.Contains (action)));

        // The activity an intent names, or else the one whose intent filter takes its action and data scheme.
        Type Resolve (Intent intent)
        {
            if (intent.ComponentType != null)
                return typeof (Activity).IsAssignableFrom (intent.ComponentType) ? intent.ComponentType : null;
            return appTypes.FirstOrDefault (t => typeof (Activity).IsAssignableFrom (t) && t.GetCustomAttributes<IntentFilterAttribute> ().Any (f =>
                f.Actions.Contains (intent.Action) && (f.DataSchemes == null || f.DataSchemes.Contains (intent.Data?.Scheme))));
        }

        // The activities of an activity's task, bottom to top.
        List<Activity> TaskOf (Activity activity) => activities.Where (a => tasks[a].Equals (tasks[activity])).ToList ();

        // Starts an activity as Android's task does: an instance already there is brought to the
        // front with its task (given the intent) when the intent's flags or the activity's launch
        // mode ask for it; else a new one is created and run up to resumed, over the one in front,
        // in the front's task, or else (a new task asked for) in its affinity's task: the app's,
        // another of that name, or a task of its own for an empty affinity or a single instance.
        void Show (Type type, Intent intent)
        {
            var front = Front;
            var existing = activities.LastOrDefault (a => a.GetType () == type && !a.IsFinishing);
            var attribute = type.GetCustomAttribute<ActivityAttribute> ();
            var mode = attribute?.LaunchMode ?? LaunchMode.Multiple;
            var clear = (intent.Flags & ActivityFlags.ClearTop) != 0 || mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance;
            if (existing != null && (clear || (intent.Flags & ActivityFlags.ReorderToFront) != 0
                || (existing == front && ((intent.Flags & ActivityFlags.SingleTop) != 0 || mode == LaunchMode.SingleTop)))) {
                if (existing != front) {
                    var task = TaskOf (existing);
                    var above = clear ? task.Skip (task.IndexOf (existing) + 1).ToList () : new List<Activity> ();
                    front.PerformPause ();
                    activities.RemoveAll (task.Contains);
                    activities.AddRange (task.Where (a => a != existing).Append (existing));
                    Resume (existing, intent);
                    above.ForEach (a => a.Finish ());
                    if (!above.Contains (front))
                        front.PerformStop ();
                } else
                    existing.PerformNewIntent (intent);
                print ($"[android] {type.Name} brought to the front");
            } else {
                front?.PerformPause ();
                var activity = (Activity) Activator.CreateInstance (type);
                activity.Attach (app);
                activity.Intent = intent;
                var newTask = (intent.Flags & ActivityFlags.NewTask) != 0 || mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance;
                tasks[activity] = !newTask && front != null ? tasks[front] : attribute?.TaskAffinity == null ? head
                    : attribute.TaskAffinity.Length == 0 || mode == LaunchMode.SingleInstance ? new object () : attribute.TaskAffinity;
                activities.Add (activity);
                activity.PerformCreate (null);
                activity.PerformStart ();
                activity.PerformResume ();
                front?.PerformStop ();
                if (!intent.Categories.Contains (Intent.CategoryLauncher))
                    print ($"[android] {type.Name} started");
            }
            WatchForms ();
            PrintSoon ();
        }

        // A finished activity is paused, stopped and destroyed; the one under it comes back to the front.
        void Finish (Activity activity)
        {
            if (!activities.Contains (activity))
                return;
            var wasFront = activity == Front;
            if (wasFront)
                activity.PerformPause ();
            activities.Remove (activity);
            tasks.Remove (activity);
            if (wasFront && Front != null)
                Resume (Front);
            activity.PerformStop ();
            activity.PerformDestroy ();
            print ($"[android] {activity.GetType ().Name} finished");
            if (activities.Count == 0)
                print ("[android] the app's last activity finished: the app is in the background");
            WatchForms ();
            PrintSoon ();
        }

        /// <summary>
        /// The configuration changed (the system's language): an activity that does not handle the change
        /// itself (none of the app's declares that it does) is relaunched, as Android does: the one in
        /// front now, the others as they come back to the front.
        /// </summary>
        internal void ConfigurationChanged ()
        {
            outdated.UnionWith (activities);
            if (Front == null)
                return;
            Front.PerformPause ();
            Front.PerformStop ();
            Resume (Front);
            WatchForms ();
            PrintSoon ();
        }

        // The activity come to the front starts and resumes (given the intent that brought it). One whose
        // configuration changed meanwhile is first destroyed and made anew from its intent, in its place.
        void Resume (Activity activity, Intent intent = null)
        {
            if (outdated.Remove (activity)) {
                activity.PerformDestroy ();
                var fresh = (Activity) Activator.CreateInstance (activity.GetType ());
                fresh.Attach (app);
                fresh.Intent = activity.Intent;
                activities[activities.IndexOf (activity)] = fresh;
                tasks[fresh] = tasks[activity];
                tasks.Remove (activity);
                fresh.PerformCreate (null);
                print ($"[android] {activity.GetType ().Name} recreated");
                activity = fresh;
            }
            if (intent != null)
                activity.PerformNewIntent (intent);
            activity.PerformStart ();
            activity.PerformResume ();
        }

        // An activity's task goes to the back, stopped behind the others; the one it covered comes back.
        void ToBack (Activity activity)
        {
            if (activity != Front)
                return;
            var task = TaskOf (activity);
            if (task.Count == activities.Count)
                return;
            activity.PerformPause ();
            activities.RemoveAll (task.Contains);
            activities.InsertRange (0, task);
            Resume (Front);
            activity.PerformStop ();
            print ($"[android] {activity.GetType ().Name} moved to the back");
            WatchForms ();
            PrintSoon ();
        }

        // Prints again whenever the Forms app in front changes its page, its navigation stack or what an element shows.
        void WatchForms ()
        {
            var forms = Xamarin.Forms.Application.Current;
            if (forms == null || forms == watched)
                return;
            watched = forms;
            forms.PropertyChanged += (s, e) => { if (e.PropertyName == nameof (forms.MainPage)) PrintSoon (); };
            forms.ModalPushed += (s, e) => PrintSoon ();
            forms.ModalPopped += (s, e) => PrintSoon ();
            forms.DescendantAdded += (s, e) => {
                if (e.Element is NavigationPage nav)
                    Watch (nav);
                WatchShown (e.Element);
                PrintSoon ();
            };
            forms.DescendantRemoved += (s, e) => {
                e.Element.PropertyChanged -= ShownChanged;
                if (e.Element is Xamarin.Forms.ListView list)
                    list.TemplatedItems.CollectionChanged -= RowsChanged;
                PrintSoon ();
            };
            Watch (forms.MainPage as NavigationPage);
            void WatchAll (Element element)
            {
                WatchShown (element);
                foreach (var child in ((IElementController) element).LogicalChildren)
                    WatchAll (child);
            }
            if (forms.MainPage != null)
                WatchAll (forms.MainPage);
        }

        // What is printed of an element that changes later (a gateway's answer shown) prints again.
        void WatchShown (Element element)
        {
            element.PropertyChanged -= ShownChanged;
            element.PropertyChanged += ShownChanged;
            // A list's rows are its items' cells, not its children.
            if (element is Xamarin.Forms.ListView list) {
                list.TemplatedItems.CollectionChanged -= RowsChanged;
                list.TemplatedItems.CollectionChanged += RowsChanged;
            }
        }

        void RowsChanged (object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) => PrintSoon ();

        void ShownChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (ShownProperties.Contains (e.PropertyName))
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

        // Prints once the main thread has run what the change set going (changes within 100 ms
        // print once); a page printed already is not printed again.
        void PrintSoon ()
        {
            if (printPending || describing)
                return;
            printPending = true;
            Looper.MainLooper.Post (() => {
                printPending = false;
                var page = DescribeShown ();
                if (page != printed) {
                    print (printed = page);
                    prints++;
                }
            }, 100);
        }

        // What the screen shows now: the Forms page, or the views of an activity that is not a Forms
        // one, and the notifications posted, each numbered as `tap` and `type` take them.
        string DescribeShown ()
        {
            // What describing makes (a collection's item views) is no change to print.
            describing = true;
            try {
                return DescribeFront ();
            } finally {
                describing = false;
            }
        }

        string DescribeFront ()
        {
            var targets = new List<object> ();
            var front = Front;
            var text = front is Xamarin.Forms.Platform.Android.FormsAppCompatActivity ? Describe (Xamarin.Forms.Application.Current, targets)
                : front == null ? "=== no activity shown ===\n"
                : DescribeActivity (front, targets);
            shown = targets;
            return text + DescribeNotifications (targets);
        }

        static string DescribeActivity (Activity activity, List<object> targets)
        {
            var text = new StringBuilder ().Append ("=== activity shown: ").Append (activity.GetType ().Name).AppendLine (" ===");
            var ids = TypesOf (activity.GetType ().Assembly).FirstOrDefault (t => t.Name == "Id" && t.DeclaringType?.Name == "Resource")?.GetFields ();
            void View (Android.Views.View view, int depth)
            {
                text.Append (' ', depth * 2).Append ('[').Append (targets.Count).Append ("] ").Append (view.GetType ().Name.Split ('`')[0]);
                targets.Add (view);
                var id = ids?.FirstOrDefault (f => f.IsLiteral && f.GetValue (null) is int i && i == view.Id && i != 0);
                if (id != null)
                    text.Append (" @").Append (id.Name);
                foreach (var (name, value) in Texts (view))
                    text.Append (' ').Append (name).Append (": \"").Append (value.Replace ("\n", "\\n")).Append ('"');
                if (view.Visibility != Android.Views.ViewStates.Visible)
                    text.Append (" (hidden)");
                text.AppendLine ();
                // A native view that holds a Forms view (a container the Android side makes) shows it.
                if (view.GetType ().GetProperty ("View")?.GetValue (view) is Element element)
                    Describe (element, depth + 1, text, targets);
                for (var i = 0; view is Android.Views.ViewGroup group && i < group.ChildCount; i++)
                    View (group.GetChildAt (i), depth + 1);
            }
            foreach (var view in activity.Views.Where (v => v.Parent == null))
                View (view, 0);
            return text.ToString ();
        }

        /// <summary>A notification in the status bar, as printed.</summary>
        internal sealed record Posted (NotificationManager Manager, int Id, Notification Notification);

        string DescribeNotifications (List<object> targets)
        {
            var manager = (NotificationManager) app?.GetSystemService (Context.NotificationService);
            List<KeyValuePair<int, Notification>> posted;
            lock (manager?.Posted ?? new object ())
                posted = manager?.Posted.Where (p => !p.Value.Ongoing).OrderBy (p => p.Key).ToList ();
            if (posted == null || posted.Count == 0)
                return "";
            var text = new StringBuilder ("--- notifications ---\n");
            foreach (var (id, notification) in posted) {
                var target = new Posted (manager, id, notification);
                text.Append ('[').Append (targets.Count).Append ("] Notification ").Append (id);
                targets.Add (target);
                foreach (var (name, value) in Texts (target))
                    text.Append (' ').Append (name).Append (": \"").Append (value.Replace ("\n", "\\n")).Append ('"');
                text.AppendLine ();
            }
            return text.ToString ();
        }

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
        static readonly HashSet<string> ShownProperties = new HashSet<string> (TextProperties) { "FormattedText", "IsVisible", "IsEnabled", "IsToggled", "IsChecked" };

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
            if (element.GetType ().GetProperty ("ViewModel")?.GetValue (element) is { } model && model.GetType ().GetProperty ("ActiveStatus")?.GetValue (model)?.ToString () == "Active")
                text.Append (" (active)");
            text.AppendLine ();
            foreach (var child in Children (element))
                Describe (child, depth + 1, text, targets);
        }

        internal static IEnumerable<(string Name, string Value)> Texts (object shown)
        {
            switch (shown) {
            case Android.Widget.TextView view when !string.IsNullOrEmpty (view.Text):
                yield return ("Text", view.Text);
                break;
            case Posted posted:
                foreach (var (name, value) in new [] { ("Title", posted.Notification.Title), ("Text", posted.Notification.Text) })
                    if (!string.IsNullOrEmpty (value))
                        yield return (name, value);
                break;
            case Element element:
                foreach (var name in TextProperties)
                    if (element.GetType ().GetProperty (name)?.GetValue (element) is string value && value.Length > 0)
                        yield return (name, value);
                if (element is Label { FormattedText: { } formatted })
                    yield return ("Text", string.Concat (formatted.Spans.Select (s => s.Text)));
                // A view that paints its view model's title and text (a tile) shows them.
                if (element.GetType ().GetProperty ("ViewModel")?.GetValue (element) is { } model)
                    foreach (var name in new [] { "Title", "Text" })
                        if (model.GetType ().GetProperty (name)?.GetValue (model) is string painted && painted.Length > 0)
                            yield return (name, painted);
                break;
            }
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

        static readonly ConditionalWeakTable<ItemsView, List<View>> realized = new ConditionalWeakTable<ItemsView, List<View>> ();

        // Each item of a collection gets the view its template makes, bound to the item (one view
        // a position, as the renderer recycles them), laid out where the renderer puts it.
        static void Realize (ItemsView items)
        {
            var views = realized.GetOrCreateValue (items);
            var current = items.ItemsSource?.Cast<object> ().ToList () ?? new List<object> ();
            while (views.Count > current.Count) {
                items.RemoveLogicalChild (views[^1]);
                views.RemoveAt (views.Count - 1);
            }
            for (var i = 0; i < current.Count; i++) {
                if (i < views.Count) {
                    if (views[i].BindingContext != current[i])
                        views[i].BindingContext = current[i];
                    continue;
                }
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate (current[i], items) : items.ItemTemplate;
                var view = template?.CreateContent () as View ?? new Label { Text = current[i]?.ToString () };
                view.BindingContext = current[i];
                views.Add (view);
                items.AddLogicalChild (view);
            }
            Arrange (items, views);
        }

        // A carousel's items take its size (less its peek insets), the current one in view and the
        // others beside it along its orientation; a list's items follow one another, a row of its span
        // at a time, each its measured size along the list.
        static void Arrange (ItemsView items, List<View> views)
        {
            var layout = (items as CarouselView)?.ItemsLayout ?? (items as StructuredItemsView)?.ItemsLayout as ItemsLayout;
            var vertical = layout?.Orientation == ItemsLayoutOrientation.Vertical;
            if (items.Width <= 0 || items.Height <= 0)
                return;
            if (items is CarouselView carousel) {
                var (peek, spacing) = (carousel.PeekAreaInsets, (layout as LinearItemsLayout)?.ItemSpacing ?? 0);
                double width = items.Width - (vertical ? 0 : peek.HorizontalThickness), height = items.Height - (vertical ? peek.VerticalThickness : 0);
                for (var i = 0; i < views.Count; i++) {
                    var offset = i - carousel.Position;
                    views[i].Layout (vertical ? new Rectangle (0, peek.Top + offset * (height + spacing), width, height)
                        : new Rectangle (peek.Left + offset * (width + spacing), 0, width, height));
                }
                return;
            }
            var span = (layout as GridItemsLayout)?.Span ?? 1;
            var gap = layout is GridItemsLayout grid ? (vertical ? grid.VerticalItemSpacing : grid.HorizontalItemSpacing) : (layout as LinearItemsLayout)?.ItemSpacing ?? 0;
            var across = (vertical ? items.Width : items.Height) / span;
            double along = 0;
            for (var row = 0; row < views.Count; row += span) {
                var cells = views.Skip (row).Take (span).ToList ();
                var size = cells.Max (v => vertical ? v.Measure (across, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height
                    : v.Measure (double.PositiveInfinity, across, MeasureFlags.IncludeMargins).Request.Width);
                for (var c = 0; c < cells.Count; c++)
                    cells[c].Layout (vertical ? new Rectangle (c * across, along, across, size) : new Rectangle (along, c * across, size, across));
                along += size + gap;
            }
        }
    }
}
