using System;
using ByMeLib.Helper;
using ClimaGauge;
using ClimaGauge.Enums;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.ClimaGauge.AddSliceStrategy;
using Widgets.DragAndDropElements;
using Xamarin.Forms;

namespace Widgets.ClimaGauge
{
    /// <summary>
    /// Dial of one day's programme: the Pie's slices as wedges around a 24-hour circle, midnight at
    /// the top and time running clockwise. In edit modality a press on the ring puts two knobs
    /// there, an hour apart; dragging a knob (or AddDeltaTo...Interval) moves it in whole steps
    /// and raises KnobMove with the selected interval, drawn in ColorInSelection.
    /// AssignColorToSelectedArea gives the interval a colour in the Pie and clears the selection.
    /// Outside edit modality the dial is a small tile with its Title that can be tapped or dragged
    /// onto another (AttachEvents).
    /// </summary>
    public class ProgrammingGauge : ByMeContentView
    {
        /// <summary>A whole lap, in the slices' degrees.</summary>
        public const float GaugeInDegrees = GaugeUtils.LapCorner;
        const int LogicProgramStepMinutes = 10;

        public static readonly BindableProperty PieProperty = BindableProperty.Create(nameof(Pie), typeof(Pie), typeof(ProgrammingGauge), null,
            propertyChanged: (b, o, n) => ((ProgrammingGauge)b).ResetState());
        public static readonly BindableProperty IsEditModalityProperty = BindableProperty.Create(nameof(IsEditModality), typeof(bool), typeof(ProgrammingGauge), false,
            propertyChanged: (b, o, n) => ((ProgrammingGauge)b).UpdateModality());
        public static readonly BindableProperty ColorInSelectionProperty = BindableProperty.Create(nameof(ColorInSelection), typeof(Color), typeof(ProgrammingGauge), Color.White,
            propertyChanged: (b, o, n) => ((ProgrammingGauge)b).Invalidate());

        readonly ByMeSkCanvasView _canvas;
        readonly Label _titleLabel;
        readonly DraggableContentView _draggable;
        Slice _selection;
        MovingKnob _movingKnob = MovingKnob.Nothing;

        public event EventHandler<KnobArgs> KnobMove;

        public ProgrammingGauge() : this(false, null)
        {
        }

