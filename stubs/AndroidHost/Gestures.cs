// Stand-in for the user's finger moving on the screen, delivered as Android and Xamarin.Forms do:
// a drag and drop (a long press that starts the app's drag, then Android's drag events to the views
// listening for them), and a stroke (a finger put down, moved and lifted) to what follows one there:
// a native view's touch listener, a touch-enabled canvas, a pan gesture, a chart's behaviours, a
// carousel (which takes over a stroke along it from its items).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Views;
using SkiaSharp.Views.Forms;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using AView = Android.Views.View;
using View = Xamarin.Forms.View;

namespace AndroidHost {
    public sealed partial class Host {
        const int LongPressMillis = 500, HoverMillis = 300, MoveMillis = 16, MovesBetweenPoints = 5;

        [Command ("drag <from> <to>")]
        static IEnumerable<int> Drag (Host host, string args)
        {
            var (from, to) = host.FindTwo (args);
            // The long press where the drag starts: the view there that takes a long click (the app starts its drag there).
            AView.Dragging = null;
            var pressed = TouchedAt (from, Centre (from), e => NativeViews (e).FirstOrDefault (v => v.TakesLongClick)?.PerformLongClick () != null)
                ?? throw new CommandException ("nothing there takes a long press");
            yield return LongPressMillis;
            if (AView.Dragging is not { } drag)
                throw new CommandException ($"the long press on {pressed.GetType ().Name} started no drag");
            var (clip, local) = drag;
            // Each view listening for drags hears that one started; those that answer true get the rest.
            var page = ShownPage ();
            var accepting = Tree (page).OfType<VisualElement> ().Where (IsShown)
                .Select (e => (Element: e, View: NativeViews (e).FirstOrDefault (v => v.TakesDrag && v.DispatchDragEvent (DragEventAt (DragAction.Started, e, Centre (from), null, local)))))
                .Where (a => a.View != null).ToList ();
            VisualElement over = null;
            AView overView = null;
            // The shadow over a point: the topmost accepting view there hears it (Entered when it comes, Exited when it goes).
            void Over (Point point)
            {
                var under = (VisualElement) At (page, point, e => accepting.Any (a => a.Element == e), anyInput: true);
                if (under != over) {
                    overView?.DispatchDragEvent (DragEventAt (DragAction.Exited, over, point, null, local));
                    over = under;
                    overView = accepting.FirstOrDefault (a => a.Element == under).View;
                    overView?.DispatchDragEvent (DragEventAt (DragAction.Entered, over, point, null, local));
                }
                overView?.DispatchDragEvent (DragEventAt (DragAction.Location, over, point, null, local));
            }
            try {
                Over (Centre (from));
                yield return HoverMillis;
                // Where it goes, once the page has answered the start (a drop zone slides in).
                var end = Centre (to);
                if (!new Rectangle (Point.Zero, Device.Info.ScaledScreenSize).Contains (end)) {
                    host.print ($"{to.GetType ().Name} is off the screen: the drag ends there with no drop");
                    yield break;
                }
                Over (end);
                yield return HoverMillis;
                if (overView == null)
                    host.print ($"nothing at {to.GetType ().Name} takes the drop");
                overView?.DispatchDragEvent (DragEventAt (DragAction.Drop, over, end, clip, local));
            } finally {
                AView.Dragging = null;
                foreach (var (element, view) in accepting)
                    view.DispatchDragEvent (DragEventAt (DragAction.Ended, element, default, null, local));
            }
        }

        [Command ("swipe <element> left|right|up|down")]
        static IEnumerable<int> Swipe (Host host, string args)
        {
            var split = args.LastIndexOf (' ');
            var direction = split < 0 ? "" : args[(split + 1)..].ToLowerInvariant ();
            var (dx, dy) = direction switch { "left" => (-1, 0), "right" => (1, 0), "up" => (0, -1), "down" => (0, 1), _ => throw new CommandException ("swipe <element> left|right|up|down") };
            var element = host.FindElement (args[..split].Trim ());
            // Across the middle half of the element, in the direction given.
            var bounds = Bounds ((VisualElement) element);
            var (half, centre) = (new Size (bounds.Width / 4 * dx, bounds.Height / 4 * dy), bounds.Center);
            return Stroke (element, new [] { new Point (centre.X - half.Width, centre.Y - half.Height), new Point (centre.X + half.Width, centre.Y + half.Height) });
        }

