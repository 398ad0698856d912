/*
 * Holds the layout and selection state for a step that shows a list of selected system functions.
 * The constructor creates an empty selection and a 2:100 star split for the list container.
 * SetSize widens that split to 7:100 on every device type but mobile and sets the page margin by
 * device type. TextSize starts at 0 and PageIndicatorScaling at its default, and neither is
 * changed here.
 */
using System.Collections.ObjectModel;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;
using ByMeLib;
using static ByMeLib.Constants;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.SelectSF
{
    internal class SelectSfViewModel : BaseViewModel
    {
        private ObservableCollection<SystemFunctionDataViewModel> _selection;

        private Thickness _margin;

        public Thickness Margin
        {
            get => _margin;
            set => SetProperty(ref _margin, value);
        }

        private GridLength _containerElementListMargin;

        private GridLength _containerElementListContent;

        private int _textSize = 0;

        private double _pageIndicatorScaling;

        public ObservableCollection<SystemFunctionDataViewModel> Selection
        {
            get => _selection;
            set => SetProperty(ref _selection, value);
        }

        public GridLength ContainerElementListMargin
        {
            get => _containerElementListMargin;
            set => SetProperty(ref _containerElementListMargin, value);
        }

        public GridLength ContainerElementListContent
        {
            get => _containerElementListContent;
            set => SetProperty(ref _containerElementListContent, value);
        }

        public int TextSize
        {
            get => _textSize;
            set => SetProperty(ref _textSize, value);
        }

        public double PageIndicatorScaling
        {
            get => _pageIndicatorScaling;
            set => SetProperty(ref _pageIndicatorScaling, value);
        }

        public SelectSfViewModel()
        {
            Selection = new ObservableCollection<SystemFunctionDataViewModel>();
            // Star lengths share space in proportion: 2 and 100 give the margin about 2/102 ≈ 2%
            // of the space.
            ContainerElementListMargin = new GridLength(2, GridUnitType.Star);
            ContainerElementListContent = new GridLength(100, GridUnitType.Star);
        }

        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            double thickness = 0.05 * height;
            // Mobile keeps the constructor's 2:100 split; other types get 7:100, about 6.5% for
            // the margin share.
            if (UIMeasure.DeviceType != DeviceType.mobile)
            {
                ContainerElementListMargin = new GridLength(7, GridUnitType.Star);
                ContainerElementListContent = new GridLength(100, GridUnitType.Star);
            }

            // Computed from the device height for every type but used only by the mobile and
            // tablet branches; for DeviceHeight 1000 the top margin is 1000 × 0.002084 × 17 ≈
            // 35.43.
            var additionalThickness = UIMeasure.DeviceHeight * 0.002084;

            switch (UIMeasure.DeviceType)
            {
                // Mobile and both tablet types produce the same Thickness: sides and bottom at 5%
                // of the passed height, top from the device height.
                case DeviceType.mobile:
                    Margin = new Thickness(thickness, additionalThickness * 17, thickness, thickness);
                    break;
                case DeviceType.tablet4_3:
                case DeviceType.tablet16_9:
                    Margin = new Thickness(thickness, additionalThickness * 17, thickness, thickness);
                    break;
                case DeviceType.mts4:
                    Margin = new Thickness(thickness);
                    break;
                // Any type other than mobile, the tablets and mts4 uses 6.7% of the passed height
                // for the top, e.g. 53.6 for height 800.
                default:
                    Margin = new Thickness(thickness, 0.067 * height, thickness, thickness);
                    break;
            }
        }
    }
}
