/*
 * Syncfusion chart trackball behaviour whose DrawLine override passes every call straight to the
 * base implementation unchanged.
 */
using Android.Content;
using Android.Graphics;
using Com.Syncfusion.Charts;

namespace AndroidLibrary.CustomRenderer
{
    public class TrackballBehavior : ChartTrackballBehavior
    {
        protected override void DrawLine(Canvas canvas, float valueX1, float valueX2, float valueY1, float valueY2)
        {
            base.DrawLine(canvas, valueX1, valueX2, valueY1, valueY2);
        }
    }
}
