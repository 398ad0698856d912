/*
 * After the gateway registers, sends PICG status, nicknames and voicemail database requests in
 * turn, each only after the previous SIP reply arrives in OnMessageReceived. One
 * RegisterHooksEventArgs object, kept in LastEventArgs, carries the step, params and messenger
 * from call to call, and OnMyProgress dispatches on its Step. The INIT_STATUS reply is also stored
 * in Realm as do-not-disturb and answering-machine settings, and its parsing decides whether the
 * voicemail step sends anything.
 */
using Comm.Log;
using Comm.SIP;
using Comm.SIP.Utils;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using Xamarin.Forms;

namespace ByMeLib.Connections
{
    /// <summary>
    /// Runs the post-registration sequence for the door-entry gateway: PICG status, then nicknames,
    /// then voicemail, each step advanced by the matching SIP reply. The instance subscribes itself
    /// to the Drataza engine on construction and unsubscribes once the sequence finishes.
    /// </summary>
    public class VgipRegistrationHooks : IVideoGatewayRegistrationHooks, IDratazaListener, ISipMessageHandler
    {
        /// <summary>
        /// Starts false and is set true only after an INIT_STATUS reply parses; while false, the
        /// Mailbox step sends no request and ends the sequence at once.
        /// </summary>
        bool shouldRequestVoicemail;
        public event EventHandler<RegisterHooksEventArgs> HooksDone;
        void Handle_HooksDone(object sender, RegisterHooksEventArgs e) => HooksDone?.Invoke(sender, e);
        /// <summary>
        /// Private progress event; OnRegistration assigns a new handler rather than adding one, so
        /// repeated registrations keep a single subscriber. It is invoked only from the AllDone
        /// step and cleared by CleanupAfterSelf, after which that invocation does nothing.
        /// </summary>
        event EventHandler<RegisterHooksEventArgs> MyProgress;
        string UseDomain;
        /// <summary>
        /// The args of the running sequence; replies update and resend this same object. Null means
        /// no sequence is running, and OnMessageReceived then ignores every message.
        /// </summary>
        RegisterHooksEventArgs LastEventArgs;

        public VgipRegistrationHooks()
        {
            GetDratazaManager().GetDratazaEngine().AddDratazaListener(this);
            GetDratazaManager().GetDratazaEngine().AddSipMessageHandler(this);
        }

        // Required by abstract interface IVideoGatewayRegistrationHooks
        public void OnRegistration(RegistrationStatePcl statePCL, string message)
        {
            // Only an Ok state starts the sequence. LastEventArgs is cleared first so replies
            // arriving before PerformHooks runs on the main thread are dropped.
            if (statePCL.State == RegistrationStateValues.Ok)
            {
                LastEventArgs = null;
                UseDomain = statePCL.Domain;
                MyProgress = new EventHandler<RegisterHooksEventArgs>(OnMyProgress);
                Device.BeginInvokeOnMainThread(PerformHooks);
            }
        }

        /// <summary>
        /// Queued on the main thread from the Finished branch, so it runs after HooksDone handlers
        /// have returned.
        /// </summary>
        void CleanupAfterSelf()
        {
            GetDratazaManager().GetDratazaEngine().RemoveDratazaListener(this);
            GetDratazaManager().GetDratazaEngine().RemoveSipMessageHandler(this);
            MyProgress = null;
            LastEventArgs = null;
        }

        /// <summary>
        /// Entered from PerformHooks, from Mailbox when voicemail is skipped, from each handled
        /// reply and from MyProgress. Exceptions are only traced, so a failing step leaves the
        /// sequence waiting for a reply.
        /// </summary>
        void OnMyProgress(object sender, RegisterHooksEventArgs e)
        {
            if (e == null)
            {
                LogBroker.Instance.TraceDebug("RegisterHooksEventArgs is null");
                return;
            }

            try
            {
                LastEventArgs = e;
                if (e.Finished)
                {
                    // Success is derived from the step, so a sequence finished at any step other
                    // than AllDone reports failure.
                    e.Success = e.Step == RegistrationHooksProgress.AllDone;
                    Handle_HooksDone(this, e);
                    Device.BeginInvokeOnMainThread(CleanupAfterSelf);
                    return;
                }

                // Request steps send a message and return; the next step arrives through
                // OnMessageReceived. AllDone marks the args Finished and re-enters through
                // MyProgress, which takes the Finished branch above.
                switch (e.Step)
                {
                    case RegistrationHooksProgress.PicsStatus:
                        PicgStatus(e);
                        break;
                    case RegistrationHooksProgress.Nicknames:
                        Nicknames(e);
                        break;
                    case RegistrationHooksProgress.Mailbox:
                        Mailbox(e);
                        break;
                    case RegistrationHooksProgress.AllDone:
                        e.Finished = true;
                        MyProgress?.Invoke(this, e);
                        break;
                }
            }
            catch (Exception ex)
            {
                Comm.Common.Utils.TraceException(ex);
            }
        }

        #region IDratazaListener
        public void OnError(ErrorTypes type) {}
        #endregion

