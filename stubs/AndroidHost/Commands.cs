// Stand-in for the user's hands and Android's system on this host: the commands read from stdin, one
// a line, run on the main thread; the page is printed after each. A command is a static method
// `void Name (Host host, string args)` marked [Command] in any file of this program, so another file
// adds its own commands without touching this one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.OS;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace AndroidHost {
    [AttributeUsage (AttributeTargets.Method)]
    public sealed class CommandAttribute : Attribute {
        public CommandAttribute (string usage) { Usage = usage; }
        /// <summary>The command's name and arguments, e.g. "tap &lt;text or index&gt;".</summary>
        public string Usage { get; }
        public string Name => Usage.Split (' ')[0];
    }

    /// <summary>A command the user gave wrongly: its message is printed, the app goes on.</summary>
    public sealed class CommandException : Exception {
        public CommandException (string message) : base (message) { }
    }

    public sealed partial class Host {
        static readonly Dictionary<string, (CommandAttribute Command, MethodInfo Method)> commands = typeof (Host).Assembly.GetTypes ()
            .SelectMany (t => t.GetMethods (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Select (m => (Command: m.GetCustomAttribute<CommandAttribute> (), Method: m))
            .Where (c => c.Command != null)
            .ToDictionary (c => c.Command.Name);

        /// <summary>Runs one input line on the main thread, then prints what the screen shows.</summary>
        public void Run (string line)
        {
            var parts = line.Trim ().Split (' ', 2);
            if (parts[0].Length == 0)
                return;
            if (!commands.TryGetValue (parts[0], out var command)) {
                print ("commands: " + string.Join (", ", commands.Values.Select (c => c.Command.Usage).OrderBy (u => u)));
                return;
            }
            var before = prints;
            // A command that takes time (a finger moving) yields its steps, each with the
            // milliseconds the main thread runs on before the next.
            IEnumerator<int> steps = null;
            var started = false;
            var delay = 0;
            do {
                using var done = new ManualResetEventSlim ();
                Looper.MainLooper.Post (() => {
                    try {
                        if (!started) {
                            started = true;
                            steps = (command.Method.Invoke (null, new object [] { this, parts.Length > 1 ? parts[1].Trim () : "" }) as IEnumerable<int>)?.GetEnumerator ();
                        }
                        if (steps?.MoveNext () == true)
                            delay = steps.Current;
                        else
                            steps = null;
                    } catch (Exception e) {
                        steps = null;
                        var thrown = e is TargetInvocationException ? e.InnerException : e;
                        if (thrown is CommandException)
                            print (thrown.Message);
                        else
                            Crash (thrown);
                    } finally {
                        done.Set ();
                    }
                }, delay);
                done.Wait ();
            } while (steps != null);
            // What the command set going on the main thread runs before the page is printed.
            using var printedNow = new ManualResetEventSlim ();
            Looper.MainLooper.Post (() => {
                // Unless the change was printed already while the command ran.
                var page = DescribeShown ();
                if (page != printed || prints == before)
                    print (printed = page);
                printedNow.Set ();
            }, SettleMillis);
            printedNow.Wait ();
        }

        const int SettleMillis = 150;

        /// <summary>An element shown: the one printed with that index, else the first visible one with that text.</summary>
        public object Find (string target)
        {
            if (int.TryParse (target, out var index)) {
                if (index < 0 || index >= shown.Count)
                    throw new CommandException ($"no element [{index}] on the page shown");
                return shown[index];
            }
            var visible = shown.Where (IsShown).ToList ();
            return visible.FirstOrDefault (e => Texts (e).Any (t => t.Value == target))
                ?? visible.FirstOrDefault (e => Texts (e).Any (t => t.Value.Contains (target, StringComparison.OrdinalIgnoreCase)))
                ?? throw new CommandException ($"no element with text \"{target}\" on the page shown");
        }

        static bool IsShown (object shown)
        {
            for (var e = shown as Element; e != null; e = e.Parent)
                if (e is VisualElement { IsVisible: false })
                    return false;
            for (var v = shown as Android.Views.View; v != null; v = v.Parent)
                if (v.Visibility != Android.Views.ViewStates.Visible)
                    return false;
            return true;
        }

        [Command ("tap <text or index>")]
        static void Tap (Host host, string args)
        {
            var target = host.Find (args);
            if (!IsShown (target))
                throw new CommandException ("that element is hidden");
            switch (target) {
            case Posted posted:
                // A tapped notification fires its intent, and goes when it cancels itself.
                (posted.Notification.ContentIntent ?? posted.Notification.FullScreenIntent)?.Send ();
                if (posted.Notification.AutoCancel)
                    posted.Manager.Cancel (posted.Id);
                return;
            case Android.Views.View view:
                for (var v = view; v != null; v = v.Parent)
                    if (v.PerformClick ())
                        return;
                throw new CommandException ("nothing there takes a tap");
            }
            // As on the screen, the touch at the element's centre goes to the topmost element there
            // that takes it: inside the element, else the element, else the nearest one around it.
            var element = (Element) target;
            if (TouchedAt (element, Centre (element), TapOn) == null)
                throw new CommandException ("nothing there takes a tap");
        }

        /// <summary>
        /// The element a touch at that point (the element's own, or inside it) goes to: the topmost
        /// one there that takes it, inside the element, else the element, else the nearest one
        /// around it; null if none.
        /// </summary>
        static Element TouchedAt (Element element, Point point, Func<Element, bool> takes)
        {
            if (element is VisualElement { IsEnabled: false })
                throw new CommandException ($"{element.GetType ().Name} is disabled");
            var touched = At (element, point, takes, true);
            for (var e = element.Parent; touched == null && e != null && e is not VisualElement { IsEnabled: false }; e = e.Parent)
                if (e is not VisualElement { InputTransparent: true } && takes (e))
                    touched = e;
            return touched;
        }

        static Element At (Element e, Point point, Func<Element, bool> takes, bool target = false, bool anyInput = false)
        {
            if (e is VisualElement v && (!v.IsVisible || !v.IsEnabled || (!target && !Bounds (v).Contains (point))))
                return null;
            foreach (var child in Children (e).Reverse ())
                if (At (child, point, takes, false, anyInput) is { } inside)
                    return inside;
            return (anyInput || e is not VisualElement { InputTransparent: true }) && takes (e) ? e : null;
        }

        static Point Centre (Element element) => element is VisualElement visual ? Bounds (visual).Center : default;

        // Where the element is on the screen (moved by its own and its parents' translation).
        static Rectangle Bounds (VisualElement element)
        {
            var bounds = element.Bounds.Offset (element.TranslationX, element.TranslationY);
            for (var p = element.Parent as VisualElement; p != null; p = p.Parent as VisualElement) {
                var scroll = p as ScrollView;
                bounds = bounds.Offset (p.X + p.TranslationX - (scroll?.ScrollX ?? 0), p.Y + p.TranslationY - (scroll?.ScrollY ?? 0));
            }
            return bounds;
        }

        // A touch on the native view the element's renderer made, when the app listens there (its
        // innermost view first); else what Forms does for the element's own kind.
        static bool TapOn (Element e)
        {
            if (e is VisualElement visual && Renderer (visual)?.View is { } native && Touch (native))
                return true;
            switch (e) {
            case IButtonController button:
                button.SendClicked ();
                return true;
            case SKCanvasView canvas when canvas.EnableTouchEvents:
                var center = CanvasPoint (canvas, new Point (canvas.Width / 2, canvas.Height / 2));
                canvas.SendTouch (new SKTouchEventArgs (1, SKTouchAction.Pressed, center, true));
                canvas.SendTouch (new SKTouchEventArgs (1, SKTouchAction.Released, center, false));
                return true;
            case Switch toggle:
                toggle.IsToggled = !toggle.IsToggled;
                return true;
            case CheckBox check:
                check.IsChecked = !check.IsChecked;
                return true;
            case InputView input:
                input.Focus ();
                return true;
            case MenuItem item:
                ((IMenuItemController) item).Activate ();
                return true;
            case Cell cell when cell.Parent is Xamarin.Forms.ListView list:
                TapRow (list, cell);
                return true;
            case View view when view.Parent is SelectableItemsView items && items.SelectionMode != SelectionMode.None && view.BindingContext != null:
                items.SelectedItem = view.BindingContext;
                return true;
            }
            var taps = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer> ().ToList ();
            taps?.ForEach (t => t.SendTapped ((View) e));
            return taps?.Count > 0;
        }

        // A point of the canvas view (in its units) on its surface, in pixels unless it ignores their scale.
        static SKPoint CanvasPoint (SKCanvasView canvas, Point point)
        {
            var scale = canvas.IgnorePixelScaling ? 1 : Math.Max (1, Device.Info.ScalingFactor);
            return new SKPoint ((float) (point.X * scale), (float) (point.Y * scale));
        }

        // The element's renderer; a Forms view inside a native container (which renders only its
        // root) gets its exported one as Android's would have made it.
        static Xamarin.Forms.Platform.Android.IVisualElementRenderer Renderer (VisualElement visual)
        {
            var renderer = Xamarin.Forms.Platform.Android.Platform.GetRenderer (visual);
            if (renderer == null)
                Xamarin.Forms.Platform.Android.Platform.SetRenderer (visual, renderer = Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext (visual, Android.App.Application.Context));
            return renderer;
        }

        static bool Touch (Android.Views.View view)
        {
            for (var i = 0; view is Android.Views.ViewGroup group && i < group.ChildCount; i++)
                if (Touch (group.GetChildAt (i)))
                    return true;
            if (!view.TakesTouch)
                return false;
            float x = view.Width / 2f, y = view.Height / 2f;
            view.DispatchTouchEvent (new Android.Views.MotionEvent (Android.Views.MotionEventActions.Down, x, y));
            view.DispatchTouchEvent (new Android.Views.MotionEvent (Android.Views.MotionEventActions.Up, x, y));
            return true;
        }

        static void TapRow (Xamarin.Forms.ListView list, Cell cell)
        {
            ITemplatedItemsList<Cell> cells = list.TemplatedItems;
            if (!list.IsGroupingEnabled) {
                list.NotifyRowTapped (0, cells.IndexOf (cell), cell);
                return;
            }
            for (var g = 0; g < cells.Count; g++) {
                var index = cells.GetGroup (g).IndexOf (cell);
                if (index >= 0) {
                    list.NotifyRowTapped (g, index, cell);
                    return;
                }
            }
        }

        [Command ("type <index> <text>")]
        static void Type (Host host, string args)
        {
            var parts = args.Split (' ', 2);
            var target = host.Find (parts[0]) as Element;
            // The text goes to the field at the index, or the first one inside it.
            var input = new [] { target }.Concat (target?.Descendants () ?? Enumerable.Empty<Element> ()).OfType<InputView> ().FirstOrDefault ()
                ?? throw new CommandException ("no text field there");
            if (!input.IsEnabled || !IsShown (input))
                throw new CommandException ("that field is hidden or disabled");
            input.Focus ();
            ((IElementController) input).SetValueFromRenderer (InputView.TextProperty, parts.Length > 1 ? parts[1] : "");
        }

        [Command ("back")]
        static void Back (Host host, string args) => host.Front?.OnBackPressed ();
    }
}
