/*
 * Applies to every Forms ListView: hides the vertical scroll bar, the selection highlight and the
 * overscroll effect. It also wraps the layout pass, so an exception from the base layout is logged
 * instead of propagating.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Comm.Log;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(AndroidLibrary.CustomRenderer.ListRenderer))]
namespace AndroidLibrary.CustomRenderer
{
	public class ListRenderer : ListViewRenderer
	{
		public ListRenderer(Context context) : base(context)
		{

		}

		public ListRenderer(IntPtr handle, JniHandleOwnership transfer)
		{

		}

		protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
		{
			base.OnElementChanged(e);

			if (Control != null)
			{
				Control.VerticalScrollBarEnabled = false;

				// The transparent selector and cache color hint keep tapped and scrolled rows from
				// showing a highlight or background flash.
				Control.SetSelector(Android.Resource.Color.Transparent);
				Control.CacheColorHint = Xamarin.Forms.Color.Transparent.ToAndroid();
				Control.OverScrollMode = OverScrollMode.Never;
			}
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			try
			{
				base.OnLayout(changed, l, t, r, b);
			}
			catch (Exception ex)
			{
				// Logs a fixed message and then the exception itself; the exception is not
				// rethrown.
				LogBroker.Instance.TraceError("This is a Xamarin.Forms bug. Waiting for the resolution");
				Comm.Common.Utils.TraceException(ex);
			}
		}
	}
}
