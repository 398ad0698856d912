/*
 * Shows a page for choosing how many seconds pass before the answering machine answers, using a
 * time picker loaded from the first answering-machine settings record in the Realm database. The
 * constructor reads the current delay state and, on a video gateway, the allowed delay list that
 * limits the picker. Accept sends the chosen value one of two ways: on a video gateway as
 * serialized apartment parameters through the messenger, otherwise through the record's matching
 * command. Close pops the page and disposes it, which unhooks the buttons and releases the realm.
 */
using Comm.Log;
using Comm.SIP;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Database;
using Realms;
using ByMeLib.DataModel;
using Xamarin.Forms.Xaml;
using static ByMeLib.Constants;
using ByMeLib.Connections;
using ByMeLib.Resx;
using ByMeLib.Helper;
using Widgets.ViewModels;
using Widgets.CustomButton;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GreetingMessageDelay : ByMeContentPage
    {
        private BaseViewModel _viewModel;
        private readonly SystemFunctionData _answeringMachine;
        private readonly StateSFData _sfeanswerAfterSeconds;
        private readonly Realm _realm;
        private ICommand _acceptCommand;
        private ICommand _closeCommand;

        public GreetingMessageDelay()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _realm = ByMeRealmProvider.GetRealm();

            _answeringMachine = _realm.GetAwmSettings().FirstOrDefault();

            // The commands must exist before the view model is built, because the view model
            // captures them for its top-bar buttons; in the other order both top-bar buttons would
            // be bound to null.
            InizializeCommands();
            InizializeVm();

            if (_answeringMachine != null)
            {
                _sfeanswerAfterSeconds = _answeringMachine.States?.FirstOrDefault(x => x.Sfetype == "SFE_AnswerAfterSeconds");

                var availableDelaysSFEValue = _answeringMachine.States?.FirstOrDefault(x => x.Sfetype == "SFE_Braverex_AnswerAfterSeconds")?.Value;

                if (availableDelaysSFEValue != null && VideoGatewayHelper.IsVgip())
                {
                    try
                    {
                        // A list such as "5,10,20" gives a lower bound of 5, an upper bound of 20
                        // and exactly those three values. Any entry that fails to parse, including
                        // an empty one, throws and is logged below, and the picker keeps its
                        // default range.
                        var availableDelays = availableDelaysSFEValue.Split(',').Select(double.Parse).ToList();

                        if (availableDelays.Count > 0)
                        {
                            TimePicker.LowerBound = availableDelays.Min();
                            TimePicker.UpperBound = availableDelays.Max();
                            TimePicker.AvailableValues = availableDelays;
                        }
                    }
                    catch (Exception e)
                    {
                        LogBroker.Instance.TraceError($"Cannot parse {availableDelaysSFEValue}: {e.Message}");
                    }
                }
            }

            CloseButton.HeightRequest = (int)UIMeasure.FooterHeight;
            CloseButton.WidthRequest = (int)UIMeasure.FooterCellWidth;

            AcceptButton.HeightRequest = (int)UIMeasure.FooterHeight;
            AcceptButton.WidthRequest = (int)UIMeasure.FooterCellWidth;

            CloseButton.Clicked += CloseButton_Clicked;
            AcceptButton.Clicked += AcceptButton_Clicked;

            
                // If the delay state is missing, or its value cannot be converted to a number, the
                // picker shows the no-timeout message instead of a value.
                try
                {
                    if (_sfeanswerAfterSeconds != null)
                        TimePicker.Value = Convert.ToDouble(_sfeanswerAfterSeconds.Value);
                    else
                        TimePicker.ShowBoundMessage(AppResources.NoTimeoutSetted);
                }
                catch (Exception)
                {
                    TimePicker.ShowBoundMessage(AppResources.NoTimeoutSetted);
                }
            
        }

        private void InizializeCommands()
        {
            _closeCommand = new Command(Close);
            _acceptCommand = new Command(ExecuteAcceptCommand);
        }

        private void InizializeVm()
        {
            _viewModel = new BaseViewModel
            {
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };
            BindingContext = _viewModel;
        }

        /// <summary>
        /// Returning true stops the default back navigation, so the hardware back button also goes
        /// through Close and disposes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _closeCommand?.Execute(null);
            return true;
        }

        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand?.Execute(null);
        }

        private void Close()
        {
            // The pop is not awaited, so Dispose runs while the navigation may still be in
            // progress.
            Navigation.PopAsync();
            Dispose();
        }

        private void AcceptButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand?.Execute(null);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The layout is only adjusted once the page has a real size and the view model's
            // IsSizeSetted flag is false.
            if (Width > 0 && Height > 0 && !_viewModel.IsSizeSetted)
            {
                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    TitleLabel.FontSize = (int)UIMeasure.BigFontSize_Default;
                    TextLabel.FontSize = (int)UIMeasure.MediumFontSize_Default;

                    GridLayoutContainer.BackgroundColor = UIHelper.DarkGray;

                    // The side columns take 0.128 star each and the middle column 1 star, so the
                    // picker gets about 80% of the width and each margin about 10%.
                    grdTimePicker.ColumnDefinitions[0].Width = new GridLength(0.128, GridUnitType.Star);
                    grdTimePicker.ColumnDefinitions[1].Width = GridLength.Star;
                    grdTimePicker.ColumnDefinitions[2].Width = new GridLength(0.128, GridUnitType.Star);
                }
                else
                {
                    // Font sizes scale with the page height. At a height of 800 the title is 20 ×
                    // 0.0025 × 800 = 40 and the text is 12 × 0.0025 × 800 = 24.
                    TitleLabel.FontSize = 20 * 0.0025 * Height;
                    TextLabel.FontSize = 12 * 0.0025 * Height;
                }
            }
        }

        public override void Dispose()
        {
            if (CloseButton != null)
                CloseButton.Clicked -= CloseButton_Clicked;

            if (AcceptButton != null)
                AcceptButton.Clicked -= AcceptButton_Clicked;

            // The answering-machine record was read from this realm, so it should not be used
            // after this point.
            _realm.TryDispose();
        }

        private void ExecuteAcceptCommand()
        {
            //AWM VG
            if (VideoGatewayHelper.IsVgip())
            {
                // VALUE is cast to int, which truncates the fraction: 7.9 seconds is sent as 7.
                var sendapt = new VmTimeoutSetAptParamsRequest
                {
                    PARAM = "vm_timeout",
                    VALUE = (int)TimePicker.Value
                };

                var evoCommand = JsonConvert.SerializeObject(sendapt);
                var messenger = DependencyService.Get<IDratazaManager>()?.GetDratazaMessenger();

                // If there is no messenger or no current domain, nothing is sent, but the page
                // still closes.
                if (messenger != null)
                {
                    var cd = DependencyService.Get<IDratazaManager>()?.GetDratazaEngine().CurrentDomain();

                    if (cd != null)
                    {
                        var sipData = VideoGatewayHelper.GetMessengerParams();
                        messenger.SetMyAptParams(evoCommand, sipData);
                    }
                }
            }
            //AWM standard
            else
            {
                var magiccall = _answeringMachine?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_AnswerAfterSeconds");

                // The invariant culture always writes a dot as the decimal separator, so 7.5 is
                // sent as "7.5" whatever the device locale. The command goes to the gateway that
                // owns the answering-machine record.
                if (magiccall != null)
                    ConnectionSetupService.Instance.SendCommand(TimePicker.Value.ToString(CultureInfo.InvariantCulture), magiccall, _answeringMachine.GatewayUid);
            }

            // Close comes last because it disposes the realm that _answeringMachine depends on,
            // and both branches above read from that record first.
            Close();
        }
    }
}
