/*
 * Handles a click on the alarm aggregator item: it asks for a PIN in a keyboard page and sends it
 * to the first connected alarm gateway. On the matching discovery reply it saves the PIN, updates
 * and registers the system functions, removes the keyboard and pushes a navigation token for the
 * alarm view. While active, it watches area records in the realm, drives the buzzer on MTS
 * devices, and opens an alarm detail page when an area reports an alarm. DoAction sets up the
 * realm, the subscriptions and the reply handler, and Dispose tears them down. Leaving the alarm
 * view goes through a confirmation popup whose accept path clears the access code and disposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;
using Comm;
using Comm.Common;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Log;
using Comm.Model;
using Realms;
using Widgets.BottomNavigation;
using Widgets.ByMeGridWidget;
using Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View;
using Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails;
using Widgets.IconWidget.ViewModels;
using Widgets.LeftTopMenuWidget;
using Widgets.PopUps;
using Xamarin.Essentials;
using Xamarin.Forms;
using EventArgs = System.EventArgs;

namespace Widgets.Common.CommonBehaviour
{
    public sealed class AlarmAggregatorBehaviour : IBehavior, IDisposable
    {
        /// <summary>
        /// Realm notification tokens created in DoAction; Dispose disposes them and sets them to
        /// null.
        /// </summary>
        private IDisposable _areasSubscriptionDisposable;
        private IDisposable _anomaliesSubscriptionDisposable;
        /// <summary>
        /// Keyboard page used for PIN entry; PinWidgetDispose detaches its handlers and clears this
        /// field.
        /// </summary>
        private ByAlarmPinKeyboard _pinWidget;
        /// <summary>
        /// Kept from DoAction so the navigation token pushed after a successful discovery can carry
        /// the clicked item's model and title.
        /// </summary>
        private EventArgsItemClicked _eventArgsItemClicked;
        /// <summary>
        /// Stored in the navigation token and called when leaving the alarm view; calling cb(true)
        /// lets the exit go ahead, and not calling it leaves the user in the view.
        /// </summary>
        private readonly NavigationToken.NavigationConfirmationDelegate _exitConfirmationDelegate;
        /// <summary>
        /// Id of the pending discovery request; replies with another id are ignored, and null means
        /// no request could be sent.
        /// </summary>
        private string _msgId;
        /// <summary>
        /// Set by the accept command and read when the confirmation popup disappears, so the exit
        /// callback runs only after accept; it is reset first so the next popup starts false.
        /// </summary>
        private bool _isPositiveButtonClicked;
        /// <summary>
        /// Blocks a second DoAction while a PIN request is open; PinWidgetDispose clears it.
        /// </summary>
        private bool _isAlarmIconAlreadyClicked;
        /// <summary>
        /// Realm opened in DoAction for the two subscriptions; it stays open until Dispose so the
        /// subscriptions built on it remain active.
        /// </summary>
        private Realm _realm;
        /// <summary>
        /// PIN as typed, held until the discovery reply succeeds and is then saved as the alarm
        /// access code.
        /// </summary>
        private string _tmpPin;
        /// <summary>
        /// Read once at construction; it selects which state name and which values mark an area as
        /// alarmed.
        /// </summary>
        private readonly bool _isSeldatix2;
        private OnAlarmDetail _pageAlarmDetail;
        private bool _errorPopUpOpen;
        /// <summary>
        /// Idsf of the area that started the MTS buzzer, 0 when none has. Example: area 5 enables
        /// its buzzer, so the field becomes 5 and the sound plays. Area 7 enabling later is ignored
        /// while the field is 5. When area 5 disables, the field returns to 0 and the sound stops.
        /// </summary>
        private int _areaIdsfBuzzerPlayed;
        
        public event EventHandler RemoveElementEvent;

        public event EventHandler AddElementEvent;
        public AlarmAggregatorBehaviour()
        {
            _isSeldatix2 = ByMeLibUtils.IsSeldatix2InPlant();
            // The delegate gets a callback cb from navigation; the exit is confirmed only by
            // calling cb(true).
            _exitConfirmationDelegate = cb =>
            {
                // When a Seldatix logout is pending, the exit skips the question: everything is
                // torn down and confirmed at once.
                if (ByMeLibUtils.ShouldLogoutFromSeldatix)
                {
                    Dispose();
                    cb(true);
                    return;
                }
                
                var alert = new ConfirmationPopUp(CreateCloseCommand(), CreateAcceptCommand(), false)
                {
                    AcceptButtonVisible = true,
                    IsAutoClosingEnabled = false,
                    IsBlurredBackground = false,
                    PopUpTitle = AppResources.ByAlarmExitTitle,
                    PopUpText = AppResources.ByAlarmExitMessage
                };
                // Declared as null first so the lambda can refer to itself and unsubscribe after
                // its single run.
                EventHandler onAlertDisappearing = null;
                onAlertDisappearing = (s, e) =>
                {
                    // Close also makes the popup disappear, but only accept has set the flag, so
                    // only accept confirms the exit.
                    if (_isPositiveButtonClicked)
                    {
                        _isPositiveButtonClicked = false;
                        cb(true);
                    }
                    
                    alert.Disappearing -= onAlertDisappearing;
                };
                alert.Disappearing += onAlertDisappearing;
                
                // The push is marshalled to the main thread because it touches the navigation
                // stack.
                MainThread.BeginInvokeOnMainThread(() => Application.Current.MainPage.Navigation.TryPushAsync(alert));
            };
        }
        
        private Command CreateAcceptCommand()
        {
            return
                new Command(() =>
                {
                    // The closed-button flag is kept false on non-MTS devices so the menu does not
                    // treat this exit as a close.
                    if(!DeviceTypeExtension.IsMts(UIMeasure.DeviceType))
                        LeftTopMenuWidget.LeftTopMenuWidget.IsClosedButtonAlarmClicked = false;

                    // Set before the popup leaves the stack, so its Disappearing handler already
                    // sees true and calls the exit callback.
                    _isPositiveButtonClicked = true;
                    MainThread.BeginInvokeOnMainThread(() =>
                        {
                            var navStack = Application.Current.MainPage.Navigation.NavigationStack;
                            // The popup is popped only when it is the top page; otherwise it is
                            // removed from the middle of the stack, so pages above it stay.
                            var confPopupPage = navStack?.FirstOrDefault(p => p is ConfirmationPopUp);
                            if (confPopupPage != null)
                            {
                                if (navStack.LastOrDefault() != null && 
                                    navStack.LastOrDefault() == confPopupPage)
                                    Application.Current.MainPage.Navigation.PopAsync();
                                else
                                    Application.Current.MainPage.Navigation.RemovePage(confPopupPage);
                            }

                          
                            // Runs after the popup is gone, on the main thread, and ends with
                            // Dispose, so this instance is torn down once the exit is accepted.
                            PositiveButtonClick();
                        });
                });
        }

        /// <summary>
        /// Create a Command for the button click
        /// </summary>
        private static Command CreateCloseCommand()
        {
            return
                new Command(() =>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // The closed-button flag is set here as well, so on non-MTS devices
                        // closing the popup counts as a close in the menu.
                        if (!DeviceTypeExtension.IsMts(UIMeasure.DeviceType))
                            LeftTopMenuWidget.LeftTopMenuWidget.IsClosedButtonAlarmClicked = true;
                        
                        var navStack = Application.Current.MainPage.Navigation.NavigationStack;
                        var confPopupPage = navStack?.FirstOrDefault(p => p is ConfirmationPopUp);
                        if (confPopupPage == null)
                            return;

                        LogBroker.Instance.TraceDebug("Alert popup accept command");

                        // When the page under the popup is the ambient view, it is removed too.
                        // Example: stack [Home, Ambient, Popup] becomes [Home, Popup], and the pop
                        // below returns to Home.
                        if (navStack.Count > 1)
                        {
                            var ambientPage = navStack[navStack.Count - 2];
                            if (ambientPage is Widgets.CommonLandscapeView.Ambient.AmbientViewWidget)
                            {
                                LogBroker.Instance.TraceDebug("Pop ambient page");
                                Application.Current.MainPage.Navigation.RemovePage(ambientPage);
                            }
                        }

                        // Pops the top page; _isPositiveButtonClicked stays false, so the
                        // Disappearing handler does not call the exit callback and the exit stays
                        // cancelled.
                        Application.Current.MainPage.Navigation.PopAsync();
                    });
                });
            
        }

        private void PositiveButtonClick()
        {
            // Undoes the registrations made after a successful discovery and forgets the access
            // code, so the next entry asks for the PIN again.
            ConnectionSetupService.Instance.UnregisterToAllSystemFunctionsByAlarm();
            DataManager.Instance.AccessCodeByAlarm = string.Empty;
            LogBroker.Instance.TraceDebug("Pin code canceled");
            // Makes the aggregator item rebuild its navigation the next time it is opened.
            NavigationStreamFactory.Navigation.Invalidate(ItemsCategory.AggregatoreAllarme);
            BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
            Dispose();
        }
        

        public bool CanDoAction(EventArgsItemClicked args)
        {
            // Claims only clicks on items in the alarm aggregator category.
            return args.ClickedItem.Model.Category == ItemsCategory.AggregatoreAllarme;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            // Repeated clicks are ignored until PinWidgetDispose clears the flag.
            if (_isAlarmIconAlreadyClicked)
                return;
            
            _eventArgsItemClicked = args;
            _isAlarmIconAlreadyClicked = true;
            
            // A keyboard left from an earlier run has its handlers detached before a new one is
            // made.
            if (_pinWidget != null)
                PinWidgetDispose();
            
            // Subscribed before the PIN is shown so the reply to the request sent from
            // PinOkClicked is not missed; Dispose unsubscribes it.
            IPConnectorBroker.Instance.OnSfDiscoveryByAlarm += SfDiscoveryByAlarm;
            _realm = ByMeRealmProvider.GetRealm();
            // Area notifications drive the alarm page and the buzzer; anomaly notifications only
            // refresh the aggregator view.
            _areasSubscriptionDisposable = Queries.GetAreas(_realm).SubscribeForNotifications(AreasSubscription);
            _anomaliesSubscriptionDisposable = Queries.GetNotMainSaiPlant(_realm).SubscribeForNotifications(AnomaliesSubscription);
            ShowPinRequest();
        }
        
        private void AnomaliesSubscription(IRealmCollection<SystemFunctionData> sender, ChangeSet changes,
            Exception error)
        {
            // Realm gives no change set on the first call, so only later changes cause a refresh.
            if (error != null || changes == null)
                return;
            
            NavigationStreamFactory.Navigation.Refresh(ItemsCategory.AggregatoreAllarme);
        }

        private void ShowPinRequest()
        {
            _pinWidget = new ByAlarmPinKeyboard();
            // The OK and Close handlers are attached in KeyboardAppearing and removed in
            // KeyboardDisappearing, so the keyboard reacts only while it is on screen.
            _pinWidget.Appearing += KeyboardAppearing;
            _pinWidget.Disappearing += KeyboardDisappearing;
            _pinWidget.Disposed += KeyboardDisposed;
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // A failed push is logged and swallowed; _isAlarmIconAlreadyClicked then stays
                    // set until the keyboard is disposed.
                    Application.Current.MainPage.Navigation.TryPushAsync(_pinWidget);
                }
                catch (Exception e)
                {
                    e.TraceException();
                }
            });
        }

        private void KeyboardDisposed(object sender, EventArgs e)
        {
            PinWidgetDispose();
        }

        private void PinWidgetDispose()
        {
            LogBroker.Instance.TraceInfo("ALARM AGGREGATOR INFO - PIN WIDGET DISPOSE");

            // Clears the guard so the next click on the alarm item can start a new PIN request.
            _isAlarmIconAlreadyClicked = false;
            _pinWidget.CloseButtonClicked -= CloseButtonClicked;
            _pinWidget.OkClicked -= PinOkClicked;
            _pinWidget.Disappearing -= KeyboardDisappearing;
            _pinWidget.Appearing -= KeyboardAppearing;
            _pinWidget.Disposed -= KeyboardDisposed;
            _pinWidget = null;
        }

        /// <summary>
        /// Gestisce la visualizzazione del pin widget.
        /// </summary>
        private void KeyboardAppearing(object s, EventArgs e)
        {
            LogBroker.Instance.TraceInfo("ALARM AGGREGATOR INFO - Appearing");
            _pinWidget.OkClicked += PinOkClicked;
            _pinWidget.CloseButtonClicked += CloseButtonClicked;
        }

        private void KeyboardDisappearing(object s, EventArgs e)
        {
            LogBroker.Instance.TraceInfo("ALARM AGGREGATOR INFO - Disappearing");
            _pinWidget.OkClicked -= PinOkClicked;
            _pinWidget.CloseButtonClicked -= CloseButtonClicked;
        }
        
        private void CloseButtonClicked(object s, EventArgs e)
        {
            if(!DeviceTypeExtension.IsMts(UIMeasure.DeviceType))
                LeftTopMenuWidget.LeftTopMenuWidget.IsClosedButtonAlarmClicked = true;
            
            // Returns to the root page on the main thread, then tears down all subscriptions and
            // the realm.
            MainThread.BeginInvokeOnMainThread(() => NavigationManager.PopToRootAsync(nameof(CloseButtonClicked)));
            Dispose();
        }
        
        /// <summary>
        /// Gestisce l'evento pinOkClick.
        /// </summary>
        private async void PinOkClicked(object sender, OkEventArgs e)
        {
            LogBroker.Instance.TraceDebug(" ByAlarm pin _okclicked() | pin: ***");
            _tmpPin = e.Pin;
            // OK stays disabled until a reply error or the error popup re-enables it, so only one
            // PIN request is pending at a time.
            _pinWidget.OkEnabled = false;
            var ipc = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g =>
                Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.ByAlarm
            );
            // Cleared first so a reply to an earlier request cannot match once a new PIN is sent.
            _msgId = null;
            if (ipc != null)
            {
                // Only an alarm gateway can check the PIN; the reply comes later through
                // SfDiscoveryByAlarm and is matched by this message id.
                var msgId = await ipc.ExecByAlarmDiscovery(e.Pin).ConfigureAwait(true);
                _msgId = msgId;
            }

            // No gateway, or no message id from it, shows the gateway error at once instead of
            // waiting for a reply.
            if (_msgId == null)
            {
                ShowErrorView();
                DataManager.Instance.AccessCodeByAlarm = string.Empty;
                LogBroker.Instance.TraceDebug("Pin code canceled");
            }
        }

        private void AreasSubscription(IRealmCollection<SystemFunctionData> sender, ChangeSet changes,
            Exception error)
        {
            if (error != null)
                return;
            
            // Each notification reads the areas from a new realm, which is disposed once the areas
            // are processed.
            var realm = ByMeRealmProvider.GetRealm();
            var areas = Queries.GetAreas(realm).ToList();
            ExecAlarmReaction(areas);
            realm.TryDispose();
        }

        private void ExecAlarmReaction(List<SystemFunctionData> areas)
        {
            
            // Find stops at the first alarmed area, so the buzzer check runs only for areas up to
            // and including that one in list order.
            if (areas.Find(area =>
            {
                var stateAreaStatus = GetStateAreaStatus(area);
                var stateBuzzerEnabled = area.States?.FirstOrDefault(el => el.Sfetype == "SFE_State_ExitTimeBuzzer");
                LogBroker.Instance.TraceDebug("ALARM: Area Name = " + area.Name);
                LogBroker.Instance.TraceDebug("ALARM: Area status value = " + stateAreaStatus?.Value);
                LogBroker.Instance.TraceDebug("ALARM: Buzzer Enabled = " + stateBuzzerEnabled?.Value?.ToLower());

                // A missing or unparsable buzzer value leaves isBuzzerEnabled false, which can
                // stop a buzzer started by this same area.
                bool.TryParse(stateBuzzerEnabled?.Value?.ToLower(), out bool isBuzzerEnabled);
                
                if (DeviceTypeExtension.IsMts(UIMeasure.DeviceType) && DataManager.IsMTSBuzzerEnabled())
                {
                    if (isBuzzerEnabled && _areaIdsfBuzzerPlayed == 0)
                    {
                        _areaIdsfBuzzerPlayed = area.Idsf;
                        DependencyService.Get<IDisplay>().PlayAlarmSound();
                    }
                    
                    else if (!isBuzzerEnabled && _areaIdsfBuzzerPlayed == area.Idsf)
                    {
                        _areaIdsfBuzzerPlayed = 0;
                        DependencyService.Get<IDisplay>().StopAlarmSound();
                    }
                }
                
                // An area without a status state is never counted as alarmed.
                return stateAreaStatus != null && IsAreaAlarmed(stateAreaStatus);
            }) != null)
            {
                // No new detail page is pushed while a detail page or a confirmation popup is
                // already on the stack, so repeated notifications open it once.
                if (!Application.Current.MainPage.Navigation.NavigationStack.Any(
                    p => p is OnAlarmDetail || p is ConfirmationPopUp)
                )
                {
                    LogBroker.Instance.TraceDebug("ALARM: Open alarm page");
                    _pageAlarmDetail = new OnAlarmDetail();
                    _pageAlarmDetail.CloseAlarmDetailEvent += Page_CloseAlarmDetailEvent;
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage.Navigation.TryPushAsync(_pageAlarmDetail);
                        if (DeviceTypeExtension.IsMts(UIMeasure.DeviceType))
                            DependencyService.Get<IDisplay>().SetDisplayOn(false);
                    });
                }
            }
        }

        private StateSFData GetStateAreaStatus(SystemFunctionData sfd)
        {
            // Seldatix 2 plants report area status under a different state name than other plants.
            var areaStatusStateName = _isSeldatix2 ? "SFE_State_AreaStatus" : "SFE_State_Status";
            return sfd.States?.FirstOrDefault(el =>
                el.Sfetype == areaStatusStateName);
        }
        
        private bool IsAreaAlarmed(StateSFData stateAreaStatus)
        {
            // Seldatix 2 values are matched by substring, so any value containing Burglar or
            // Technical counts; other plants need the whole value to equal Alarm, ignoring case.
            if (_isSeldatix2)
                return stateAreaStatus.Value.Contains("Burglar") ||
                       stateAreaStatus.Value.Contains("Technical");
            return string.Equals(stateAreaStatus.Value, "Alarm", StringComparison.CurrentCultureIgnoreCase);
        }

        private void ShowErrorView()
        {
            // While one error popup is open, later errors show nothing new.
            if (!_errorPopUpOpen)
            {
                _errorPopUpOpen = true;
                var page = new ErrorPopUp(false)
                {
                    IsAcceptButtonVisible = false,
                    IsCloseButtonVisible = false,
                    ErrorPopUpTitle_ET1 = AppResources.ByAlarmErrorTitle,
                    IsSuggestionVisible = false,
                    PopUp_ET2_Text = AppResources.ByAlarmGatewayErrorMessage,
                    IsTimeOutVisible = false,
                    B2IsVisible = false,
                    B1Text = AppResources.ConfirmationText,
                };
                EventHandler onButtonClicked = null;
                onButtonClicked = (s, e) =>
                {
                    // Dismissing the popup re-enables OK so another PIN can be sent.
                    _pinWidget.OkEnabled = true;
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage.Navigation.RemovePage(page);
                        _errorPopUpOpen = false;
                    });

                    // Both buttons share one handler, and it removes itself from both so it runs
                    // only once.
                    page.B1Cliked -= onButtonClicked;
                    page.CloseClicked -= onButtonClicked;
                };
                page.B1Cliked += onButtonClicked;
                page.CloseClicked += onButtonClicked;
                
                MainThread.BeginInvokeOnMainThread(() => Application.Current.MainPage.Navigation.TryPushAsync(page));
            }
        }

        private async void SfDiscoveryByAlarm(object sender, EventArgs e)
        {
            try
            {
                // Replies of other types give a null response and are ignored, as are replies to
                // other message ids.
                IPConnectorResponse response = (e as OnResponseArgs)?.Response;
                if (response != null && response.Msgid == _msgId)
                {
                    if (response.IsError())
                    {
                        ManageSfDiscoveryError(response.Error);
                        return;
                    }

                    // The PIN is saved only after a successful reply; the function update and
                    // registration then run in order before the view changes.
                    DataManager.Instance.AccessCodeByAlarm = _tmpPin;
                    await DataManager.Instance.UpdateSystemFunctionByAlarm(response as SFDiscoveryResponse).ConfigureAwait(false);
                    await ConnectionSetupService.Instance.RegisterToAllSystemFunctionsByTarget(response as SFDiscoveryResponse).ConfigureAwait(false);

                    // The keyboard is found on the stack rather than through _pinWidget, and is
                    // disposed and removed on the main thread.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        var confPopup =
                            Application.Current.MainPage.Navigation.NavigationStack?.FirstOrDefault(
                                p => p is ByAlarmPinKeyboard);
                        if (confPopup is ByAlarmPinKeyboard page)
                        {
                            page.TryDispose();
                            Application.Current.MainPage.Navigation.RemovePage(page);
                        }
                    });

                    var clickedItem = _eventArgsItemClicked?.ClickedItem;
                    List<Expression<Func<Realm, IQueryable<RealmObject>>>> leftQueries;
                    // The left side lists aggregators, except under Explore, where the Explore
                    // items are used instead.
                    if (NavigationManager.Instance.GetMainCategory() != ItemsCategory.Explore)
                    {
                        leftQueries = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>
                        {
                            r => Queries.GetAggregators(r)
                        };
                    }
                    else
                    {
                        leftQueries = EsploraBehavior.GetComandaBehaviorRightItemsWithoutSFs();
                    }

                    var rightQueries = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>
                    {
                        r => Queries.GetSaiPlantWithCheckOnNumberOfAreas(r),
                        r => Queries.GetAreas(r),
                        r => Queries.GetAnomaliesAlarmCommand(r)
                    };

                    // The exit confirmation delegate travels with the token, so leaving this view
                    // goes through the confirmation popup.
                    var token = new NavigationToken(clickedItem?.Model, clickedItem?.Title, leftQueries, rightQueries,
                        null, null, null, _exitConfirmationDelegate);
                    NavigationManager.Instance.Push(token, null, false);
                }
            }
            catch (Exception error)
            {
                LogBroker.Instance.TraceDebug($"SELDATIX error: {error.Message}");
                ManageSfDiscoveryError(-1);
            }
        }
        
        private void ManageSfDiscoveryError(int errorCode)
        {
            // Code -1 is not logged here, since the catch in SfDiscoveryByAlarm already logged the
            // exception message.
            if(errorCode > -1)
                LogBroker.Instance.TraceDebug($"SELDATIX error: {errorCode}");
            
            string error;
            
            // Maps reply codes to keyboard messages, for example 21 becomes the PIN error text and
            // 2 the permission-denied text; any other code shows a generic gateway error.
            switch (errorCode)
            {
                case -1:
                    error = "Timeout error";
                    break;
                    
                case 2:
                    error = AppResources.ByAlarmPermissionDenied;
                    break;
                
                case 21:
                    error = AppResources.ByAlarmPinError;
                    break;
                
                default:
                    error = "Gateway error";
                    break;
            }
            
            // If the keyboard has already been disposed, the message is dropped, but the stored
            // access code is still cleared below.
            MainThread.BeginInvokeOnMainThread(() => {
                if (_pinWidget != null)
                {
                    _pinWidget.OkEnabled = true;
                    _pinWidget.SetErrorMessage(error);
                }
            });
            
            DataManager.Instance.AccessCodeByAlarm = string.Empty;
            LogBroker.Instance.TraceDebug("Pin code canceled");
        }
        
        private void Page_CloseAlarmDetailEvent(object sender, EventArgs e)
        {
            // On MTS devices the display setting is applied again when the detail page closes.
            if (DeviceTypeExtension.IsMts(UIMeasure.DeviceType))
                DependencyService.Get<IDisplay>().SetDisplayOn(false);
            // The handler is detached and the page released, so the next alarm can open a fresh
            // detail page.
            _pageAlarmDetail.CloseAlarmDetailEvent -= Page_CloseAlarmDetailEvent;
            _pageAlarmDetail.TryDispose();
            _pageAlarmDetail = null;
        }

        public void Dispose()
        {
            _pinWidget.TryDispose();
            _pinWidget = null;
            _realm.TryDispose();
            // Unsubscribing here means replies that arrive later are not handled by this instance.
            IPConnectorBroker.Instance.OnSfDiscoveryByAlarm -= SfDiscoveryByAlarm;
            _areasSubscriptionDisposable.TryDispose();
            _areasSubscriptionDisposable = null;
            _anomaliesSubscriptionDisposable.TryDispose();
            _anomaliesSubscriptionDisposable = null;
            _pageAlarmDetail?.Dispose();
            _pageAlarmDetail = null;
        }
    }
}
