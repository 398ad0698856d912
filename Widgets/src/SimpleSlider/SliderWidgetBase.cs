using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.SVGs;
using Xamarin.Forms;

namespace Widgets.SimpleSlider
{
    /// <summary>
    /// What the sliders share. Value is kept in steps, MinStepValue..MaxStepValue (or
    /// MinValue..MaxValue when no step range is given), and shown in MinValue..MaxValue: the
    /// temperature slider's steps 0..360 show 4..40. SetValue takes a shown value, moves the slider
    /// and raises ValueChanged; SetValuePassive does the same without the event. A drag moves the
    /// value to whole steps, raising ValueChanging while it moves and ValueChanged when the finger
    /// is lifted.
    /// </summary>
    public abstract class SliderWidgetBase : ByMeContentView, ISlider
    {
        public static readonly BindableProperty MaxValueProperty = Create(nameof(MaxValue), typeof(double), 100d);
        public static readonly BindableProperty MinValueProperty = Create(nameof(MinValue), typeof(double), 0d);
        public static readonly BindableProperty MaxStepValueProperty = Create(nameof(MaxStepValue), typeof(double), 0d);
        public static readonly BindableProperty MinStepValueProperty = Create(nameof(MinStepValue), typeof(double), 0d);
        public static readonly BindableProperty SetPointStepProperty = Create(nameof(SetPointStep), typeof(double), 1d);
        public static readonly BindableProperty StrokeWidthProperty = Create(nameof(StrokeWidth), typeof(double), 4d);
        public static readonly BindableProperty IsDisabledProperty = Create(nameof(IsDisabled), typeof(bool), false);
        public static readonly BindableProperty SvgPathProperty = Create(nameof(SvgPath), typeof(string), null);
        public static readonly BindableProperty ChangeOverModeProperty = Create(nameof(ChangeOverMode), typeof(string), null);
        public static readonly BindableProperty IsAnimationEnabledProperty = Create(nameof(IsAnimationEnabled), typeof(bool), true);

        static BindableProperty Create(string name, Type type, object value) =>
            BindableProperty.Create(name, type, typeof(SliderWidgetBase), value,
                propertyChanged: (b, o, n) => ((SliderWidgetBase)b).InvalidateSurface());

        protected readonly ByMeSkCanvasView Canvas;
        double _value;

        protected SliderWidgetBase()
        {
            Canvas = new ByMeSkCanvasView { EnableTouchEvents = true };
            Canvas.PaintSurface += (s, e) => Paint(e.Surface.Canvas, e.Info, e.Info.Width / (float)Math.Max(Width, 1));
            Canvas.Touch += OnTouch;
            Content = Canvas;
        }

        public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
        public double MinValue { get => (double)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }
        public double MaxStepValue { get => (double)GetValue(MaxStepValueProperty); set => SetValue(MaxStepValueProperty, value); }
        public double MinStepValue { get => (double)GetValue(MinStepValueProperty); set => SetValue(MinStepValueProperty, value); }
        /// <summary>Shown value of one step.</summary>
        public double SetPointStep { get => (double)GetValue(SetPointStepProperty); set => SetValue(SetPointStepProperty, value); }
        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
        /// <summary>Dimmed, and touches are ignored.</summary>
        public bool IsDisabled { get => (bool)GetValue(IsDisabledProperty); set => SetValue(IsDisabledProperty, value); }
        /// <summary>Icon drawn at the slider's start.</summary>
        public string SvgPath { get => (string)GetValue(SvgPathProperty); set => SetValue(SvgPathProperty, value); }
        public string ChangeOverMode { get => (string)GetValue(ChangeOverModeProperty); set => SetValue(ChangeOverModeProperty, value); }
        public bool IsAnimationEnabled { get => (bool)GetValue(IsAnimationEnabledProperty); set => SetValue(IsAnimationEnabledProperty, value); }

        public EventHandler<SliderEventArgs> ValueChanged { get; set; }
        public EventHandler<SliderEventArgs> ValueChanging { get; set; }

        /// <summary>When the values shown were read (set by the video settings panel).</summary>
        public DateTime Date { get; set; }
        public int QueryLenght { get; set; }

        /// <summary>True while a finger is on the slider.</summary>
        public bool IsScrolling { get; private set; }

        protected double LowerStep => MaxStepValue > MinStepValue ? MinStepValue : MinValue;
        protected double UpperStep => MaxStepValue > MinStepValue ? MaxStepValue : MaxValue;

        /// <summary>The value in steps, kept within the step range.</summary>
        public double Value
        {
            get => _value;
            set
            {
                _value = Clamp(value);
                OnValueSet();
            }
        }

        /// <summary>Where Value lies between the range's ends, 0..1.</summary>
        public double Fraction => UpperStep > LowerStep ? (Value - LowerStep) / (UpperStep - LowerStep) : 0;

