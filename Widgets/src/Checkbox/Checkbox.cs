using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets.Checkbox
{
    /// <summary>
    /// Square box with a tick while IsChecked; a tap flips it and raises Tapped with the new state.
    /// </summary>
    public class Checkbox : ByMeContentView
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(Checkbox), false,
            BindingMode.TwoWay, propertyChanged: (b, o, n) => ((Checkbox)b)._canvas.InvalidateSurface());

        readonly ByMeSkCanvasView _canvas = new ByMeSkCanvasView { WidthRequest = 40, HeightRequest = 40 };
        readonly TapGestureRecognizer _tap = new TapGestureRecognizer();

        public event EventHandler<CheckboxTappedEventArgs> Tapped;

        public Checkbox()
        {
            _canvas.PaintSurface += OnPaintSurface;
            _tap.Tapped += OnTapped;
            GestureRecognizers.Add(_tap);
            Content = _canvas;
        }

        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        void OnTapped(object sender, EventArgs e)
        {
            IsChecked = !IsChecked;
            Tapped?.Invoke(this, new CheckboxTappedEventArgs { IsChecked = IsChecked });
        }

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear();
            var size = Math.Min(e.Info.Width, e.Info.Height);
            if (size <= 0)
                return;
            var stroke = size * 0.08f;
            var box = new SKRect(stroke, stroke, size - stroke, size - stroke);
            using (var paint = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = stroke, Color = SKColors.White, StrokeCap = SKStrokeCap.Round })
            {
                canvas.DrawRect(box, paint);
                if (!IsChecked)
                    return;
                paint.Color = UIHelper.Yellow.ToSKColor();
                using (var path = new SKPath())
                {
                    path.MoveTo(size * 0.25f, size * 0.5f);
                    path.LineTo(size * 0.42f, size * 0.7f);
                    path.LineTo(size * 0.75f, size * 0.3f);
                    canvas.DrawPath(path, paint);
                }
            }
        }

        public override void Dispose()
        {
            _tap.Tapped -= OnTapped;
            _canvas.PaintSurface -= OnPaintSurface;
        }
    }
}
