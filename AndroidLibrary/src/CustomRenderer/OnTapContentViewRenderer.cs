/*
 * Reports each finger lift on an OnTapContentView back to its Forms element. For each new element,
 * the renderer installs an OnTouchListener built around that element. The listener turns Up events
 * into OnTouchEventArgs that carry the touch X/Y and the view's width and height, then calls
 * Tapped.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Comm.Common;
using Widgets;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(OnTapContentView), typeof(AndroidLibrary.CustomRenderer.OnTapContentViewRenderer))]

namespace AndroidLibrary.CustomRenderer
{
	public class OnTapContentViewRenderer : ViewRenderer<OnTapContentView, Android.Views.View>
	{
		private OnTapContentView _component;

		private OnTouchListener _onTouchListener;

		public OnTapContentViewRenderer(Context context) : base(context)
		{

		}

		public OnTapContentViewRenderer(IntPtr handle, JniHandleOwnership transfer)
		{

		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<OnTapContentView> e)
		{
			try
			{
				base.OnElementChanged(e);

				if (e.NewElement != null)
				{
					_component = e.NewElement;

					// A new listener replaces the previous one on every element change, so taps
					// always go to the current element.
					_onTouchListener = new OnTouchListener(_component);
					this.SetOnTouchListener(_onTouchListener);
				}
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
		}

		protected override void OnDetachedFromWindow()
		{
			if (Element == null)
				return;

			base.OnDetachedFromWindow();
		}
	}

	internal class OnTouchListener : Java.Lang.Object, View.IOnTouchListener
	{
		private readonly OnTapContentView _component;

		public OnTouchListener(OnTapContentView o)
		{
			_component = o;
		}


		// Implementing IOnTouchListener
		public bool OnTouch(View v, MotionEvent e)
		{
			// Capture touch-up.
			if (e.Action == MotionEventActions.Up)
			{
				// GetX and GetY are relative to the view's own left and top, so the coordinates
				// can be checked against Width and Height.
				var args = new OnTouchEventArgs
				{
					X = e.GetX(),
					Y = e.GetY(),
					Height = v.Height,
					Width = v.Width
				};
				_component?.Tapped(args);
			}
			// Returning true for every event, including Down, is what makes Android deliver the
			// later Up. It also means this listener consumes all touches on the view.
			return true;
		}
	}
}