        double Clamp(double value) => double.IsNaN(value) ? _value : Math.Max(LowerStep, Math.Min(UpperStep, value));

        /// <summary>Shown value of a step value.</summary>
        public double StepToShowed(double step) =>
            UpperStep > LowerStep && MaxStepValue > MinStepValue
                ? MinValue + (step - MinStepValue) * (MaxValue - MinValue) / (MaxStepValue - MinStepValue)
                : step;

        /// <summary>Step value of a shown value.</summary>
        public double ShowedValueToValue(double showed) =>
            MaxStepValue > MinStepValue && MaxValue > MinValue
                ? Math.Round(MinStepValue + (showed - MinValue) * (MaxStepValue - MinStepValue) / (MaxValue - MinValue))
                : showed;

        public double GetShowedValue() => StepToShowed(Value);

        /// <summary>The shown value as text, with one decimal when a step is less than one.</summary>
        public string GetShowedSliderValue() => GetShowedValue().ToString(SetPointStep < 1 ? "0.0" : "0");

        public void SetValue(double value)
        {
            SetValuePassive(value);
            ValueChanged?.Invoke(this, new SliderEventArgs { Value = Value });
        }

        /// <summary>Moves the slider to the shown value without raising ValueChanged.</summary>
        public void SetValuePassive(double value)
        {
            Value = ShowedValueToValue(value);
        }

        public void OnPositionChanging(double translation)
        {
            Value = TranslationToValue(translation);
            ValueChanging?.Invoke(this, new SliderEventArgs { Value = Value });
        }

        public virtual void OnPositionChanged(double translation)
        {
            Value = TranslationToValue(translation);
            ValueChanged?.Invoke(this, new SliderEventArgs { Value = Value });
        }

        /// <summary>Whole step at a distance (in the view's units) from the slider's start.</summary>
        public double TranslationToValue(double translation)
        {
            var length = TrackLength;
            if (length <= 0)
                return Value;
            var fraction = Math.Max(0, Math.Min(1, translation / length));
            return Math.Round(LowerStep + fraction * (UpperStep - LowerStep));
        }

        /// <summary>Length of the track in the view's units.</summary>
        protected abstract double TrackLength { get; }

        /// <summary>Distance of a touch from the track's start, in the view's units.</summary>
        protected abstract double TouchToTranslation(SKPoint location, float scale);

        protected abstract void Paint(SKCanvas canvas, SKImageInfo info, float scale);

        protected virtual void OnValueSet() => InvalidateSurface();

        protected virtual void OnTouchStarted()
        {
        }

        void OnTouch(object sender, SKTouchEventArgs e)
        {
            if (IsDisabled)
                return;
            var scale = Canvas.CanvasSize.Width / (float)Math.Max(Width, 1);
            var translation = TouchToTranslation(e.Location, scale > 0 ? scale : 1);
            switch (e.ActionType)
            {
                case SKTouchAction.Pressed:
                    IsScrolling = true;
                    OnTouchStarted();
                    OnPositionChanging(translation);
                    break;
                case SKTouchAction.Moved:
                    if (IsScrolling)
                        OnPositionChanging(translation);
                    break;
                case SKTouchAction.Released:
                    if (IsScrolling)
                    {
                        IsScrolling = false;
                        OnPositionChanged(translation);
                    }
                    break;
                case SKTouchAction.Cancelled:
                    IsScrolling = false;
                    break;
            }
            e.Handled = true;
        }

        public void InvalidateSurface() => Canvas?.InvalidateSurface();

        /// <summary>Draws the SvgPath icon, tinted white, centred in the square.</summary>
        protected void DrawIcon(SKCanvas canvas, SKRect square)
        {
            if (string.IsNullOrEmpty(SvgPath))
                return;
            var svg = SvgLoader.Instance.Load(SvgPath);
            if (svg?.Picture == null)
                return;
            var bounds = svg.Picture.CullRect;
            var ratio = Math.Min(square.Width, square.Height) * 0.7f / Math.Max(bounds.Width, bounds.Height);
            var matrix = SKMatrix.CreateScale(ratio, ratio);
            matrix.TransX = square.MidX - ratio * bounds.Width / 2;
            matrix.TransY = square.MidY - ratio * bounds.Height / 2;
            using (var paint = new SKPaint { IsAntialias = true, ColorFilter = SKColorFilter.CreateBlendMode(SKColors.White, SKBlendMode.SrcIn) })
                canvas.DrawPicture(svg.Picture, ref matrix, paint);
        }

        protected SKColor TrackColor => UIHelper.SliderGray.ToSKColor();
        protected SKColor FillColor => (IsDisabled ? UIHelper.MediumGray : UIHelper.Yellow).ToSKColor();

        public override void Dispose()
        {
            Canvas.Touch -= OnTouch;
            ValueChanged = null;
            ValueChanging = null;
        }
    }
}
