/*
 * Android page renderer that only adds a debug trace each time the plant page is laid out.
 */
using Android.Content;
using Comm.Log;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MobileByMe.Droid
{
    public class AnalyticsPlantPageRenderer : PageRenderer
    {
        public AnalyticsPlantPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            // The trace is written after the base layout, on every layout pass.
            LogBroker.Instance.TraceDebug($"ENERGYSTAT: PlantPage Renderer OnLayout");
        }
    }
}
