using System;
using Comm.Log;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.ScreenShotManager;
using Xamarin.Forms;

namespace Widgets.BlurView
{
    /// <summary>
    /// Background of the pop-ups and detail pages: the screen as it was when the view was put on
    /// its page (the page below), drawn blurred over the whole view. With IsUseCachedScreen it
    /// draws the capture the screenshot service last stored instead of taking a new one. Without a
    /// screenshot service, or before the capture arrives, it draws nothing.
    /// </summary>
    public class BlurredBackground : ByMeContentView
    {
        public const float BlurSigma = 20f;

        public static readonly BindableProperty IsUseCachedScreenProperty =
            BindableProperty.Create(nameof(IsUseCachedScreen), typeof(bool), typeof(BlurredBackground), false);

        readonly ByMeSkCanvasView _canvas = new ByMeSkCanvasView();
        SKBitmap _screen;
        bool _requested;

        public BlurredBackground()
        {
            InputTransparent = true;
            _canvas.PaintSurface += OnPaintSurface;
            Content = _canvas;
        }

        public bool IsUseCachedScreen
        {
            get => (bool)GetValue(IsUseCachedScreenProperty);
            set => SetValue(IsUseCachedScreenProperty, value);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent == null || _requested)
                return;
            _requested = true;
            LoadScreen();
        }

        async void LoadScreen()
        {
            var manager = DependencyService.Get<IScreenshotManager>();
            if (manager == null)
                return;
            try
            {
                var bytes = IsUseCachedScreen ? manager.LoadCachedView() : await manager.CaptureAsync();
                SetScreen(bytes);
            }
            catch (Exception ex)
            {
                LogBroker.Instance.TraceError($"BlurredBackground: {ex.Message}");
            }
        }

        /// <summary>Takes the encoded image (PNG, JPEG...) to blur; null or undecodable bytes clear it.</summary>
        public void SetScreen(byte[] bytes)
        {
            var old = _screen;
            _screen = bytes == null || bytes.Length == 0 ? null : SKBitmap.Decode(bytes);
            old?.Dispose();
            Device.BeginInvokeOnMainThread(_canvas.InvalidateSurface);
        }

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear(SKColors.Transparent);
            var screen = _screen;
            if (screen == null)
                return;
            using (var paint = new SKPaint { IsAntialias = true })
            using (var blur = SKImageFilter.CreateBlur(BlurSigma, BlurSigma))
            {
                paint.ImageFilter = blur;
                canvas.DrawBitmap(screen, new SKRect(0, 0, e.Info.Width, e.Info.Height), paint);
            }
        }

        public override void Dispose()
        {
            _canvas.PaintSurface -= OnPaintSurface;
            _screen?.Dispose();
            _screen = null;
        }
    }
}
