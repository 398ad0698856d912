/*
 * Shows a portrait detail page for a dimmable light: it loads the light from the Realm by its
 * numeric id, binds a view model to it and puts the color slider picker into intensity mode. Realm
 * change notifications go first to the view model and then repaint the slider in a grey that
 * matches the intensity. Slider drags send intensity commands through the view model. The close
 * and accept top-bar commands, and the hardware back button, remove the page and call Dispose,
 * which unhooks the slider, drops the subscription, disposes the view model and then the Realm.
 */
using System;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ByMeLib;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.Connections;
using ByMeLib.Resx;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using Widgets.ColorSliderPicker;
using Widgets.SimpleSlider;
using System.Linq;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightDimmerDetailsPortrait : ByMeContentPage
    {
        private LightDimmerViewModel _viewModel;
        private readonly bool _isScenario;
        private readonly IDisposable _itemSubscription;
        private readonly Realm _realm;
        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;

        /// <summary>
        /// Each flag is cleared on the first tap and never set again, so its command removes and
        /// disposes the page at most once.
        /// </summary>
        private bool _isAcceptActionEnabled = true;
        private bool _isCloseActionEnabled = true;

        public LightDimmerDetailsPortrait(string itemId, bool isScenario)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _realm = ByMeRealmProvider.GetRealm();
            // itemId must be a decimal integer string, because it is matched against each light's
            // Idsf.
            int targetId = Int32.Parse(itemId);
            _viewModel = new LightDimmerViewModel() { LightItemId = targetId };
            BindingContext = _viewModel;
            _isScenario = isScenario;
            // This call must come after _isScenario is assigned, because InitViewModel reads it
            // for the top-bar mask and the close behavior.
            InitViewModel();

            var item = Queries.GetLights(_realm).
                       Where(l => l.Idsf == targetId);

            // This is null when no light has the id, which is why the Title line below uses the
            // null-conditional operator.
            var single = item.FirstOrDefault();
            ConnectionSetupService.Instance.GetStatus(single);

            // The callback updates the view model from the changed light first, then recolors the
            // slider from its current value; on an error RgBCallback only traces it.
            _itemSubscription = item.SubscribeForNotifications((sender, changes, error) =>
            {
                _viewModel.Callback(sender, changes, error, ColorSliderPicker);
                RgBCallback(error);

            });
            ColorSliderPicker.ValueChanging += SendIntensityCommandOnValueChanging;
            ColorSliderPicker.ValueChanged += _viewModel.SendIntensityCommandOnValueChanged;
            // The slider starts black until the first notification or drag sets a grey from the
            // intensity.
            this.ColorSliderPicker.R = Convert.ToByte(0);
            this.ColorSliderPicker.G = Convert.ToByte(0);
            this.ColorSliderPicker.B = Convert.ToByte(0);

            ColorSliderPicker.IsIntensityPicker = true;
            _viewModel.Title = single?.TryGetLocalizedName();
            WidgetTitle.Text = AppResources.Intensity;
            // The top margin is 5% of the device height, for example 40 on a device 800 high.
            CenterCommand.Margin = new Thickness(0, UIMeasure.DeviceHeight * 0.05, 0, 0);
            LastCommand.Margin = new Thickness(0, UIMeasure.DeviceHeight * 0.05, 0, 0);
            _viewModel.SetUpWidget(ColorSliderPicker);
            _viewModel.AddCommand(CenterCommand, LastCommand);
        }

        private void InitViewModel()
        {
            // This gives "10011" for a scenario and "10010" otherwise.
            _viewModel.TopBarVisibilityMask = "1001"
                                            + (_isScenario ? "1" : "0");
            _viewModel.TopBarSVGLeftImage = "SS_home_close";
            _viewModel.TopBarSVGRightImage = "SS_home_confirm";
            _viewModel.LeftButtonTopBarTapped = new Command(_ =>
            {
                if (_isCloseActionEnabled)
                {
                    _isCloseActionEnabled = false;
                    // Only scenario pages raise CloseButtonEvent, while accept always raises
                    // AcceptButtonEvent.
                    if (_isScenario)
                        CloseButtonEvent?.Invoke(this, null);
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });

            _viewModel.RightButtonTopBarTapped = new Command(_ =>
            {
                if (_isAcceptActionEnabled)
                {
                    _isAcceptActionEnabled = false;
                    AcceptButtonEvent?.Invoke(this, null);
                    Navigation.RemovePage(this);
                    Dispose();
                }
            });
        }

        private void SendIntensityCommandOnValueChanging(System.Object sender, SliderEventArgs e)
        {
            // The page recolors from the live drag value before the view model sends the command.
            RgBCallback(null, e.Value);
            _viewModel.SendIntensityCommandOnValueChanging(sender, e);
        }
        protected override bool OnBackButtonPressed()
        {
            // Runs the close path so subscriptions and the realm are released on hardware back as
            // well; it removes the page, which is the back's whole work (the base handling would
            // take the back on to the activity and close the app).
            _viewModel.LeftButtonTopBarTapped?.Execute(null);
            return true;
        }

        void RgBCallback(Exception error, double value = -1)
        {
            if (error != null)
            {
                Comm.Common.Utils.TraceException(error);
                return;
            }

            // The value is a percent, so 60 becomes lightness 0.6; 0 or the default -1 falls back
            // to the slider's own Value.
            double val = (value > 0) ? value / 100 : ColorSliderPicker.Value / 100;
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Zero hue and saturation give a grey, and lightness 0.6 gives a light grey passed
                // on as RGB bytes.
                var color = ColorUtils.ColorFromHsl(0, 0, val);
                ColorSliderPicker.UpdateColor(new byte[] { color.R, color.G, color.B });
            });
        }
        public override void Dispose()
        {
            if (ColorSliderPicker != null)
            {
                ColorSliderPicker.ValueChanging -= SendIntensityCommandOnValueChanging;
                // The handlers are removed here, while _viewModel is still set, because it is
                // nulled below.
                ColorSliderPicker.ValueChanged -= _viewModel.SendIntensityCommandOnValueChanged;
            }
            _itemSubscription.TryDispose();

            _viewModel.Dispose();
            _viewModel = null;
            // The Realm is disposed last, after the subscription that was built on its query.
            _realm.TryDispose();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Layout passes with a size that is not positive are skipped, so the view model never
            // gets zero or negative dimensions.
            if (Width > 0 && Height > 0)
            {
                _viewModel.SetSize(Width, Height);
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The slider's stroke width and brushes come from values the view model
                    // derived in SetSize, and they are applied on the main thread.
                    ColorSliderPicker.StrokeWidth = _viewModel.StrokeSize;
                    // Brushes
                    ColorSliderPicker.SliderStrokeColor = _viewModel.SliderStrokeColor;
                    ColorSliderPicker.STrapStrokeColor = _viewModel.STrapStrokeColor;
                });
            }
        }
    }
}