        #region IDratazaListener
        public void OnCall(CallArgs args) {}
        #endregion

        public IDratazaManager GetDratazaManager()
        {
            return DependencyService.Get<IDratazaManager>();
        }

        /// <summary>
        /// Builds fresh args at the PicsStatus step and starts the sequence; OnRegistration queues
        /// it on the main thread.
        /// </summary>
        public void PerformHooks()
        {
            LogBroker.Instance.TraceDebug("VGIP Reg Hooks - PerformHooks()");
            IDratazaMessenger messenger = GetDratazaManager().GetDratazaMessenger();
            MessengerParams messengerParams = GetParams();
            RegisterHooksEventArgs e = new RegisterHooksEventArgs
            {
                Success = false,
                Finished = false,
                Step = RegistrationHooksProgress.PicsStatus,
                Params = messengerParams,
                Messenger = messenger
            };
            OnMyProgress(this, e);
        }

        /// <summary>
        /// Takes the first video door-entry device and, when it has an SFE_Sip_Address state, uses
        /// its value as MyAptSgaSipId; otherwise that field stays unset. The Realm is disposed
        /// whatever happens.
        /// </summary>
        MessengerParams GetParams()
        {
            MessengerParams p = new MessengerParams();
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                p.UseDomain = UseDomain;
                p.RefereeSipId = "60001";
                var monitorDevice = Queries.GetVideoDoorEntrySystem(realm).FirstOrDefault();
                var global = monitorDevice?.States.FirstOrDefault(s => s.Sfetype == "SFE_Sip_Address");
                if (global is object)
                {
                    var id = global.Value;
                    p.MyAptSgaSipId = id;
                }
            }
            catch (Exception)
            {
                // Any lookup failure replaces the default referee id "60001" with "0"; UseDomain,
                // set before the lookup, is kept.
                p.RefereeSipId = "0";
            }
            finally
            {
                realm.TryDispose();
            }

            return p;
        }

        void PicgStatus(RegisterHooksEventArgs e)
        {
            LogBroker.Instance.TraceDebug("VGIP Reg Hooks - PICG Status");
            e.Messenger.RequestPICGStatus(e.Params);
        }

        void Nicknames(RegisterHooksEventArgs e)
        {
            LogBroker.Instance.TraceDebug("VGIP Reg Hooks - Nicknames");
            e.Messenger.RequestNicknames(e.Params);
        }

        /// <summary>
        /// When voicemail is not needed, jumps straight to AllDone with Finished set, so the
        /// re-entered OnMyProgress raises HooksDone with Success true without waiting for a reply.
        /// </summary>
        void Mailbox(RegisterHooksEventArgs e)
        {
            if (shouldRequestVoicemail)
            {
                LogBroker.Instance.TraceDebug("VGIP Reg Hooks - Mailbox");
                e.Messenger.RequestVoicemailDatabase(e.Params);
            }
            else
            {
                LogBroker.Instance.TraceInfo("No need to download VM");
                e.Step = RegistrationHooksProgress.AllDone;
                e.Finished = true;
                OnMyProgress(this, e);
            }
        }

        #region ISipMessageHandler
        /// <summary>
        /// The target step is chosen by the reply type alone, not by the current Step: INIT_STATUS
        /// moves to Nicknames, a nicknames reply to Mailbox, and a grey message whose Koala is
        /// mailbox.db to AllDone.
        /// </summary>
        public void OnMessageReceived(SipMessage sipMessage)
        {
            if (string.IsNullOrEmpty(sipMessage.Panda) || LastEventArgs == null)
            {
                LogBroker.Instance.TraceInfo($"SipMessage: {sipMessage.Text} Panda: no panda");
                return;
            }
            if ("blue".Equals(sipMessage.Panda))
            {
                LogBroker.Instance.TraceInfo($"SipMessage: {sipMessage.Text} Panda: blue");
                if (VideoGatewayHelper.IsGetInitStatusReply(sipMessage.Text))
                {
                    LastEventArgs.Step = RegistrationHooksProgress.Nicknames;
                    // Parsing happens before advancing so shouldRequestVoicemail is set by the
                    // time the Mailbox step runs.
                    ParseSgaInitStatusModel(sipMessage.Text);
                    OnMyProgress(this, LastEventArgs);
                }
                else if (VideoGatewayHelper.IsGetNicksReply(sipMessage.Text))
                {
                    LastEventArgs.Step = RegistrationHooksProgress.Mailbox;
                    OnMyProgress(this, LastEventArgs);
                }
            }
            else if ("grey".Equals(sipMessage.Panda) && "mailbox.db".Equals(sipMessage.Koala))
            {
                LogBroker.Instance.TraceInfo($"SipMessage: {sipMessage.Text} Panda: grey");
                // AllDone is set without Finished; the AllDone case in OnMyProgress sets Finished
                // and completes through MyProgress.
                LastEventArgs.Step = RegistrationHooksProgress.AllDone;
                OnMyProgress(this, LastEventArgs);
            }
        }
        #endregion

        #region ISipMessageHandler
        public void OnMessageDeliveryStatus(string messageId, bool success)
        { }

