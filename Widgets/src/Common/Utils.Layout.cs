using Xamarin.Forms;

namespace Widgets.Common
{
    public static partial class Utils
    {
        /// <summary>
        /// Places a view of an AbsoluteLayout by shares of the given size: x, y, w and h are
        /// fractions of width and height, turned into absolute bounds. A width or height flagged
        /// auto keeps the view's own size on that side.
        /// </summary>
        public static void SetLayoutBoundsInAbsoluteLayoutAsPercentage(this View view, double width, double height,
            double x, double y, double w, double h, bool isAutoWidth = false, bool isAutoHeight = false)
        {
            AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(view, new Rectangle(x * width, y * height,
                isAutoWidth ? AbsoluteLayout.AutoSize : w * width,
                isAutoHeight ? AbsoluteLayout.AutoSize : h * height));
        }

        /// <summary>
        /// As SetLayoutBoundsInAbsoluteLayoutAsPercentage, for a view that may not have been
        /// created: a null view is left alone.
        /// </summary>
        public static void TrySetLayoutBoundsInAbsoluteLayoutAsPercentage(this View view, double width, double height,
            double x, double y, double w, double h, bool isAutoWidth = false, bool isAutoHeight = false)
        {
            view?.SetLayoutBoundsInAbsoluteLayoutAsPercentage(width, height, x, y, w, h, isAutoWidth, isAutoHeight);
        }

        /// <summary>
        /// Sets the font size of a label that may not have been created: a null label is left
        /// alone.
        /// </summary>
        public static void TrySetFontSize(this Label label, double size)
        {
            if (label != null)
                label.FontSize = size;
        }
    }
}
