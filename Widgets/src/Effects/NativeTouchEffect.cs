/*
 * A routing effect that Xamarin.Forms resolves to a platform effect by its id string. Each view
 * can carry its own TouchCommand through an attached property that defaults to null.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Widgets.Effects
{
	public class NativeTouchEffect : RoutingEffect
	{
		public static readonly BindableProperty TouchCommandProperty =
			BindableProperty.CreateAttached(
				"TouchCommand",
				typeof(ICommand),
				typeof(NativeTouchEffect),
				null);

		public static ICommand GetTouchCommand(BindableObject view)
		{
			return (ICommand)view.GetValue(TouchCommandProperty);
		}

		public static void SetTouchCommand(BindableObject view, ICommand value)
		{
			view.SetValue(TouchCommandProperty, value);
		}

		public NativeTouchEffect() : base("ByMe.NativeTouchEffect")
		{
		}
	}
}
