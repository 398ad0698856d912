using ByMeLib.Helper;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets.CustomButton
{
    /// <summary>
    /// Round button with an arrow that moves a wizard on: pointing forward (next), or backward when
    /// BackButton is set.
    /// </summary>
    public class NavigationButton : ByMeButton
    {
        public static readonly BindableProperty BackButtonProperty =
            BindableProperty.Create(nameof(BackButton), typeof(bool), typeof(NavigationButton), false,
                propertyChanged: (b, o, n) => ((NavigationButton)b).InvalidateSurface());

        public bool BackButton
        {
            get => (bool)GetValue(BackButtonProperty);
            set => SetValue(BackButtonProperty, value);
        }

        protected override void OnPaint(SKPaintSurfaceEventArgs e)
        {
            var back = BackButton;
            CircleMark.Draw(e, (back ? UIHelper.MediumGray : UIHelper.Yellow).ToSKColor(), IsEnabled, (path, r) =>
            {
                var d = back ? -r : r;
                path.MoveTo(-d, 0);
                path.LineTo(d, 0);
                path.MoveTo(0, -r);
                path.LineTo(d, 0);
                path.LineTo(0, r);
            });
        }
    }
}
