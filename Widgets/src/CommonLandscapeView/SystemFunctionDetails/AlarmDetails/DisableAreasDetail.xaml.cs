/*
 * Shows a detail page for disarming one alarm area or the whole plant, and turns the tap on its
 * icon into gateway commands. The constructor looks up the system function by uid in the realm and
 * derives the icon and title from it. A tap rereads the item and picks between three kinds of
 * send. A single area gets one command. A plant with a Seldatix2 gateway gets one command per
 * armed area. Any other plant gets one command that carries every armed area's id. DoAction
 * responses arrive through the broker only while the page is showing, and the one matching the
 * stored message id opens the confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Log;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Models.ByAlarm;
using ByMeLib.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using ByMeLib.Database;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using ByMeLib.Models;
using Widgets.PopUps;
using Widgets.CommonLandscapeView.SystemFunctionDetails.CommonDetails.SingleActionDetail;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisableAreasDetail : ByMeContentPage, ILogoutFromSeldatix
    {
        /// <summary>
        /// Message id returned by the last SendCommand call, so each later send overwrites it;
        /// OnDoActionResponse compares incoming responses against it.
        /// </summary>
        private string _msgId;
        /// <summary>
        /// Value of the item's SFE_State_AreaId state; null when the item is missing or has no such
        /// state.
        /// </summary>
        private readonly string _areaIndex;
        private string _iconFileName;
        /// <summary>
        /// Opened in the constructor and released in Dispose; DisableArea opens and disposes its
        /// own realm instead of using this one.
        /// </summary>
        private readonly Realms.Realm _realm;
        private readonly SystemFunctionData _item;
        private IconWidgetView _actionIcon;
        /// <summary>
        /// Non-null once the confirmation has been pushed, which keeps a second matching response
        /// from pushing another one.
        /// </summary>
        private ConfirmationPopUp _popUp;

        #region ctor
        public DisableAreasDetail(string uid)
        {
            InitializeComponent();

            _realm = ByMeRealmProvider.GetRealm();
            // FirstOrDefault yields null for an unknown uid, so the steps that follow all tolerate
            // a null _item.
            _item = _realm.GetAllSfData().FirstOrDefault(sf => sf.Uid == uid);
            _areaIndex = _item?.States?.FirstOrDefault(s => "SFE_State_AreaId".Equals(s.Sfetype))?.Value;
            // Must run before SetActionIcon, which copies _iconFileName into the icon's view
            // model.
            SetIconFileName();
            SetTitle();
            NavigationPage.SetHasNavigationBar(this, false);

            SetActionIcon();
        }
        #endregion
        private void SetIconFileName()
        {
            if (_areaIndex != null)
            {
                // For example, an area id of "3" gives the icon name "SFE_area3".
                _iconFileName = $"SFE_area{_areaIndex}";
                return;
            }

            // Fallback icon for items with no area id, such as the plant-wide function.
            _iconFileName = "SFE_aree_Disattiva";
        }
        private void SetTitle()
        {
            if (_item != null)
                detailWidget.Title = _item.TryGetLocalizedName();
            else
                LogBroker.Instance.TraceError("no item found in realm db.");
        }
        private void SetActionIcon()
        {
            _actionIcon = new IconWidgetView
            {
                ViewModel = new IconWidgetViewModel
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = _iconFileName,
                    Title = AppResources.Disable,
                    IsTrasparent = false
                },

                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The command parameter is ignored; every tap runs the same disable logic.
            _actionIcon.TapCmd = new Command((_) => DisableArea());
            detailWidget.ActionIcon = _actionIcon;
        }
        private void ErrorView(string errorMessage)
        {
            var page = new ErrorPopUp(false)
            {
                IsAcceptButtonVisible = false,
                IsCloseButtonVisible = false,
                ErrorPopUpTitle_ET1 = AppResources.GenerircErrorIpconnectorT1,
                IsSuggestionVisible = false,
                PopUp_ET2_Text = errorMessage,
                IsTimeOutVisible = false,
                B2IsVisible = false,
                B1Text = AppResources.DeleteText,
            };

            // Declared as null first so the lambda can name itself and unsubscribe after its first
            // run.
            EventHandler onCloseClicked = null;
            onCloseClicked = (s, a) =>
            {
                MainThread.BeginInvokeOnMainThread(() => Navigation.RemovePage(page));
                page.B1Cliked -= onCloseClicked;
            };
            page.B1Cliked += onCloseClicked;

            MainThread.BeginInvokeOnMainThread(() => Navigation.TryPushAsync(page));
        }
        private void DisableArea()
        {
            // A fresh realm and a reread by uid make the send use the item's current states and
            // commands; this realm is disposed at the end of the method.
            var realm = ByMeRealmProvider.GetRealm();
            var item = realm.GetAllSfData().ToList().Find(sf => sf.Uid == _item?.Uid);

            if (item != null)
            {
                var seldatix2InPlant = ByMeLibUtils.IsSeldatix2InPlant();

                // Only SF_Area items and SF_SaiPlant items of the two listed subtypes send
                // anything; any other type falls through silently.
                if (item.Sftype == "SF_Area")
                    SendCommandToDisableArea(seldatix2InPlant,item);
                else if (item.Sftype == "SF_SaiPlant" && (item.Sstype == "SS_SaiPlant_All" || item.Sstype == "SS_SaiPlant_All_Seldatix2"))
                {
                    var areas = realm.GetAreas().ToList();
                    if (seldatix2InPlant)
                    {
                        // With a Seldatix2 gateway each armed area gets its own SFE_Cmd_Insert
                        // command; _msgId keeps only the last message id, so the confirmation
                        // appears when the response to that last command arrives.
                        foreach (var area in areas)
                        {
                            // An area counts as armed when it has an SFE_State_Insert state whose
                            // value is not "Dis"; areas without that state are skipped.
                            var armedState = area.States?.FirstOrDefault(s => "SFE_State_Insert".Equals(s.Sfetype));
                            if (armedState != null && armedState.Value != "Dis")
                                SendCommandToDisableArea(seldatix2InPlant,area);
                        }
                    }
                    else
                    {
                        // Without a Seldatix2 gateway all armed areas go in one SFE_Cmd_DisAll command
                        // that carries their area ids.
                        var activeAreasId = new List<string>();
                        foreach (var area in areas)
                        {
                            var armedState = area.States?.FirstOrDefault(s => "SFE_State_Insert".Equals(s.Sfetype));
                            if (armedState != null && armedState.Value != "Dis")
                            {
                                // An armed area without an SFE_State_AreaId state adds nothing to
                                // the list.
                                var areaIndexState = area.States?.FirstOrDefault(s => "SFE_State_AreaId".Equals(s.Sfetype));
                                if (areaIndexState != null)
                                    activeAreasId.Add(areaIndexState.Value);
                            }
                        }

                        // Called even when no area is armed, in which case the payload becomes
                        // "[]".
                        SendCommandToDisableAllAreas(item, activeAreasId);
                    }
                }
            }
            else
                LogBroker.Instance.TraceError("no item found in realm db.");

            realm.TryDispose();
        }
        private void SendCommandToDisableArea(bool isSeldatix2, SystemFunctionData item)
        {
            // The gateway kind picks both the command type looked up on the item and, below, the
            // payload format.
            var commandName = isSeldatix2 ? "SFE_Cmd_Insert" : "SFE_Cmd_Dis";
            var command = item?.Commands?.FirstOrDefault(c => commandName.Equals(c.Sfetype));
            // Seldatix2 expects a serialized CmdInsertValue with ModeName "Dis"; the older command
            // takes the plain text "Dis".
            var jsonString = isSeldatix2 ? new CmdInsertValue { ModeName = "Dis" }.Serialize() : "Dis";
            if (command != null)
                _msgId = ConnectionSetupService.Instance.SendCommand(jsonString, command, item.GatewayUid, DataManager.Instance.AccessCodeByAlarm, true);
            else
                LogBroker.Instance.TraceError("AREABEHAVIOR: No command " + commandName + " found for this Item");
        }
        private void SendCommandToDisableAllAreas(SystemFunctionData item, List<string> activeAreasId)
        {
            // Area ids "1" and "3" give the payload "[1,3]"; the ids are joined without quotes.
            var jsonString = $"[{string.Join(",", activeAreasId)}]";

            var command = item?.Commands?.FirstOrDefault(c => "SFE_Cmd_DisAll".Equals(c.Sfetype));
            if (command != null)
                _msgId = ConnectionSetupService.Instance.SendCommand(jsonString, command, item.GatewayUid, DataManager.Instance.AccessCodeByAlarm, true);
            else
                LogBroker.Instance.TraceError("AREABEHAVIOR: No command SFE_Cmd_DisAll found for this Item");
        }
        private void OnDoActionResponse(object sender, EventArgs e)
        {
            // The broker raises plain EventArgs, so anything that is not an OnResponseArgs
            // carrying a DoActionResponse is ignored.
            if (!(e is OnResponseArgs args))
                return;

            if (!(args.Response is DoActionResponse resp))
                return;

            // The error check comes before the message id comparison, so a nonzero error on any
            // DoAction response received while the page is showing opens the error popup.
            if (resp.Error != 0)
            {
                // A code defined in ErrorCodes is shown by its member name; any other code gets a
                // fixed text.
                if (Enum.IsDefined(typeof(ErrorCodes), resp.Error))
                {
                    ErrorCodes errorEnumCode = (ErrorCodes)resp.Error;
                    var errorMessage = errorEnumCode.ToString();

                    ErrorView(errorMessage);
                }
                else
                {
                    ErrorView("Qualcosa è andato storto");
                }
                return;
            }

            // With per-area sends, responses to the earlier commands no longer match _msgId and do
            // not open the confirmation.
            if (args.Response.Msgid.Equals(_msgId))
            {
                OpenConfirmationPopUp();
            }
        }
        private void OpenConfirmationPopUp()
        {
            // Runs when the confirmation finishes. It closes the popup and then this page, and
            // releases the page's resources.
            var acceptCommand = new Command(() =>
            {
                //disposing ConfirmationPopUp and WindowsPage
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    if (_popUp != null)
                    {
                        // The first pop removes the confirmation. After a 250 ms pause the second
                        // pop removes this detail page.
                        await Navigation.PopAsync().ConfigureAwait(true);
                        _popUp.TryDispose();
                    }
                    await Task.Delay(250).ConfigureAwait(true);
                    await Navigation.PopAsync().ConfigureAwait(true);
                    Dispose();
                });
            });

            // A second matching response does nothing while a confirmation already exists.
            if (_popUp == null)
            {
                var topTitle = new List<(string, Color)>
                {
                    (AppResources.ByAlarmAlarmDisarmed, UIHelper.Yellow)
                };
                // The accept button is hidden and auto closing is enabled.
                _popUp = new ConfirmationPopUp(acceptCommand, null)
                {
                    ForceTopBar = true,
                    PopUpColoredTitle = topTitle,
                    IsAutoClosingEnabled = true,
                    AcceptButtonVisible = false,
                    IsBlurredBackground = true,
                    IsBlurredBgCached = false,
                };
                MainThread.BeginInvokeOnMainThread(() => Navigation.TryPushAsync(_popUp));
            }
        }
        /// <summary>
        /// The page is removed from the main page's navigation stack instead of popped, so it is
        /// taken out wherever it sits in the stack.
        /// </summary>
        private void DetailWidget_CloseButtonEvent(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.RemovePage(this);
            });

            // Runs right away, while the removal itself is queued on the main thread.
            Dispose();
        }


        #region protected methods
        protected override bool OnBackButtonPressed()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.RemovePage(this);
            });

            Dispose();
            // The removal is the back's whole work: the base handling would take the back on to the
            // page below, or the activity, and close the app.
            return true;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribed here and unsubscribed in OnDisappearing, so responses are handled only
            // while the page is visible, and a page that was removed keeps no reference in the
            // broker.
            IPConnectorBroker.Instance.OnDoAction += OnDoActionResponse;
            detailWidget.CloseButtonEvent += DetailWidget_CloseButtonEvent;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            detailWidget.CloseButtonEvent -= DetailWidget_CloseButtonEvent;
            IPConnectorBroker.Instance.OnDoAction -= OnDoActionResponse;
        }
        #endregion

        /// <summary>
        /// Releases the icon and the page's realm. Clearing _popUp lets a later response build a
        /// new confirmation.
        /// </summary>
        public override void Dispose()
        {
            _actionIcon.TryDispose();
            _popUp = null;
            _realm.TryDispose();
        }

    }
}
