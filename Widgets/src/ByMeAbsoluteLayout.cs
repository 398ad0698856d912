/*
 * An AbsoluteLayout subclass that adds no members, so it behaves exactly like its base layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets{
    public class ByMeAbsoluteLayout: AbsoluteLayout{

    }
}
