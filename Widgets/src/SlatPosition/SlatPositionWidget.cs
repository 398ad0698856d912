/*
 * Draws and drives a touch dial: a knob slides along a 130° arc of rail to the right of a center
 * point, and its angle maps to a numeric value. An optional animation shows an arrow travelling
 * from a start angle toward a target angle, with a pulse around the knob. Stacked SkiaSharp
 * canvases in an AbsoluteLayout paint the rail, the moving arrow, a rotating dial line and the
 * knob, while a Lottie view plays the pulse. Touches on the rail canvas become angles, then values
 * through SetValueInternal, which clamps the value and moves the knob; ValueChanging and
 * ValueChanged handlers are raised during and at the end of a drag. The animation runs on a 50 ms
 * timer that shares the start angle, target angle and arrow offset fields with the touch handler
 * and the stop methods, and SetMeasure fixes every geometry field from the device type before any
 * view is built.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Comm.Log;
using Lottie.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.SimpleSlider;
using Xamarin.Essentials;
using Xamarin.Forms;
using DeviceType = ByMeLib.DeviceType;
using Point = Xamarin.Forms.Point;
using SKCanvasView = SkiaSharp.Views.Forms.SKCanvasView;

namespace Widgets.SlatPosition
{
    public sealed class SlatPositionWidget : ByMeContentView
    {
        /// <summary>
        /// Four stacked layers, bottom to top in the constructor: the rail, which also receives
        /// touches; the arrow overlay; the dial line; and the knob. The Lottie pulse view sits
        /// between the dial and the knob.
        /// </summary>
        private readonly SKCanvasView _railCanvas;
        private readonly SKCanvasView _animationCanvas;
        private readonly SKCanvasView _dialCanvas;
        private readonly SKCanvasView _knobCanvas;

        /// <summary>
        /// Height of one grid cell, picked in the constructor by orientation. The layout and the
        /// background canvas are 7/3 of it tall, for example 90 + 90 * 2 / 3 * 2 = 210.
        /// </summary>
        private readonly double _dynamicCellHeight;

        /// <summary>
        /// Geometry in device-independent units, set only by SetMeasure. _xCenter and _yCenter are
        /// the arc center, _ray is the radius of the rail centerline, and _railWidth is the full
        /// thickness of the rail band.
        /// </summary>
        private double _backgroundCanvasWidth;
        private double _backgroundCanvasHeight;
        private double _widthCenter;
        private double _xCenter;
        private double _yCenter;
        private double _ray;
        private double _railWidth;
        private double _railStrokeWidth;
        private double _dialStroke;
        private double _knobWidth;
        private double _knobStrokeWidth;
        private readonly AnimationView _buttonPulse;

        /// <summary>
        /// Which radius a point is measured at: the inner edge of the rail (_ray - _railWidth / 2),
        /// its centerline (_ray), or its outer edge (_ray + _railWidth / 2).
        /// </summary>
        private enum Position
        {
            Internal,
            Inside,
            External
        }

        public static readonly BindableProperty ChangeOverModeProperty = BindableProperty.Create(
            nameof(ChangeOverModeProperty),
            typeof(string),
            typeof(VerticalSliderWidget));

        /// <summary>
        /// A default of -1 disables the cap; SetValueInternal applies ConstraintValue only when it
        /// is zero or more.
        /// </summary>
        public static readonly BindableProperty ConstraintValueProperty = BindableProperty.Create(
            nameof(ConstraintValue),
            typeof(double),
            typeof(VerticalSliderWidget),
            -1d);

        /// <summary>
        /// The handlers are stored as bindable values rather than as events, so they can be bound
        /// and are invoked directly with ?.Invoke.
        /// </summary>
        public static readonly BindableProperty ValueChangedProperty = BindableProperty.Create(
            nameof(ValueChanged),
            typeof(EventHandler<SliderEventArgs>),
            typeof(SlatPositionWidget));

        public static readonly BindableProperty ValueChangingProperty = BindableProperty.Create(
            nameof(ValueChanging),
            typeof(EventHandler<SliderEventArgs>),
            typeof(SlatPositionWidget));

        #region values

        public static readonly BindableProperty MaxStepValueProperty = BindableProperty.Create(
            nameof(MaxStepValue),
            typeof(double),
            typeof(VerticalSliderWidget));

        public static readonly BindableProperty MinStepValueProperty = BindableProperty.Create(
            nameof(MinStepValue),
            typeof(double),
            typeof(VerticalSliderWidget));

        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(
            nameof(MaxValue),
            typeof(double),
            typeof(VerticalSliderWidget));

        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(
            nameof(MinValue),
            typeof(double),
            typeof(VerticalSliderWidget));

        public static readonly BindableProperty SetPointStepProperty =
            BindableProperty.Create(nameof(SetPointStep), typeof(double), typeof(VerticalSliderWidget), 0.1);

        #endregion

        /// <summary>
        /// _isAnimated keeps the 50 ms timer alive, since its callback returns this flag.
        /// _isTimerAnimationStarted blocks a second timer. _isPlaying mirrors the pulse animation
        /// and is cleared only in ButtonPulse_OnFinish.
        /// </summary>
        private bool _isAnimated;
        private bool _isTimerAnimationStarted;
        private bool _isPlaying;
        
        /// <summary>
        /// Corners of the six-point arrow shape, recomputed on each animation tick by
        /// CalculateArrowPoints and read by ArrowPaintSurface.
        /// </summary>
        private Xamarin.Forms.Point _arrowPointA;
        private Point _arrowPointB;
        private Point _arrowPointC;
        private Point _arrowPointD;
        private Point _arrowPointE;
        private Point _arrowPointF;

        /// <summary>
        /// State of the last touch: the distance and angle of the touch point from the arc center.
        /// _previousAngleDegrees is the angle the animation starts from and _angleDegrees the angle
        /// it heads to.
        /// </summary>
        private double _distanceFromCenter;
        private double _previousAngleDegrees;
        private double _angleDegrees;
        private double _angleRad;

        /// <summary>
        /// _angleDegreesMove is the arrow's offset in degrees from _previousAngleDegrees and
        /// advances 5° per tick. _pauseCount counts ticks spent waiting near the target before the
        /// arrow restarts.
        /// </summary>
        private double _angleDegreesMove;
        private bool _doNotDrawAnimationArrow;
        private int _pauseCount;

        /// <summary>
        /// _tapInAdmittedArea is set on Pressed and gates the rest of the gesture. _touchEnabled is
        /// switched off for 500 ms after each release.
        /// </summary>
        private bool _tapInAdmittedArea;
        private bool _touchEnabled;

        private IDisposable _timerDisposable;

        public double AngleDegreesMove { get; set; }

        /// <summary>
        /// SetMeasure must run after _dynamicCellHeight is known and before any child view is
        /// created, because the sizes and layout bounds below read the geometry fields it sets.
        /// </summary>
        public SlatPositionWidget()
        {
            _isTimerAnimationStarted = false;
            _touchEnabled = true;

            _dynamicCellHeight = UIMeasure.DeviceType.IsLandscapeDevice()
                ? UIMeasure.DynamicCellHeight
                : UIMeasure.DynamicWidgetCellHeightPortrait;

            SetMeasure();

            // Same size as the background canvas computed in SetMeasure, so proportional (0,0,1,1)
            // children get exactly the area the geometry fields describe.
            var mainLayout = new AbsoluteLayout
            {
                WidthRequest = UIMeasure.DynamicCellWidth * 2,
                HeightRequest = _dynamicCellHeight + (_dynamicCellHeight * 2 / 3 * 2)
            };

            // IgnorePixelScaling lets the paint handlers draw in the same device-independent units
            // as the layout fields, so _xCenter, _ray and the rest can be used on the canvas as
            // they are.
            _railCanvas = new SKCanvasView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                EnableTouchEvents = true,
                IgnorePixelScaling = true
            };

            // A derived automation id is given only when the widget already has one and the canvas
            // has none.
            if (!string.IsNullOrEmpty(AutomationId) && string.IsNullOrEmpty(_railCanvas.AutomationId))
                _railCanvas.AutomationId = AutomationId + "RailCanvas";

            _railCanvas.PaintSurface += RailPaintSurface;

            AbsoluteLayout.SetLayoutBounds(_railCanvas, new Rectangle(.0, .0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_railCanvas, AbsoluteLayoutFlags.All);
            // Only the rail canvas listens for touches; the layers above it are InputTransparent
            // so presses reach it.
            _railCanvas.Touch += KnobCanvasOnTouch;

            mainLayout.Children.Add(_railCanvas);

            _animationCanvas = new SKCanvasView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                EnableTouchEvents = true,
                IgnorePixelScaling = true
            };

            if (!string.IsNullOrEmpty(AutomationId) && string.IsNullOrEmpty(_animationCanvas.AutomationId))
                _animationCanvas.AutomationId = AutomationId + "AnimationCanvas";

            _animationCanvas.PaintSurface += ArrowPaintSurface;

            AbsoluteLayout.SetLayoutBounds(_animationCanvas, new Rectangle(.0, .0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_animationCanvas, AbsoluteLayoutFlags.All);
            // The arrow overlay covers the whole widget but must not swallow touches meant for the
            // rail below it.
            _animationCanvas.InputTransparent = true;

            // Keeps the first paint of the arrow canvas empty until the animation asks for an
            // arrow.
            _doNotDrawAnimationArrow = true;

            mainLayout.Children.Add(_animationCanvas);

            // The dial line is a strip as long as the radius and as thick as its stroke; it is
            // placed to start at the arc center and is later rotated by MoveKnobTo.
            _dialCanvas = new SKCanvasView
            {
                WidthRequest = _ray,
                HeightRequest = _dialStroke,
                IgnorePixelScaling = true,
                BackgroundColor = Color.Aqua.MultiplyAlpha(.5)
            };
            _dialCanvas.PaintSurface += DialPaintSurface;

            AbsoluteLayout.SetLayoutBounds(_dialCanvas,
                new Rectangle(_xCenter - (_dialStroke / 2), _yCenter - (_dialStroke / 2), _ray + (_dialStroke / 2),
                    _dialStroke));
            AbsoluteLayout.SetLayoutFlags(_dialCanvas, AbsoluteLayoutFlags.None);
            _dialCanvas.InputTransparent = true;
            // Pivot near the left end of the strip, which sits over (_xCenter, _yCenter), so
            // RotateTo swings the line around the arc center like a clock hand.
            _dialCanvas.AnchorX = _dialStroke / 2 / _ray;
            _dialCanvas.AnchorY = .5;

            // The dial line is shown only on landscape devices; MoveKnobTo still rotates it either
            // way.
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                mainLayout.Children.Add(_dialCanvas);
            }

            // Twice the knob's size, so that once MoveKnobTo shifts it by half a knob width it is
            // centered on the knob.
            _buttonPulse = new AnimationView
            {
                Animation = "21am_Melveto_Animazione_ButtonPulse.json",
                IsVisible = false,
                Loop = false,
                WidthRequest = _knobWidth * 2,
                HeightRequest = _knobWidth * 2,
                InputTransparent = true
            };

            _buttonPulse.OnFinish += ButtonPulse_OnFinish;

            // Both the pulse and the knob are laid out at angle 0 on the rail (x = _xCenter +
            // _ray); every later position is a translation from there.
            AbsoluteLayout.SetLayoutBounds(_buttonPulse,
                new Rectangle(_xCenter + _ray - (_knobWidth / 2), _yCenter - (_knobWidth / 2), _knobWidth * 2,
                    _knobWidth * 2));
            AbsoluteLayout.SetLayoutFlags(_buttonPulse, AbsoluteLayoutFlags.None);

            mainLayout.Children.Add(_buttonPulse);

            _knobCanvas = new SKCanvasView
            {
                WidthRequest = _knobWidth,
                HeightRequest = _knobWidth,
                IgnorePixelScaling = true
            };
            _knobCanvas.PaintSurface += KnobPaintSurface;

            AbsoluteLayout.SetLayoutBounds(_knobCanvas, new Rectangle(_xCenter + _ray - _knobWidth / 2,
                _yCenter - _knobWidth / 2, _knobWidth, _knobWidth));
            AbsoluteLayout.SetLayoutFlags(_knobCanvas, AbsoluteLayoutFlags.None);
            _knobCanvas.InputTransparent = true;

            mainLayout.Children.Add(_knobCanvas);

            // Added last, the knob is drawn above the pulse and every other layer.
            Content = mainLayout;
        }

        /// <summary>
        /// Turns a touch on the rail into a value. The angle comes from the vertical offset alone,
        /// so only touches inside ±65°, the span of the drawn rail, move the knob.
        /// </summary>
        private void KnobCanvasOnTouch(object sender, SKTouchEventArgs e)
        {
            if (!_touchEnabled)
            {
                return;
            }

            var x = e.Location.X;
            var y = e.Location.Y;

            // Captured before SetValueInternal runs, so the arguments carry Value as it was before
            // this touch event updated it.
            var eventArgs = new SliderEventArgs
            {
                Value = Value
            };

            // Euclidean distance of the touch from the arc center, compared below against the rail
            // band.
            _distanceFromCenter = Math.Sqrt(Math.Pow(x - _xCenter, 2) + Math.Pow(y - _yCenter, 2));

            double angleDegrees = 0;
            _angleRad = 0;
            // Guards the division in Asin: a touch almost exactly on the center keeps angle 0.
            if (Math.Abs(_distanceFromCenter) > .0001)
            {
                // Screen y grows downward, so _yCenter - y is positive above the center. Asin
                // returns -90..90°; for example, a touch 50 units above the center at distance 100
                // gives asin(0.5) = 30°.
                _angleRad = Math.Asin((_yCenter - y) / _distanceFromCenter);
                angleDegrees = FromRadToDegrees(_angleRad);
            }

            if (angleDegrees is <= 65 and >= -65)
            {
                if (e.ActionType == SKTouchAction.Pressed)
                {
                    // A press counts only if it lands within the rail band, between _ray -
                    // _railWidth / 2 and _ray + _railWidth / 2 from the center. The flag is
                    // recomputed only on a Pressed event inside ±65° and otherwise keeps its last
                    // value for the rest of the gesture.
                    _tapInAdmittedArea = _distanceFromCenter > _ray - (_railWidth / 2) &&
                                         _distanceFromCenter < _ray + (_railWidth / 2);

                    if (_tapInAdmittedArea)
                    {
                        // A valid press fixes the current target as the next animation's start
                        // angle and halts the running animation by clearing _isAnimated.
                        _previousAngleDegrees = _angleDegrees;
                        _isAnimated = false;
                    }
                }

                if (_tapInAdmittedArea)
                {
                    // With no change-over mode the percentage goes in directly. Otherwise it is
                    // mapped to the shown scale, which SetValueInternal maps back and rounds: at
                    // 10° the percentage is 57.69, passed as 9.769, and it becomes round((9.769 -
                    // 4) * 10) = 58.
                    SetValueInternal(ChangeOverMode == null
                        ? FromRadToPercentage(_angleRad)
                        : (FromRadToPercentage(_angleRad) / 10) + GetValueReferencePoint());
                }
            }

            if (e.ActionType == SKTouchAction.Moved)
            {
                if (_tapInAdmittedArea)
                {
                    ValueChanging?.Invoke(this, eventArgs);
                }
            }

            // On release the new value becomes the animation target, an arrow runs from the
            // press-time angle toward it, and ValueChanged fires.
            if (e.ActionType == SKTouchAction.Released)
            {
                if (_tapInAdmittedArea)
                {
                    _angleDegrees = FromRadToDegrees(FromPercentageToRad(Value));

                    StartAnimation();
                    ValueChanged?.Invoke(this, eventArgs);
                }

                // Runs on every release, including releases outside the rail, so touches are
                // ignored for the next 500 ms.
                SetTimerToEnableTouch();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Blocks touch input and schedules a one-shot 500 ms Rx timer that re-enables it.
        /// Disposing the previous subscription first means only the latest release sets the delay.
        /// </summary>
        private void SetTimerToEnableTouch()
        {
            _touchEnabled = false;

            _timerDisposable.TryDispose();
            var timer = Observable.Timer(TimeSpan.FromMilliseconds(500));
            _timerDisposable = timer.Subscribe(_ =>
            {
                Task.Run(() => _touchEnabled = true);
            });
        }

        /// <summary>
        /// Places the knob, the pulse and the dial line for an angle in radians. At 0 the
        /// translation is (0,0), the laid-out spot; at 65° it is (-0.577 * _ray, -0.906 * _ray), up
        /// and to the left along the arc.
        /// </summary>
        private void MoveKnobTo(double angleRad)
        {
            var xTranslation = (-_ray) + (_ray * Math.Cos(angleRad));
            var yTranslation = (-_ray) * Math.Sin(angleRad);

            _knobCanvas.TranslateTo(xTranslation, yTranslation);
            // Half a knob width further up and left, so the double-size pulse stays centered on
            // the knob.
            _buttonPulse.TranslateTo(xTranslation - (_knobWidth / 2), yTranslation - (_knobWidth / 2));

            // The view rotation is clockwise-positive while the angle grows upward, hence the
            // minus sign.
            _dialCanvas.RotateTo(-FromRadToDegrees(angleRad));
        }

        /// <summary>
        /// Sets the target angle _angleDegrees from a value on the percentage scale, so that a
        /// following StartAnimation(true) copies it into _previousAngleDegrees as the start angle.
        /// </summary>
        public void SetPreviousAngleDegrees(double value)
        {
            _angleDegrees = FromRadToDegrees(FromPercentageToRad(value));
        }

        /// <summary>
        /// Starts or resumes the arrow animation from _previousAngleDegrees toward _angleDegrees.
        /// When called from a button, the current target becomes the start, the target is taken
        /// from the stored value, and the rail is disabled until a stop method runs.
        /// </summary>
        public void StartAnimation(bool fromButtonClicked = false)
        {
            LogBroker.Instance.TraceDebug($"#SLAT# StartAnimation fromButtonClicked {fromButtonClicked}, previousAngle {_previousAngleDegrees}");

            if (fromButtonClicked)
            {
                _previousAngleDegrees = _angleDegrees;
                _angleDegrees = FromRadToDegrees(FromPercentageToRad(_valueS));
                _railCanvas.IsEnabled = false;
            }

            _isAnimated = true;
            // Prevents a second 50 ms timer from running in parallel. StopAnimation and the end of
            // the timer loop clear the flag.
            if (!_isTimerAnimationStarted)
            {
                _isTimerAnimationStarted = true;
                Device.StartTimer(TimeSpan.FromMilliseconds(50), SetAnimationMovement);
            }

            // Shows the overlay; the arrow itself stays hidden until a movement step clears
            // _doNotDrawAnimationArrow.
            _animationCanvas.IsVisible = true;
        }

        /// <summary>
        /// Same reset as StopAnimation but leaves _isTimerAnimationStarted set; the running timer
        /// sees _isAnimated false on its next tick, clears the flag and ends itself.
        /// </summary>
        public void SemiStopAnimation()
        {
            _doNotDrawAnimationArrow = true;

            _isAnimated = false;
            _animationCanvas.IsVisible = false;
            _angleDegreesMove = 0;
            _angleDegrees = FromRadToDegrees(FromPercentageToRad(_valueS));
            _railCanvas.IsEnabled = true;
            _railCanvas.InvalidateSurface();
            _animationCanvas.InvalidateSurface();
            StopButtonPulse();
        }

        /// <summary>
        /// Clears the timer flag at once, hides and clears the arrow, sets the target angle from
        /// the stored value, re-enables the rail and stops the pulse.
        /// </summary>
        public void StopAnimation()
        {
            LogBroker.Instance.TraceDebug("SLAT: Stop animation");
            _isTimerAnimationStarted = false;
            _doNotDrawAnimationArrow = true;

            _isAnimated = false;
            _animationCanvas.IsVisible = false;
            _angleDegreesMove = 0;
            _angleDegrees = FromRadToDegrees(FromPercentageToRad(_valueS));
            _railCanvas.IsEnabled = true;
            _railCanvas.InvalidateSurface();
            _animationCanvas.InvalidateSurface();
            StopButtonPulse();
        }

        /// <summary>
        /// One 50 ms tick. Device.StartTimer repeats while the callback returns true, so returning
        /// _isAnimated keeps or ends the loop. When start and target angles are equal, neither step
        /// runs and the timer just idles.
        /// </summary>
        private bool SetAnimationMovement()
        {
            // The arrow points are computed at the offset reached before this tick's step, so the
            // first frame draws the arrow at the start angle itself.
            CalculateArrowPoints(FromDegreesToRad(_previousAngleDegrees + _angleDegreesMove), _angleDegrees > _previousAngleDegrees);

            if (_angleDegrees > _previousAngleDegrees)
            {
                UpMovementStep();
            }
            else if (_angleDegrees < _previousAngleDegrees)
            {
                DownMovementStep();
            }

            if (!_isAnimated)
            {
                _isTimerAnimationStarted = false;
            }

            return _isAnimated;
        }

        /// <summary>
        /// Advances the arrow upward in 5° steps until it is within 15° of the target. For start
        /// -20° and target 30°, the arrow is drawn at -20, -15, ... 10 (offsets 0 to 30), then it
        /// pauses.
        /// </summary>
        private void UpMovementStep()
        {
            // Still travelling: stop any pulse and show the arrow at its current offset.
            if (_previousAngleDegrees + _angleDegreesMove < _angleDegrees - 15)
            {
                LogBroker.Instance.TraceDebug($"#PO# if _previousAngleDegrees{_previousAngleDegrees} + _angleDegreesMove{_angleDegreesMove} < _angleDegrees{_angleDegrees} - 15.0 == {_previousAngleDegrees + _angleDegreesMove} <  {_angleDegrees - 15}");
                if (_isPlaying)
                {
                    LogBroker.Instance.TraceDebug("#PO# stop pulse");
                    Task.Run(StopButtonPulse);
                }

                _doNotDrawAnimationArrow = false;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    _animationCanvas.InvalidateSurface();
                });
                // Invalidation is queued to the main thread, so the paint may see the offset after
                // this increment; the arrow points were already fixed for this tick.
                _angleDegreesMove += 5;
            }
            else
            {
                LogBroker.Instance.TraceDebug($"#PO# else _previousAngleDegrees{_previousAngleDegrees} + _angleDegreesMove{_angleDegreesMove} < _angleDegrees{_angleDegrees} - 15.0 == {_previousAngleDegrees + _angleDegreesMove} <  {_angleDegrees - 15}");

                if (!_isPlaying)
                {
                    LogBroker.Instance.TraceDebug("#PO# start pulse");
                    Task.Run(StartButtonPulse);
                }

                // Waiting near the target: the arrow is hidden and the pulse plays. After 51 ticks
                // (about 2.55 s at 50 ms) the offset returns to 0 and the arrow runs again from
                // the start angle.
                _pauseCount++;

                _doNotDrawAnimationArrow = true;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    _animationCanvas.InvalidateSurface();
                });

                if (_pauseCount > 50)
                {
                    _angleDegreesMove = 0;
                    _pauseCount = 0;
                }
            }
        }

        /// <summary>
        /// Mirror of UpMovementStep for a falling target: the offset decreases 5° per tick until it
        /// is within 15° above the target, and the pause lasts 41 ticks (about 2.05 s) before
        /// restarting.
        /// </summary>
        private void DownMovementStep()
        {
            if (_previousAngleDegrees + _angleDegreesMove > _angleDegrees + 15)
            {
                if (_isPlaying)
                {
                    Task.Run(StopButtonPulse);
                }

                _doNotDrawAnimationArrow = false;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    _animationCanvas.InvalidateSurface();
                });
                _angleDegreesMove -= 5;
            }
            else
            {
                if (!_isPlaying)
                {
                    LogBroker.Instance.TraceDebug("SLAT: Start pulse");
                    Task.Run(StartButtonPulse);
                }

                _pauseCount++;

                _doNotDrawAnimationArrow = true;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    _animationCanvas.InvalidateSurface();
                });

                if (_pauseCount > 40)
                {
                    _angleDegreesMove = 0;
                    _pauseCount = 0;
                }
            }
        }

        /// <summary>
        /// All pulse view changes are marshalled to the main thread, since the movement steps call
        /// this through Task.Run.
        /// </summary>
        private void StartButtonPulse()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _isPlaying = true;
                _buttonPulse.IsVisible = true;
                _buttonPulse.Play();
                LogBroker.Instance.TraceDebug("SLAT: Started pulse");
            });
        }

        /// <summary>
        /// Pauses the pulse and ends its playback; _isPlaying and visibility are reset only when
        /// OnFinish reaches ButtonPulse_OnFinish.
        /// </summary>
        private void StopButtonPulse()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _buttonPulse.Pause();
                _buttonPulse.PlaybackFinished();
                LogBroker.Instance.TraceDebug("SLAT: Stopped pulse");
            });
        }

        private void ButtonPulse_OnFinish(object sender, EventArgs e)
        {
            LogBroker.Instance.TraceDebug("SLAT: Pulse finished");
            _isPlaying = false;
            _buttonPulse.IsVisible = false;
        }

        /// <summary>
        /// Maps the value scale 0..100 onto -65°..65°: 0 gives -65°, 50 gives 0°, 100 gives 65°.
        /// </summary>
        private double FromPercentageToRad(double percentage)
        {
            return FromDegreesToRad(percentage * 1.3 - 65);
        }

        /// <summary>
        /// Inverse of FromPercentageToRad: 30° gives (30 + 65) / 1.3 = 73.08.
        /// </summary>
        private double FromRadToPercentage(double rad)
        {
            return (FromRadToDegrees(rad) + 65) / 1.3;
        }

        private double FromDegreesToRad(double degrees)
        {
            return (degrees / 180) * Math.PI;
        }

        private double FromRadToDegrees(double rad)
        {
            return rad * 180 / Math.PI;
        }

        /// <summary>
        /// The parameter named degrees holds radians, as CalculateArrowPoints passes them, and goes
        /// straight into Math.Cos. The radius is chosen by position on the rail band.
        /// </summary>
        private double CalculateX(double degrees, Position position)
        {
            double r = 0;

            switch (position)
            {
                case Position.Internal:
                    r = (_ray - (_railWidth / 2)) * Math.Cos(degrees);
                    break;
                case Position.Inside:
                    r = _ray * Math.Cos(degrees);
                    break;
                case Position.External:
                    r = (_ray + (_railWidth / 2)) * Math.Cos(degrees);
                    break;
            }

            // Offset from the arc center, so angle 0 lies to the right of the center.
            return r + _xCenter;
        }

        private double CalculateY(double degrees, Position position)
        {
            double r = 0;

            switch (position)
            {
                case Position.Internal:
                    r = (_ray - (_railWidth / 2)) * Math.Sin(degrees);
                    break;
                case Position.Inside:
                    r = _ray * Math.Sin(degrees);
                    break;
                case Position.External:
                    r = (_ray + (_railWidth / 2)) * Math.Sin(degrees);
                    break;
            }

            // Subtracted because screen y grows downward, so positive angles land above the
            // center.
            return _yCenter - r;
        }

        /// <summary>
        /// Builds a chevron along the rail. A, C and F, D are on the inner and outer edges at the
        /// base and 15° ahead; B is on the centerline 5° ahead, forming the notch; E is the tip on
        /// the centerline 20° ahead. Going down negates the offsets so the chevron points the other
        /// way.
        /// </summary>
        private void CalculateArrowPoints(double angle, bool isGoingUp)
        {
            var w = isGoingUp ? FromDegreesToRad(5) : -FromDegreesToRad(5);
            var y = isGoingUp ? FromDegreesToRad(15) : -FromDegreesToRad(15);
            var x = isGoingUp ? FromDegreesToRad(20) : -FromDegreesToRad(20);

            _arrowPointA.X = CalculateX(angle, Position.Internal);
            _arrowPointA.Y = CalculateY(angle, Position.Internal);

            _arrowPointB.X = CalculateX(angle + w, Position.Inside);
            _arrowPointB.Y = CalculateY(angle + w, Position.Inside);

            _arrowPointC.X = CalculateX(angle, Position.External);
            _arrowPointC.Y = CalculateY(angle, Position.External);

            _arrowPointD.X = CalculateX(angle + y, Position.External);
            _arrowPointD.Y = CalculateY(angle + y, Position.External);

            _arrowPointE.X = CalculateX(angle + x, Position.Inside);
            _arrowPointE.Y = CalculateY(angle + x, Position.Inside);

            _arrowPointF.X = CalculateX(angle + y, Position.Internal);
            _arrowPointF.Y = CalculateY(angle + y, Position.Internal);
        }

        /// <summary>
        /// Derives every geometry field from the device type as fractions of a canvas two cells
        /// wide and 7/3 cell heights tall. A device type outside these cases leaves all fields at
        /// 0. Tablets take the radius from the height, the other groups from the width.
        /// </summary>
        private void SetMeasure()
        {
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.Phone:
                case DeviceType.mobile:
                    _backgroundCanvasWidth = UIMeasure.DynamicCellWidth * 2;
                    _backgroundCanvasHeight = _dynamicCellHeight + (_dynamicCellHeight * 2 / 3 * 2);
                    _widthCenter = _backgroundCanvasWidth * 0.0636;
                    _xCenter = _backgroundCanvasWidth * 0.3908;
                    _yCenter = _backgroundCanvasHeight * 0.57;
                    _ray = _backgroundCanvasWidth * 0.52;
                    _railWidth = _backgroundCanvasWidth * 0.12;
                    _railStrokeWidth = 4;
                    _dialStroke = _backgroundCanvasHeight * 0.0103;
                    _knobWidth = _backgroundCanvasWidth * 0.147;
                    _knobStrokeWidth = _backgroundCanvasWidth * 0.015;
                    break;
                case DeviceType.Tablet:
                case DeviceType.tablet4_3:
                case DeviceType.tablet16_9:
                    _backgroundCanvasWidth = UIMeasure.DynamicCellWidth * 2;
                    _backgroundCanvasHeight = _dynamicCellHeight + (_dynamicCellHeight * 2 / 3 * 2);
                    _widthCenter = _backgroundCanvasWidth * 0.0636;
                    _xCenter = _backgroundCanvasWidth * 0.3908;
                    _yCenter = _backgroundCanvasHeight * 0.49;
                    _ray = _backgroundCanvasHeight * 0.45;
                    _railWidth = _backgroundCanvasWidth * 0.12;
                    _railStrokeWidth = 4;
                    _dialStroke = _backgroundCanvasHeight * 0.0103;
                    _knobWidth = _backgroundCanvasWidth * 0.147;
                    _knobStrokeWidth = _backgroundCanvasWidth * 0.007;
                    break;
                case DeviceType.LandscapePhone:
                case DeviceType.ThinDesktop:
                    _backgroundCanvasWidth = UIMeasure.DynamicCellWidth * 2;
                    _backgroundCanvasHeight = _dynamicCellHeight + (_dynamicCellHeight * 2 / 3 * 2);
                    _widthCenter = _backgroundCanvasWidth * 0.0636;
                    _xCenter = _backgroundCanvasWidth * 0.3908;
                    _yCenter = _backgroundCanvasHeight * 0.48;
                    _ray = _backgroundCanvasWidth * 0.538;
                    _railWidth = _backgroundCanvasWidth * 0.12;
                    _railStrokeWidth = _backgroundCanvasHeight * 0.015;
                    _dialStroke = _backgroundCanvasHeight * 0.0103;
                    _knobWidth = _backgroundCanvasWidth * 0.147;
                    _knobStrokeWidth = _backgroundCanvasWidth * 0.015;
                    break;
                case DeviceType.LandscapeTablet:
                case DeviceType.VeryThinDesktop:
                    _backgroundCanvasWidth = UIMeasure.DynamicCellWidth * 2;
                    _backgroundCanvasHeight = _dynamicCellHeight + (_dynamicCellHeight * 2 / 3 * 2);
                    _widthCenter = _backgroundCanvasWidth * 0.0636;
                    _xCenter = _backgroundCanvasWidth * 0.3908;
                    _yCenter = _backgroundCanvasHeight * 0.48;
                    _ray = _backgroundCanvasWidth * 0.538;
                    _railWidth = _backgroundCanvasWidth * 0.12;
                    _railStrokeWidth = _backgroundCanvasHeight * 0.015;
                    _dialStroke = _backgroundCanvasHeight * 0.0103;
                    _knobWidth = _backgroundCanvasWidth * 0.147;
                    _knobStrokeWidth = _backgroundCanvasWidth * 0.007;
                    break;
            }
        }

        /// <summary>
        /// Paints the rail as a 130° arc around (_xCenter, _yCenter) with radius _ray: a wide outer
        /// stroke, then a narrower gray stroke over it, leaving a border of _railStrokeWidth / 2 on
        /// each side.
        /// </summary>
        private void RailPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;

            // Skia measures angles clockwise from the x axis with y downward, so the arc runs from
            // 65° below the horizontal back through 0 to 65° above it, matching the ±65° touch
            // band.
            const float startAngle = 65;
            const float sweepAngle = -130;

            using (var path = new SKPath())
            {
                var rect = new SKRect((float)_xCenter - (float)_ray, (float)_yCenter - (float)_ray,
                    (float)_xCenter + (float)_ray, (float)_yCenter + (float)_ray);

                path.AddArc(rect, startAngle, sweepAngle);

                using var paint = new SKPaint
                {
                    IsAntialias = true,
                    IsDither = true,
                    StrokeCap = SKStrokeCap.Round
                };

                // external circle
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = UIMeasure.DeviceType.IsMts()
                    ? SKColors.White
                    : UIHelper.BorderGray.ToSKColor();
                // Stroked along the centerline, the band reaches _railWidth / 2 to each side, the
                // same band the touch handler accepts.
                paint.StrokeWidth = (float)_railWidth;

                canvas.DrawPath(path, paint);

                // internal circle
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = UIHelper.MediumGray.ToSKColor();
                paint.StrokeWidth = (float)_railWidth - (float)_railStrokeWidth;

                canvas.DrawPath(path, paint);
            }

            // On landscape devices a filled hub of diameter _widthCenter marks the pivot of the
            // dial line.
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                float radius = (float)_widthCenter / 2;

                using var centralPaint = new SKPaint
                {
                    IsAntialias = true,
                    IsDither = true,
                    Style = SKPaintStyle.Fill,
                    Color = UIHelper.Gray.ToSKColor()
                };
                canvas.DrawCircle((float)_xCenter, (float)_yCenter, radius, centralPaint);
            }
        }

        /// <summary>
        /// Draws the dial as one horizontal line across the middle of its strip. The round caps
        /// reach half a stroke past each end, so the line starts at x = _dialStroke / 2.
        /// </summary>
        private void DialPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;

            using var paint = new SKPaint
            {
                IsAntialias = true,
                IsDither = true,
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.Stroke,
                Color = SKColors.White,
                StrokeWidth = (float)_dialStroke
            };


            canvas.DrawLine((float)_dialStroke / 2, (float)_dialStroke / 2, (float)_ray, (float)_dialStroke / 2, paint);
        }

        /// <summary>
        /// Clears the overlay on every paint and draws the chevron only while
        /// _doNotDrawAnimationArrow is false, so the movement steps show or hide the arrow just by
        /// setting the flag and invalidating.
        /// </summary>
        private void ArrowPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;

            canvas.Clear();
            LogBroker.Instance.TraceDebug("ARROW-CLEAR " + _doNotDrawAnimationArrow.ToString());
            if (!_doNotDrawAnimationArrow)
            {
                LogBroker.Instance.TraceDebug("ARROW-DRAW " + _doNotDrawAnimationArrow.ToString());
                var path = new SKPath();
            
                // Walks A, B, C, D, E, F and back to A, giving the notched chevron described in
                // CalculateArrowPoints.
                path.MoveTo((float)_arrowPointA.X, (float)_arrowPointA.Y);
                path.LineTo((float)_arrowPointB.X, (float)_arrowPointB.Y);
                path.LineTo((float)_arrowPointC.X, (float)_arrowPointC.Y);
                path.LineTo((float)_arrowPointD.X, (float)_arrowPointD.Y);
                path.LineTo((float)_arrowPointE.X, (float)_arrowPointE.Y);
                path.LineTo((float)_arrowPointF.X, (float)_arrowPointF.Y);
                path.LineTo((float)_arrowPointA.X, (float)_arrowPointA.Y);
                path.Close();

                using SKPaint paint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = UIHelper.LightGray.ToSKColor(),
                    IsAntialias = true,
                    IsDither = true
                };

                canvas.DrawPath(path, paint);
            }
        }

        /// <summary>
        /// Draws the knob as a dark filled circle inset by the stroke width inside its square
        /// canvas. It then strokes an outline along the same circle, solid white on MTS devices and
        /// semi-transparent white otherwise.
        /// </summary>
        private void KnobPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            var path = new SKPath();

            // The inset keeps the outline, which is stroked centered on the circle, inside the
            // canvas bounds.
            var rect = new SKRect((float)_knobStrokeWidth, (float)_knobStrokeWidth,
                (float)_knobWidth - (float)_knobStrokeWidth, (float)_knobWidth - (float)_knobStrokeWidth);

            // internal fill
            using (SKPaint paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = UIHelper.DarkGray.ToSKColor(),
                IsAntialias = true,
                IsDither = true
            })
            using (SKPaint paint2 = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = UIMeasure.DeviceType.IsMts()
                    ? SKColors.White
                    : SKColor.Parse("#99FFFFFF"),
                StrokeWidth = (float)_knobStrokeWidth,
                IsAntialias = true,
                IsDither = true
            })
            {
                // external border
                path.AddArc(rect, 0, 360);

                canvas.DrawPath(path, paint);
                canvas.DrawPath(path, paint2);
            }
        }

        public string ChangeOverMode
        {
            get => (string)GetValue(ChangeOverModeProperty);
            set => SetValue(ChangeOverModeProperty, value);
        }

        public double ConstraintValue
        {
            get => (double)GetValue(ConstraintValueProperty);
            set => SetValue(ConstraintValueProperty, value);
        }

        public EventHandler<SliderEventArgs> ValueChanged
        {
            get => (EventHandler<SliderEventArgs>)GetValue(ValueChangedProperty);
            set => SetValue(ValueChangedProperty, value);
        }

        public EventHandler<SliderEventArgs> ValueChanging
        {
            get => (EventHandler<SliderEventArgs>)GetValue(ValueChangingProperty);
            set => SetValue(ValueChangingProperty, value);
        }

        private double _valueS;

        /// <summary>
        /// Read-only from outside. The private setter clamps into [MinStepValue, MaxStepValue]:
        /// with 0..100, 120 becomes 100 and -5 becomes 0; a NaN matches no branch and leaves the
        /// value unchanged.
        /// </summary>
        public double Value
        {
            get => _valueS;
            private set
            {
                if (value >= MinStepValue && value <= MaxStepValue)
                {
                    _valueS = value;
                }
                else if (value > MaxStepValue)
                {
                    _valueS = MaxStepValue;
                }
                else if (value < MinStepValue)
                {
                    _valueS = MinStepValue;
                }
            }
        }

        /// <summary>
        /// Offset between the stored value and the shown value; 4 whenever any change-over mode is
        /// set.
        /// </summary>
        public double GetValueReferencePoint()
        {
            if (ChangeOverMode == null)
            {
                return 0;
            }

            return 4;

        }

        /// <summary>
        /// Converts the stored value to the shown scale: with a change-over mode, 50 shows as 50 /
        /// 10 + 4 = 9.
        /// </summary>
        public double GetShowedValue()
        {
            if (ChangeOverMode == null)
            {
                return _valueS;
            }

            return (_valueS / 10) + GetValueReferencePoint();
        }

        /// <summary>
        /// Inverse of GetShowedValue with rounding to a whole stored value: 9.77 gives round(57.7)
        /// = 58.
        /// </summary>
        public double ShowedValueToValue(double value)
        {
            if (ChangeOverMode == null)
            {
                return value;
            }

            return Math.Round((value - GetValueReferencePoint()) * 10);
        }

        /// <summary>
        /// Sets the value on the shown scale, moves the knob and raises ValueChanged with the
        /// resulting Value.
        /// </summary>
        public void SetValue(double value)
        {
            SetValueInternal(value);

            var sliderEventArgs = new SliderEventArgs
            {
                Value = Value
            };

            ValueChanged?.Invoke(this, sliderEventArgs);
        }

        /// <summary>
        /// Same as SetValue but raises no handler, for updates that come from outside rather than
        /// from the user.
        /// </summary>
        public void SetValuePassive(double value)
        {
            SetValueInternal(value);
        }

        /// <summary>
        /// Takes a value on the shown scale, converts it to the stored scale when a change-over
        /// mode is set, clamps it, stores it and moves the knob. The touch handler, SetValue and
        /// SetValuePassive all pass through here.
        /// </summary>
        private void SetValueInternal(double value)
        {
            if (ChangeOverMode != null)
            {
                value = Math.Round((value - GetValueReferencePoint()) * 10);
            }

            // The step range clamp comes before the constraint, so ConstraintValue can only lower
            // a value. With 0..100 and a constraint of 80, 95 becomes 80.
            if (value < MinStepValue)
            {
                value = MinStepValue;
            }

            if (value > MaxStepValue)
            {
                value = MaxStepValue;
            }

            if (ConstraintValue >= 0 && value > ConstraintValue)
            {
                value = ConstraintValue;
            }

            _valueS = value;
            // The knob moves with TranslateTo and RotateTo, which animate over their default
            // length; the rail and arrow canvases are not repainted here.
            MoveKnobTo(FromPercentageToRad(_valueS));
        }

        public double MaxStepValue
        {
            get => (double)GetValue(MaxStepValueProperty);
            set => SetValue(MaxStepValueProperty, value);
        }

        public double MinStepValue
        {
            get => (double)GetValue(MinStepValueProperty);
            set => SetValue(MinStepValueProperty, value);
        }

        public double MaxValue
        {
            get => (double)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        public double MinValue
        {
            get => (double)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        public double SetPointStep
        {
            get => (double)GetValue(SetPointStepProperty);
            set => SetValue(SetPointStepProperty, value);
        }

        /// <summary>
        /// Detaches the paint and touch handlers and the pulse finish handler, and passes the
        /// pending touch-enable timer subscription to TryDispose.
        /// </summary>
        public override void Dispose()
        {
            _railCanvas.PaintSurface -= RailPaintSurface;
            _dialCanvas.PaintSurface -= DialPaintSurface;
            _knobCanvas.PaintSurface -= KnobPaintSurface;
            _railCanvas.Touch -= KnobCanvasOnTouch;
            _buttonPulse.OnFinish -= ButtonPulse_OnFinish;
            _timerDisposable.TryDispose();
        }
    }
}
