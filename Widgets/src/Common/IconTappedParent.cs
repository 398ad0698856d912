/*
 * Names where an icon tap came from: breadcrumb, side menu, grid or ambient view.
 */
namespace Widgets.Common
{
    public enum IconTappedParent
    {
        Breadcrumb, SideMenu, Grid, AmbientView
    };
}