        // The gateway's replies reach their listeners through the app's SIP message handler, which
        // dispatches them (the hooks handle only the registration sequence).
        public void AddVideoGatewayMessageListener(IVideoGatewayMessageListener listener)
            => DependencyService.Get<ISipMessageHandler>()?.AddVideoGatewayMessageListener(listener);

        public void RemoveVideoGatewayMessageListener(IVideoGatewayMessageListener listener)
            => DependencyService.Get<ISipMessageHandler>()?.RemoveVideoGatewayMessageListener(listener);
        #endregion

        // Save SgaInitStatus as reply of GET(INIT_STATUS)
        void ParseSgaInitStatusModel(string text)
        {
            ByMeLib.DataModel.SgaInitStatusModel initStatus;
            ByMeLib.DataModel.SystemFunctionData sfDnd;
            ByMeLib.DataModel.SystemFunctionData sfSegreteria;
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                // The JSON array is taken after the last ';'; for example "A;B;[...]" yields
                // "[...]", and text with no ';' is parsed whole. It is re-serialized without
                // formatting before FromJson.
                string[] parts = text.Split(';');
                var json1 = new JsonLoadSettings
                {
                    LineInfoHandling = LineInfoHandling.Ignore
                };
                var jsonObj = JArray.Parse(parts.Last(), json1);
                var jStr = jsonObj.ToString(Newtonsoft.Json.Formatting.None);
                initStatus = ByMeLib.DataModel.SgaInitStatusModel.FromJson(jStr);
                // Reached only when parsing and FromJson did not throw; a failure leaves the flag
                // as it was.
                shouldRequestVoicemail = true;
                
                // Fixed ids act as primary keys, so each reply overwrites the same records instead
                // of adding new ones.
                initStatus.id = "95761-SgaInitStatusModel";
                sfDnd = new ByMeLib.DataModel.SystemFunctionData
                {
                    Uid = "95875-SF_FlagDND",
                    Idsf = 95875,
                    Sftype = "SF_FlagDND",
                    Sstype = "SS_FlagDND",
                    Name = ByMeLib.Resx.AppResources.AbsentModeString
                };
                var dstate1 = new ByMeLib.DataModel.StateSFData
                {
                    Uid = $"95876-{sfDnd.Idsf}-SFE_FlagDND",
                    Idsf = 95875,
                    Sfetype = "SFE_FlagDND",
                    Value = initStatus.DndOnOff ? "1" : "0"
                };
                sfDnd.States.Add(dstate1);
                // The answering-machine function gets three states: the enable flag as "1"/"0",
                // the current timeout, and the allowed timeouts joined by commas, so values 10, 20
                // and 30 become "10,20,30".
                sfSegreteria = new ByMeLib.DataModel.SystemFunctionData
                {
                    Uid = "95877-SF_AwmSettings",
                    Idsf = 95877,
                    Sftype = "SF_AwmSettings",
                    Sstype = "SS_AwmSettings",
                    Name = ByMeLib.Resx.AppResources.RegistryString
                };
                var dstate2 = new ByMeLib.DataModel.StateSFData
                {
                    Uid = $"95878-{sfSegreteria.Idsf}-SFE_AwmEnable",
                    Idsf = 95877,
                    Sfetype = "SFE_AwmEnable",
                    Value = initStatus.MailboxOnOff ? "1" : "0"
                };
                sfSegreteria.States.Add(dstate2);
                var dstate3 = new ByMeLib.DataModel.StateSFData
                {
                    Uid = $"95879-{sfSegreteria.Idsf}-SFE_AnswerAfterSeconds",
                    Idsf = 95877,
                    Sfetype = "SFE_AnswerAfterSeconds",
                    Value = initStatus.MailboxTimeout.ToString()
                };
                sfSegreteria.States.Add(dstate3);
                var dstate4 = new ByMeLib.DataModel.StateSFData
                {
                    Uid = $"95880-{sfSegreteria.Idsf}-SFE_Braverex_AnswerAfterSeconds",
                    Idsf = 95877,
                    Sfetype = "SFE_Braverex_AnswerAfterSeconds",
                    Value = string.Join(",", initStatus.MailboxTimeoutValues)
                };
                sfSegreteria.States.Add(dstate4);

                // Save
                realm.Write(() =>
                {
                    // This will create or update existing...
                    realm.Add(initStatus, true);
                    realm.Add(sfDnd, true);
                    realm.Add(sfSegreteria, true);
                });
            }
            catch (Exception e)
            {
                // Failures are only logged; nothing is saved and the caller still advances to the
                // Nicknames step.
                LogBroker.Instance.TraceError("ParseSgaInitStatusModel() error - " + e.Message);
            }
            finally
            {
                realm.TryDispose();
            }
        }
    }

    public class RegisterHooksEventArgs : EventArgs
    {
        public bool Success { get; set; }
        public bool Finished { get; set; }
        public RegistrationHooksProgress Step { get; set; }
        public MessengerParams Params { get; set; }
        public IDratazaMessenger Messenger { get; set; }
    }
}
