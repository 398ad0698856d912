/*
 * Label renderer that first lets the base renderer build the native text view. It then sets right
 * gravity when the current language is right-to-left and the label's horizontal alignment is not
 * Center.
 */
using System;
using Android.Content;
using Android.Views;
using AndroidLibrary.CustomRenderer;
using ByMeLib.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Label), typeof(MyLabelRenderer))]

namespace AndroidLibrary.CustomRenderer
{
    public class CustomLabelRenderer : LabelRenderer
    {

        public CustomLabelRenderer(Context context)
            : base(context)
        {
        }

        public CustomLabelRenderer(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // The == true comparison treats a null current language as left-to-right, so no
            // gravity is set.
            if (Languages.CurrentLanguage?.TextInfo.IsRightToLeft == true)
            {
                if (Control != null && Element?.HorizontalTextAlignment != Xamarin.Forms.TextAlignment.Center)
                    Control.Gravity = GravityFlags.Right;
            }
        }
    }
}
