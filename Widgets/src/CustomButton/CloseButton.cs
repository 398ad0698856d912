using System;
using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Widgets.CustomButton
{
    /// <summary>Round button with a cross, closing or cancelling a popup.</summary>
    public class CloseButton : ByMeButton
    {
        protected override void OnPaint(SKPaintSurfaceEventArgs e)
        {
            CircleMark.Draw(e, UIHelper.MediumGray.ToSKColor(), IsEnabled, (path, r) =>
            {
                path.MoveTo(-r, -r);
                path.LineTo(r, r);
                path.MoveTo(r, -r);
                path.LineTo(-r, r);
            });
        }
    }

    /// <summary>Round button with a tick, confirming a popup.</summary>
    public class AcceptButton : ByMeButton
    {
        protected override void OnPaint(SKPaintSurfaceEventArgs e)
        {
            CircleMark.Draw(e, UIHelper.Yellow.ToSKColor(), IsEnabled, (path, r) =>
            {
                path.MoveTo(-r, 0);
                path.LineTo(-r / 3, r * 2 / 3);
                path.LineTo(r, -r * 2 / 3);
            });
        }
    }

    static class CircleMark
    {
        /// <summary>A filled circle filling the shorter side with a white mark drawn around its centre.</summary>
        public static void Draw(SKPaintSurfaceEventArgs e, SKColor background, bool enabled, Action<SKPath, float> mark)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear();
            float radius = Math.Min(e.Info.Width, e.Info.Height) / 2f;
            canvas.Translate(e.Info.Width / 2f, e.Info.Height / 2f);
            using (var fill = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Fill, Color = background })
                canvas.DrawCircle(0, 0, radius, fill);
            using (var path = new SKPath())
            using (var stroke = new SKPaint { IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round, StrokeWidth = radius / 8, Color = SKColors.White })
            {
                mark(path, radius / 3);
                canvas.DrawPath(path, stroke);
            }
            if (!enabled)
                using (var overlay = new SKPaint { IsAntialias = true, Color = UIHelper.DisabledButtonOverlay.ToSKColor() })
                    canvas.DrawCircle(0, 0, radius, overlay);
        }
    }
}
