using System;
using ByMeLib;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Energy.View
{
    /// <summary>
    /// A tapped coloured series icon; the icon has already toggled its selection.
    /// </summary>
    public class EventArgsIconColoredTapped : EventArgs
    {
    }

    /// <summary>
    /// Icon of one chart series: a circle in the series colour, filled while the series is
    /// selected and outlined otherwise, with the series title under it and an optional top title
    /// above. A tap toggles the selection and then raises Tapped.
    /// </summary>
    public class IconWidgetColored : ContentView
    {
        readonly SKCanvasView _circle;
        readonly Label _title;
        readonly Label _topTitle;
        bool _isSelected;

        public event EventHandler<EventArgsIconColoredTapped> Tapped;

        /// <summary>
        /// Series colour and the colour of its highlighted points.
        /// </summary>
        public Tuple<SKColor, SKColor> IconColor { get; }

        /// <summary>
        /// Series type and telemetry id of the series.
        /// </summary>
        public Tuple<TelemetryConstants.SeriesType, int> Uid { get; }

        public string UnitMeasure { get; private set; }

        public string Title => _title.Text;

        public string TopTitle => _topTitle.Text;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                _circle.InvalidateSurface();
            }
        }

        public IconWidgetColored(Tuple<SKColor, SKColor> iconColor, string title, string topTitle, Tuple<TelemetryConstants.SeriesType, int> uid, string unitMeasure)
        {
            IconColor = iconColor;
            Uid = uid;
            UnitMeasure = unitMeasure;

            _topTitle = new Label { HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.White, FontSize = Constants.UIMeasure.SmallFontSize_Default };
            _title = new Label { HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.White, FontSize = Constants.UIMeasure.SmallFontSize_Default, MaxLines = 2, LineBreakMode = LineBreakMode.TailTruncation };
            _circle = new SKCanvasView { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            _circle.PaintSurface += OnPaintSurface;
            UpdateIconWidgetColored(title, topTitle, unitMeasure);

            var layout = new Grid { RowSpacing = 0 };
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            layout.Children.Add(_topTitle, 0, 0);
            layout.Children.Add(_circle, 0, 1);
            layout.Children.Add(_title, 0, 2);
            Content = layout;

            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public void UpdateIconWidgetColored(string title, string topTitle, string unitMeasure)
        {
            _title.Text = title;
            _topTitle.Text = topTitle;
            _topTitle.IsVisible = !string.IsNullOrEmpty(topTitle);
            UnitMeasure = unitMeasure;
        }

        void OnTapped()
        {
            IsSelected = !IsSelected;
            Tapped?.Invoke(this, new EventArgsIconColoredTapped());
        }

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear(SKColors.Transparent);
            var radius = Math.Min(e.Info.Width, e.Info.Height) / 2f * 0.8f;
            using (var paint = new SKPaint { IsAntialias = true, Color = IconColor.Item1, StrokeWidth = Math.Max(2f, radius * 0.1f) })
            {
                paint.Style = IsSelected ? SKPaintStyle.Fill : SKPaintStyle.Stroke;
                canvas.DrawCircle(e.Info.Width / 2f, e.Info.Height / 2f, radius, paint);
            }
        }
    }
}
