/*
 * Lists icon widget shapes; None is 0 and RoundedSquare is 4.
 */
namespace Widgets.IconWidget
{
    public enum IconWidgetShape
    {
        None,
        Hexagon,
        Square,
        Circle,
        RoundedSquare
    }
}
