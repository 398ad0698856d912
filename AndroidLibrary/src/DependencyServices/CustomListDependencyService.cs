/*
 * Measures how wide a string is drawn at a given text size by applying that size to a new TextView
 * and asking its paint for the rectangle around the text, optionally multiplied by the shared UI
 * scale value. The assembly attribute registers the class with the Xamarin.Forms dependency
 * service, so shared code resolves it through its interface.
 */
[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.CustomListDependencyService))]
namespace AndroidLibrary.DependencyServices
{
    using Android.App;
    using Android.Graphics;
    using Android.Widget;
    using static ByMeLib.Constants;
    using Comm.Common;
    using System;
    using Widgets.CustomListView;

    public class CustomListDependencyService : ICustomListDependencyService
    {
        public double CalculateWidthOfString(string text, int fontSize, bool isScalable)
        {
            try
            {
                // Null text, and any exception thrown while measuring, both fall through to the 0
                // returned at the end.
                if (text != null)
                {
                    Rect textTokenBounds = new Rect();
                    TextView textView =
                        new TextView(Application.Context)
                        {
                            TextSize = fontSize
                        };
                    textView.Paint?.GetTextBounds(text, 0, text.Length, textTokenBounds);
                    var textWidth = textTokenBounds.Width();

                    return isScalable ? textWidth * UIMeasure.ScaleValue : textWidth;
                }
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }

            return 0;
        }

        /// <summary>
        /// Overload that never applies the scale value.
        /// </summary>
        public double CalculateWidthOfString(string text, int fontSize) => this.CalculateWidthOfString(text, fontSize, false);
    }
}
