/*
 * Lets the user rename the device behind the system function whose Uid is passed in. The
 * constructor reads the current name from the realm into the entry and SfName, wires the buttons
 * and subscribes to broker responses. Accepting a non-empty name either sets a messenger nickname
 * or sends an "SFE_Label" command and keeps the returned message id. App_OnDoActionResponse
 * matches responses against that id and shows success or the error code in the entry's
 * placeholder. Both the accept and close commands remove the page, and text changes toggle the
 * accept controls.
 */
using System;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Comm.IPConnector;
using Comm.SIP;
using Widgets.CommonLandscapeView.VideoentryphoneOptions.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Views
{
    public partial class EditAssociatedDevice : ByMeContentPage
    {
        EditAssociatedDeviceModel _model;
        /// <summary>
        /// Set from SendCommand's return value by the accept command; App_OnDoActionResponse
        /// compares each response's Msgid with it.
        /// </summary>
        string _messageId = string.Empty;
        readonly string _idsf;
        ICommand _closeCommand;
        ICommand _acceptCommand;
        /// <summary>
        /// Holds the name as loaded or last sent, so the accept command can tell whether the device
        /// being renamed is the current SIP device.
        /// </summary>
        string SfName { get; set; }

        public EditAssociatedDevice(string idsf)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // Commands must exist before InizializeVm runs, because its initializer copies the
            // current command references into the model; reversing the order would give the top
            // bar null commands.
            InizializeCommands();
            InizializeVm();

            BindingContext = _model;
            deviceNameEntry.TextChanged += EntryDeviceName_TextChanged;
            deviceNameEntry.OnNextItemAction += EntryDeviceName_Completed;
            // The subscription to the broker's response event is removed when the page disappears
            // and restored when it appears; the handler filters by message id.
            IPConnectorBroker.Instance.OnDoAction += App_OnDoActionResponse;

            // The command lambdas read _idsf only when executed, so assigning it after they are
            // created is enough.
            _idsf = idsf;

            var realm = ByMeRealmProvider.GetRealm();
            // Find yields null when no function has this Uid, and the name then falls back to an
            // empty string below.
            var sfDevice = realm.GetSystemFunctionDataVG2F().ToList().Find(sf => sf.Uid == _idsf);

            // Each button handler detaches both handlers after its first tap, so further taps on
            // either button run no command.
            void OnCloseButton(object s, Widgets.CustomButton.EventArgsButtonClicked e)
            {
                _closeCommand?.Execute(null);

                if (CloseButton != null)
                    CloseButton.Clicked -= OnCloseButton;
                if (AcceptButton != null)
                    AcceptButton.Clicked -= OnAcceptButton;
            }

            void OnAcceptButton(object s, Widgets.CustomButton.EventArgsButtonClicked e)
            {
                _acceptCommand?.Execute(null);

                if (CloseButton != null)
                    CloseButton.Clicked -= OnCloseButton;
                if (AcceptButton != null)
                    AcceptButton.Clicked -= OnAcceptButton;
            }

            deviceNameEntry.Text = sfDevice != null ? sfDevice.Name : string.Empty;
            SfName = sfDevice != null ? sfDevice.Name : string.Empty;

            // The realm is released once the name has been copied into plain strings.
            realm.TryDispose();

            CloseButton.Clicked += OnCloseButton;
            AcceptButton.Clicked += OnAcceptButton;
        }

        void InizializeVm()
        {
            _model = new EditAssociatedDeviceModel()
            {
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };
        }

        void InizializeCommands()
        {
            _closeCommand = new Command(() => Navigation.RemovePage(this));
            _acceptCommand = new Command(() =>
            {
                // An empty name skips saving, but the page is still removed at the end.
                if (!string.IsNullOrEmpty(deviceNameEntry.Text))
                {
                    var realm = ByMeRealmProvider.GetRealm();
                    // This branch only sets the messenger nickname and leaves _messageId
                    // unchanged, so the response handler gets no new id to match.
                    if (VideoGatewayHelper.IsVgip())
                    {
                        IDratazaManager dratazaManager = DependencyService.Get<IDratazaManager>();
                        IDratazaMessenger messenger = dratazaManager?.GetDratazaMessenger();
                        if (messenger != null)
                            messenger.SetNickname(deviceNameEntry.Text, VideoGatewayHelper.GetMessengerParams(dratazaManager.GetDratazaEngine()?.CurrentDomain()));
                    }
                    else
                    {
                        var allSystemFunction = realm.GetSystemFunctionDataVG2F().ToList();
                        var sfData = allSystemFunction.Find(sf => sf.Uid == _idsf);

                        // Without an "SFE_Label" command nothing is sent and SfName keeps its old
                        // value.
                        var command = sfData?.Commands?.FirstOrDefault(s => s.Sfetype == "SFE_Label");

                        if (command != null)
                        {
                            _messageId = ConnectionSetupService.Instance.SendCommand(deviceNameEntry.Text, command, sfData.GatewayUid);

                            // Compares with the name from before the rename, so the stored SIP
                            // device name follows only when this device was the SIP one.
                            if (SfName == VG2FHelper.GetSipDeviceName())
                            {
                                var sfVideoEntryphoneList = realm.GetAllVideoentryphone().ToList();
                                var sfEntryphone = sfVideoEntryphoneList.FirstOrDefault(sf => sf.Uid == this._idsf);
                                VG2FHelper.SetSipDeviceName(deviceNameEntry.Text, sfEntryphone?.Idsf);
                            }

                            SfName = deviceNameEntry.Text;
                        }
                    }

                    realm.TryDispose();
                }
                Navigation.RemovePage(this);
            });
        }

        void App_OnDoActionResponse(object sender, EventArgs e)
        {
            var response = (e as OnResponseArgs)?.Response;
            // Ignores broker responses for other messages, since the broker is a shared singleton.
            if (response?.Msgid == _messageId)
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Error 0 counts as success; any other code is shown after the error title,
                    // e.g. 5 gives "ErrorTitle: 5".
                    if (response?.Error == 0)
                    {
                        deviceNameEntry.PlaceholderColor = Color.Green;
                        deviceNameEntry.Placeholder = AppResources.DeviceNameChengedString;
                    }
                    else
                    {
                        deviceNameEntry.PlaceholderColor = Color.Red;
                        deviceNameEntry.Placeholder = $"{AppResources.ErrorTitle}: {response?.Error}";
                    }
                });
        }

        void EntryDeviceName_Completed(object sender, EventArgs e) { deviceNameEntry.SetUnfocus(); }
        void EntryDeviceName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Non-empty text restores the mask set in InizializeVm and shows AcceptButton only on
            // MTS devices. Empty text hides AcceptButton and sets the mask's last position to 0.
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                AcceptButton.IsVisible = UIMeasure.DeviceType.IsMts();
                _model.TopBarVisibilityMask = "10011";
            }
            else
            {
                AcceptButton.IsVisible = false;
                _model.TopBarVisibilityMask = "10010";
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Skips layout work while the page has no real size yet.
            if (Width > 0 && Height > 0)
            {
                _model.SetSize(Width, Height);
                deviceNameEntry.Placeholder = AppResources.NameString;
                deviceNameEntry.BottomPlaceholder = true;
                deviceNameEntry.WidthRequest = _model.EntryCellWidth;
                // Only mobile layouts override these row heights, with proportional star values.
                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    row2.Height = new GridLength(0.15, GridUnitType.Star);
                    row3.Height = new GridLength(0.10, GridUnitType.Star);
                    row4.Height = new GridLength(0.48, GridUnitType.Star);
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing before adding keeps a single subscription, even though the constructor
            // already subscribed and the page may appear several times.
            IPConnectorBroker.Instance.OnDoAction -= App_OnDoActionResponse;
            IPConnectorBroker.Instance.OnDoAction += App_OnDoActionResponse;
            deviceNameEntry.Unfocus();
            if (UIMeasure.DeviceType.IsMts())
                DependencyService.Get<Widgets.Common.IKeyboardHelper>().HideKeyboard();
        }

        protected override void OnDisappearing()
        {
            // Detaching here stops the broker from calling into the page while it is hidden or
            // removed.
            IPConnectorBroker.Instance.OnDoAction -= App_OnDoActionResponse;
            base.OnDisappearing();
        }
    }
}