        public ProgrammingGauge(bool isEditModality, Pie pie)
        {
            _canvas = new ByMeSkCanvasView { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            _canvas.PaintSurface += OnPaintSurface;
            _canvas.Touch += OnTouch;
            _titleLabel = new Label { TextColor = UIHelper.TextColor, HorizontalTextAlignment = TextAlignment.Center };
            _draggable = new DraggableContentView
            {
                Content = new StackLayout { Spacing = 0, Children = { _canvas, _titleLabel } }
            };
            Content = _draggable;
            Pie = pie;
            IsEditModality = isEditModality;
            UpdateModality();
        }

        public Pie Pie { get => (Pie)GetValue(PieProperty); set => SetValue(PieProperty, value); }
        public bool IsEditModality { get => (bool)GetValue(IsEditModalityProperty); set => SetValue(IsEditModalityProperty, value); }
        public Color ColorInSelection { get => (Color)GetValue(ColorInSelectionProperty); set => SetValue(ColorInSelectionProperty, value); }

        public string Title
        {
            get => _titleLabel.Text;
            set => _titleLabel.Text = value;
        }

        /// <summary>The interval between the knobs, or null while none is chosen.</summary>
        public Slice Selection => _selection;

        /// <summary>Minutes a knob moves by: the clima grid's 20, else 10.</summary>
        public int KnobStepMinutes => Pie?.AddSliceStrategy is ClimaSliceAddStrategy ? ClimaSliceAddStrategy.DeltaInterval : LogicProgramStepMinutes;

        /// <summary>The tile can be dropped on another and tapped; both events come from its draggable view.</summary>
        public void AttachEvents(string id, EventHandler<EventArgsDragAndDrop> dropped, EventHandler<EventArgs> clicked)
        {
            _draggable.SetUpDragAndDrop(id, id);
            _draggable.Dropped += dropped;
            _draggable.OnClick += clicked;
        }

        public void AssignColorToSelectedArea(Color color)
        {
            if (_selection == null || Pie == null)
                return;
            Pie.Add(new Slice(_selection.StartSliceAngle, _selection.EndSliceAngle) { Color = color.ToSKColor() });
            ResetState();
        }

        /// <summary>Drops the selection and its knobs.</summary>
        public void ResetState()
        {
            _selection = null;
            _movingKnob = MovingKnob.Nothing;
            Invalidate();
        }

        public void AddDeltaToFirstInterval(int minutes) => MoveKnob(MovingKnob.First, minutes);

        public void AddDeltaToSecondInterval(int minutes) => MoveKnob(MovingKnob.Second, minutes);

        void MoveKnob(MovingKnob knob, int minutes)
        {
            if (_selection == null)
                return;
            var angle = knob == MovingKnob.First ? _selection.StartSliceAngle : _selection.EndSliceAngle;
            SetKnob(knob, MinutesOfAngle(angle) + minutes);
        }

        /// <summary>Minutes of the day an angle stands for: 270 degrees is midnight, one degree four minutes.</summary>
        public static int MinutesOfAngle(float angle) =>
            (int)Math.Round((angle + GaugeUtils.LapCorner - GaugeUtils.MidnightAngle) % GaugeUtils.LapCorner * GaugeUtils.MinutesInADay / GaugeUtils.LapCorner);

        void SetKnob(MovingKnob knob, int minutes)
        {
            var step = KnobStepMinutes;
            minutes = (int)Math.Round(minutes / (double)step) * step;
            minutes = ((minutes % GaugeUtils.MinutesInADay) + GaugeUtils.MinutesInADay) % GaugeUtils.MinutesInADay;
            var angle = GaugeUtils.GetAngleFromMinutes(minutes);
            if (knob == MovingKnob.First)
                _selection.StartSliceAngle = angle;
            else
                _selection.EndSliceAngle = angle;
            Invalidate();
            KnobMove?.Invoke(this, new KnobArgs { Slice = _selection });
        }

        void OnTouch(object sender, SKTouchEventArgs e)
        {
            if (!IsEditModality)
                return;
            var location = GaugeUtils.GetNormalizedLocationInMinus1Plus1Range(e.Location, _canvas);
            var minutes = MinutesOfAngle((float)GaugeUtils.ConvertToDegrees(GaugeUtils.CalculateAngleFromCoordinate(location.X, location.Y)));
            switch (e.ActionType)
            {
                case SKTouchAction.Pressed:
                    if (!GaugeUtils.IsItARightKnobLocation(location))
                        break;
                    if (_selection == null)
                    {
                        _selection = new Slice(0, 0) { Color = ColorInSelection.ToSKColor() };
                        SetKnob(MovingKnob.First, minutes);
                        SetKnob(MovingKnob.Second, minutes + 60);
                        _movingKnob = MovingKnob.Second;
                    }
                    else
                    {
                        var toFirst = GaugeUtils.AngleDifference(GaugeUtils.GetAngleFromMinutes(minutes), _selection.StartSliceAngle);
                        var toSecond = GaugeUtils.AngleDifference(GaugeUtils.GetAngleFromMinutes(minutes), _selection.EndSliceAngle);
                        _movingKnob = toFirst <= toSecond ? MovingKnob.First : MovingKnob.Second;
                        SetKnob(_movingKnob, minutes);
                    }
                    break;
                case SKTouchAction.Moved:
                    if (_movingKnob != MovingKnob.Nothing)
                        SetKnob(_movingKnob, minutes);
                    break;
                case SKTouchAction.Released:
                case SKTouchAction.Cancelled:
                    _movingKnob = MovingKnob.Nothing;
                    break;
            }
            e.Handled = true;
        }

        void UpdateModality()
        {
            if (_canvas == null)
                return;
            _canvas.EnableTouchEvents = IsEditModality;
            _titleLabel.IsVisible = !IsEditModality;
            if (!IsEditModality)
                ResetState();
        }

        void Invalidate() => _canvas?.InvalidateSurface();

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear();
            if (e.Info.Width <= 0 || e.Info.Height <= 0)
                return;
            canvas.Save();
            GaugeUtils.CenterScaleRotateCanvas(canvas, e.Info.Width, e.Info.Height, 0);
            var radius = GaugeUtils.RadiusGoniometricCircle * 0.95f;
            var rect = new SKRect(-radius, -radius, radius, radius);
            using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill, Color = UIHelper.IconGrayBackground.ToSKColor() })
            {
                canvas.DrawCircle(0, 0, radius, paint);
                if (Pie != null)
                    foreach (var slice in Pie)
                    {
                        paint.Color = slice.Color;
                        var sweep = slice.GetSliceDimension();
                        if (sweep <= 0)
                            sweep = GaugeInDegrees;
                        canvas.DrawArc(rect, slice.StartSliceAngle, sweep, true, paint);
                    }
                if (_selection != null)
                {
                    paint.Color = ColorInSelection.ToSKColor().WithAlpha(0x99);
                    canvas.DrawArc(rect, _selection.StartSliceAngle, _selection.GetSliceDimension(), true, paint);
                    paint.Color = SKColors.White;
                    foreach (var angle in new[] { _selection.StartSliceAngle, _selection.EndSliceAngle })
                    {
                        var radians = (float)GaugeUtils.ConvertToRadians(angle);
                        canvas.DrawCircle(radius * 0.85f * (float)Math.Cos(radians), radius * 0.85f * (float)Math.Sin(radians), 0.08f, paint);
                    }
                }
                // Hour marks every six hours, midnight at the top.
                paint.Color = UIHelper.DarkGray.ToSKColor();
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = GaugeUtils.StrokeWidthLineInGoniometricCircle * 4;
                for (var hour = 0; hour < 24; hour += 6)
                {
                    var radians = (float)GaugeUtils.ConvertToRadians(GaugeUtils.GetAngleFromMinutes(hour * GaugeUtils.MinutesInOneHour));
                    canvas.DrawLine(0, 0, radius * (float)Math.Cos(radians), radius * (float)Math.Sin(radians), paint);
                }
                canvas.DrawCircle(0, 0, radius * 0.5f, paint);
            }
            canvas.Restore();
        }

        public override void Dispose()
        {
            _canvas.PaintSurface -= OnPaintSurface;
            _canvas.Touch -= OnTouch;
        }
    }
}
