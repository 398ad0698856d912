/*
 * Exposes two bindable lists of icon view models: a camera list filled by callers, and a
 * placeholder list built once in the constructor holding one transparent, inactive square icon
 * titled from a localized resource string.
 */
using ByMeLib.Resx;
using System.Collections.Generic;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PersonalizzaByAlarm
{
    public class VideoCameraAssociationModel : BaseViewModel
    {
        private List<IconWidgetViewModel> _videoCameras;
        public List<IconWidgetViewModel> VideoCameras { get => _videoCameras; set => SetProperty(ref _videoCameras, value); }
        public VideoCameraAssociationModel()
        {
            List<IconWidgetViewModel> nosfIconList = new List<IconWidgetViewModel>();
            IconWidgetViewModel icon = new IconWidgetViewModel()
            {
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Square,
                SvgName = "SFE_nessuna",
                Title = AppResources.NoCameraIconTitle,
                IsTrasparent = true
            };
            nosfIconList.Add(icon);
            // Assigned through the property, so SetProperty handles it the same way as any later
            // replacement of the list.
            NoSFIconList = nosfIconList;
        }

        private List<IconWidgetViewModel> _noSfIconList;
        public List<IconWidgetViewModel> NoSFIconList { get => _noSfIconList; set => SetProperty(ref _noSfIconList, value); }

        /// <summary>
        /// Hides rather than overrides the base method and only forwards to it, so calls made
        /// through a BaseViewModel reference reach the base version directly.
        /// </summary>
        public new void SetSize(double width, double height)
        {
            base.SetSize(width, height);
        }
    }
}
