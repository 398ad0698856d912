namespace Widgets.CommonLandscapeView.Energy.View.Portrait
{
    /// <summary>
    /// The stack line chart as the portrait energy pages place it; it draws like StackLineChart.
    /// </summary>
    public class PortraitStackLineChart : StackLineChart
    {
    }
}
