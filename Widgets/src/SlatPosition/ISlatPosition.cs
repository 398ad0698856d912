/*
 * Declares slat position callbacks for settled and ongoing angle changes. Each callback receives
 * the pan container and the start angle.
 */
namespace Widgets.SlatPosition
{
    public interface ISlatPosition
    {
        void OnPositionChanged(PanContainerSlatPosition arg1, double angle, double startAngle);
        void OnPositionChanging(PanContainerSlatPosition arg1, double angle, double startAngle);
    }
}
