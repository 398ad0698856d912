/*
 * Provides the sizing and the six icon view models shared by the wizard step view models that
 * derive from it. SetSize turns the available width and height into a side margin for aggregators,
 * a page Thickness and font sizes, choosing values by the device type reported by UIMeasure.
 * Dispose passes each icon view model to TryDispose and then clears its property.
 */
using System;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel
{
    public class FirstPhaseModel : BaseViewModel, IDisposable
    {
        private Thickness _margin;
        
        public Thickness Margin
        {
            get => _margin;
            set => SetProperty(ref _margin, value);
        }

        private int _marginAggregators;
        
        public int MarginAggregators
        {
            get => _marginAggregators;
            set => SetProperty(ref _marginAggregators, value);
        }

        private string _titleText;
        
        public string TitleText
        {
            get => _titleText;
            set => SetProperty(ref _titleText, value);
        }

        private IconWidgetViewModel _lights;

        public IconWidgetViewModel Lights
        {
            get => _lights;
            set => SetProperty(ref _lights, value);
        }

        private IconWidgetViewModel _shutters;

        public IconWidgetViewModel Shutters
        {
            get => _shutters;
            set => SetProperty(ref _shutters, value);
        }

        private IconWidgetViewModel _attuatori;

        public IconWidgetViewModel Attuatori
        {
            get => _attuatori;
            set => SetProperty(ref _attuatori, value);
        }

        private IconWidgetViewModel _clima;

        public IconWidgetViewModel Clima
        {
            get => _clima;
            set => SetProperty(ref _clima, value);
        }

        private IconWidgetViewModel _multimedia;

        public IconWidgetViewModel Multimedia
        {
            get => _multimedia;
            set => SetProperty(ref _multimedia, value);
        }

        private IconWidgetViewModel _access;

        public IconWidgetViewModel Access
        {
            get => _access;
            set => SetProperty(ref _access, value);
        }

        /// <summary>
        /// Non-virtual, so derived classes that declare their own SetSize hide it and must call
        /// base.SetSize to get these values; base.SetSize here reaches BaseViewModel.
        /// </summary>
        public void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            // The (int) cast truncates: for width 1000, mts4 gives 500 and every other device type
            // gives 200; for width 333, a non-mts4 device gives 66.
            MarginAggregators = UIMeasure.DeviceType != DeviceType.mts4
                ? (int) (0.2 * width)
                : (int) (0.5 * width);

            // Sides and bottom use 5% of the passed height on every branch; for height 800 that is
            // 40.
            double thickness = 0.05 * height;

            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mts4:
                    Margin = new Thickness(thickness);
                    break;
                case DeviceType.mobile:
                case DeviceType.tablet4_3:
                case DeviceType.tablet16_9:
                    // On these device types the top margin scales with the full device height
                    // rather than the height passed in: for DeviceHeight 1000 it is 1000 ×
                    // 0.002084 × 17 ≈ 35.43.
                    var additionalThickness = UIMeasure.DeviceHeight * 0.002084;
                    Margin = new Thickness(thickness, additionalThickness * 17, thickness, thickness);
                    break;
                // Any other device type uses 6.7% of the passed height for the top, e.g. 53.6 for
                // height 800.
                default:
                    Margin = new Thickness(thickness, 0.067 * height, thickness, thickness);
                    break;
            }

            // Both font sizes are truncated to int from the UIMeasure defaults, regardless of
            // device type.
            TextSize = (int) UIMeasure.MediumFontSize_Default;
            TitleSize = (int) UIMeasure.LargeFontSize_Default;
        }

        /// <summary>
        /// Each icon view model is passed to TryDispose before its property is set to null, so this
        /// model holds no reference to it afterwards; they are handled in declaration order.
        /// </summary>
        public void Dispose()
        {
            Lights.TryDispose();
            Lights = null;

            Shutters.TryDispose();
            Shutters = null;

            Attuatori.TryDispose();
            Attuatori = null;

            Clima.TryDispose();
            Clima = null;

            Multimedia.TryDispose();
            Multimedia = null;

            Access.TryDispose();
            Access = null;
        }
    }
}
