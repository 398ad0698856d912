/*
 * Contract letting callers ask a stacked line chart to redraw.
 */
namespace Widgets.CommonLandscapeView.Energy
{
    public interface IStackLineChart
    {
        void InvalidateChart();
    }
}