        [Command ("touch <element> <x>,<y> [<x>,<y> ...]")]
        static IEnumerable<int> Touch (Host host, string args)
        {
            // Points are fractions of the element's width and height from its top left (0.5,0.5 its centre).
            var words = args.Split (' ', StringSplitOptions.RemoveEmptyEntries).ToList ();
            var fractions = new List<Point> ();
            while (words.Count > 1 && words[^1].Split (',') is { Length: 2 } xy
                && double.TryParse (xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                && double.TryParse (xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) {
                fractions.Insert (0, new Point (x, y));
                words.RemoveAt (words.Count - 1);
            }
            if (fractions.Count == 0)
                throw new CommandException ("touch <element> <x>,<y> [<x>,<y> ...]");
            var element = host.FindElement (string.Join (' ', words));
            var bounds = Bounds ((VisualElement) element);
            return Stroke (element, fractions.Select (f => new Point (bounds.X + f.X * bounds.Width, bounds.Y + f.Y * bounds.Height)).ToArray ());
        }

        // A finger put down at the first point, moved through the others and lifted at the last: the
        // whole stroke goes to what takes it where it starts (in the element, else the element, else
        // around it), as Android's touch target keeps it.
        // A carousel around it takes the stroke over once the finger has moved past the touch slop
        // along it (its items get a cancel), as a scrolling RecyclerView intercepts it.
        static IEnumerable<int> Stroke (Element element, Point[] points)
        {
            Action<MotionEventActions, Point> deliver = null;
            var target = TouchedAt (element, points[0], e => (deliver = Stroker (e)) != null)
                ?? throw new CommandException ("nothing there follows a finger");
            var carousel = target is CarouselView ? null : Ancestors (target).OfType<CarouselView> ().FirstOrDefault (c => c.IsSwipeEnabled);
            deliver (MotionEventActions.Down, points[0]);
            for (var i = 1; i < points.Length; i++)
                for (var step = 1; step <= MovesBetweenPoints; step++) {
                    yield return MoveMillis;
                    var (a, b) = (points[i - 1], points[i]);
                    var at = new Point (a.X + (b.X - a.X) * step / MovesBetweenPoints, a.Y + (b.Y - a.Y) * step / MovesBetweenPoints);
                    if (carousel != null && Along (carousel, points[0], at) is var moved && Math.Abs (moved) > TouchSlop) {
                        deliver (MotionEventActions.Cancel, at);
                        deliver = Stroker (carousel);
                        deliver (MotionEventActions.Down, points[0]);
                        carousel = null;
                    }
                    deliver (MotionEventActions.Move, at);
                }
            yield return MoveMillis;
            deliver (MotionEventActions.Up, points[^1]);
        }

        const double TouchSlop = 8;

        static IEnumerable<Element> Ancestors (Element e)
        {
            for (var p = e.Parent; p != null; p = p.Parent)
                yield return p;
        }

        // How far the finger moved along the carousel's orientation.
        static double Along (CarouselView carousel, Point from, Point to)
            => carousel.ItemsLayout?.Orientation == ItemsLayoutOrientation.Vertical ? to.Y - from.Y : to.X - from.X;

        // How an element follows a finger, if it does: its renderer's native view listening to
        // touches, a touch-enabled canvas, a chart (its behaviours), a carousel, a pan gesture.
        static Action<MotionEventActions, Point> Stroker (Element e)
        {
            if (e is not VisualElement visual)
                return null;
            Point Local (Point p) => new Point (p.X - Bounds (visual).X, p.Y - Bounds (visual).Y);
            var (down, up) = (MotionEventActions.Down, MotionEventActions.Up);
            if (NativeViews (e).FirstOrDefault (v => v.TakesTouches) is { } native) {
                var density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
                return (action, p) => native.DispatchTouchEvent (new MotionEvent (action, (float) (Local (p).X * density), (float) (Local (p).Y * density)));
            }
            switch (e) {
            case SKCanvasView canvas when canvas.EnableTouchEvents:
                return (action, p) => canvas.SendTouch (new SKTouchEventArgs (1,
                    action == down ? SKTouchAction.Pressed : action == MotionEventActions.Move ? SKTouchAction.Moved : action == up ? SKTouchAction.Released : SKTouchAction.Cancelled,
                    CanvasPoint (canvas, Local (p)), action != up));
            case SfChart chart when chart.ChartBehaviors.Count > 0:
                return (action, p) => {
                    var (x, y) = ((float) Local (p).X, (float) Local (p).Y);
                    foreach (var behavior in chart.ChartBehaviors.ToList ())
                        if (action == down)
                            behavior.OnTouchDown (x, y);
                        else if (action == MotionEventActions.Move)
                            behavior.OnTouchMove (x, y);
                        else if (action == up)
                            behavior.OnTouchUp (x, y);
                };
            case CarouselView carousel when carousel.IsSwipeEnabled:
                // It moves one item on when the finger lifts, the way it went (its snapping scroll).
                var from = default (Point);
                return (action, p) => {
                    if (action == down)
                        from = p;
                    var count = carousel.ItemsSource?.Cast<object> ().Count () ?? 0;
                    if (action == up && Along (carousel, from, p) is var moved && Math.Abs (moved) > TouchSlop && count > 0)
                        ((IElementController) carousel).SetValueFromRenderer (CarouselView.PositionProperty, Math.Clamp (carousel.Position + (moved < 0 ? 1 : -1), 0, count - 1));
                };
            case View view when view.GestureRecognizers.OfType<PanGestureRecognizer> ().ToList () is { Count: > 0 } pans:
                var start = default (Point);
                return (action, p) => {
                    if (action == down)
                        start = p;
                    foreach (IPanGestureController pan in pans)
                        if (action == down)
                            pan.SendPanStarted (view, 1);
                        else if (action == MotionEventActions.Move)
                            pan.SendPan (view, p.X - start.X, p.Y - start.Y, 1);
                        else if (action == up)
                            pan.SendPanCompleted (view, 1);
                        else
                            pan.SendPanCanceled (view, 1);
                };
            }
            return null;
        }

        // Android's drag event for the view of that element, at a point of the screen (in the view's pixels).
        static DragEvent DragEventAt (DragAction action, VisualElement element, Point point, Android.Content.ClipData clip, Java.Lang.Object local)
        {
            var density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            var bounds = Bounds (element);
            return new DragEvent (action, (float) ((point.X - bounds.X) * density), (float) ((point.Y - bounds.Y) * density), clip, local);
        }

        // The native views of an element's renderer, innermost first.
        static IEnumerable<AView> NativeViews (Element e)
        {
            static IEnumerable<AView> Inside (AView view)
            {
                for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
                    foreach (var inner in Inside (group.GetChildAt (i)))
                        yield return inner;
                yield return view;
            }
            return e is VisualElement visual && Renderer (visual)?.View is { } root ? Inside (root) : Enumerable.Empty<AView> ();
        }

        // The page in front, as printed.
        static Element ShownPage ()
        {
            var page = Xamarin.Forms.Application.Current?.MainPage;
            var shown = page?.Navigation.ModalStack.LastOrDefault () ?? page;
            while (shown is NavigationPage nav)
                shown = nav.CurrentPage;
            return shown ?? throw new CommandException ("no page shown");
        }

        static IEnumerable<Element> Tree (Element e) => new [] { e }.Concat (Children (e).ToList ().SelectMany (Tree));

        Element FindElement (string target) => Find (target) is Element { } element && IsShown (element) ? element
            : throw new CommandException ($"\"{target}\" is no element shown on the page");

        // Two elements: quoted texts, or the first split of the words that finds both.
        (Element, Element) FindTwo (string args)
        {
            var quoted = args.Split ('"', StringSplitOptions.RemoveEmptyEntries).Select (p => p.Trim ()).Where (p => p.Length > 0).ToList ();
            if (args.Contains ('"') && quoted.Count == 2)
                return (FindElement (quoted[0]), FindElement (quoted[1]));
            var words = args.Split (' ', StringSplitOptions.RemoveEmptyEntries);
            for (var i = 1; i < words.Length; i++)
                try {
                    return (FindElement (string.Join (' ', words[..i])), FindElement (string.Join (' ', words[i..])));
                } catch (CommandException) {
                }
            throw new CommandException ($"no two elements shown in \"{args}\" (put a text of several words in quotes)");
        }
    }
}
