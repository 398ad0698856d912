using ByMeLib;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Clima
{
    public partial class ClimaZonePage
    {
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
                SetLayout(width, height);
        }

        /// <summary>
        /// Lays the page out for the page size: phones in the mobile layout, the small MTS panels
        /// in the small tablet layout, the other landscape devices in the big tablet layout.
        /// </summary>
        private void SetLayout(double width, double height)
        {
            _width = width;
            _height = height;
            if (!UIMeasure.DeviceType.IsLandscapeDevice())
                SetupMobileLayout();
            else if (UIMeasure.DeviceType == DeviceType.mts4 || UIMeasure.DeviceType == DeviceType.mts7)
                SetupSmallTabletLayout();
            else
                SetupBigTabletLayout();
        }
    }
}
