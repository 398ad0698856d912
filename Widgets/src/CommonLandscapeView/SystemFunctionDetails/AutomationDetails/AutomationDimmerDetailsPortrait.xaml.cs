/*
 * Shows a detail page for one dimmer actuator, found by numeric id in a Realm, where the user sets
 * its intensity with a slider. The constructor opens the Realm, fills the model, subscribes to
 * changes on the actuator query so the model can update the slider, and wires slider events to the
 * model's command senders. The close and accept actions both remove the page and then call
 * Dispose, which unhooks the events and releases the subscription, the Realm and the model's
 * disposables.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows.Input;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Realms;
using Widgets.CustomButton;
using Widgets.SimpleSlider;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AutomationDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutomationDimmerDetailsPortrait : ByMeContentPage
    {
        private bool _isAcceptActionEnabled = true;
        private bool _isCloseActionEnabled = true;
        private ICommand _closeCommand;
        private AutomationDimmerModel _model;
        private readonly bool _isScenario;
        private readonly IDisposable _itemSubscription;
        private readonly Realm _realm;

        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;

        public AutomationDimmerDetailsPortrait(string itemId, bool isScenario)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _isScenario = isScenario;
            _realm = ByMeRealmProvider.GetRealm();
            _model = new AutomationDimmerModel();
            // If itemId does not parse, actuatorItemId stays 0 and the query below filters on Idsf
            // == 0.
            int.TryParse(itemId, out var actuatorItemId);
            var scenarioIquariable = Queries.GetVariousActuators(_realm).Where(l => l.Idsf == actuatorItemId);
            InitViewModel();
            _model.IsMovingByMe = false;
            // FirstOrDefault yields null when no actuator has the parsed id.
            _model.ActuatorItem = scenarioIquariable.FirstOrDefault();
            ConnectionSetupService.Instance.GetStatus(_model.ActuatorItem);
            // The subscription handle is kept so Dispose can stop the notifications; each change
            // is passed to the model together with the slider.
            _itemSubscription = scenarioIquariable.SubscribeForNotifications((sender, changes, error) => _model.Callback(sender, changes, error, ColorSliderPicker));

            CloseButton.Clicked += CloseButton_Clicked;
            ColorSliderPicker.ValueChanging += _model.SendIntensityCommandOnValueChanging;
            ColorSliderPicker.ValueChanged += _model.SendIntensityCommandOnValueChanged;
            // The slider colour is set to black (0, 0, 0) and switched to intensity mode before
            // the model configures it.
            ColorSliderPicker.R = Convert.ToByte(0);
            ColorSliderPicker.G = Convert.ToByte(0);
            ColorSliderPicker.B = Convert.ToByte(0);
            ColorSliderPicker.IsIntensityPicker = true;
            WidgetTitle.Text = AppResources.Value;
            _model.UpdateTitle();
            _model.SetUpWidget(ColorSliderPicker);
            _model.AddCommand(FirstCommand, LastCommand);
            BindingContext = _model;
        }

        private void InitViewModel()
        {
            // Four fixed mask characters plus a fifth that depends on mode, so a scenario gives
            // "10011" and a non-scenario gives "10010".
            _model.TopBarVisibilityMask = "1001" + (_isScenario ? "1" : "0");
            _model.TopBarSVGLeftImage = "SS_home_close";
            _model.TopBarSVGRightImage = "SS_home_confirm";
            _closeCommand = _model.LeftButtonTopBarTapped = new Command(_ =>
            {
                // The flag lets the command run only once, so repeated taps cannot remove the page
                // or call Dispose twice.
                if (!_isCloseActionEnabled) return;
                _isCloseActionEnabled = false;
                // CloseButtonEvent is raised only in scenario mode, while the accept command
                // always raises AcceptButtonEvent.
                if (_isScenario)
                {
                    CloseButtonEvent?.Invoke(this, null);
                }
                Navigation.RemovePage(this);
                Dispose();
            });
            _model.RightButtonTopBarTapped = new Command(_ =>
            {
                if (!_isAcceptActionEnabled) return;
                _isAcceptActionEnabled = false;
                AcceptButtonEvent?.Invoke(this, null);
                Navigation.RemovePage(this);
                Dispose();
            });
        }

        public override void Dispose()
        {
            if (ColorSliderPicker != null)
            {
                // The handlers are detached while _model is still set, because they are methods on
                // it; _model is cleared only at the end.
                ColorSliderPicker.ValueChanging -= _model.SendIntensityCommandOnValueChanging;
                ColorSliderPicker.ValueChanged -= _model.SendIntensityCommandOnValueChanged;
            }

            if (CloseButton != null) CloseButton.Clicked -= CloseButton_Clicked;
            _itemSubscription.TryDispose();
            _realm.TryDispose();
            _model.OnOffCommandIcon?.TryDispose();
            _model.SetIntervalForDimmerCommandDisposable?.TryDispose();
            _model.SetIsMovingDisposable?.TryDispose();
            _model = null;
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            // The on-page close button goes through the same command, so it shares the run-once
            // guard.
            _closeCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _closeCommand?.Execute(null);
            // Returning true stops the default back navigation, because the close command already
            // removes the page.
            return true;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Sizing waits for positive dimensions and runs only until the model reports that its
            // size is set, so later layout passes do not recompute the stroke width.
            if (Width <= 0 || Height <= 0 || _model.IsSizeSetted) return;
            _model.SetSize(Width, Height);
            ColorSliderPicker.StrokeWidth = _model.StrokeSize;
        }
    }
}
