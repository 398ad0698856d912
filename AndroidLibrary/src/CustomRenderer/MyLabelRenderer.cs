/*
 * Renderer for Xamarin.Forms Label. After the base renderer runs, it sets left gravity when the
 * current language is right-to-left and the label is not centred, and it puts the native view in
 * single-line mode when MaxLines is exactly 1.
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
    public class MyLabelRenderer : LabelRenderer
    {

        public MyLabelRenderer(Context context)
            : base(context)
        {


        }

        public MyLabelRenderer(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            if (Languages.CurrentLanguage?.TextInfo.IsRightToLeft == true)
            {
                if (Control != null && Element?.HorizontalTextAlignment != Xamarin.Forms.TextAlignment.Center)
                    Control.Gravity = GravityFlags.Left;
            }

            if(Control != null)
            {
                // Only the value 1 triggers SetSingleLine, and the check runs only on element
                // change; later MaxLines changes are not seen here.
                if (Element?.MaxLines == 1)
                    Control.SetSingleLine();
            }
        }
    }
}
