/*
 * Helpers for a video door entry gateway: opening a door lock either by sending a SIP actuator
 * message through the Drataza messenger or by sending a key button command over the IP connection,
 * classifying incoming gateway text messages by prefix or regex, building MessengerParams, and
 * resolving caller details. Door and SIP data come from app Preferences or from system functions
 * read out of a Realm obtained from ByMeRealmProvider. Each method opens its own Realm and
 * disposes it before returning. GetMessengerParams is also called internally by the door-opening
 * paths, so its fallback rules shape every actuator message sent from here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using ByMeLib.Connections;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Common;
using Comm.Log;
using Comm.Model;
using Comm.SIP;
using Newtonsoft.Json;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace ByMeLib.Database
{
    public static class VideoGatewayHelper
    {
        /// <summary>
        /// Message prefixes and regex patterns used by the Is* checks below; VdesPicgIdVgip is the
        /// referee SIP id both GetMessengerParams overloads fall back to when no picg is given.
        /// </summary>
        public struct Props
        {
            public const string VdesPicgIdVgip = "60001";
            public const string NicksReplyGrep = "GET_NICKS_REPLY";
            public const string GetInitStatusGrep = "GET_INIT_STATUS_REPLY";
            public const string GetDndStatus = "DND;";
            public const string GetVoiceMailStatus = "VOICEMAIL;";
            public const string CallReadNotificationRegex = "C;.*?;READ";
            public const string MessageReadNotificationRegex = "M;.*?;READ";

            public const string MailBoxDatabaseName = "mailbox.db";
            public const string VideoMessageChangeRegex = "VM;VIDEO_MESSAGE_CHANGE;";

            public const string NickChangeRegex = "NICK_CHANGE";
            public const string NameChangeRegex = "NAME_CHANGE";
            public const string OutDoorRegex = "FP;";

            public const string AptParamsChangedRegex = "APT_PARAMS_CHANGED";
        }

        /// <summary>
        /// When a caller is given, the plate it identifies replaces plateIdsf; if no plate matches,
        /// the passed plateIdsf is kept, and nothing is opened when it ends up null.
        /// </summary>
        public static void HandleOpenDoorClickIp(string caller = null, string plateIdsf = null)
        {
            if (caller != null)
            {
                var realm = ByMeRealmProvider.GetRealm();
                var sfePlates = Queries.GetVideoentryphonePlates(realm).ToList();
                foreach (var sfePlate in sfePlates)
                {
                    // A plate without a SIP address state yields null here, so it can only match
                    // through its localized name.
                    string sipAddr = sfePlate.States?.FirstOrDefault(sf => sf.Sfetype == "SFE_Sip_Address")?.Value;
                    if (sipAddr != null && sipAddr == caller)
                    {
                        plateIdsf = sfePlate.Idsf.ToString();
                    }
                    else
                    {
                        string name = sfePlate.TryGetLocalizedName();
                        if (name != null && name == caller)
                        {
                            plateIdsf = sfePlate.Idsf.ToString();
                        }
                    }

                    // Stops at the first plate matching by SIP address or by name, so an earlier
                    // plate wins over later ones with the same name.
                    if (sipAddr == caller || sfePlate.TryGetLocalizedName() == caller)
                    {
                        break;
                    }
                }
                realm.TryDispose();
            }

            if (plateIdsf != null)
            {
                OpenDoorVgip(plateIdsf);
            }
        }

        /// <summary>
        /// Only iOS with both SIP preferences stored uses SIP; every other case falls back to the
        /// key button command over the IP connector.
        /// </summary>
        public static void HandleOpenDoorClick2F()
        {
            var sipAddressMagicApt = Preferences.Get("sipAddressMagicApt", null);
            var sipAddressPicg = Preferences.Get("SipAddressPicg", null);
            var sipDoorLockMsgBody = Preferences.Get("SipDoorLockMsgBody", null);
            if (!Constants.DeviceInfoMobile.IsIOS || sipAddressPicg == null || sipDoorLockMsgBody == null)
            { // no sip
                LogBroker.Instance.TraceDebug("SIP OpenDoorLock is not available. Trying with IpConnector");
                OpenDoorVg2FIpConnector();
                return;
            }

            try
            {
                // The stored preference strings are used as they are for the actuator address and
                // content.
                ActuatorPCL actuator = new ActuatorPCL { Name = "", ActuatorId = sipAddressPicg, Content = sipDoorLockMsgBody };
                var domain = Preferences.Get("sipDomain", null);

                // Without a stored SIP domain the default MessengerParams is sent; a null
                // sipAddressMagicApt makes the three-argument overload read the apartment SIP id
                // from the database.
                MessengerParams messengerParams = domain != null ? GetMessengerParams(domain, sipAddressPicg, sipAddressMagicApt) : default(MessengerParams);
                DependencyService.Get<IDratazaManager>().GetDratazaMessenger().SendActuatorMessage(actuator, messengerParams);
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex);
            }
        }

        /// <summary>
        /// Uses only the first key button system function and sends its SFE_Cmd_Key_Button_On
        /// command to the gateway named by its GatewayUid; a missing function or command is only
        /// logged.
        /// </summary>
        private static void OpenDoorVg2FIpConnector()
        {
            var realm = ByMeRealmProvider.GetRealm();
            SystemFunctionData system = Queries.GetKeyButtons(realm).FirstOrDefault();
            if (system != null)
            {
                string uid = system.GatewayUid;

                var command = system.Commands.FirstOrDefault(action => action.Sfetype == "SFE_Cmd_Key_Button_On");
                if (command != null)
                {
                    LogBroker.Instance.TraceDebug(" command - SFE_Cmd_Key_Button_On, to " + uid);
                    ConnectionSetupService.Instance.SendCommand("", command, uid);
                }
                else
                {
                    LogBroker.Instance.TraceDebug("no elements command SFE_Cmd_Key_Button_On");
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug("no system function command SF_Key_Button");
            }
            realm.TryDispose();
        }


        /// <summary>
        /// False when no gateway is connected; true as soon as any connected gateway's model parses
        /// as VGIP.
        /// </summary>
        public static bool IsVgip()
        {
            return ConnectionSetupService.Instance.ConnectedGateways.Any(gw =>
                                                              Gateway.ParseGatewayType(gw.Model) ==
                                                              Gateway.GatewayTypes.VGIP);
        }

        /// <summary>
        /// Plain prefix test; the text must not be null, because StartsWith on a null reference
        /// throws.
        /// </summary>
        public static bool IsGetNicksReply(string text)
        {
            return text.StartsWith(Props.NicksReplyGrep);
        }

        public static bool IsGetInitStatusReply(string text)
        {
            return text.StartsWith(Props.GetInitStatusGrep);
        }

        /// <summary>
        /// The pattern may match anywhere in the text, so "X;C;42;READ" counts through its
        /// "C;42;READ" part, while "C;READ" does not because two semicolons are required.
        /// </summary>
        public static bool IsCallReadNotification(string text)
        {
            var matches = new Regex(Props.CallReadNotificationRegex).Matches(text);
            return matches.Count != 0;
        }

        /// <summary>
        /// Same matching as the call check but for the "M;" prefix, for example "M;7;READ"; null
        /// text throws.
        /// </summary>
        public static bool IsMessageReadNotification(string text)
        {
            var matches = new Regex(Props.MessageReadNotificationRegex).Matches(text);
            return matches.Count != 0;
        }

        public static bool IsDndStatus(string text)
        {
            return text.StartsWith(Props.GetDndStatus);
        }

        public static bool IsVoiceMailStatus(string text)
        {
            return text.StartsWith(Props.GetVoiceMailStatus);
        }

        /// <summary>
        /// Builds parameters from the first stored VG SIP config's domain through the domain-only
        /// overload, so the referee is VdesPicgIdVgip; with no config the default MessengerParams
        /// is returned.
        /// </summary>
        public static MessengerParams GetMessengerParams()
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                var vGSipConfigCredentials = Queries.GetVGSipConfig(realm).FirstOrDefault();
                var messengerParams = vGSipConfigCredentials != null ? GetMessengerParams(vGSipConfigCredentials.Domain) : default(MessengerParams);
                return messengerParams;
            }
            finally
            {
                // Disposing in finally releases this Realm even when the query or the nested
                // lookup throws; the nested overload opens and disposes its own Realm.
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Builds an in-memory system function with Idsf -1 rather than reading one from the
        /// database, carrying a single state whose value is "1" or "0".
        /// </summary>
        public static SystemFunctionData BuildCloseCallForVgip(bool enabled)
        {
            // States uses collection-initializer syntax, which adds to the collection the object
            // already holds, so SystemFunctionData must create States itself.
            return new SystemFunctionData
            {
                Uid = "VGIP-CLOSECALLWITHKEY",
                Idsf = -1,
                Sftype = "SF_FlagCloseCallWithKey",
                Sstype = "SS_FlagCloseCallWithKey",
                States =
                {
                    new StateSFData
                    {
                        Idsf = -1,
                        Enable = true,
                        Sfetype = "SFE_CloseCallWithKey",
                        Value = (enabled ? "1" : "0")
                    }
                }
            };
        }

        /// <summary>
        /// On iOS the door is reached through JSON maps in Preferences; elsewhere the plate's door
        /// lock system function is looked up in the database. Both paths end in a SIP actuator
        /// message, and any missing piece makes the method return without sending.
        /// </summary>
        public static void OpenDoorVgip(string targetPlateIdsf)
        {
            if (Constants.DeviceInfoMobile.IsIOS)
            {
                // In iOS we keep the implementation with Sip
                if (targetPlateIdsf is null)
                {
                    // On iOS a null target returns here; on the database path a null target simply
                    // matches no plate, so nothing is sent.
                    return;
                }

                var sipAddressMagicApt = Preferences.Get("sipAddressMagicApt", null);
                var sipAddressPicg = Preferences.Get("SipAddressPicg", null);
                var sipDoorLockMsgBody = Preferences.Get("SipDoorLockMsgBody", null);

                if (sipAddressPicg == null || sipDoorLockMsgBody == null)
                {
                    return;
                }

                try
                {
                    // Both preferences are JSON objects keyed by plate idsf, so target "12" needs
                    // a "12" entry in the address map and in the body map; malformed JSON is
                    // caught below and traced.
                    var sipAddresses = JsonConvert.DeserializeObject<Dictionary<string, string>>(sipAddressPicg);
                    var messageBodies = JsonConvert.DeserializeObject<Dictionary<string, string>>(sipDoorLockMsgBody);

                    bool addrOk = sipAddresses.TryGetValue(targetPlateIdsf, out string sipAddr);
                    bool contentOk = messageBodies.TryGetValue(targetPlateIdsf, out string msgBody);

                    if (!addrOk || !contentOk)
                    {
                        return;
                    }

                    LogBroker.Instance.TraceDebug("VIDEOCALL: Sip address and msg body are ok");

                    if (msgBody != null && sipAddr != null)
                    {
                        ActuatorPCL actuator = new ActuatorPCL { Name = "", ActuatorId = sipAddr, Content = msgBody };
                        var domain = Preferences.Get("sipDomain", null);

                        // Unlike the database path, the referee here is the plate's SIP address
                        // passed directly into the three-argument overload.
                        MessengerParams messengerParams = domain != null ? GetMessengerParams(domain, sipAddr, sipAddressMagicApt) : default(MessengerParams);
                        DependencyService.Get<IDratazaManager>().GetDratazaMessenger().SendActuatorMessage(actuator, messengerParams);
                    }
                }
                catch (Exception e)
                {
                    Utils.TraceException(e);
                }
            }
            else
            {
                var realm = ByMeRealmProvider.GetRealm();
                var sfePlates = Queries.GetVideoentryphonePlates(realm).ToList();

                string targetDoorLockIdsf = null;
                foreach (var sfePlate in sfePlates)
                {
                    // Plates are matched by the text form of Idsf, so target "12" matches a plate
                    // with Idsf 12.
                    if (sfePlate.Idsf.ToString() == targetPlateIdsf)
                    {
                        // The plate's SFE_State_DoorLock value holds the Idsf of its door lock
                        // actuator, which is why it is parsed as an integer below.
                        targetDoorLockIdsf = sfePlate.States.FirstOrDefault(st => st.Sfetype == "SFE_State_DoorLock")?.Value;
                        break;
                    }
                }

                if (targetDoorLockIdsf != null)
                {
                    // Int32.Parse throws on non-numeric text, and nothing here catches it.
                    int targetDoorLockIdsfInt = Int32.Parse(targetDoorLockIdsf);
                    var actuatorAccessSip = Queries.GetActuatorAccessSip(realm).FirstOrDefault(sf => sf.Idsf == targetDoorLockIdsfInt);
                    if (actuatorAccessSip != null)
                    {
                        string sipMsg = actuatorAccessSip.States.FirstOrDefault(sfe => sfe.Sfetype == "SFE_State_MsgBody")?.Value;
                        string sipAddr = actuatorAccessSip.States.FirstOrDefault(sfe => sfe.Sfetype == "SFE_Sip_Address")?.Value;

                        if ((sipMsg != null) && (sipAddr != null))
                        {
                            ActuatorPCL actuator = new ActuatorPCL { Name = "", ActuatorId = sipAddr, Content = sipMsg };

                            // Domain and apartment id come from the stored VG SIP config; the
                            // referee is then replaced with the actuator's own SIP address instead
                            // of the VdesPicgIdVgip default.
                            MessengerParams messengerParams = GetMessengerParams();
                            messengerParams.RefereeSipId = actuator.ActuatorId;
                            DependencyService.Get<IDratazaManager>().GetDratazaMessenger().SendActuatorMessage(actuator, messengerParams);
                        }
                    }
                }

                realm.TryDispose();
            }
        }

        /// <summary>
        /// Referee defaults to VdesPicgIdVgip when picg is null. The apartment SIP id is copied
        /// from the SFE_Sip_Address_MagicApt state of the first video door entry system and is left
        /// untouched when that state is missing. If the lookup throws, the id becomes "0".
        /// </summary>
        public static MessengerParams GetMessengerParams(string domain, string picg = null)
        {
            string defaultAddress = picg ?? Props.VdesPicgIdVgip;

            var messengerParams = new MessengerParams
            {
                RefereeSipId = defaultAddress,
                UseDomain = domain
            };

            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                SystemFunctionData videoEntryphonesDataSystemFunction = Queries.GetVideoDoorEntrySystem(realm).FirstOrDefault();
                StateSFData myAptSgaSipIdState = videoEntryphonesDataSystemFunction?.States.FirstOrDefault(s => s.Sfetype == "SFE_Sip_Address_MagicApt");
                if (myAptSgaSipIdState != null)
                {
                    messengerParams.MyAptSgaSipId = myAptSgaSipIdState.Value;
                }
            }
            catch (Exception)
            {
                messengerParams.MyAptSgaSipId = "0";
            }
            finally
            {
                realm.TryDispose();
            }

            return messengerParams;
        }

        /// <summary>
        /// A non-null magicAptSga is used directly and skips the database. Otherwise the lookup
        /// runs as in the two-argument overload, except that a missing system or state assigns null
        /// and a thrown error assigns "0".
        /// </summary>
        public static MessengerParams GetMessengerParams(string domain, string picg, string magicAptSga = null)
        {
            string defaultAddress = picg ?? Props.VdesPicgIdVgip;

            var messengerParams = new MessengerParams
            {
                RefereeSipId = defaultAddress,
                UseDomain = domain
            };

            if (magicAptSga != null)
            {
                messengerParams.MyAptSgaSipId = magicAptSga;
                return messengerParams;
            }

            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                SystemFunctionData videoEntryphonesDataSystemFunction = Queries.GetVideoDoorEntrySystem(realm).FirstOrDefault();
                StateSFData myAptSgaSipIdState = videoEntryphonesDataSystemFunction?.States?.FirstOrDefault(s => s.Sfetype == "SFE_Sip_Address_MagicApt");
                messengerParams.MyAptSgaSipId = myAptSgaSipIdState?.Value;
            }
            catch (Exception)
            {
                messengerParams.MyAptSgaSipId = "0";
            }
            finally
            {
                realm.TryDispose();
            }

            return messengerParams;
        }

        /// <summary>
        /// Null name or SIP data become empty strings, so the returned contact never carries null
        /// for either.
        /// </summary>
        public static ContactPCL GetContactDescriptorFromDataVideoentryphone(SfDataVideoEntryphone sf)
        {
            string sfSipId = sf.SipData?.Value ?? "";
            string sfName = sf.Name ?? "";
            ContactPCL callee = new ContactPCL { DisplayName = sfName, SipId = sfSipId };
            return callee;
        }

        /// <summary>
        /// Returns the MD5 digest as uppercase hex, two characters per byte, so 0x0A becomes "0A"
        /// and a full 16-byte digest gives 32 characters. If hashing throws, for example on null
        /// input, the error is traced and an empty string is returned.
        /// </summary>
        public static string ComputeVoicemailHashFromDatabaseFile(byte[] input)
        {
            MD5 md5 = MD5.Create();
            StringBuilder hash = new StringBuilder();

            try
            {
                byte[] md5Bytes = md5.ComputeHash(input);

                for (int i = 0; i < md5Bytes.Length; i++)
                {
                    hash.Append(md5Bytes[i].ToString("X2"));
                }
            }
            catch (Exception ex)
            {
                Utils.TraceException(ex);
            }

            return hash.ToString();
        }

        /// <summary>
        /// Looks up the first video entry phone whose SIP data equals callerSipId. With no match it
        /// returns (-1, null, true), so an unknown caller is treated as a plate.
        /// </summary>
        public static (int Idsf, string Name, bool IsPlate) GetCallerInfo(string callerSipId)
        {
            using (var realm = ByMeRealmProvider.GetRealm())
            {
                // The filter runs in memory over AsEnumerable, and phones without SIP data compare
                // as null.
                SfDataVideoEntryphone normalVideoEntryphoneComm = (from sf in Queries.GetAllVideoentryphoneComms(realm).AsEnumerable()
                                                                   where sf.SipData?.Value == callerSipId
                                                                   select sf).FirstOrDefault();

                int videoentryphoneIdSf = normalVideoEntryphoneComm?.Idsf ?? -1;
                StateSFData label = normalVideoEntryphoneComm?.States.FirstOrDefault(sfe =>
                                                                sfe.Sfetype == "SFE_Label" || sfe.Sfetype == "SFE_Sip_Address");
                // The phone's Name is preferred; otherwise the first state in list order that is
                // either a label or a SIP address supplies the name.
                string name = normalVideoEntryphoneComm?.Name ?? label?.Value;
                bool isPlate = normalVideoEntryphoneComm == null || normalVideoEntryphoneComm.Sftype == "SF_Plate";

                return (videoentryphoneIdSf, name, isPlate);
            }
        }
    }
}
