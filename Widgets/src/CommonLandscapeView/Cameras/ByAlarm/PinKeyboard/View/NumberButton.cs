/*
 * Draws a round keypad button: a SkiaSharp canvas paints a white circle outline, and a centered
 * label on top shows the bindable Text. A tap first raises Tapped with the current Text. It then
 * starts an effect that is not awaited: the effect sets _isClicked, repaints the canvas with a
 * half-transparent fill, waits 200 ms, clears the flag and repaints again. The first size
 * allocation with positive dimensions fixes the margin and font size. Dispose detaches the
 * handlers, empties the layout and nulls the canvas, and the pending effect guards against that.
 */
using Comm;
using Comm.Common;
using Comm.Log;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View
{
    public class NumberButton : AbsoluteLayout, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Makes OnSizeAllocated compute margin and font size only once, from the first allocation
        /// where both sides are positive; later resizes keep those values.
        /// </summary>
        private bool _sizeSetted;
        private ByMeSkCanvasView _canvasView;
        private readonly Label _labelText;
        private TapGestureRecognizer _gesture;
        /// <summary>
        /// Icon_PaintSurface reads this flag to decide whether to draw the pressed overlay, and
        /// only ClickedEffect sets or clears it.
        /// </summary>
        private bool _isClicked;

        #endregion Private Fields

        #region Public Properties

        #region Text property

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                propertyName: nameof(Text),
                returnType: typeof(string),
                declaringType: typeof(NumberButton),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: TextChanged);

        /// <summary>
        /// Runs on every change, including binding updates; Convert.ToString turns a null value
        /// into an empty string on the label.
        /// </summary>
        private static void TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NumberButton)._labelText.Text = Convert.ToString(newValue);
        }

        public string Text
        {
            set { SetValue(TextProperty, value); }
            get { return (string)GetValue(TextProperty); }
        }
        #endregion Text property

        #region Events
        public event EventHandler<NumberButtonEventArgs> Tapped;
        #endregion Events

        #endregion Public Properties

        #region -------------- Constructor --------------

        public NumberButton()
        {
            _sizeSetted = false;
            _canvasView = new ByMeSkCanvasView();
            _labelText = new Label()
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            _labelText.TextColor = Color.White;

            _canvasView.PaintSurface += Icon_PaintSurface;

            // Proportional bounds (0.5, 0.5, 1, 1) with all flags center the child and stretch it
            // over the whole layout; the label below uses the same so it overlays the circle.
            AbsoluteLayout.SetLayoutBounds(_canvasView, new Rectangle(0.5, 0.5, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_canvasView, AbsoluteLayoutFlags.All);
            // The canvas is added before the label, so the label is drawn above it.
            Children.Add(_canvasView);

            AbsoluteLayout.SetLayoutBounds(_labelText, new Rectangle(0.5, 0.5, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_labelText, AbsoluteLayoutFlags.All);
            Children.Add(_labelText);

            _gesture = new TapGestureRecognizer();
            _gesture.Tapped += TappedEvent;
            GestureRecognizers.Add(_gesture);
        }

        #endregion -------------- Constructor --------------

        private void TappedEvent(object sender, EventArgs e)
        {
            // Snapshots Text at tap time, so handlers receive this button's value.
            NumberButtonEventArgs args = new NumberButtonEventArgs(Text);
            Tapped?.Invoke(this, args);
            LogBroker.Instance.TraceInfo($"NumberButton: Executing ClickedEffect...");
            // The discard lets the tap handler return at once; ClickedEffect catches and logs its
            // own exceptions.
            _ = ClickedEffect().ConfigureAwait(false);
        }

        #region -------------- OnSizeAllocated --------------
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Example: a first allocation of 80×80 gives a margin of 4 on every side and a font
            // size of 20; the margin uses Width even for top and bottom.
            if (!_sizeSetted && Width > 0 && Height > 0)
            {
                Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());

                Margin = new Thickness(0.05 * Width, 0.05 * Width, 0.05 * Width, 0.05 * Width);

                _labelText.FontSize = Height / 4;

                _sizeSetted = true;
            }
        }
        #endregion -------------- OnSizeAllocated --------------

        private async Task ClickedEffect()
        {
            try
            {
                if (!_isClicked)
                {
                    _isClicked = true;
                }
                LogBroker.Instance.TraceInfo($"NumberButton: Executing ClickedEffect... (isClicked = {_isClicked}) (_canvasView exists? {_canvasView != null})");
                if (_canvasView != null)
                {
                    _canvasView?.InvalidateSurface();
                    LogBroker.Instance.TraceInfo($"NumberButton: ...Called InvalidateSurface... (_canvasView exists? {_canvasView != null})");
                    // Resumes on the captured context so the second repaint happens where the
                    // first one did; Dispose may run during this delay, which is why the calls
                    // below use the null-conditional operator.
                    await Task.Delay(200).ConfigureAwait(true);
                    LogBroker.Instance.TraceInfo($"NumberButton: ...Returned from await... (_canvasView exists? {_canvasView != null})");
                    _isClicked = false;
                    _canvasView?.InvalidateSurface();
                    LogBroker.Instance.TraceInfo($"NumberButton: ...Executed ClickedEffect. (isClicked = {_isClicked}) (_canvasView exists? {_canvasView != null})");
                }
                LogBroker.Instance.TraceInfo($"NumberButton: Completed ClickedEffect.");
            }
            catch (Exception e)
            {
                LogBroker.Instance.TraceError($"NumberButton {e.GetType()}: {e.Message} {e.StackTrace}");
            }
        }

        protected virtual void Icon_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;

            SKColor paintColor = SKColors.Transparent;
            canvas.Clear(paintColor);

            // Moves the origin to the surface center so both circles can be drawn at (0, 0); sizes
            // here are device pixels from e.Info.
            canvas.Translate(e.Info.Width / 2f, e.Info.Height / 2f);

            using (SKPaint paint = new SKPaint())
            {
                // Example: a 120×100 surface gives radius 50, and the outline is drawn at 47 so
                // the 3-pixel stroke stays inside the bounds.
                float radius = Math.Min(e.Info.Width, e.Info.Height) / 2.0f;

                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = 3;
                paint.StrokeJoin = SKStrokeJoin.Round;
                paint.IsAntialias = true;
                paint.IsDither = true;

                paint.TextAlign = SKTextAlign.Center;
                paint.TextSize = Math.Min(e.Info.Width, e.Info.Height) / 3f;

                paint.Color = SKColors.White;
                canvas.DrawCircle(0, 0, radius - paint.StrokeWidth, paint);

                if (_isClicked)
                {
                    paint.Style = SKPaintStyle.Fill;

                    SKColor color = SKColors.White.WithAlpha(127);
                    // DstIn keeps the paint's white but scales it by the filter color's alpha, so
                    // the fill is white at about half opacity over the whole circle.
                    paint.ColorFilter = SKColorFilter.CreateBlendMode(color, SKBlendMode.DstIn);
                    canvas.DrawCircle(0, 0, radius, paint);
                }

                paint.Style = SKPaintStyle.Fill;
            }
        }

        public void Dispose()
        {
            // Handlers are removed before the references are nulled so neither the gesture nor the
            // canvas keeps calling into this instance.
            _gesture.Tapped -= TappedEvent;
            _gesture = null;
            GestureRecognizers.Clear();
            Children.Clear();
            _canvasView.PaintSurface -= Icon_PaintSurface;
            _canvasView = null;
        }
    }
}
