/*
 * Holds layout state for a zone camera view: a top-row height and a disabled flag for binding.
 * SetSize derives the header height, and the top row reserves the top bar's height only on mobile.
 */
using Comm.Common;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm
{
    public class ZoneCameraViewModel : Widgets.ViewModels.BaseViewModel
    {
        private readonly Widgets.TopBar.TopBar _topBar;

        private Xamarin.Forms.GridLength _topHeight;

        private bool _isDisabled;

        public ZoneCameraViewModel(Widgets.TopBar.TopBar topBar)
        {
            _topBar = topBar;
        }

        public Xamarin.Forms.GridLength TopHeight
        {
            get => _topHeight;
            set => SetProperty(ref _topHeight, value);

        }

        public bool IsDisabled
        {
            get => _isDisabled;
            set => SetProperty(ref _isDisabled, value);
        }

        /// <summary>
        /// Declared with new, so calls through a base-class reference skip this version.
        /// </summary>
        public new void SetSize(double width, double height)
        {

            base.SetSize(width, height);

            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());

            HeaderHeight = (int)UIMeasure.HeaderHeight;
            // Takes the top bar's height at call time; otherwise collapses to zero.
            TopHeight = IsMobile ? new Xamarin.Forms.GridLength(_topBar.Height) : new Xamarin.Forms.GridLength(0);
        }
    }
}
