/*
 * Handles a tap on a video-entryphone intercom or porter tile. It opens an OutgoingCall page,
 * connects the page's events to call actions and registers with the SIP engine for call-state
 * callbacks. DoAction builds the page and registers the listener, and the page's DisposePage event
 * undoes both. CallIntercom places the call and keeps its id so that CloseCall can end it. OnCall
 * then updates the page's panels, title and video as the call rings, streams and ends, and
 * SaveHistory records the finished call in Realm. The instance fields are shared between these
 * handlers, and the static IsActive flag is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Realms;
using Comm;
using Comm.Model;
using Comm.Common;
using Comm.Log;
using Comm.SIP;
using Newtonsoft.Json;
using Widgets.CommonLandscapeView.VideoCall.OutgoingCall;
using Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement;
using Widgets.IconWidget.ViewModels;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.MeessagesAndMissedCalls;
using ByMeLib.Resx;
using static ByMeLib.Constants;
using Color = Xamarin.Forms.Color;

namespace Widgets.Common.CommonBehaviour
{
    public class SFVideoentryphoneBehaviour : ICallBehavior, IBehavior, IDratazaListener
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        /// <summary>
        /// Id of the call whose events OnCall processes. It is null until a ringing event sets it
        /// and goes back to null on End or Error, and while it is null every call's events get
        /// through.
        /// </summary>
        private string _sipIdToHandle;
        /// <summary>
        /// Set by ReleasedByRemote. While it is set, a ringing or Paused event only records the new
        /// call id and does not show the ringing UI. End or Error clears it.
        /// </summary>
        bool _callHasBeenTransferedByRemote;

        private SfDataVideoEntryphone _sfVideoEntryphone;
        private OutgoingCall _sfVideoentryphonePage;
        private OutgoingCategory _category;
        /// <summary>
        /// Id returned by CallSip for the call this behaviour placed. CloseCall ends only this
        /// call, and the field is null when no such call is pending.
        /// </summary>
        private string _currentCallId;
        /// <summary>
        /// The cast to IPlantObject is unchecked. Plate items are not accepted here, but
        /// SetCategory still maps Plate for items that come in through LeftItemTapped.
        /// </summary>
        public bool CanDoAction(EventArgsItemClicked args) =>
            ((IPlantObject)args.ClickedItem.Model).Category is ItemsCategory.VideoentryphoneIntercom or ItemsCategory.Porter;

        /// <summary>
        /// Static, so every instance shares it. It is true from a handled ringing event until End
        /// or Error, and StreamsRunning updates the page only while it is true.
        /// </summary>
        public static bool IsActive { get; set; }

        /// <summary>
        /// The order matters: the page is created first, so that SetCategory can pass the category
        /// on to it, and the listener is registered before the page is pushed.
        /// </summary>
        public void DoAction(EventArgsItemClicked args)
        {
            _sfVideoEntryphone = args.ClickedItem.Model as SfDataVideoEntryphone;
            _sfVideoentryphonePage = new OutgoingCall(_sfVideoEntryphone, this, new Command(LeftItemTapped), false);
            _sfVideoentryphonePage.ChangeIncomingCallAnimationVisiblity(false);
            _sfVideoentryphonePage.AcceptCall += CallIntercom;
            _sfVideoentryphonePage.CloseCall += CloseCall;
            _sfVideoentryphonePage.CloseMic += CloseMic;
            _sfVideoentryphonePage.DisposePage += SfVideoentryphonePageOnDisposePage;
            // Only SfVideoentryphonePageOnDisposePage removes this registration, so the listener
            // stays active for as long as the page is alive.
            AddDratazaListener();
            SetCategory(_sfVideoEntryphone);
            // The microphone starts enabled, and CloseMic then toggles it through ChangeMicValue.
            DratazaManager.GetDratazaEngine().SetMicValue(true);
            // The push is not awaited, so DoAction returns before navigation finishes.
            Application.Current.MainPage.Navigation.TryPushAsync(_sfVideoentryphonePage);
        }

        /// <summary>
        /// Undoes every subscription made in DoAction, and also Click, which OnCall adds. Clearing
        /// the page field makes the later null-conditional calls do nothing.
        /// </summary>
        private void SfVideoentryphonePageOnDisposePage(object sender, EventArgs e)
        {
            RemoveDratazaListener();
            IsActive = false;
            _sfVideoentryphonePage.AcceptCall -= CallIntercom;
            _sfVideoentryphonePage.CloseCall -= CloseCall;
            _sfVideoentryphonePage.CloseMic -= CloseMic;
            _sfVideoentryphonePage.DisposePage -= SfVideoentryphonePageOnDisposePage;
            _sfVideoentryphonePage.Clicked -= Click;

            _sfVideoentryphonePage = null;
        }

        /// <summary>
        /// Resolved once when the instance is created. Each use then asks it for the engine again
        /// instead of caching the engine.
        /// </summary>
        readonly IDratazaManager DratazaManager = DependencyService.Get<IDratazaManager>();
        private void AddDratazaListener()
        {
            DratazaManager.GetDratazaEngine().AddDratazaListener(this);
        }
        private void RemoveDratazaListener()
        {
            DratazaManager.GetDratazaEngine().RemoveDratazaListener(this);
        }

        private void CloseMic(object sender, EventArgs e)
        {
            DratazaManager.GetDratazaEngine().ChangeMicValue();
        }

        /// <summary>
        /// A null item or an unlisted category falls back to Intercom. For example, Porter gives
        /// OutgoingCallPorter. If no page exists yet, only the field is updated.
        /// </summary>
        private void SetCategory(ISystemFunction sFVideoentryphone)
        {
            _category = sFVideoentryphone?.Category switch
            {
                ItemsCategory.VideoentryphoneIntercom => OutgoingCategory.OutgoingCallIntercom,
                ItemsCategory.Plate => OutgoingCategory.OutgoingCallPlate,
                ItemsCategory.Porter => OutgoingCategory.OutgoingCallPorter,
                _ => OutgoingCategory.OutgoingCallIntercom,
            };
            _sfVideoentryphonePage?.SetCategory(_category);
        }

        /// <summary>
        /// Switches the page to another entryphone picked from its left list. This happens only
        /// when the engine reports no call in progress, so the target cannot change during a call.
        /// The argument must be an IconWidgetView.
        /// </summary>
        private void LeftItemTapped(object obj)
        {
            if (!DratazaManager.GetDratazaEngine().IsInCall())
            {
                var eventArgs = new EventArgsItemClicked(((Widgets.IconWidget.IconWidgetView)obj).ViewModel);

                _sfVideoEntryphone = eventArgs.ClickedItem.Model as SfDataVideoEntryphone;

                _sfVideoentryphonePage?.ResetPanels();

                if (_sfVideoentryphonePage?.Model != null)
                {
                    // The localized name is used here, while the End/Error branch of OnCall
                    // restores the plain Name.
                    _sfVideoentryphonePage.Model.Title = _sfVideoEntryphone.TryGetLocalizedName();
                }
                if (_sfVideoentryphonePage?.TitleLabel != null)
                {
                    _sfVideoentryphonePage.TitleLabel.Text = _sfVideoEntryphone.TryGetLocalizedName();
                }
                _sfVideoentryphonePage?.UpdateRightPanelIdsf(_sfVideoEntryphone.Idsf.ToString());
                _sfVideoentryphonePage?.CloseRightPanel(250);
                _sfVideoentryphonePage?.CloseBottomPanel(250);
                SetCategory(_sfVideoEntryphone);
            }
        }

        private void CloseCall(object sender, EventArgs e)
        {
            CloseCall();
        }

        /// <summary>
        /// The panels are reset even when no call id is stored. The id is cleared after termination
        /// so that a second press does not end the same call again.
        /// </summary>
        public void CloseCall()
        {
            _sfVideoentryphonePage?.ResetPanels();
            _sfVideoentryphonePage?.CloseBottomPanel(250);
            if (_currentCallId != null)
            {
                DratazaManager.GetDratazaEngine().TerminateCallWithId(_currentCallId);
                _currentCallId = null;
            }
            LogBroker.Instance.TraceDebug("terminate call pressed");
        }

        /// <summary>
        /// The address comes from SipData and falls back to Idsf when VideoGatewayHelper.IsVgip()
        /// is true. A call is placed only when the engine has no calls and the address is not
        /// empty, and anything else is logged as an error.
        /// </summary>
        private void CallIntercom(object sender, EventArgs e)
        {
            try
            {
                var sipAddress = _sfVideoEntryphone.SipData?.Value;
                if (sipAddress == null && VideoGatewayHelper.IsVgip())
                    sipAddress = _sfVideoEntryphone.Idsf.ToString();
                if (_sfVideoEntryphone != null && DratazaManager.GetDratazaEngine().CallsNb() == 0 && !DratazaManager.GetDratazaEngine().IsInCall() && !string.IsNullOrEmpty(sipAddress))
                {
                    // A separate realm is opened only to read the first porter's SIP address, and
                    // the string is read before TryDispose.
                    var realm = ByMeRealmProvider.GetRealm();
                    string sipAddressPorter = realm.GetVideoentryphonePorters().FirstOrDefault()?.SipData?.Value;
                    realm.TryDispose();
                    // When the target matches the first porter's address, CallSip is called with
                    // its extra true argument. Otherwise the plain overload is used.
                    if (sipAddressPorter != null && sipAddressPorter == sipAddress)
                    {
                        LogBroker.Instance.TraceDebug($"Call to : {sipAddress} - Porter");

                        _currentCallId = DratazaManager.GetDratazaEngine().CallSip(sipAddress, true);
                    }
                    else
                    {
                        LogBroker.Instance.TraceDebug($"Call to : {sipAddress}");

                        _currentCallId = DratazaManager.GetDratazaEngine().CallSip(sipAddress);
                    }
                }
                else
                {
                    LogBroker.Instance.TraceError("CallIntercom(): not valid value");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, and _currentCallId keeps its previous
                // value.
                LogBroker.Instance.TraceError($"{ex}");
            }
        }

        /// <summary>
        /// Engine callback for every call-state change. For example, while call "A" is being
        /// handled, a StreamsRunning event for "B" returns early, but an End event for "B" still
        /// passes and resets the page.
        /// </summary>
        public void OnCall(CallArgs e)
        {
            CallStatePCL state = e.CallState;

            string sipId = e.LCall.CallId;

            if (_sipIdToHandle != null && sipId != _sipIdToHandle && state != CallStatePCL.End && state != CallStatePCL.Error)
                return; //we need to do nothing for other calls and process only the one we are interest in

            LogBroker.Instance.TraceDebug($"Call to {_sfVideoEntryphone?.SipData?.Value} - state: {state}");

            switch (state)
            {
                // For porter calls, the video view is reset and then set again once streams are
                // running.
                case CallStatePCL.StreamsRunning:
                    if (IsActive)
                    {
                        _sfVideoentryphonePage.ChangeIncomingCallAnimationVisiblity(false);
                        if (_category == OutgoingCategory.OutgoingCallPorter)
                        {
                            _sfVideoentryphonePage.ResetDratazaVideoView();
                            _sfVideoentryphonePage.SetDratazaVideoView();
                        }
                    }
                    break;
                // The call is saved to history before the UI is restored. The page then shows the
                // plain name, clears the video, opens the left panel and closes the second left
                // panel.
                case CallStatePCL.Error:
                    case CallStatePCL.End:
                        LogBroker.Instance.TraceDebug("Call terminated");
                        SaveHistory(e.LCall);
                        _sfVideoentryphonePage.ResetRightPanel();
                        _sfVideoentryphonePage.ResetBottomPanel();
                        _sfVideoentryphonePage.ChangeIncomingCallAnimationVisiblity(false);
                        if (_sfVideoentryphonePage.TitleLabel != null)
                        {
                            _sfVideoentryphonePage.TitleLabel.FormattedText?.Spans?.Clear();
                            _sfVideoentryphonePage.TitleLabel.Text = _sfVideoEntryphone.Name;
                        }
                        _sfVideoentryphonePage.Model.Title = _sfVideoEntryphone.Name;
                        _sfVideoentryphonePage.ResetDratazaVideoView();
                        if (!_sfVideoentryphonePage.IsLeftOpen)
                        {
                            _sfVideoentryphonePage.OpenLeftPanel(250);
                        }

                        if (_sfVideoentryphonePage.IsSecondLeftOpen)
                        {
                            _sfVideoentryphonePage.CloseSecondLeftPanel(250);
                        }

                        // Clearing the handled id lets the next call's events through the filter
                        // above, and clearing the transfer mark lets the next call's ringing show.
                        IsActive = false;
                        _sipIdToHandle = null;
                        _callHasBeenTransferedByRemote = false;
                        break;
                case CallStatePCL.IncomingReceived: //no break - also IncomingReceived case
                case CallStatePCL.IncomingEarlyMedia:
                if (_callHasBeenTransferedByRemote) //go back to waiting for a ringing
                {
                    _sipIdToHandle = sipId;
                    return;
                }

                // Records the ringing call's id, so that later events from other calls are ignored
                // by the filter at the top.
                _sipIdToHandle = sipId;
                _sfVideoentryphonePage.ChangeIncomingCallAnimationVisiblity(true);
                _sfVideoentryphonePage.SetDratazaVideoView();
                IsActive = true;

                FormattedString formattedString = new FormattedString();
                // The title is built from two spans: the localized prefix in yellow, followed by
                // the entryphone name in white. The page model receives the same text as a plain
                // string.
                formattedString.Spans.Add(new Span { Text = $"{AppResources.InLineaWithText} ", ForegroundColor = UIHelper.Yellow });
                formattedString.Spans.Add(new Span { Text = _sfVideoEntryphone.Name, ForegroundColor = Color.White });

                if (_sfVideoentryphonePage.TitleLabel != null)
                    _sfVideoentryphonePage.TitleLabel.FormattedText = formattedString;
                _sfVideoentryphonePage.Model.Title = formattedString.ToString();

                // Porter calls change no panel here, so the left panel stays as it is.
                switch (_category)
                {
                    case OutgoingCategory.OutgoingCallPlate:
                        _sfVideoentryphonePage.CloseLeftPanelAndAbilitateOtherPanel(250);
                        break;
                    case OutgoingCategory.OutgoingCallIntercom:
                        _sfVideoentryphonePage.CloseLeftPanel(250);
                        break;
                }

                // Click is subscribed once, however many ringing events are handled here. It is
                // removed when the page is disposed.
                _sfVideoentryphonePage.Clicked -= Click;
                _sfVideoentryphonePage.Clicked += Click;

                break;

                case CallStatePCL.Paused:
                    if (_callHasBeenTransferedByRemote) //go back to waiting for a ringing
                    _sipIdToHandle = sipId;
                    break;
                // Marks the call as transferred, so the next ringing event only updates the
                // handled id.
                case CallStatePCL.ReleasedByRemote:
                    _callHasBeenTransferedByRemote = true;
                    break;
            }
        }

        /// <summary>
        /// Static, and uses its own realm. The finally block disposes that realm on every path,
        /// including the early returns for calls that match a stored message.
        /// </summary>
        public static void SaveHistory(CallPCL call)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                string plantUid = DataManager.Instance.MainPlantUid;
                string callId = call.CallId;
                long callDate = call.StartDate;
                // Outgoing calls are always marked read. Incoming calls are marked read only when
                // Accepted or Missed, so an incoming call with any other status stays unread.
                bool callRead = !call.IsDirectionIncoming || call.IsDirectionIncoming && (call.CallStatus == CallStatusPCL.Accepted || call.CallStatus == CallStatusPCL.Missed);
                bool isIncoming = call.IsDirectionIncoming;
                bool isAnswered = call.CallStatus == CallStatusPCL.Accepted;
                int status = (int)call.CallStatus;
                string fromSipId = call.FromSipId;
                string mediaSipId = call.MediaSipId;

                // If a video-door-entry gateway is connected, the caller is compared with the
                // video messages. Otherwise it is compared with the JSON message list in the
                // mailbox state.
                var videoDoorEntryGateway = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.VideoDoorEntry);
                if(videoDoorEntryGateway != null)
                {
                    var videoConf = realm.GetVideoDoorEntrySystem().FirstOrDefault();
                    if (videoConf != null)
                    {
                        // When the prefix state is missing, an empty prefix is used.
                        var vPrefix = videoConf.States.FirstOrDefault(s => s.Sfetype == "SFE_Sip_Address_VMPrefix")?.Value ?? "";
                        var messagesList = realm.GetAllVideoMessages().ToList();
                        // Each message maps to the prefix followed by its filename with the
                        // mailbox id stripped. For example, prefix "p", filename "7abc" and
                        // mailbox 7 give "pabc".
                        var sipIds = messagesList.Select(vm => vPrefix + StripPrefix(vm.Filename, vm.IdMailbox.ToString())).ToList();

                        // A call whose FromSipId matches a stored video message is not written to
                        // history.
                        if (sipIds.Contains(fromSipId))
                        {
                            return;
                        }
                    }
                }
                else
                {
                    var mailBox = realm.GetMailBox().FirstOrDefault();
                    if(mailBox?.States.FirstOrDefault(sfe => sfe.Sfetype == "SFE_MailBox") is {} sfState)
                    {
                        var messages = JsonConvert.DeserializeObject<List<MailBoxMessage>>(sfState.Value);
                        // The same rule applies here, using each mailbox message's Media_sipid.
                        if (messages.Select(message => message.Media_sipid).ToList().Contains(fromSipId))
                        {
                            return;
                        }
                    }
                }

                var callModel = new CallHistoryItemModel
                {
                    PlantUid = plantUid,
                    Id = callId,
                    Date = callDate,
                    Read = callRead,
                    Incoming = isIncoming,
                    Answered = isAnswered,
                    CallStatus = status,
                    FromSipId = fromSipId,
                    MediaSipId = mediaSipId,
                };

                // Keeps the first 29 items in the order GetCallHistory returns and marks the rest
                // for removal. With 35 stored items, 6 are removed and the new item brings the
                // total to 30.
                var callHistory = realm.GetCallHistory().ToList().Skip(29);

                // The removals and the insert run in one write transaction. The true argument asks
                // Realm to update an object that has the same primary key instead of adding a
                // second one.
                realm.Write(delegate ()
                {
                    foreach (var historyItem in callHistory)
                    {
                        realm.Remove(historyItem);
                    }
                    realm.Add(callModel, true);
                });
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the call is simply not recorded.
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Removes the prefix only when the target starts with it. For example, ("5x", "5") gives
        /// "x", while ("15x", "5") finds the prefix at index 1 and returns "15x" unchanged.
        /// </summary>
        private static string StripPrefix(string target, string prefix)
        {
            int index = target.IndexOf(prefix);
            return index == 0 ? target.Substring(prefix.Length) : target;
        }

        /// <summary>
        /// Toggles the left panel. Opening it first closes the second left panel if that one is
        /// open. Closing depends on the category, as in the ringing branch, and does nothing for
        /// Porter.
        /// </summary>
        private void Click(object sender, EventArgs e)
        {
            if (!_sfVideoentryphonePage.IsLeftOpen)
            {
                if (_sfVideoentryphonePage.IsSecondLeftOpen)
                    _sfVideoentryphonePage.CloseSecondLeftPanel(250);
                _sfVideoentryphonePage.OpenLeftPanel(250);
            }
            else
            {
                switch (_category)
                {
                    case OutgoingCategory.OutgoingCallPlate:
                        _sfVideoentryphonePage.CloseLeftPanelAndAbilitateOtherPanel(250);
                        break;
                    case OutgoingCategory.OutgoingCallIntercom:
                        _sfVideoentryphonePage.CloseLeftPanel(250);
                        break;
                }
            }
        }

        /// <summary>
        /// Required by IDratazaListener. Registration changes are ignored by this behaviour.
        /// </summary>
        public void OnRegistration(RegistrationStatePcl statePCL, string message)
        {
        }

        /// <summary>
        /// Engine errors are ignored here. A failed call still reaches OnCall as an Error state.
        /// </summary>
        public void OnError(ErrorTypes type)
        {
        }
    }
}
