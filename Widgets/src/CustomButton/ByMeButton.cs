using System;
using SkiaSharp.Views.Forms;
using Widgets.Effects;
using Xamarin.Forms;

namespace Widgets.CustomButton
{
    /// <summary>
    /// Base of the drawn buttons: a canvas that turns touches into Tapped (press and release) and
    /// Clicked (release inside the button) while it is enabled.
    /// </summary>
    public class ByMeButton : SKCanvasView
    {
        public static readonly BindableProperty AllowMultiTouchProperty =
            BindableProperty.Create(nameof(AllowMultiTouch), typeof(bool), typeof(ByMeButton), false);

        public event EventHandler<EventArgsButtonClicked> Tapped;
        /// <summary>
        /// A plain handler, not an event: callers add to it or set it outright, and test it for
        /// null.
        /// </summary>
        public EventHandler<EventArgsButtonClicked> Clicked;

        long? _pressedId;

        public ByMeButton()
        {
            EnableTouchEvents = true;
            PaintSurface += (s, e) => OnPaint(e);
        }

        /// <summary>A second finger may press while one is already down.</summary>
        public bool AllowMultiTouch
        {
            get => (bool)GetValue(AllowMultiTouchProperty);
            set => SetValue(AllowMultiTouchProperty, value);
        }

        protected virtual void OnPaint(SKPaintSurfaceEventArgs e)
        {
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsEnabledProperty.PropertyName)
                InvalidateSurface();
        }

        protected override void OnTouch(SKTouchEventArgs e)
        {
            base.OnTouch(e);
            e.Handled = true;
            if (!IsEnabled)
                return;
            switch (e.ActionType)
            {
                case SKTouchAction.Pressed:
                    if (_pressedId != null && !AllowMultiTouch)
                        return;
                    _pressedId = e.Id;
                    Tapped?.Invoke(this, new EventArgsButtonClicked(TouchAction.Down));
                    break;
                case SKTouchAction.Released:
                    if (_pressedId != e.Id)
                        return;
                    _pressedId = null;
                    Tapped?.Invoke(this, new EventArgsButtonClicked(TouchAction.Up));
                    Clicked?.Invoke(this, new EventArgsButtonClicked(TouchAction.Up));
                    break;
                case SKTouchAction.Cancelled:
                    if (_pressedId != e.Id)
                        return;
                    _pressedId = null;
                    Tapped?.Invoke(this, new EventArgsButtonClicked(TouchAction.Up));
                    break;
            }
        }
    }
}
