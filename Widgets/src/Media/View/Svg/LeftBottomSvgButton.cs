using System;
using SkiaSharp;
using Widgets.CustomButton;

namespace Widgets.Media.View.Svg
{
    /// <summary>
    /// SVG button whose icon sits in the bottom-left corner of its area (top bar close button); it
    /// raises a plain Clicked.
    /// </summary>
    public class LeftBottomSvgButton : SvgButton
    {
        public new event EventHandler Clicked;

        public LeftBottomSvgButton()
        {
            base.Clicked += (s, e) => Clicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void PlaceIcon(ref SKMatrix matrix, SKImageInfo info, float width, float height)
        {
            matrix.TransY = info.Height - height;
        }
    }
}
