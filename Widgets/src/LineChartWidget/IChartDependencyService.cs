/*
 * Declares SfChart queries: whether a touch point lies in the plot area, the nearest points to it,
 * and the secondary visible range.
 */
using Syncfusion.SfChart.XForms;

namespace Widgets.LineChartWidget
{
    public interface IChartDependencyService
    {
        bool IsTouchedInPlotArea(float x, float y, SfChart chart);

        object GetNearestPoints(float pointX, float pointY, SfChart chart);

        DoubleRange SecondaryVisibleRange(SfChart chart);
    }
}
