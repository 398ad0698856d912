/*
 * Renders HtmlFormattedLabel with the base HTML renderer. Once an element is attached, it
 * right-aligns the native view when the current language is right-to-left and the label is not
 * centred; later property changes do not reapply this.
 */
using Android.Content;
using Android.Views;
using Widgets.Common;
using ByMeLib.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidLibrary.CustomRenderer;

[assembly: ExportRenderer(typeof(HtmlFormattedLabel), typeof(CustomHtmlFormattedLabelRenderer))]
namespace AndroidLibrary.CustomRenderer
{
    public class CustomHtmlFormattedLabelRenderer : HtmlFormattedLabelRenderer
    {
        public CustomHtmlFormattedLabelRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            if (Element == null)
                return;

            if (Control != null && Languages.CurrentLanguage.TextInfo.IsRightToLeft && Element?.HorizontalTextAlignment != Xamarin.Forms.TextAlignment.Center)
                Control.Gravity = GravityFlags.Right;

        }
    }
}
