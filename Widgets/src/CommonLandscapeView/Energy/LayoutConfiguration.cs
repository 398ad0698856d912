/*
 * Internal energy layout choice, Layout0 to Layout3 valued 0 to 3.
 */
namespace Widgets.CommonLandscapeView.Energy
{
    internal enum LayoutConfiguration
    {
        Layout0, Layout1, Layout2, Layout3
    }
}
