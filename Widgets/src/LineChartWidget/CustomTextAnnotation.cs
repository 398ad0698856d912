/*
 * Text annotation whose empty touch-down override skips base touch handling.
 */
using Syncfusion.SfChart.XForms;

namespace Widgets.LineChartWidget
{
    public class CustomTextAnnotation : TextAnnotation
    {
        protected override void OnTouchDown(float pointX, float pointY) { }
    }
}
