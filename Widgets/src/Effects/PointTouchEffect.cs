/*
 * OnTouchAction forwards a touch report to TouchAction subscribers with the given element as
 * sender; Capture is a plain settable flag.
 */
using System;
using Xamarin.Forms;

namespace Widgets.Effects
{
	public class PointTouchEffect : RoutingEffect
	{
		public event EventHandler<TouchActionEventArgs> TouchAction;

		public bool Capture { set; get; }

		public PointTouchEffect() : base("ByMe.PointTouchEffect")
		{
		}

		public void OnTouchAction(Element element, TouchActionEventArgs args)
		{
			TouchAction?.Invoke(element, args);
		}
	}
}
