/*
 * Puts a PIN check in front of the alarm settings area. Clicking an alarm-options item (DoAction)
 * or confirming entry through navigation (_enterConfirmationDelegate) pushes a PIN keyboard page.
 * Its OK handler sends a discovery request with the PIN to the first connected alarm gateway and
 * keeps the returned message id. The discovery response with that id either shows an error on the
 * keyboard or stores the PIN, updates and registers system functions, and then opens the
 * personalization page or reports success to the waiting navigation callback. Leaving the area
 * goes through a confirmation popup whose accept path undoes the registration and clears the
 * stored PIN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Log;
using Comm.Model;
using Realms;
using Widgets.ByMeGridWidget;
using Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View;
using Widgets.IconWidget.ViewModels;
using Widgets.PopUps;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace Widgets.Common.CommonBehaviour
{
    /// <summary>
    /// One instance holds the state of one PIN flow at a time, guarded by
    /// _isAlarmIconAlreadyClicked.
    /// </summary>
    public class AlarmOptionsBehaviour : IBehavior, IDisposable
    {
        /// <summary>
        /// Keyboard currently shown for PIN entry; set to null by PinWidgetDispose.
        /// </summary>
        private ByAlarmPinKeyboard _pinWidget;
        /// <summary>
        /// Kept from the last item click so a successful discovery can build the navigation token
        /// from the clicked item's model and title.
        /// </summary>
        private EventArgsItemClicked _eventArgsItemClicked;
        /// <summary>
        /// Both delegates are handed to every NavigationToken built in GoToPersonalizzaByAlarm, so
        /// entering and leaving that page calls back into this object.
        /// </summary>
        private readonly NavigationToken.NavigationConfirmationDelegate _exitConfirmationDelegate;
        private readonly NavigationToken.NavigationConfirmationDelegate _enterConfirmationDelegate;
        /// <summary>
        /// Id returned by ExecByAlarmDiscovery; discovery responses carrying any other id are
        /// ignored.
        /// </summary>
        private string _msgId;
        /// <summary>
        /// Callback from the last navigation entry request; it gets true after a successful
        /// discovery and false when the keyboard's close button is pressed.
        /// </summary>
        private Action<bool> _enterConfirmationCb;

        /// <summary>
        /// Chooses, after a successful discovery, between invoking _enterConfirmationCb and pushing
        /// a new navigation token.
        /// </summary>
        private bool _isComingFromNavigation;
        private bool _isExitPopUpOpen;
        private bool _isPositiveButtonClicked;
        /// <summary>
        /// Blocks a second PIN request while one is active; cleared in PinWidgetDispose and on the
        /// logout exit path.
        /// </summary>
        private bool _isAlarmIconAlreadyClicked;
        private bool _errorViewOpened;

        /// <summary>
        /// PIN held until the discovery response arrives; it is copied into AccessCodeByAlarm only
        /// on success.
        /// </summary>
        private string _tmpPin;
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        public AlarmOptionsBehaviour()
        {
            // Exit check: during a logout, exit is allowed at once and the guard is reset;
            // otherwise cb is answered later by the popup's Disappearing handler.
            _exitConfirmationDelegate = (Action<bool> cb) =>
            {
                if (ByMeLibUtils.ShouldLogoutFromSeldatix)
                {
                    _isAlarmIconAlreadyClicked = false;
                    cb(true);
                    return;
                }

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The flag is checked and set on the main thread, so repeated exit requests do
                    // not stack popups.
                    if (_isExitPopUpOpen)
                        return;

                    _isExitPopUpOpen = true;
                    Xamarin.Forms.Application.Current.MainPage.Navigation.TryPushAsync(CreateExitAlertPopup(cb));
                });
            };

            _enterConfirmationDelegate = (Action<bool> cb) =>
            {
                // While a PIN request is active, this returns without ever invoking cb.
                if (_isAlarmIconAlreadyClicked) return;

                _enterConfirmationCb = cb;
                _isComingFromNavigation = true;

                _isAlarmIconAlreadyClicked = true;

                // Detaches the old keyboard's handlers before a new one is created, so the old
                // page can no longer drive this flow.
                if (_pinWidget != null)
                    PinWidgetDispose();

                ShowPinRequest();
            };
        }

        /// <summary>
        /// Runs after the user accepts leaving: drops the alarm registrations and the stored PIN,
        /// then disposes the keyboard.
        /// </summary>
        private void PositiveButtonClick()
        {
            ConnectionSetupService.Instance.UnregisterToAllSystemFunctionsByAlarm();
            DataManager.Instance.AccessCodeByAlarm = string.Empty;
            Comm.Log.LogBroker.Instance.TraceDebug("Pin code canceled");
            NavigationStreamFactory.Navigation.Invalidate(ItemsCategory.ByAlarm);
            BottomNavigation.BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
            Dispose();
        }

        ConfirmationPopUp CreateExitAlertPopup(Action<bool> cb)
        {
            // The first command is the cancel path, the second the accept path.
            var alert = new ConfirmationPopUp(new Command(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    LeftTopMenuWidget.LeftTopMenuWidget.IsClosedButtonAlarmClicked = true;
                    // Removes the first ConfirmationPopUp found in the navigation stack, looked up
                    // by type.
                    var page = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack?.FirstOrDefault(p => p is ConfirmationPopUp);
                    if (page != null)
                        Xamarin.Forms.Application.Current.MainPage.Navigation.RemovePage(page);
                }
                );
            }), new Command(() =>
            {
                LeftTopMenuWidget.LeftTopMenuWidget.IsClosedButtonAlarmClicked = false;
                // Set before the popup is removed so that DisappearingEvt reports true.
                _isPositiveButtonClicked = true;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    var page = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack?.FirstOrDefault(p => p is ConfirmationPopUp);
                    if (page != null)
                        Xamarin.Forms.Application.Current.MainPage.Navigation.RemovePage(page);

                    PositiveButtonClick();
                });
            }), false)
            {
                AcceptButtonVisible =    true,
                IsAutoClosingEnabled =   false,
                IsBlurredBackground =    true,
                PopUpTitle =             AppResources.ByAlarmExitTitle,
                PopUpText =              AppResources.ByAlarmExitMessage
            };

            // Answers cb whichever way the popup closes, resets the open flag for the next exit,
            // and unsubscribes itself so cb is called once per popup.
            void DisappearingEvt(object s, EventArgs e)
            {
                _isExitPopUpOpen = false;
                if (_isPositiveButtonClicked)
                {
                    _isPositiveButtonClicked = false;
                    cb(true);
                }
                else
                {
                    cb(false);
                }

                alert.Disappearing -= DisappearingEvt;
            }

            alert.Disappearing += DisappearingEvt;

            return alert;
        }

        /// <summary>
        /// Only items of the AlarmOptions category are handled.
        /// </summary>
        public bool CanDoAction(EventArgsItemClicked args) => args.ClickedItem.Model.Category == ItemsCategory.AlarmOptions;

        public void DoAction(EventArgsItemClicked args)
        {
            if (_isAlarmIconAlreadyClicked)
                return;

            _eventArgsItemClicked = args;
            _isComingFromNavigation = false;
            _isAlarmIconAlreadyClicked = true;

            if (_pinWidget != null)
                PinWidgetDispose();

            ShowPinRequest();
            _isExitPopUpOpen = false;
        }

        /// <summary>
        /// OK and Close handlers are not attached here but in KeyboardAppearing.
        /// </summary>
        void ShowPinRequest()
        {
            _pinWidget = new ByAlarmPinKeyboard();
            _pinWidget.Appearing += KeyboardAppearing;
            _pinWidget.Disappearing += KeyboardDisappearing;
            _pinWidget.Disposed += KeyboardDisposed;

            MainThread.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.MainPage.Navigation.TryPushAsync(_pinWidget));
        }

        /// <summary>
        /// Raised by the keyboard when it is disposed; it runs the same teardown as a replaced
        /// keyboard.
        /// </summary>
        void KeyboardDisposed(object s, EventArgs e)
        {
            PinWidgetDispose();
        }

        /// <summary>
        /// Clears the guard, detaches all five handlers and drops the reference; callers must have
        /// a non-null _pinWidget.
        /// </summary>
        void PinWidgetDispose()
        {
            LogBroker.Instance.TraceInfo("ALARM OPTIONS INFO - PIN WIDGET DISPOSE");

            _isAlarmIconAlreadyClicked = false;

            _pinWidget.CloseButtonClicked -= CloseButtonClicked;
            _pinWidget.OkClicked -= PinOkClicked;

            _pinWidget.Disappearing -= KeyboardDisappearing;
            _pinWidget.Appearing -= KeyboardAppearing;
            _pinWidget.Disposed -= KeyboardDisposed;

            _pinWidget = null;

        }

        /// <summary>
        /// Paired with KeyboardDisappearing, so buttons are handled only while the page is shown
        /// and handlers are not added twice when it appears again.
        /// </summary>
        void KeyboardAppearing(object s, EventArgs e)
        {
            LogBroker.Instance.TraceInfo("ALARM OPTIONS INFO - Appearing");

            _pinWidget.OkClicked += PinOkClicked;
            _pinWidget.CloseButtonClicked += CloseButtonClicked;
        }

        void KeyboardDisappearing(object s, EventArgs e)
        {
            LogBroker.Instance.TraceInfo("ALARM OPTIONS INFO - Disappearing");

            _pinWidget.OkClicked -= PinOkClicked;
            _pinWidget.CloseButtonClicked -= CloseButtonClicked;
        }

        /// <summary>
        /// Reports false to any pending navigation callback, then returns to the root page.
        /// </summary>
        private void CloseButtonClicked(object s, EventArgs e)
        {
            LeftTopMenuWidget.LeftTopMenuWidget.IsClosedButtonAlarmClicked = true;
            _enterConfirmationCb?.Invoke(false);

            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                ByMeLib.NavigationManager.NavigationManager.PopToRootAsync(nameof(CloseButtonClicked));
            });
        }

        async void PinOkClicked(object sender, OkEventArgs e)
        {
            LogBroker.Instance.TraceDebug(" ByAlarm pin _okclicked() | pin: ***");
            _tmpPin = e.Pin;

            // Stops repeated submits until an error path re-enables the button.
            _pinWidget.OkEnabled = false;

            // Removing before adding keeps a single subscription however often OK is pressed.
            IPConnectorBroker.Instance.OnSfDiscoveryByAlarm -= SfDiscoveryByAlarm;
            IPConnectorBroker.Instance.OnSfDiscoveryByAlarm += SfDiscoveryByAlarm;

            // The gateway is chosen by the type parsed from its model string.
            IpcClient client = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.ByAlarm);

            // Reset so that a response to an earlier request cannot match this one.
            _msgId = null;
            if (client != null)
            {
                // After ConfigureAwait(false) the rest may run off the main thread, so the UI work
                // that follows is marshalled explicitly.
                var _result = await client.ExecByAlarmDiscovery(e.Pin).ConfigureAwait(false);
                _msgId = _result;
            }
            // A null id means no alarm gateway was connected or no request id came back.
            if (_msgId == null)
            {
                ShowErrorView();
                DataManager.Instance.AccessCodeByAlarm = string.Empty;
                Comm.Log.LogBroker.Instance.TraceDebug("Pin code canceled");
            }

        }

        /// <summary>
        /// The flag allows only one error popup at a time; both of its buttons share Cliked, which
        /// re-enables OK, removes the popup and unsubscribes.
        /// </summary>
        private void ShowErrorView()
        {
            if (!_errorViewOpened)
            {
                _errorViewOpened = true;
                var page = new ErrorPopUp(false)
                {
                    IsAcceptButtonVisible = false,
                    IsCloseButtonVisible = false,
                    ErrorPopUpTitle_ET1 = AppResources.ByAlarmErrorTitle,
                    IsSuggestionVisible = false,
                    PopUp_ET2_Text = AppResources.ByAlarmGatewayErrorMessage,
                    IsTimeOutVisible = false,
                    B2IsVisible = false,
                    B1Text = AppResources.ConfirmationText
                };
                page.B1Cliked += Cliked;
                page.CloseClicked += Cliked;
                MainThread.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.MainPage.Navigation.TryPushAsync(page));

                void Cliked(object s, EventArgs e)
                {
                    _pinWidget.OkEnabled = true;

                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Xamarin.Forms.Application.Current.MainPage.Navigation.RemovePage(page);
                        // Cleared only after the popup has been removed, on the main thread.
                        _errorViewOpened = false;
                    });

                    page.B1Cliked -= Cliked;
                    page.CloseClicked -= Cliked;
                }
            }

        }

        /// <summary>
        /// Receives every alarm discovery response and acts only on the one matching _msgId.
        /// </summary>
        private async void SfDiscoveryByAlarm(object sender, EventArgs e)
        {
            IPConnectorResponse response = (e as OnResponseArgs)?.Response;
            if (response == null)
                return;

            if (response.Msgid == _msgId)
            {
                // ERROR
                if (response.IsError())
                {
                    ManageSfDiscoveryError(response.Error);
                    return;
                }
                // The PIN is stored only once the response carries no error.
                DataManager.Instance.AccessCodeByAlarm = _tmpPin;

                // The system functions are updated first, and only then registered to.
                await DataManager.Instance.UpdateSystemFunctionByAlarm(response as SFDiscoveryResponse).ConfigureAwait(false);
                try
                {
                    await ConnectionSetupService.Instance.RegisterToAllSystemFunctionsByTarget(response as SFDiscoveryResponse).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Comm.Log.LogBroker.Instance.TraceDebug($"SELDATIX error: {ex.Message}");

                    // A registration failure is reported as -1, which shows "Timeout error" and is
                    // not logged again.
                    ManageSfDiscoveryError(-1);
                    return;
                }

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The keyboard is found in the navigation stack by type instead of through
                    // _pinWidget.
                    var pinPage = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack?.FirstOrDefault(p => p is ByAlarmPinKeyboard);
                    var pinWidget = pinPage as ByAlarmPinKeyboard;
                    if (pinWidget != null)
                        Xamarin.Forms.Application.Current.MainPage.Navigation.RemovePage(pinWidget);

                    if (_isComingFromNavigation)
                    {
                        _enterConfirmationCb?.Invoke(true);
                    }
                    else
                    {
                        var selectedItem = this._eventArgsItemClicked?.ClickedItem;
                        if (selectedItem != null)
                        {
                            // The left panel gets one query that loads the personalization
                            // settings for the current device type.
                            var leftItems = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>
                            {
                                    (r) => r.GetPersonalizzaSettings(DeviceTypeExtension.IsMts(UIMeasure.DeviceType))
                            };
                            GoToPersonalizzaByAlarm(selectedItem.Model, selectedItem.Title, leftItems);
                        }

                    }
                });
            }
        }

        /// <summary>
        /// Maps gateway codes to messages: 2 gives permission denied, 21 a wrong PIN, -1 a timeout,
        /// and any other code a generic gateway error. For example, 21 logs "SELDATIX error: 21"
        /// and shows the PIN error text on the keyboard.
        /// </summary>
        private void ManageSfDiscoveryError(int errorCode)
        {
            if (errorCode > -1)
            {
                Comm.Log.LogBroker.Instance.TraceDebug($"SELDATIX error: {errorCode}");
            }

            string error;
            switch (errorCode)
            {
                case 2:
                    error = AppResources.ByAlarmPermissionDenied;
                    break;
                case 21:
                    error = AppResources.ByAlarmPinError;
                    break;
                case -1:
                    error = "Timeout error";
                    break;
                default:
                    error = "Gateway error";
                    break;
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // The keyboard may already be gone; then only the stored PIN is cleared.
                if (_pinWidget != null)
                {
                    _pinWidget.OkEnabled = true;
                    _pinWidget.SetErrorMessage(error);
                }
            });
            DataManager.Instance.AccessCodeByAlarm = string.Empty;
            Comm.Log.LogBroker.Instance.TraceDebug("Pin code canceled");
        }

        /// <summary>
        /// The model is cast to SettingItemModel, so another model type throws
        /// InvalidCastException. The page is built by the factory lambda, and both confirmation
        /// delegates guard entering and leaving it.
        /// </summary>
        void GoToPersonalizzaByAlarm(ISystemFunction selectedItem, string title, IEnumerable<Expression<Func<Realm, IQueryable<RealmObject>>>> leftItems)
        {
            var token = new NavigationToken(
                ((ByMeLib.DataModel.SettingItemModel)selectedItem).ToUnmanaged() as ByMeLib.DataModel.SettingItemModel,
                title,
                leftItems,
                null,
                () => new Widgets.CommonLandscapeView.Cameras.ByAlarm.PersonalizzaByAlarm.PersonalizzaByAlarm(),
                p: null,
                _enterConfirmationDelegate,
                _exitConfirmationDelegate);

            NavigationManager.Instance.Push(token);
        }

        public void Dispose()
        {
            _pinWidget.TryDispose();
        }
    }
}
