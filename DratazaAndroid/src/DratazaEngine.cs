/*
 * Wraps one native SIP core for the Android app. Init reads the configuration, picks a device type
 * from the screen, creates the core once, sets codecs and device audio, attaches the core
 * callbacks and starts a main-looper timer that drives Iterate. A gateway registration event
 * arrives at OnRegisterVideoGateway, which stores credentials in Preferences. RegisterDrataza then
 * reads them back to build or refresh a proxy config, and per-device gains are applied after it.
 * Core callbacks for call state, registration and messages become app-level objects passed to the
 * listener and message-handler collections, and each subscriber's exception is caught on its own.
 * Public call-control methods find calls by CallLog.CallId and act only in suitable call states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Comm.Common;
using Comm.SIP;
using Swordfish.NET.Collections;
using Comm.Log;
using Xamarin.Essentials;
using ByMeLib.Connections;
using ByMeLib;
using ByMeLib.DataModel;
using Comm.Model;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Database;
using DeviceType = ByMeLib.DeviceType;

namespace Drataza.Android
{
    /// <summary>
    /// Singleton reached through Instance. Most members dereference _dratazaCore without a null
    /// check, so Init must have run before they are used. In most places exceptions are caught and
    /// sent to the trace helpers instead of being thrown to callers.
    /// </summary>
    public class DratazaEngine : IDratazaEngine
    {
        /// <summary>
        /// Created lazily by Instance under Padlock. InitPadlock is a separate lock that serialises
        /// Init.
        /// </summary>
        private static DratazaEngine _instance;
        private static readonly object InitPadlock = new object();
        private static readonly object Padlock = new object();
        private Core _dratazaCore;

        /// <summary>
        /// Subscribers to call, registration and error events. Core callbacks and the iterate timer
        /// enumerate this collection, which is why a concurrent collection is used. It stays null
        /// until Init runs.
        /// </summary>
        private ConcurrentObservableCollection<IDratazaListener> _dratazaListeners;
        /// <summary>
        /// Receivers of the SIP MESSAGE requests that pass the filter in ManageMessages.
        /// </summary>
        private ConcurrentObservableCollection<ISipMessageHandler> _sipMessageHandlers;

        /// <summary>
        /// Callback table given to CreateCore. Init assigns its delegates.
        /// </summary>
        private CoreListener _coreListener;
        /// <summary>
        /// Configuration from the Android initializer. Its nullable Override values replace the
        /// built-in defaults for iterate period, echo delay, noise gate and gains.
        /// </summary>
        private DratazaConfig _config;

        /// <summary>
        /// Double-checked lock. The outer test skips locking once the engine exists. The inner test
        /// stops two threads that both saw null from each creating an engine.
        /// </summary>
        public static DratazaEngine Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (Padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new DratazaEngine();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Set from the latest OnRegisterVideoGateway event, before registration runs.
        /// </summary>
        public string CurrentSipId { get; private set; }
        public bool IsInitialized { get; private set; }
        /// <summary>
        /// Chosen by GetDeviceType in Init. It decides the device hacks, the audio mode and the
        /// gain defaults.
        /// </summary>
        public DeviceType DeviceType { get; private set; }

        /// <summary>
        /// Audio mode captured by EnableSpeakerPhone and restored by DisableSpeakerPhone. A second
        /// Enable with no Disable in between saves the already-changed in-call mode, so Disable
        /// would then restore that mode.
        /// </summary>
        private global::Android.Media.Mode _oldAudioMode;
        /// <summary>
        /// Runs under InitPadlock, so overlapping calls run one after another. The iterate loop
        /// starts last, once the core and every callback exist, because each tick calls
        /// _dratazaCore.Iterate.
        /// </summary>
        public void Init(string caName, bool isTablet)
        {
            lock (InitPadlock)
            {
                // DeviceType and _config must be set before InitDratazaCore, because
                // RegisterDeviceHacks reads both when the core is first created.
                DeviceType = GetDeviceType(isTablet);
                // Supplies the rc path, factory path, CA path and the overrides used by
                // InitDratazaCore and RegisterDeviceHacks.
                _config = new DratazaInitializerAndroid().Init(caName);
                LogBroker.Instance.TraceDebug("C# WRAPPER=4.2");
                LogBroker.Instance.TraceDebug($"Drataza version {Core.Version}");
                //Create core listener
                _coreListener = Factory.Instance.CreateCoreListener();
                // The global-state handler is attached before the core exists so that state
                // changes raised while CreateCore runs are logged. The other handlers are attached
                // after InitDratazaCore.
                _coreListener.OnGlobalStateChanged = OnGlobal;
                // Both collections must exist before InitDratazaCore and before the first iterate
                // tick, because callbacks enumerate them.
                _dratazaListeners = new ConcurrentObservableCollection<IDratazaListener>();
                _sipMessageHandlers = new ConcurrentObservableCollection<ISipMessageHandler>();
                LogBroker.Instance.TraceDebug("Before InitDratazaCore", false);
                InitDratazaCore(DratazaAndroid.AndroidContext, _config);
                LogBroker.Instance.TraceDebug("After InitDratazaCore", false);

                // These handlers are attached only after the core exists, so events raised during
                // creation reach none of them.
                _coreListener.OnCallStateChanged = OnCall;
                _coreListener.OnMessageReceived = ManageMessages;
                _coreListener.OnCallStatsUpdated = OnStats;
                _coreListener.OnRegistrationStateChanged = OnRegistration;
                _coreListener.OnConfiguringStatus = OnConfigurationStatus;

                // Connects gateway events: a video gateway registration runs
                // OnRegisterVideoGateway, and an expiry runs OnExpireVideoGateway.
                IpcClient.RegisterVideoGateway = OnRegisterVideoGateway;
                ConnectionSetupService.Instance.OnExpireVideoGateway = OnExpireVideoGateway;
                LogBroker.Instance.TraceDebug($"{nameof(IpcClient.RegisterVideoGateway)} and {ConnectionSetupService.Instance.OnExpireVideoGateway} wired in", false);               

                // Set just before the loop starts. Nothing in this class clears it.
                IsInitialized = true;

                // The tick defaults to 50 ms when the config gives no override.
                DratazaCoreIterate(_config.OverrideIterateTime ?? 50);
            }
        }

        /// <summary>
        /// Forwards an incoming SIP MESSAGE to every handler when this device is a VGIP, or when
        /// the text starts with "FP;" or is a call-read notification. Any other message is only
        /// logged as a warning.
        /// </summary>
        private void ManageMessages(Core lc, ChatRoom room, ChatMessage message)
        {
            if (VideoGatewayHelper.IsVgip() || (message?.Text != null && (message.Text.StartsWith("FP;") || VideoGatewayHelper.IsCallReadNotification(message.Text))))
            {
                foreach (var handler in _sipMessageHandlers)
                {
                    try
                    {
                        // A new SipMessage is built for each handler, so one handler changing it
                        // cannot affect the next. Recipient holds the sender's username from
                        // FromAddress, and State holds the numeric value of the library enum.
                        var sipMessage = new Comm.SIP.Utils.SipMessage
                        {
                            MessageId = message.MessageId,
                            Recipient = message.FromAddress.Username,
                            Text = message.Text,
                            Date = message.Time,
                            State = (int)message.State,
                            Panda = message.GetCustomHeader("Panda"),
                            Koala = message.GetCustomHeader("Koala")
                        };
                        handler.OnMessageReceived(sipMessage);

                    }
                    catch (Exception ex)
                    {
                        // A failing handler is logged, and the loop goes on to the remaining
                        // handlers.
                        Utils.TraceException(ex, true);
                    }                                     
                }
            }
            else
            {
                var fromAddress = message?.FromAddress?.Username;
                // Item1 of the caller info is used only as a display name in the warning.
                var peopleName = VideoGatewayHelper.GetCallerInfo(fromAddress).Item1;
                LogBroker.Instance.TraceWarning($"Someone that is not a VGIP is sending a SIP Message. Message sent by " +
                                 $"{fromAddress} {peopleName} is: {message?.Text}");
            }
        }

        public bool IsDratazaCoreNull()
        {
            return _dratazaCore == null;
        }

        /// <summary>
        /// Creates the core only when none exists. The codec choices and core properties below are
        /// applied on every call.
        /// </summary>
        private void InitDratazaCore(IntPtr context, DratazaConfig config)
        {
            // Debug level and the native log handler are turned on only when the config asks for
            // them. Nothing here turns them off again.
            if (config.EnableDebugLogs)
            {
                LoggingService.Instance.LogLevel = LogLevel.Debug;
                DratazaWrapper.setNativeLogHandler();
                LogBroker.Instance.TraceDebug($"Drataza will now print {LogLevel.Debug} logs", false);
            }

            // Init core
            if (_dratazaCore == null)
            {
                LogBroker.Instance.TraceDebug("Creating drataza core", false);
                // Receives _coreListener, so the global-state handler set in Init already sees
                // state changes raised during creation.
                _dratazaCore = Factory.Instance.CreateCore(_coreListener, config.RcPath, config.FactoryPath, new IntPtr(), context);
                LogBroker.Instance.TraceDebug("Created drataza core", false);

                // Sync writes this key to the core configuration right away.
                _dratazaCore.Config.SetInt("video", "freeze_on_error", 0);
                _dratazaCore.Config.Sync();

                // Device hacks run only for a newly created core, and they change the sound
                // section of its config.
                RegisterDeviceHacks();
            }

            // Clears the instant-message notification policy.
            _dratazaCore.ImNotifPolicy.Clear();

            // Codec order is: speex off, H264 on, PCMU and PCMA on, then opus and SILK on only
            // when the device is not a VGIP. The helpers match MIME names exactly and
            // case-sensitively, so a name that differs in case is ignored.
            DisableOrEnableAudioCodecs(new[] { "speex" }, false); // disable speex audio  codec
            DisableOrEnableVideoCodecs(new[] { "H264" }, true);  // Enable H264 Codecs
            DisableOrEnableAudioCodecs(new[] { "PCMU", "PCMA" }, true); // fallback to PCMA and PCMU
            DisableOrEnableAudioCodecs(new[] { "opus", "SILK" }, !VideoGatewayHelper.IsVgip());

            LogBroker.Instance.TraceDebug("Setting drataza core properties", false);

            // Allows up to three calls at once. CallSip and AcceptEarlyMediaWithPriority both
            // branch on how many calls exist.
            _dratazaCore.MaxCalls = 3;
            _dratazaCore.NetworkReachable = true; //Let's assume it's true since the app won't launch without it.
            _dratazaCore.RingDuringIncomingEarlyMedia = false; // No ringing sound while receiving a 183 early media message with SDP.
            _dratazaCore.VideoCaptureEnabled = false; // QRCode scanning is disabled, we don't need camera capture
            _dratazaCore.VideoPreviewEnabled = false;
            _dratazaCore.AudioAdaptiveJittcompEnabled = true; // Adaptive jitter buffer
            _dratazaCore.QrcodeVideoPreviewEnabled = false; // Qr codes are disabled, we don't need camera capture. 
            _dratazaCore.VideoDisplayEnabled = true;
            _dratazaCore.VideoAdaptiveJittcompEnabled = true; // Adaptive jitter buffer
            _dratazaCore.Ring = null; // Avoid playing the default ringtone
            // CA path from the config, used when server certificates are verified on the next
            // line.
            _dratazaCore.RootCa = config.CaPath;
            _dratazaCore.VerifyServerCertificates(true); //verify servers certificate, to use when https connections will be set-up            

            LogBroker.Instance.TraceDebug("Finished setting drataza core properties", false);
        }

        /// <summary>
        /// Takes playback first, then mic, and OnRegisterVideoGateway passes them in that order.
        /// Values are gains in dB, and negative values attenuate.
        /// </summary>
        private void SetGain(float play, float mic)
        {
            LogBroker.Instance.TraceDebug($"Setting gains: MIC = {mic}, PLAYBACK = {play}");
            _dratazaCore.MicGainDb = mic;
            _dratazaCore.PlaybackGainDb = play;
        }

        /// <summary>
        /// Stores gateway credentials under the keys that RegisterDrataza, AcceptCall, CallSip and
        /// SendSystemMessage read back. Each new event overwrites every key.
        /// </summary>
        private void SaveOnSharedPreferences(RegisterVideoGatewayEventArgs t)
        {
            Preferences.Set("sipID", t.Sipid);
            Preferences.Set("sipPassword", t.Password);
            Preferences.Set("sipDomain", t.Domain);
            Preferences.Set("sipSerialNumber", t.SerialNumber);
            Preferences.Set("sipDeviceName", t.SipDeviceName);
            Preferences.Set("sipProxy", t.Proxy);

            Preferences.Set("SipAddressMagicApt", t.SipAddressMagicApt);
            Preferences.Set("SipAddressPicg", t.SipAddressPicg);
            Preferences.Set("SipDoorLockMsgBody", t.SipDoorLockMsgBody);
        }

        /// <summary>
        /// Accepts a ringing call found by CallLog.CallId. With the default empty id, only a call
        /// whose id is the empty string matches. A missing call, or one not in IncomingReceived or
        /// IncomingEarlyMedia, is logged and ignored.
        /// </summary>
        public void AcceptCall(string callId = "")
        {
            var call = _dratazaCore?.Calls.FirstOrDefault(c => c.CallLog?.CallId == callId);
            if (call == null)
            {
                LogBroker.Instance.TraceWarning($"Call {callId} is not in dratazacore");
                return;
            }

            if (call.State != CallState.IncomingReceived && call.State != CallState.IncomingEarlyMedia)
            {
                LogBroker.Instance.TraceWarning($"Call {callId} is not in dratazacore");
                return;
            }

            try
            {
                // Params are derived from the call. IMEI and device name are added as custom
                // headers from Preferences and are empty if never saved.
                var callParams = _dratazaCore.CreateCallParams(call);

                callParams.AddCustomHeader("Mobile-IMEI", Preferences.Get("sipSerialNumber", string.Empty));
                callParams.AddCustomHeader("MyName", Preferences.Get("sipDeviceName", string.Empty));

                callParams.LowBandwidthEnabled = false;
                callParams.VideoEnabled = true;

                callParams.AudioEnabled = true;
                // Video is receive-only, while audio flows both ways.
                callParams.VideoDirection = MediaDirection.RecvOnly;
                callParams.AudioDirection = MediaDirection.SendRecv;

                call.AcceptWithParams(callParams);
            }
            catch (Exception ex)
            {
                ex.TraceException(true);
            }
        }

        /// <summary>
        /// Pauses a call only in Connected or StreamsRunning. An unknown id or any other state does
        /// nothing. A call with a null CallLog makes the lookup throw, and the exception is caught
        /// and logged.
        /// </summary>
        public void PauseCall(string callId)
        {
            try
            {
                var activeCallStates = new[] { CallState.Connected, CallState.StreamsRunning };

                var targetCall = _dratazaCore.Calls.FirstOrDefault(c => c.CallLog.CallId == callId);
                CallState? targetCallState = targetCall?.State;
                if (targetCallState != null && activeCallStates.Any(acs => acs == targetCallState.Value))
                    targetCall?.Pause();
            }
            catch (Exception ex)
            {
                ex.TraceException(true);
            }
        }

        /// <summary>
        /// Resumes only a Paused call. Unlike PauseCall there is no try block, so a null core or a
        /// call without a CallLog throws to the caller.
        /// </summary>
        public void ResumeCall(string callId)
        {
            CallState[] activeCallStates = new[] { CallState.Paused };

            var targetCall = _dratazaCore.Calls.FirstOrDefault(c => c.CallLog.CallId == callId);

            CallState? targetCallState = targetCall?.State;

            if (targetCallState != null && activeCallStates.Any(acs => acs == targetCallState.Value))
                targetCall?.Resume();
        }

        public bool GetMicValue()
        {
            return _dratazaCore.MicEnabled;
        }

        /// <summary>
        /// Flips the mic and reads the property back, so the result is the state the core actually
        /// holds.
        /// </summary>
        public bool ChangeMicValue()
        {
            _dratazaCore.MicEnabled = !_dratazaCore.MicEnabled;
            return _dratazaCore.MicEnabled;
        }

        /// <summary>
        /// Unlike GetMicValue and ChangeMicValue, this checks for a missing core first and logs
        /// instead of throwing.
        /// </summary>
        public void SetMicValue(bool value)
        {
            if (IsDratazaCoreNull())
            {
                LogBroker.Instance.TraceError("Drataza core is null. Cannot proceed!");
                return;
            }
            _dratazaCore.MicEnabled = value;
        }

        /// <summary>
        /// True whenever CurrentCall is non-null. State is a value type, so ?.State is null only
        /// when there is no current call.
        /// </summary>
        public bool IsInCall()
        {
            bool inCall = false;

            if (_dratazaCore.CurrentCall?.State != null)
            {
                inCall = true;
            }

            return inCall;
        }

        /// <summary>
        /// False for an unknown id. Otherwise the IsCallRunning extension on the state decides.
        /// </summary>
        public bool IsCallRunning(string callId)
        {
            var call = _dratazaCore.Calls.FirstOrDefault(c => c.CallLog?.CallId == callId);

            if (call == null)
                return false;

            return call.State.IsCallRunning();
        }

        /// <summary>
        /// Zero while the core has not been created.
        /// </summary>
        public int CallsNb()
        {
            return _dratazaCore?.CallsNb ?? 0;
        }

        /// <summary>
        /// Calls a SIP address.
        /// </summary>
        /// <param name="username">The address to call.</param>
        /// <param name="withVideo"></param>
        /// <param name="withAudio"></param>
        /// <returns> The drataza call Id</returns>
        public string CallSip(string username, bool withVideo = false, bool withAudio = true)
        {
            try
            {
                // Dials only when no call exists. If any call is already present, the method falls
                // through and returns null.
                if (_dratazaCore.CallsNb == 0)
                {
                    // A null from InterpretUrl, meaning an address the core cannot parse, returns
                    // null before any params are built.
                    var addr = _dratazaCore.InterpretUrl(username);

                    if (addr == null)
                        return null;

                    var callParams = _dratazaCore.CreateCallParams(null);

                    callParams.AddCustomHeader("Mobile-IMEI", Preferences.Get("sipSerialNumber", string.Empty));
                    callParams.AddCustomHeader("MyName", Preferences.Get("sipDeviceName", string.Empty));

                    // Resets any download cap left by an earlier incoming cloud call (see OnCall);
                    // 0 means no limit in libdrataza.
                    _dratazaCore.DownloadBandwidth = 0;
                    // Video is always negotiated, and withVideo only decides whether this side
                    // sends it. Example: CallSip(x) with defaults gives video RecvOnly and audio
                    // SendRecv.
                    callParams.VideoEnabled = true;

                    callParams.VideoDirection = withVideo ? MediaDirection.SendRecv : MediaDirection.RecvOnly;
                    callParams.AudioDirection = withAudio ? MediaDirection.SendRecv : MediaDirection.RecvOnly;

                    // Returns the new call's id, or null when the invite gave no call or the call
                    // has no log.
                    var call = _dratazaCore.InviteAddressWithParams(addr, callParams);

                    return call?.CallLog?.CallId;
                }
            }
            catch (Exception e)
            {
                // Every exception here is reported as an invalid username, whatever its real
                // cause.
                LogBroker.Instance.TraceDebug($"CallSip()_Android - {username} is invalid username");
                e.TraceException();
            }

            return null;
        }

        /// <summary>
        /// Saves the current audio mode, then switches to InCall on MTS devices or InCommunication
        /// elsewhere and turns on the speaker. On non-MTS devices, audio focus is dropped and then
        /// requested again as exclusive transient focus on the voice-call stream.
        /// </summary>
        public void EnableSpeakerPhone()
        {
            bool isMts = DeviceType.IsMts();
            var audioManager = (AudioManager) global::Android.App.Application.Context.GetSystemService(Context.AudioService);
            _oldAudioMode = audioManager.Mode;
            audioManager.Mode = DeviceType.IsMts() ? global::Android.Media.Mode.InCall : global::Android.Media.Mode.InCommunication;
            if (!audioManager.SpeakerphoneOn)
            {
                audioManager.SpeakerphoneOn = true;
            }

            if (!isMts)
            {
                audioManager.AbandonAudioFocus(null);
                audioManager.RequestAudioFocus(null, Stream.VoiceCall, AudioFocus.GainTransientExclusive);
            }
            // The manager wrapper is disposed after each use, and a new one is fetched on every
            // call.
            audioManager.TryDispose();
        }

        /// <summary>
        /// Restores the mode saved by EnableSpeakerPhone. If Enable never ran, _oldAudioMode still
        /// holds the enum's default value. Focus is released only on non-MTS devices, the same
        /// devices where Enable requested it.
        /// </summary>
        public void DisableSpeakerPhone()
        {
            bool isMts = DeviceType.IsMts();
            var audioManager = (AudioManager) global::Android.App.Application.Context.GetSystemService(Context.AudioService);
            audioManager.Mode = _oldAudioMode;
            
            if (audioManager.SpeakerphoneOn)
            {
                audioManager.SpeakerphoneOn = false;
            }

            if (!isMts) 
            {
                audioManager.AbandonAudioFocus(null);
            }
            audioManager.TryDispose();
        }

        /// <summary>
        /// Sends a transfer to referTo, then ends this side of the call. An unknown id does
        /// nothing.
        /// </summary>
        public void ForwardCall(string fwdCallId, string referTo)
        {
            try
            {
                var call = _dratazaCore.Calls.FirstOrDefault(lCall => lCall.CallLog.CallId == fwdCallId);

                if (call != null)
                {
                    call.Transfer(referTo);
                    call.Terminate();
                }
            }
            catch (Exception e)
            {
                LogBroker.Instance.TraceDebug($"ForwardCall()_Android - caught exception {e.Message}"); e.TraceException();
            }
        }
        /// <summary>
        /// Sends a text SIP message through the chat room between recipient and the default proxy
        /// identity. Panda and Koala headers are added only when non-empty, and device name and
        /// IMEI always. With no default proxy config the lookup throws and is logged. A null chat
        /// room sends nothing and logs nothing.
        /// </summary>
        public void SendSystemMessage(string recipient, string content, string koala, string panda)
        {
            try
            {
                Address remoteAddress = _dratazaCore.CreateAddress(recipient);
                Address localAddress = _dratazaCore.DefaultProxyConfig.IdentityAddress;                
                var chatRoom = _dratazaCore.GetChatRoom(remoteAddress, localAddress);
                if (chatRoom != null)
                {
                    LogBroker.Instance.TraceDebug($"Sending message \"{content}\" in chatroom {chatRoom} addr={recipient}");
                    var message = chatRoom.CreateMessage(content);
                    if (!string.IsNullOrEmpty(panda))
                    {
                        message.AddCustomHeader("Panda", panda);
                    }
                    if (!string.IsNullOrEmpty(koala))
                    {
                        message.AddCustomHeader("Koala", koala);
                    }
                    message.AddCustomHeader("MyName", Preferences.Get("sipDeviceName", string.Empty));
                    message.AddCustomHeader("Mobile-IMEI", Preferences.Get("sipSerialNumber", string.Empty));

                    chatRoom.SendChatMessage(message);
                    LogBroker.Instance.TraceDebug($"Successfully sent chat message");
                }
            }
            catch (Exception e)
            {
                LogBroker.Instance.TraceError($"caught exception {e.Message}");
                e.TraceException();
            }
        }

        public string CreateDratazaAddress(string id, string domain)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(domain))
            {
                throw new Exception($"Cannot create drataza address with id: {id} and domain {domain}");
            }
            var stringValue = $"sip:{id}@{domain}";
            var dratazaAddress = Factory.Instance.CreateAddress(stringValue);
            return dratazaAddress.AsString();
        }

        /// <summary>
        /// Decides whether a new incoming call may start early media. Returns false when no calls
        /// exist or when the given call id is not among them.
        /// </summary>
        public async Task<bool> AcceptEarlyMediaWithPriority(CallPCL call, bool isPlate)
        {
            if (_dratazaCore.CallsNb > 0)
            {
                var currentCall = _dratazaCore.Calls.FirstOrDefault(lCall => lCall.CallLog?.CallId == call.CallId);

                if (currentCall != null)
                {
                    // Every call other than the one asked about. An empty list means the new call
                    // is the only call.
                    var callList = _dratazaCore.Calls.Where(lCall => lCall.CallLog?.CallId != call.CallId).ToList();
                    if (callList.Count > 0)
                    {
                        // Plate mode: each other incoming call is ended, unless its caller-info
                        // Item3 is true. In that case the new call is declined as busy and false
                        // is returned. Calls ended before that caller was reached stay ended, and
                        // outgoing calls are left alone.
                        if (isPlate)
                        {
                            foreach (var oCall in callList.Where(oc => oc.Dir == CallDir.Incoming))
                            {
                                if (VideoGatewayHelper.GetCallerInfo(oCall.CallLog.FromAddress.Username).Item3)
                                {
                                    Decline(currentCall);
                                    return false;
                                }
                                oCall.Terminate();
                            }

                            // After clearing the other calls, waits seven seconds and returns true
                            // without starting early media here. ConfigureAwait(true) resumes on
                            // the captured context.
                            await Task.Delay(TimeSpan.FromSeconds(7)).ConfigureAwait(true);
                            return true;
                        }

                        // Not plate mode and another call exists: the new call is declined as
                        // busy, and the method falls through to the final false.
                        Decline(currentCall);
                    }
                    else
                    {
                        // The new call is the only call: early media starts with receive-only
                        // video and inactive audio, so the picture shows without sound.
                        var callParams = _dratazaCore.CreateCallParams(currentCall);

                        callParams.VideoEnabled = true;
                        callParams.AudioEnabled = true;

                        //no sound required => see https://www.drataza.org/technical-corner/libdrataza/incoming-calls#how-to-decline-an-incoming-call
                        callParams.VideoDirection = MediaDirection.RecvOnly;
                        callParams.AudioDirection = MediaDirection.Inactive;

                        try
                        {
                            // True only when the library accepted early media. An exception is
                            // logged and leads to false.
                            currentCall.AcceptEarlyMediaWithParams(callParams);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            ex.TraceException();
                        }
                    }
                }
                else
                {
                    LogBroker.Instance.TraceDebug($"SetViewCall()_Android, call from: {call.UsernameCaller} is not call in dratazaCore");
                }
            }

            return false;
        }

        /// <summary>
        /// Declines with Busy as the reason. A failure is logged, not thrown.
        /// </summary>
        private static void Decline(Call currentCall)
        {
            try
            {
                currentCall.Decline(Reason.Busy);
                LogBroker.Instance.TraceDebug($"SetViewCall()_Android, declining call from: {currentCall.CallLog?.FromAddress?.Username}. Busy.");
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
        }

        /// <summary>
        /// Ends the call with the given id when any call exists. A call whose CallLog or CallId is
        /// null makes the lookup throw, and that is caught and logged.
        /// </summary>
        public void TerminateCallWithId(string callId)
        {
            try
            {
                if (_dratazaCore.CallsNb > 0)
                {
                    var newCall = _dratazaCore.Calls.FirstOrDefault(lCall => lCall.CallLog.CallId.Equals(callId));
                    newCall?.Terminate();
                }
            }
            catch (Exception e)
            {
                e.TraceException();
            }
        }

        /// <summary>
        /// Snapshot of the current call in the same shape OnCall sends to listeners. Returns null
        /// when there is no current call or no core.
        /// </summary>
        public CallArgs GetLastCallArgs()
        {
            if (_dratazaCore?.CurrentCall is Call lastCall)
            {
                // StartDate is worked back from the duration in seconds: with Duration 30 it is
                // now minus 30000 ms. FromSipId is the remote party, meaning the caller for
                // incoming calls and the callee for outgoing ones. ReferCallId is filled only for
                // a Referred call.
                return new CallArgs
                    (
                    new CallPCL
                    {
                        UsernameCaller = lastCall.RemoteAddress.Username,
                        CallId = lastCall.CallLog.CallId,
                        CallStatus = MapStatus(lastCall.CallLog.Status),
                        FromSipId = lastCall.Dir == CallDir.Incoming ? lastCall.CallLog.FromAddress.Username : lastCall.CallLog.ToAddress.Username,
                        IsDirectionIncoming = lastCall.Dir == CallDir.Incoming,
                        StartDate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1000 * lastCall.CallLog.Duration,
                        MediaSipId = "",
                        Domain = lastCall.CallLog.FromAddress.Domain,
                        ReferCallId = lastCall.State == CallState.Referred ? lastCall.TransfererCall.CallLog.CallId : null
                    }
                    , (int)lastCall.State
                    , string.Empty
                    , lastCall.Params.VideoEnabled
                    );
            }
            return null;
        }

        /// <summary>
        /// Number of consecutive failed TerminateAllCalls attempts. A success resets it to 0.
        /// </summary>
        private int _nRetryTerminateCalls;
        /// <summary>
        /// Ends every call and retries by recursion after an exception. The first failure sets the
        /// counter to 1 and retries, the second to 2 and retries, the third to 3 and stops with a
        /// log line. Only a success resets the counter, so after three failures a later failing
        /// call logs without retrying.
        /// </summary>
        public void TerminateAllCalls()
        {
            try
            {
                _dratazaCore?.TerminateAllCalls();
                _nRetryTerminateCalls = 0;
            }
            catch (Exception e)
            {
                e.TraceException();
                _nRetryTerminateCalls++;
                if (_nRetryTerminateCalls < 3)
                {
                    TerminateAllCalls();
                }
                else
                {
                    LogBroker.Instance.TraceDebug($"terminate call failed after 3 attempts");
                }

            }
        }


        /// <summary>
        /// Logs the provisioning status only. The message argument is not used.
        /// </summary>
        private void OnConfigurationStatus(Core lc, ConfiguringState status, String message)
        {
            LogBroker.Instance.TraceDebug($"OnConfiguration, status: {status}");
        }

        #region Drataza states test

        /// <summary>
        /// Logs download and upload bandwidth on every stats update.
        /// </summary>
        private void OnStats(Core lc, Call call, CallStats stats)
        {
            LogBroker.Instance.TraceDebug($"Call stats: {stats.DownloadBandwidth} kbits/s / {stats.UploadBandwidth} kbits/s");
        }

        #endregion

        /// <summary>
        /// Writes device-specific echo cancellation and noise-gate settings into the core config
        /// for MTS9, MTS10 and MTS7. Other device types get only the config dump. Config override
        /// values take precedence over the built-in numbers.
        /// </summary>
        private void RegisterDeviceHacks()
        {
            LogBroker.Instance.TraceDebug("Started RegisterDeviceHacks", false);
            // MTS9 and MTS10: noise-gate and canceller keys are written only when an override is
            // set, so otherwise the core keeps its own values. The echo delay is the override or
            // 83.
            if (DeviceType == DeviceType.Mts9 || DeviceType == DeviceType.mts10)
            {
                // DEVICE HACKS <model = MTS{9,10} >
                _dratazaCore.MsFactory.addDevicesInfo(
                    "Freescale",
                    "MTSX",
                    "imx6",
                    2,
                    _config.OverrideVG2Delay ?? 83,
                    0);
                _dratazaCore.Config.SetBool("sound", "echocancellation", true);
                _dratazaCore.Config.SetString("sound", "ec_filter", "MSWebRTCAEC");

                // Same value as the one passed to addDevicesInfo above, so both places use one
                // delay.
                _dratazaCore.Config.SetInt("sound", "ec_delay", _config.OverrideVG2Delay ?? 83);
                if (_config.OverrideNoisegate != null)
                    _dratazaCore.Config.SetInt("sound", "noisegate", (int)_config.OverrideNoisegate);
                if (_config.OverrideNGThreshold != null)
                    _dratazaCore.Config.SetFloat("sound", "ng_thres", (float)_config.OverrideNGThreshold);
                if (_config.OverrideNGFloorgain != null)
                    _dratazaCore.Config.SetFloat("sound", "ng_floorgain", (float)_config.OverrideNGFloorgain);
                if (_config.OverrideEcCngDisable != null)
                    _dratazaCore.Config.SetInt("sound", "ec_cng_disable", (int)_config.OverrideEcCngDisable);
                if (_config.OverrideEcNsDisable != null)
                    _dratazaCore.Config.SetInt("sound", "ec_ns_enable", (int)_config.OverrideEcNsDisable);
                _dratazaCore.Config.Sync();
            }
            else if (DeviceType == DeviceType.mts7)
            {
                // DEVICE HACKS <model = MTS7>
                _dratazaCore.MsFactory.addDevicesInfo(
                    "SECO", "AOSP on a93", "tegra3", 0x0102,
                    _config.OverrideVG2Delay ?? 115, 0);

                // MORE HACKS
                _dratazaCore.Config.SetBool("sound", "echocancellation", true);
                // MTS7 uses the mobile WebRTC canceller variant and writes every noise-gate key,
                // using defaults where no override exists.
                _dratazaCore.Config.SetString("sound", "ec_filter", "MSWebRTCAECM");

                _dratazaCore.Config.SetInt("sound", "ec_delay", _config.OverrideVG2Delay ?? 115);
                _dratazaCore.Config.SetInt("sound", "noisegate", _config.OverrideNoisegate ?? 1);
                _dratazaCore.Config.SetFloat("sound", "ng_thres", _config.OverrideNGThreshold ?? 0.012f);
                _dratazaCore.Config.SetFloat("sound", "ng_floorgain", _config.OverrideNGFloorgain ?? 0.1f);
                _dratazaCore.Config.SetInt("sound", "ec_cng_disable", _config.OverrideEcCngDisable ?? 1);
                _dratazaCore.Config.SetInt("sound", "ec_ns_enable", _config.OverrideEcNsDisable ?? 1);
                // Sync persists the keys written above.
                _dratazaCore.Config.Sync();
            }
            LogBroker.Instance.TraceDebug("Finished RegisterDeviceHacks", false);
            // The full config is logged for every device type, after any hacks.
            LogBroker.Instance.TraceDebug($"Drataza actual config:\n{_dratazaCore.Config.Dump()}");
        }

        #region Core methods

        /// <summary>
        /// Handles every call-state change. For an incoming call, it sets a download cap that
        /// depends on the gateway connection. Then it builds a CallPCL and gives each listener its
        /// own CallArgs.
        /// </summary>
        private void OnCall(Core lc, Call lcall, CallState state, String message)
        {
            LogBroker.Instance.TraceDebug($"New call state={state} for Id={lcall.CallLog.CallId}");
            try
            {
                if (state == CallState.IncomingReceived || state == CallState.OutgoingRinging)
                {
                    switch (state)
                    {
                        case CallState.IncomingReceived:
                            IpcClient gateway = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.MobileVideoGatewayS);
                            // Only the first connected gateway of the S type is checked. The cap
                            // is 512 when that gateway uses a cloud connection, and 0 otherwise,
                            // including when no such gateway exists.
                            _dratazaCore.DownloadBandwidth = (gateway?.Connection.IsCloudConnection == true) ? 512 : 0;
                            LogBroker.Instance.TraceDebug($"Call from: {lcall.RemoteAddressAsString}");
                            break;
                        case CallState.OutgoingRinging:
                            LogBroker.Instance.TraceDebug($"Call to: {lcall.RemoteAddressAsString}");
                            break;
                    }
                }
                bool isIncoming = lcall.Dir == CallDir.Incoming;
                // Same fields as in GetLastCallArgs. Building it dereferences CallLog, the
                // addresses and, for Referred, TransfererCall. An exception here skips all
                // listeners and is caught by the outer handler.
                var callPcl = new CallPCL
                {
                    UsernameCaller = lcall.RemoteAddress.Username,
                    CallId = lcall.CallLog.CallId,
                    CallStatus = MapStatus(lcall.CallLog.Status),
                    FromSipId = isIncoming ? lcall.CallLog.FromAddress.Username : lcall.CallLog.ToAddress.Username,
                    IsDirectionIncoming = isIncoming,
                    StartDate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1000 * lcall.CallLog.Duration,
                    MediaSipId = "",
                    Domain = lcall.CallLog.FromAddress.Domain,
                    ReferCallId = lcall.State == CallState.Referred ? lcall.TransfererCall.CallLog.CallId : null
                };
                // Params are created only to read VideoEnabled for CallArgs.
                var callParams = _dratazaCore.CreateCallParams(lcall);

                foreach (var listener in _dratazaListeners)
                {
                    try
                    {
                        // A fresh CallArgs for each listener, and one listener's exception does
                        // not stop the rest.
                        listener.OnCall(new CallArgs(callPcl, (int)state, message, callParams.VideoEnabled));
                    }
                    catch (Exception ex)
                    {
                        Utils.TraceException(ex, true);
                    }
                }
            }

            catch (Exception ex)
            {
                Utils.TraceException(ex, true);
            }
        }

        /// <summary>
        /// Maps library call status to the app enum. Any status not listed becomes Unknown.
        /// </summary>
        private CallStatusPCL MapStatus(CallStatus status)
        {
            switch (status)
            {
                case CallStatus.Success:
                    return CallStatusPCL.Success;
                case CallStatus.Aborted:
                    return CallStatusPCL.Aborted;
                case CallStatus.Missed:
                    return CallStatusPCL.Missed;
                case CallStatus.Declined:
                    return CallStatusPCL.Declined;
                case CallStatus.EarlyAborted:
                    return CallStatusPCL.EarlyAborted;
                case CallStatus.AcceptedElsewhere:
                    return CallStatusPCL.AcceptedElsewhere;
                default:
                    return CallStatusPCL.Unknown;
            }
        }

        /// <summary>
        /// Enables or disables each audio payload whose MIME type is in codecs. Null or empty input
        /// returns at once. An exception from the core is logged, and any payloads after it stay
        /// unchanged.
        /// </summary>
        private void DisableOrEnableAudioCodecs(IReadOnlyCollection<string> codecs, bool enable)
        {
            if (codecs == null || codecs.Count == 0) return;

            //disable audio codecs
            try
            {
                foreach (var audioPayload in _dratazaCore.AudioPayloadTypes)
                {
                    if (codecs.Contains(audioPayload.MimeType))
                    {
                        audioPayload.Enable(enable);
                        LogBroker.Instance.TraceDebug(((enable) ? "enabled" : "disabled") + " audio codec = " + audioPayload.MimeType);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, true);
            }
        }

        /// <summary>
        /// Same as the audio helper, but over the video payload types.
        /// </summary>
        private void DisableOrEnableVideoCodecs(IReadOnlyCollection<string> codecs, bool enable)
        {
            if (codecs == null || codecs.Count == 0) return;

            //disable video codecs
            try
            {
                foreach (var videoPayload in _dratazaCore.VideoPayloadTypes)
                {
                    if (codecs.Contains(videoPayload.MimeType))
                    {
                        videoPayload.Enable(enable);
                        LogBroker.Instance.TraceDebug(((enable) ? "enabled" : "disabled") + " video codec = " + videoPayload.MimeType);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, true);
            }
        }
        #endregion

        /// <summary>
        /// Only logs. Nothing else depends on the global state.
        /// </summary>
        private void OnGlobal(Core lc, GlobalState gstate, string message)
        {
            LogBroker.Instance.TraceDebug("DRATAZA - Global state changed -> " + gstate);
        }

        /// <summary>
        /// Schedules Iterate every iterateTime ms on the main looper. The callback always returns
        /// true, so the loop never stops.
        /// </summary>
        private void DratazaCoreIterate(int iterateTime)
        {
            StartTimer(TimeSpan.FromMilliseconds(iterateTime), () =>
            {
                try
                {
                    _dratazaCore.Iterate();
                }
                catch (Exception ex)
                {
                    // A failing Iterate sends RegistrationFailed to each listener, whatever the
                    // cause. The loop keeps running, so a lasting failure repeats on every tick.
                    Utils.TraceException(ex, true);
                    foreach (var dratazaListener in _dratazaListeners)
                    {
                        try
                        {
                            dratazaListener.OnError(ErrorTypes.RegistrationFailed);
                        }
                        catch (Exception otherEx)
                        {
                            Utils.TraceException(otherEx, true);
                        }
                    }
                }
                return true;
            });
        }

        /// <summary>
        /// Runs callback on the main thread after interval. If it returns true, a new Handler is
        /// created for the next run before this one is disposed. The next delay starts only after
        /// callback returns, so the real period is interval plus callback time.
        /// </summary>
        private void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var handler = new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper);
            handler.PostDelayed(() =>
            {
                if (callback())
                {
                    StartTimer(interval, callback);
                }
                handler?.Dispose();
                handler = null;
            }, (long)interval.TotalMilliseconds);
        }

        /// <summary>
        /// Logs the registration change, saves the SIP config only on Ok, and passes the state to
        /// every listener. The library enum is cast by number to the app's RegistrationStateValues.
        /// </summary>
        private void OnRegistration(Core lc, ProxyConfig config, RegistrationState state, String message)
        {
            // With auth info present, the log shows username, domain and route. Otherwise it shows
            // the config's error fields, each guarded against null.
            AuthInfo info = config?.FindAuthInfo();

            if (info != null)
            {
                LogBroker.Instance.TraceDebug
                    (
                        $"Register, state - {state}, " +
                        "Username - " + config.FindAuthInfo().Username + ", " +
                        "domain - " + config.Domain + ", " +
                        "route - " + config.Route + ", " +
                        "message - " + message
                        );
            }
            else
            {
                LogBroker.Instance.TraceDebug(
                    $"Register, state - {state}, " +
                    $"message - {message}, " +
                    $"error {config?.Error}, " +
                    "errorInfo PHRASE:" +
                    $"{config?.ErrorInfo?.Phrase}" +
                    "/PROTOCOL:" +
                    $"{config?.ErrorInfo?.Protocol}" +
                    "/WARNINGS:" +
                    $"{config?.ErrorInfo?.Warnings}");
            }

            var registrationState = new RegistrationStatePcl
            {
                State = (RegistrationStateValues)state,
                Domain = config?.Domain,
                Proxy = config?.Route
            };

            // Only a successful registration is stored.
            if (state == RegistrationState.Ok)
            {
                DataManager.SaveVgSipConfig(registrationState);
            }

            foreach (var dratazaListener in _dratazaListeners)
            {
                try
                {
                    dratazaListener.OnRegistration(registrationState, message);
                }
                catch (Exception ex)
                {
                    Utils.TraceException(ex, true);
                }
            }
        }

        /// <summary>
        /// Reads the credentials stored by SaveOnSharedPreferences, so OnRegisterVideoGateway must
        /// have saved them first. Empty values produce a "sip:@" identity. The proxy counts as
        /// cloud when its address contains "melveto".
        /// </summary>
        public void RegisterDrataza(bool shouldUnregisterFirst)
        {
            try
            {
                //These are already put in the shared preferences when OnRegisterVideoGateway is called.
                var sipId = Preferences.Get("sipID", string.Empty);
                var password = Preferences.Get("sipPassword", string.Empty);
                var sipDomain = Preferences.Get("sipDomain", string.Empty);
                var proxy = Preferences.Get("sipProxy", string.Empty);
                var imei = Preferences.Get("sipSerialNumber", string.Empty);
                var deviceName = Preferences.Get("sipDeviceName", string.Empty);

                LogBroker.Instance.TraceDebug($"Register SIP at SERVER ADDRESS: {proxy}");

                // The new proxy counts as cloud by a substring test. The two queries below split
                // the existing proxy configs by the same test and look for one with this domain
                // and identity username.
                var isVgOnCloud = proxy.Contains("melveto");

                // comparisonResult: an existing cloud config matches this identity.
                var comparisonResult = _dratazaCore.ProxyConfigList
                        .Where(p => p.ServerAddr.Contains("melveto"))
                        .Any(config => config.Domain == sipDomain && config.IdentityAddress.Username == sipId);

                // isVgOnBackend: an existing non-cloud config matches this identity.
                var isVgOnBackend = _dratazaCore.ProxyConfigList
                        .Where(p => !p.ServerAddr.Contains("melveto"))
                        .Any(config => config.Domain == sipDomain && config.IdentityAddress.Username == sipId);

                var thereAreVgsOnBothClouds = isVgOnBackend && isVgOnCloud;
                var amIVgOnTheCloudAndThereIsAVgButNotOnTheCloud = comparisonResult && !isVgOnCloud;

                // Clears all proxy configs and auth info when asked to, or when a match exists on
                // the other side from the new proxy. Example: an existing non-cloud match plus a
                // cloud proxy makes thereAreVgsOnBothClouds true, so configs are cleared. Neither
                // refresh condition holds, so a new config is then built.
                if (shouldUnregisterFirst || thereAreVgsOnBothClouds || amIVgOnTheCloudAndThereIsAVgButNotOnTheCloud)
                {
                    LogBroker.Instance.TraceDebug("Unregister old SIP Proxy config");
                    Unregister();
                }

                var amIOnBackendAndThereIsAVgOnTheCloud = isVgOnBackend && !isVgOnCloud;
                var amIVgOnTheCloudAndThereIsAVg = comparisonResult && isVgOnCloud;
                
                // A match on the same side as the new proxy only refreshes and adds no config,
                // unless the caller asked to unregister first. These flags were computed before
                // Unregister ran.
                if (!shouldUnregisterFirst && (amIOnBackendAndThereIsAVgOnTheCloud || amIVgOnTheCloudAndThereIsAVg))
                {
                    LogBroker.Instance.TraceDebug($"the proxy is already configured. Refresh Sip Registration");
                    _dratazaCore.RefreshRegisters();
                    return;
                }
                
                // Credentials use sipDomain as both realm and domain. The auth info is added
                // before the proxy config that will use it.
                AuthInfo info = Factory.Instance.CreateAuthInfo(sipId, null, password, null, sipDomain, sipDomain);
                _dratazaCore.AddAuthInfo(info);
                
                Address addr = Factory.Instance.CreateAddress("sip:" + sipId + "@" + sipDomain);
                ProxyConfig proxyConfig = _dratazaCore.CreateProxyConfig();
                // Edit opens the config for changes and Done below commits them, so every setting
                // is placed between the two.
                proxyConfig.Edit();

                // With a stored notification token, push parameters carrying the token and domain
                // go into the contact URI and push is allowed. Without a token the config
                // registers without them.
                if (Preferences.ContainsKey(TokenKey))
                {
                    var token = Preferences.Get(TokenKey, string.Empty);
                    var tokenParam =
                        $"app-id=YOUR_FIREBASE_APP_ID;pn-type=firebase;pn-tok={token};pn-msg-str=IM_MSG;pn-call-str=IC_MSG;pn-call-snd=notes_of_the_optimistic.caf;pn-msg-snd=msg.caf;q=0.00;domain-name={sipDomain}";

                    LogBroker.Instance.TraceDebug(tokenParam);
                    proxyConfig.ContactUriParameters = tokenParam;
                    proxyConfig.PushNotificationAllowed = true;
                }

                // Cloud proxy: TLS transport, TLS port -1 with TCP and UDP at 0, and an expiry of
                // 5184000 seconds. Non-cloud: TCP at -1 with TLS and UDP at 0, and 900 seconds.
                // Both turn publish off and put the IMEI in the +sip.instance parameter.
                if (isVgOnCloud)
                {
                    addr.Transport = TransportType.Tls;
                    
                    var transports = _dratazaCore.Transports;
                    
                    transports.TcpPort = 0;
                    transports.TlsPort = -1;
                    transports.UdpPort = 0;
                    _dratazaCore.Transports = transports;
                    
                    proxyConfig.ServerAddr = $"<sip:{proxy};transport=tls>";
                    proxyConfig.Route = $"<sip:{proxy};transport=tls>";
                    proxyConfig.Expires = 5184000;
                    proxyConfig.PublishEnabled = false;
                    proxyConfig.ContactParameters = $"+sip.instance=\"<urn:uuid:{imei}>\"";
                }
                else
                {
                    addr.Transport = TransportType.Tcp;
                    var transports = _dratazaCore.Transports;

                    transports.TcpPort = -1;
                    transports.TlsPort = 0;
                    transports.UdpPort = 0;
                    _dratazaCore.Transports = transports;

                    proxyConfig.ServerAddr = $"<sip:{proxy};transport=tcp>";
                    proxyConfig.Route = $"<sip:{proxy};transport=tcp>";
                    proxyConfig.Expires = 900;
                    proxyConfig.PublishEnabled = false;
                    proxyConfig.ContactParameters = $"+sip.instance=\"<urn:uuid:{imei}>\"";
                }

                LogBroker.Instance.TraceDebug("Transports, " +
                    $"TCP: {_dratazaCore.Transports.TcpPort}, " +
                    $"TLS: {_dratazaCore.Transports.TlsPort}, " +
                    $"UDP: {_dratazaCore.Transports.UdpPort}");

                // Username and domain are set again on the parsed address after its transport was
                // changed.
                addr.Username = sipId;
                addr.Domain = sipDomain;

                proxyConfig.SetCustomHeader("Mobile-IMEI", imei);
                proxyConfig.SetCustomHeader("MyName", deviceName);
                proxyConfig.IdentityAddress = addr;
                proxyConfig.RegisterEnabled = true;
                proxyConfig.Done();

                // Added, made default, then registered. SendSystemMessage and CurrentDomain read
                // this default.
                _dratazaCore.AddProxyConfig(proxyConfig);
                _dratazaCore.DefaultProxyConfig = proxyConfig;
                _dratazaCore.RefreshRegisters();
            }
            catch (Exception e)
            {
                Utils.TraceException(e, true);
            }
        }

        /// <summary>
        /// Removes every proxy config and all auth info, then refreshes registers. A null core
        /// skips each step.
        /// </summary>
        public void Unregister()
        {
            try
            {
                _dratazaCore?.ClearProxyConfig();
                _dratazaCore?.ClearAllAuthInfo();
                _dratazaCore?.RefreshRegisters();

                LogBroker.Instance.TraceDebug($"[DRATAZA UNREGISTER COMPLETED]");
            }
            catch (Exception e)
            {
                Utils.TraceException(e, true);
            }
        }

        /// <summary>
        /// Empty string when there is no core or no default config.
        /// </summary>
        public string CurrentDomain()
        {
            return _dratazaCore?.DefaultProxyConfig?.Domain ?? "";
        }

        public string GetCurrentVideoFilter()
        {
            return _dratazaCore?.VideoDisplayFilter;
        }

        public IntPtr GetNativeWindowId()
        {
            return _dratazaCore.NativeVideoWindowId;
        }

        /// <summary>
        /// Leaves the handle alone when it is unchanged, and logs it in hex either way.
        /// </summary>
        public void SetNativeWindowId(IntPtr handle)
        {
            try
            {
                if(_dratazaCore == null)
                {
                    LogBroker.Instance.TraceWarning("Cannot set native window id. _dratazaCore is null");
                    return;
                }
                if(_dratazaCore.NativeVideoWindowId == handle)
                {
                    LogBroker.Instance.TraceDebug($"No need to set Drataza window ID. It is already 0x{handle.ToString("X")}");
                }
                else
                {
                    LogBroker.Instance.TraceDebug($"Setting Drataza window ID to 0x{handle.ToString("X")}");
                    _dratazaCore.NativeVideoWindowId = handle;
                }
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, true);
            }
        }

        /// <summary>
        /// Before Init the collection is null, so the add throws, is logged and the listener is
        /// lost. The same holds for the other three add and remove methods.
        /// </summary>
        public void AddDratazaListener(IDratazaListener dratazaListener)
        {
            try
            {
                _dratazaListeners.Add(dratazaListener);
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, true);
            }
        }

        public void RemoveDratazaListener(IDratazaListener dratazaListener)
        {
            try
            {
                _dratazaListeners.Remove(dratazaListener);
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, true);
            }
        }

        public void AddSipMessageHandler(ISipMessageHandler handler)
        {
            try
            {
                _sipMessageHandlers.Add(handler);
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, true);
            }
        }

        public void RemoveSipMessageHandler(ISipMessageHandler handler)
        {
            try
            {
                _sipMessageHandlers.Remove(handler);
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex, true);
            }
        }

        public string GetCurrentSipAddress()
        {
            return _dratazaCore.Identity;
        }

        /// <summary>
        /// Only reason value 4 triggers an unregister, marshalled to the main thread, where the
        /// iterate loop also runs. Every other value is ignored.
        /// </summary>
        private void OnExpireVideoGateway(int reason) // type: UnregisterVgReason
        {
            if (reason == 4)
            {
                LogBroker.Instance.TraceDebug("OnExpireVideoGateway -- Unregister SIP");
                MainThread.BeginInvokeOnMainThread(Unregister);
            }
        }

        /// <summary>
        /// Preferences key of the push token that RegisterDrataza reads.
        /// </summary>
        private const string TokenKey = "Notification_token";

        /// <summary>
        /// The preferences must be saved before RegisterDrataza, which reads them back. Gains are
        /// applied after registration regardless of its result.
        /// </summary>
        private void OnRegisterVideoGateway(RegisterVideoGatewayEventArgs e)
        {
            LogBroker.Instance.TraceDebug($"Register SIP for {e.Sipid}@{e.Domain}@{e.SerialNumber}@{e.SipDeviceName}@{e.Proxy} " +
                                          $"-- cloud? {e.IsCloudConnection} -- SipOpenDoorLock: {e.SipAddressPicg}:{e.SipDoorLockMsgBody}");
            // Set before anything is stored or registered.
            CurrentSipId = e.Sipid;
            SaveOnSharedPreferences(e);
            RegisterDrataza(e.ShouldUnregister);

            // Gains start at 0 dB. For M4 and S gateways a per-device default applies unless the
            // config overrides it, and any other gateway type keeps 0 for both. Example: an S
            // gateway on mts7 with no overrides gives mic 4 and playback -2, applied as
            // SetGain(-2, 4).
            var micGain = 0f;
            var playGain = 0f;
            switch (e.GatewayType)
            {
                case Gateway.GatewayTypes.MobileVideoGatewayM4:
                    switch (DeviceType)
                    {      
                        case DeviceType.Mts9: micGain = _config.OverrideVGMicGain ?? -2f; playGain = _config.OverrideVGSpeakerGain ?? 6f; break;
                        case DeviceType.mts10: micGain = _config.OverrideVGMicGain ?? -2f; playGain = _config.OverrideVGSpeakerGain ??8f; break;
                        case DeviceType.mts7: micGain = _config.OverrideVGMicGain ?? 1f; playGain = _config.OverrideVGSpeakerGain ?? 5f; break;
                        default: micGain = _config.OverrideVGMicGain ?? 5f; playGain = _config.OverrideVGSpeakerGain ?? 0f; break;
                    }
                    break;
                case Gateway.GatewayTypes.MobileVideoGatewayS:
                    switch (DeviceType)
                    {
                        case DeviceType.Mts9: micGain = _config.OverrideVGMicGain ?? -1f; playGain = _config.OverrideVGSpeakerGain ?? 6f; break;
                        case DeviceType.mts10: micGain = _config.OverrideVGMicGain ?? 1f; playGain = _config.OverrideVGSpeakerGain ?? 6f; break;
                        case DeviceType.mts7: micGain = _config.OverrideVGMicGain ?? 4f; playGain = _config.OverrideVGSpeakerGain ?? -2f; break;
                        default: micGain = _config.OverrideVGMicGain ?? 5f; playGain = _config.OverrideVGSpeakerGain ?? 0f; break;
                    }
                    break;
                default:
                    break;
            }
            SetGain(playGain, micGain);
        }

        /// <summary>
        /// Picks the device type from screen height and horizontal dpi, then from the tablet aspect
        /// ratio. Any exception returns mts10.
        /// </summary>
        public static DeviceType GetDeviceType(bool isTablet)
        {
            var defaultDevice = DeviceType.mts10;

            try
            {
                var metrics = new DisplayMetrics();
                var windowManager = global::Android.App.Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();

                windowManager.DefaultDisplay.GetMetrics(metrics);

                int height = metrics.HeightPixels;
                int width = metrics.WidthPixels;
                // The cast truncates dpi: 159.7 becomes 159, which still passes the > 158 test
                // below.
                int xdpi = (int)metrics.Xdpi;
                int ydpi = (int)metrics.Ydpi;
                metrics.TryDispose();
                windowManager.TryDispose();

                LogBroker.Instance.TraceDebug($"Screen info: w={width}px h={height}px Xppi={xdpi} Yppi={ydpi}", false);
                // Height 480 at exactly 160 dpi is Mts9. Height 600 is mts10 above 158 dpi and
                // mts7 below 120. A 600-pixel screen between 120 and 158 dpi, or any tablet, falls
                // through.
                switch (height)
                {
                    case 480:
                        if (xdpi == 160 && !isTablet)
                        {
                            return DeviceType.Mts9;
                        }
                        break;
                    case 600:
                        if (xdpi > 158 && !isTablet)
                        {
                            return DeviceType.mts10;
                        }
                        if (xdpi < 120 && !isTablet)
                        {
                            return DeviceType.mts7;
                        }
                        break;
                }

                if (isTablet)
                {                            
                    // Exact float comparison: only a ratio equal to 4f/3 gives Tablet, and
                    // anything else gives StandardTablet.
                    return GetAspectRatio(isTablet) == 4f / 3 ? DeviceType.Tablet : DeviceType.StandardTablet;
                }

                // Non-tablet screens that matched none of the cases above.
                return DeviceType.CustomizedAndroid;
            }
            catch
            {
                return defaultDevice;
            }
        }


        /// <summary>
        /// Width over height, with the nav bar added to height. Both sides are scaled by density,
        /// which cancels in the ratio except in the nav bar term.
        /// </summary>
        private static float GetAspectRatio(bool isTablet)
        {
            var metrics = new DisplayMetrics();
            var ctx = global::Android.App.Application.Context;
            var windowManager = ctx.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();

            windowManager.DefaultDisplay.GetMetrics(metrics);
            float height = metrics.HeightPixels * metrics.Density;
            float width = metrics.WidthPixels * metrics.Density;

            var navBarHeight = GetNavBarHeight(ctx, metrics.Density, isTablet) * metrics.Density;
            if (navBarHeight > 0)
            {
                height += navBarHeight;
            }
            metrics.TryDispose();
            windowManager.TryDispose();
            return width / height;
        }

        /// <summary>
        /// Looks up the platform dimension for the nav bar. In portrait it is the bar height; in
        /// landscape, tablets use the landscape height and phones use the bar width. Returns 0 when
        /// there is no bar or the resource is missing. The pixel size is multiplied by density
        /// truncated to int, so 1.5 counts as 1.
        /// </summary>
        private static int GetNavBarHeight(Context ctx, float displayDensity, bool isTablet)
        {
            if (HasNavBar())
            {
                var resources = ctx.Resources;
                var orientation = resources.Configuration.Orientation;

                int resourceId = isTablet ?
                      resources.GetIdentifier(orientation == global::Android.Content.Res.Orientation.Portrait ? "navigation_bar_height" : "navigation_bar_height_landscape", "dimen", "android")
                    : resources.GetIdentifier(orientation == global::Android.Content.Res.Orientation.Portrait ? "navigation_bar_height" : "navigation_bar_width", "dimen", "android");
                if (resourceId > 0)
                {
                    return resources.GetDimensionPixelSize(resourceId) * (int)displayDensity;
                }
            }
            return 0;
        }

        /// <summary>
        /// Compares the real display size with the app-visible size, and any extra real width or
        /// height counts as a navigation bar. The same DisplayMetrics object is reused, so the real
        /// values are read out before GetMetrics overwrites them.
        /// </summary>
        private static bool HasNavBar()
        {
            var windowManager = global::Android.App.Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            var display = windowManager.DefaultDisplay;
            var metrics = new DisplayMetrics();
            display.GetRealMetrics(metrics);
            int newHeight = metrics.HeightPixels;
            int newWidth = metrics.WidthPixels;
            display.GetMetrics(metrics);
            int oldHeight = metrics.HeightPixels;
            int oldWidth = metrics.WidthPixels;
            windowManager.TryDispose();
            display.TryDispose();
            metrics.TryDispose();

            return (newWidth - oldWidth) > 0 || (newHeight - oldHeight) > 0;
        }

        public int GetCallerIdsf()
        {
            Utils.TraceException(new NotImplementedException(), true);
            return -1;
        }

        public void SetViewCall(CallPCL lCall)
        {
            Utils.TraceException(new NotImplementedException(), true);
        }

        public string GetActiveCall()
        {
            Utils.TraceException(new NotImplementedException(), true);
            return "";
        }

        public string GetCallerName()
        {
            Utils.TraceException(new NotImplementedException(), true);
            return "";
        }

        public void RegisterCloudLite()
        {
            Utils.TraceException(new NotImplementedException(), true);
        }
    }

}
