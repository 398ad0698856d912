/*
 * Renders a MarqueeHtmlFormattedLabel's HTML text as one line that scrolls as a marquee. The same
 * setup runs when the element is created and again on every Text change. Unlike
 * HtmlFormattedLabelRenderer, it adds no right-to-left mark and does not copy the font size.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using ByMeLib.Resx;
using Widgets.Common;
using Xamarin.Forms.Platform.Android;
using SLabel = Xamarin.Forms.Label;

namespace AndroidLibrary.CustomRenderer
{
    public class MarqueeHtmlFormattedLabelRenderer : LabelRenderer
    {
        public MarqueeHtmlFormattedLabelRenderer(Context context) : base(context)
        {
            
        }

        public MarqueeHtmlFormattedLabelRenderer(IntPtr handle, JniHandleOwnership transfer)
        {
            
        }
        
        protected override void OnElementChanged(ElementChangedEventArgs<SLabel> e)
        {
            base.OnElementChanged(e);
            var view = (MarqueeHtmlFormattedLabel)Element;

            // from custom renderer for linux platform
            if (view == null)
                return;

            if (Control != null)
            {
                Control.SetText(GetText(view), TextView.BufferType.Spannable);
                // Horizontal scrolling, a single line and Marquee ellipsizing together let
                // overflowing text scroll sideways instead of wrapping.
                Control.SetHorizontallyScrolling(true);
                Control.SetSingleLine(true);
                Control.Ellipsize = TextUtils.TruncateAt.Marquee;
                Control.Focusable = true;
                Control.FocusableInTouchMode = true;
                // A TextView's marquee animates only while the view is selected or focused;
                // setting Selected starts the scrolling without taking input focus.
                Control.Selected = true;
                // A repeat limit of -1 makes the marquee repeat indefinitely.
                Control.SetMarqueeRepeatLimit(-1);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == SLabel.TextProperty.PropertyName)
            {
                var view = (MarqueeHtmlFormattedLabel)Element;
                if(view == null) return;

                if (Control != null)
                {
                    // The whole marquee setup is reapplied after the new text is set, so the new
                    // text scrolls with the same behavior.
                    Control.SetText(GetText(view), TextView.BufferType.Spannable);
                    Control.SetHorizontallyScrolling(true);
                    Control.SetSingleLine(true);
                    Control.Ellipsize = TextUtils.TruncateAt.Marquee;
                    Control.Focusable = true;
                    Control.FocusableInTouchMode = true;
                    Control.Selected = true;
                    Control.SetMarqueeRepeatLimit(-1);
                }
            }
        }

        private ISpanned GetText(MarqueeHtmlFormattedLabel view)
        {
            // Below API 24 the one-argument FromHtml is used; from 24 on, the overload with legacy
            // mode flags is used. Null text becomes an empty string.
            if ((int) Build.VERSION.SdkInt < 24)
            {
                return Html.FromHtml(view.Text ?? string.Empty);
            }
            
            return Html.FromHtml(view.Text ?? string.Empty, FromHtmlOptions.ModeLegacy);
        }
    }
}
