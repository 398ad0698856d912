/*
 * Shows a shutter control as a tall gray bar between an up button and a down button, with a stop
 * button that appears next to whichever button was last tapped. A tap starts a looping
 * sliding-arrow animation on the bar and raises CommandClicked with Up, Down or Stop. The fields
 * _isAnimated, _direction, _currentArrowStartPoint and _initAnimation are shared between the tap
 * handlers, the 50 ms redraw timer and the bar's paint handler. Each paint of the bar moves the
 * arrow one step. A 180 second Rx timer, restarted on every up or down tap, stops the animation on
 * the main thread if no other command arrives.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Comm.Common;
using Comm.Log;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.ShutterSwitch
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommandSwitch : ByMeContentView
    {
        /// <summary>
        /// Stroke thickness for the button circle ring and the arrow lines, defaulting to 12;
        /// changing it triggers a redraw through OnStrokeSetted.
        /// </summary>
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create("StrokeWidth", typeof(int),
            typeof(CommandSwitch), 12, BindingMode.OneWay, null, OnStrokeSetted);

        /// <summary>
        /// True while the arrow loop runs. It keeps the 50 ms timer alive and makes the bar draw
        /// the moving arrow.
        /// </summary>
        private bool _isAnimated;
        /// <summary>
        /// Holds "up" or "down" and selects which way DrawAnimationArrow moves the arrow.
        /// </summary>
        private string _direction;

        /// <summary>
        /// Subscription to the auto-stop timer; null when no countdown is pending.
        /// </summary>
        private IDisposable _timeOutDisposable;
        /// <summary>
        /// Vertical pixel position of the moving arrow on the bar surface, advanced by one step on
        /// each bar paint.
        /// </summary>
        private double _currentArrowStartPoint;
        /// <summary>
        /// False until the first animated frame seeds _currentArrowStartPoint. StopAnimation clears
        /// it so the next run restarts at the edge.
        /// </summary>
        private bool _initAnimation;

        /// <summary>
        /// Raised after the visual state has been updated for the tapped command.
        /// </summary>
        public event EventHandler<CommandClickedEventArgs> CommandClicked;

        private static void OnStrokeSetted(BindableObject bindable, object oldValue,
            object newValue)
        {
            var commandSwitch = (CommandSwitch) bindable;
            commandSwitch.StrokeWidth = (int) newValue;
            // Repaints all three surfaces so the new stroke is applied at once.
            commandSwitch.UpdateView();
        }

        public int StrokeWidth
        {
            get => (int) GetValue(StrokeWidthProperty);
            set => SetValue(StrokeWidthProperty, value);
        }

        public CommandSwitch()
        {
            InitializeComponent();
            var upGesture = new TapGestureRecognizer();
            upGesture.Tapped += UpGestureOnTapped;
            UpCommand.GestureRecognizers.Add(upGesture);

            var downGesture = new TapGestureRecognizer();
            downGesture.Tapped += DownGestureOnTapped;
            DownCommand.GestureRecognizers.Add(downGesture);

            var stopGesture = new TapGestureRecognizer();
            stopGesture.Tapped += StopGestureOnTapped;

            // One recognizer instance serves both stop views, so either stop button reaches
            // StopGestureOnTapped.
            UpStop.GestureRecognizers.Add(stopGesture);
            DownStop.GestureRecognizers.Add(stopGesture);
        }

        private void StopGestureOnTapped(object sender, EventArgs e)
        {
            StopAnimation();
            CommandClicked?.Invoke(this, new CommandClickedEventArgs(CommandType.Stop));
        }

        private void DownGestureOnTapped(object sender, EventArgs e)
        {
            DownAnimation();
            CommandClicked?.Invoke(this, new CommandClickedEventArgs(CommandType.Down));
        }

        private void UpGestureOnTapped(object sender, EventArgs e)
        {
            UpAnimation();
            CommandClicked?.Invoke(this, new CommandClickedEventArgs(CommandType.Up));
        }


        private void DownAnimation()
        {
            DownStop.IsVisible = true;
            UpStop.IsVisible = false;

            // Set before UpdateView so the bar paint requested here already uses the new
            // direction.
            _direction = "down";

            UpdateView();
            // Starting the timer only when no animation is running keeps a single 50 ms loop alive
            // when taps repeat or the direction changes.
            if (!_isAnimated)
            {
                _isAnimated = true;
                Animation();
            }

            StartTimeout();
        }

        private void UpAnimation()
        {
            UpdateView();

            DownStop.IsVisible = false;
            UpStop.IsVisible = true;
            _direction = "up";
            if (!_isAnimated)
            {
                // Animation only schedules the timer, whose first tick comes 50 ms later. By then
                // _isAnimated has been set below, so the loop keeps running.
                Animation();
            }

            _isAnimated = true;

            // Each tap restarts the 180 second countdown.
            StartTimeout();
        }

        public void StopAnimation()
        {
            // Clearing the flag makes the timer callback return false on its next tick, which ends
            // the loop. The bar then paints without the arrow.
            _isAnimated = false;
            _initAnimation = false;

            UpdateView();

            UpStop.IsVisible = false;
            DownStop.IsVisible = false;
            DisposeTimeout();
        }

        private void OnSheetPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            canvas.Clear();

            using var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true
            };


            var color = UIHelper.MediumGray.ToSKColor();
            // The bar spans the full width and is inset vertically by half the width at each end.
            // For example, on a 100x1000 surface it covers y 50 to 950.
            var rect = new SKRect(0, info.Width / 2.0f, info.Width, info.Height - info.Width / 2.0f);

            paint.Color = color;
            canvas.DrawRect(rect, paint);

            if (_isAnimated)
            {
                DrawAnimationArrow(canvas, info);
            }
        }

        private void DrawAnimationArrow(SKCanvas canvas, SKImageInfo info)
        {
            // For "up" the arrow travels toward y=0; for "down" it travels toward the bottom edge.
            var end = _direction == "up" ? 0 : info.Height;

            var currentArrowEndPoint =
                _direction == "down" ? info.Height * 0.05 : info.Height * 0.95;

            // With a positive height this is true only for "up" (0.95H > 0). For "down", 0.05H > H
            // is false, so that direction takes the else branch.
            if (currentArrowEndPoint > end)
            {
                if (!_initAnimation)
                {
                    _currentArrowStartPoint = currentArrowEndPoint;
                }

                _initAnimation = true;

                DrawUpArrow(info, canvas);

                // Worked up case with H=1000: drawn at 950, 880, 810 … 320, 250, stepping 70 px
                // each frame. 250 is below 300, so the arrow wraps back to 950.
                if (_currentArrowStartPoint < end + info.Height * 0.3)
                {
                    _currentArrowStartPoint = currentArrowEndPoint;
                }
                else
                {
                    _currentArrowStartPoint -= info.Height * 0.07;
                }
            }
            else
            {
                if (!_initAnimation)
                {
                    _currentArrowStartPoint = currentArrowEndPoint;
                }

                _initAnimation = true;
                DrawDownArrow(info, canvas);

                // Worked down case with H=1000: drawn at 50, 120 … 680, 750. 750 exceeds 700, so
                // the arrow wraps back to 50. A direction switch mid-run keeps the current
                // position, because _initAnimation stays true.
                if (_currentArrowStartPoint > end - info.Height * 0.3)
                {
                    _currentArrowStartPoint = currentArrowEndPoint;
                }
                else
                {
                    _currentArrowStartPoint += info.Height * 0.07;
                }
            }
        }

        private void DrawDownArrow(SKImageInfo info, SKCanvas canvas)
        {
            var path = new SKPath();
            // Draws a downward chevron whose top edge starts StrokeWidth above the current
            // position. The tip sits 0.04H lower at mid-width, and the band is 0.15H thick at the
            // sides and 0.19H thick at the centre.
            path.MoveTo(0, (float) _currentArrowStartPoint - StrokeWidth);
            path.LineTo(info.Width / 2f, (float) ((float) _currentArrowStartPoint - StrokeWidth + info.Height * 0.04));
            path.LineTo(info.Width, (float) _currentArrowStartPoint - StrokeWidth);
            path.LineTo(info.Width,
                (float) ((float) _currentArrowStartPoint - StrokeWidth + info.Height * 0.15));
            path.LineTo(info.Width / 2f, (float) ((float) _currentArrowStartPoint - StrokeWidth + info.Height * 0.19));
            path.LineTo(0, (float) ((float) _currentArrowStartPoint - StrokeWidth + info.Height * 0.15));
            path.Close();

            using var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = UIHelper.LightGray.ToSKColor(),
                IsAntialias = true,
                IsDither = true
            };

            canvas.DrawPath(path, paint);
        }

        private void DrawUpArrow(SKImageInfo info, SKCanvas canvas)
        {
            var path = new SKPath();
            // Mirror of DrawDownArrow: the same chevron is built upward from the current position,
            // so its point faces the top.
            path.MoveTo(0, (float) _currentArrowStartPoint - StrokeWidth);
            path.LineTo(info.Width / 2f,
                (float) ((float) _currentArrowStartPoint - StrokeWidth - info.Height * 0.04));
            path.LineTo(info.Width, (float) _currentArrowStartPoint - StrokeWidth);
            path.LineTo(info.Width,
                (float) ((float) _currentArrowStartPoint - StrokeWidth - info.Height * 0.15));
            path.LineTo(info.Width / 2f,
                (float) ((float) _currentArrowStartPoint - StrokeWidth - info.Height * 0.19));
            path.LineTo(0,
                (float) ((float) _currentArrowStartPoint - StrokeWidth - info.Height * 0.15));
            path.Close();

            using var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = UIHelper.LightGray.ToSKColor(),
                IsAntialias = true,
                IsDither = true
            };

            canvas.DrawPath(path, paint);
        }

        private async Task Animation()
        {
            // The timer ticks every 50 ms and invalidates the surfaces while animating. Returning
            // _isAnimated lets the timer cancel itself once StopAnimation clears the flag.
            Device.StartTimer(TimeSpan.FromMilliseconds(50), () =>
            {
                if (_isAnimated)
                {
                    UpdateView();
                }

                return _isAnimated;
            });
        }

        private void OnUpCommandPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            canvas.Clear();

            DrawCircle(canvas, info);

            DrawArrow(canvas, info);
        }

        private void OnDownCommandPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            canvas.Clear();

            DrawCircle(canvas, info);

            DrawArrow(canvas, info);

            // The down button reuses the upward arrow drawing and rotates the whole view 180
            // degrees over 5 ms.
            DownCommand.RotateTo(180, 5);
        }

        private void DrawCircle(SKCanvas canvas, SKImageInfo info)
        {
            // Converts StrokeWidth from view units to surface pixels. For example, 12 on a
            // 60-unit-wide view rendered 180 px wide gives 36 px.
            var strokeWidth = (int) (StrokeWidth / Width * info.Width);

            var background = UIHelper.IconGrayBackground;
            // Xamarin colour channels are doubles from 0 to 1, so each is scaled to a 0 to 255
            // byte for Skia.
            var circleColor = new SKColor(Convert.ToByte(background.R * 255), Convert.ToByte(background.G * 255),
                Convert.ToByte(background.B * 255));
            using (var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true,
                Color = circleColor
            })
            {
                canvas.DrawCircle(info.Width / 2f, info.Height / 2f,
                    info.Width / 2f, paint);

                paint.Color = circleColor;

                // The second disc is inset by the scaled stroke width and uses the same colour as
                // the outer disc.
                canvas.DrawCircle(info.Width / 2f, info.Height / 2f,
                    info.Width / 2f - strokeWidth,
                    paint);
            }
        }

        /// <summary>
        /// Draws an up arrow as three round-capped strokes. StrokeWidth is used directly as pixels
        /// here, while DrawCircle scales it.
        /// </summary>
        private void DrawArrow(SKCanvas canvas, SKImageInfo info)
        {
            var path = new SKPath();
            var paint = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = SKColors.White,
                StrokeCap = SKStrokeCap.Round,
                StrokeWidth = StrokeWidth,
                IsAntialias = true,
                IsDither = true
            };
            try
            {
                // The shaft runs from 27% to 73% of the height at mid-width.
                path.MoveTo(info.Width / 2f, 0.27f * info.Height);
                path.LineTo(info.Width / 2f,
                    info.Height - 0.27f * info.Height);
                canvas.DrawPath(path, paint);

                path = new SKPath();

                // Each head stroke goes from 18% of the width left or right of centre, at 0.27H +
                // 0.6 * 0.27H = 0.432H, up to the tip at 0.27H.
                path.MoveTo(info.Width / 2f - 0.18f * info.Width,
                    0.27f * info.Height + 0.6f * (0.27f * info.Height));
                path.LineTo(info.Width / 2f, 0.27f * info.Height);
                canvas.DrawPath(path, paint);

                path = new SKPath();

                path.MoveTo(info.Width / 2f + 0.18f * info.Width,
                    0.27f * info.Height + 0.6f * (0.27f * info.Height));
                path.LineTo(info.Width / 2f, 0.27f * info.Height);
                canvas.DrawPath(path, paint);
            }
            finally
            {
                paint?.Dispose();
            }
        }

        private void OnUpStopPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            canvas.Clear();

            DrawStop(canvas, info);
        }

        private void OnDownStopPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            canvas.Clear();

            DrawStop(canvas, info);
        }

        private static void DrawStop(SKCanvas canvas, SKImageInfo info)
        {
            var color = SKColor.Parse("#FFC006");

            using var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true,
                Color = color
            };

            canvas.DrawCircle(info.Width / 2f, info.Height / 2f, info.Width / 2f,
                paint);

            paint.Color = SKColor.Parse("#e1a900");
            // info.Width / 2 is integer division before scaling; for example, a width of 101 gives
            // a radius of 50 * 0.55 = 27.5.
            canvas.DrawCircle(info.Width / 2f, info.Height / 2f, 0.55f * (info.Width / 2), paint);

            var pad = 0.55f * info.Width * 1.1f;

            var s = new SKRect(pad, pad, info.Width - pad, info.Height - pad);

            paint.Color = SKColors.Black;
            canvas.DrawRect(s, paint);
        }


        private void UpdateView()
        {
            // Only invalidates the surfaces; the actual drawing happens in the paint handlers.
            // Each Sheet paint while animating also advances the arrow one step.
            Sheet.InvalidateSurface();
            UpCommand.InvalidateSurface();
            DownCommand.InvalidateSurface();
        }

        private void StartTimeout()
        {
            // Cancels any pending countdown so only one auto-stop timer exists.
            DisposeTimeout();

            LogBroker.Instance.TraceDebug("StartTimeout");

            Action timeoutAction = () =>
            {
                // The interval fires off the UI thread, so view changes are marshalled to the main
                // thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    StopAnimation();

                    LogBroker.Instance.TraceDebug("Timeout fired");
                });
            };

            // Observable.Interval would repeat every 180 s. The first firing calls StopAnimation,
            // which disposes this subscription through DisposeTimeout.
            var timeout = Observable.Interval(TimeSpan.FromSeconds(180));

            _timeOutDisposable = timeout.Subscribe((_) =>
            {
                Task.Run(timeoutAction);
            });
        }

        private void DisposeTimeout()
        {
            if (_timeOutDisposable != null)
            {
                // Nulling the field after disposal makes repeated calls no-ops and lets
                // StartTimeout tell that nothing is pending.
                _timeOutDisposable.TryDispose();

                _timeOutDisposable = null;
                LogBroker.Instance.TraceDebug("Timeout disposed");
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Size callbacks can arrive with zero or negative dimensions before layout. Redrawing
            // is skipped until both are positive.
            if (Width > 0 && Height > 0)
            {
                Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());

                // Keeps the control one fifth as wide as it is tall; for example, a height of 500
                // requests a width of 100.
                WidthRequest = 0.2 * Height;
                UpdateView();
            }
        }

        public override void Dispose()
        {
            // Cancels any pending auto-stop so it cannot fire on a disposed control.
            _timeOutDisposable.TryDispose();
            try
            {
                foreach (var view in UpCommand.GestureRecognizers)
                {
                    ((TapGestureRecognizer) view).Tapped -= UpGestureOnTapped;
                }

                foreach (var view in DownCommand.GestureRecognizers)
                {
                    ((TapGestureRecognizer) view).Tapped -= DownGestureOnTapped;
                }

                // DownStop holds the same recognizer instance that UpStop holds, so detaching the
                // handler here also detaches it for UpStop.
                foreach (var view in DownStop.GestureRecognizers)
                {
                    ((TapGestureRecognizer) view).Tapped -= StopGestureOnTapped;
                }
            }
            catch (Exception e)
            {
                // Any failure while detaching handlers, such as a recognizer that is not a
                // TapGestureRecognizer, is logged instead of propagated.
                e.TraceException();
            }
        }
    }
}
