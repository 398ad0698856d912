/*
 * Watches the mailbox and video-message collections in a realm kept open for the object's
 * lifetime, and turns each change notification into one coarse change event. It also builds one
 * display list from four stored sources. GetMessages opens its own realm and refreshes the shared
 * device-info field that the time formatters read. It then appends mailbox, call-history,
 * SIP-message and video-message entries in that order, without sorting them together. The
 * read-state methods work on whatever realm the caller passes in. Dispose releases both
 * subscriptions and the held realm.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.Resx;
using Comm.Log;
using Comm.SIP;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Realms;
using Xamarin.Forms;
using ByMeLib.ExtensionsAndUtils;

namespace ByMeLib.MeessagesAndMissedCalls
{
  
    public class Switchboard : IDisposable
    {
        /// <summary>
        /// Held open for the object's whole lifetime because the two notification subscriptions
        /// below are bound to it; it is released only in Dispose.
        /// </summary>
        readonly Realm _realm;
        /// <summary>
        /// Overwritten on every GetMessages call; it is then passed to GetTime and FormatDateTime
        /// to pick the 12/24-hour and day/month order.
        /// </summary>
        DeviceInfoData _deviceInfo;
        readonly IDisposable _mailboxChangedSubscription;
        readonly IDisposable _videoMessagesChangedSubscription;
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };
        /// <summary>
        /// Raised at most once per notification batch, carrying only the kind of change, so
        /// listeners are expected to reload the whole list through GetMessages.
        /// </summary>
        public event EventHandler<ChangedMessagesAndMissedCallsArgs> ChangedMessagesAndMissedCallsList;

        public Switchboard()
        {
            _realm = ByMeRealmProvider.GetRealm();
            _mailboxChangedSubscription = Queries.GetMailBox(_realm).SubscribeForNotifications(MailBoxChanged);
            // Both collections feed the same handler, so listeners cannot tell whether a mailbox
            // entry or a video message changed.
            _videoMessagesChangedSubscription = Queries.GetAllVideoMessages(_realm).SubscribeForNotifications(VideoMessagesChanged);
        }

        private void VideoMessagesChanged(IRealmCollection<VideoMessageItemModel> sender, ChangeSet changes, Exception error)
        {
            MessagesChanged(changes, error);
        }

        private void MailBoxChanged(IRealmCollection<SystemFunctionData> sender, ChangeSet changes, Exception error)
        {
            MessagesChanged(changes, error);
        }

        /// <summary>
        /// Picks a single action by priority: modified beats deleted, which beats inserted. A batch
        /// holding, for example, one deletion and two insertions is reported only as Deleted.
        /// </summary>
        private void MessagesChanged(ChangeSet changes, Exception error)
        {

            // A notification error is only logged; no event is raised, and the subscription itself
            // is left in place.
            if (error != null)
            {
                LogBroker.Instance.TraceDebug($"{error.Message}");
                return;
            }

            // A null change set, as Realm delivers on the first callback after subscribing, raises
            // nothing.
            if (changes == null) return;
            if (changes.ModifiedIndices.Length>0)
            {
                ChangedMessagesAndMissedCallsList?.Invoke(this, new ChangedMessagesAndMissedCallsArgs(MessagesAndMissedCallsActionElementList.Edited));
            }
            else if (changes.DeletedIndices.Length>0)
            {
                ChangedMessagesAndMissedCallsList?.Invoke(this, new ChangedMessagesAndMissedCallsArgs(MessagesAndMissedCallsActionElementList.Deleted));
            }
            else if (changes.InsertedIndices.Length>0)
            {
                ChangedMessagesAndMissedCallsList?.Invoke(this, new ChangedMessagesAndMissedCallsArgs(MessagesAndMissedCallsActionElementList.Inserted));
            }
      
        }
        
        public void SetCallsToReadState(Realm realm)
        {
            var notReadCalls = Queries.GetNotReadCallHistory(realm);
            // Skips opening a write transaction when there is nothing to mark.
            if (!notReadCalls.Any())
                return;
            // Realm objects can only be changed inside a write transaction; every unread call is
            // flipped in one commit.
            realm.Write(() =>
            {
                foreach (var c in notReadCalls)
                {
                    c.Read = true;
                }
            });
        }

        public void SetMessagesToReadState(Realm realm)
        {
            var notReadMessages = Queries.GetNotReadSipMessages(realm);
            if (!notReadMessages.Any())
                return;
            // Same pattern as for calls: one transaction, entered only when at least one unread
            // SIP message exists.
            realm.Write(() =>
            {
                foreach (var c in notReadMessages)
                {
                    c.Read = true;
                }
            });
        }

        /// <summary>
        /// Changes nothing locally; it asks the messenger for the gateway status, using the first
        /// gateway SIP config's domain, or an empty string when none exists.
        /// </summary>
        public void SetVoiceMailsToReadState(Realm realm)
        {
            var domain = Queries.GetVGSipConfig(realm).FirstOrDefault()?.Domain ?? "";
            DependencyService.Get<IDratazaManager>().GetDratazaMessenger().RequestPICGStatus(VideoGatewayHelper.GetMessengerParams(domain));
        }

        public List<MessagesModel> GetMessages()
        {
            var messages = new List<MessagesModel>();
            // A separate realm instance, disposed at the end of the method, so this works
            // independently of the field held for notifications.
            var realm = ByMeRealmProvider.GetRealm();

            _deviceInfo = Queries.GetDeviceInfo(realm).FirstOrDefault();

            var dateTimeConfigs = Queries.GetDateTimeConfigs(realm).FirstOrDefault();
            var deviceTimeZone = dateTimeConfigs?.States.FirstOrDefault(s => s.Sfetype == "SFE_State_Timezone");
            // The device's timezone setting is used to convert the epoch-based call and video
            // timestamps into local device time.
            var selectedTimeZone = TimeZoneInfo.FindSystemTimeZoneById(deviceTimeZone?.Value);

            var mailBox = Queries.GetMailBox(realm).FirstOrDefault();
            var sfe = mailBox?.States.FirstOrDefault(sfe => sfe.Sfetype == "SFE_MailBox");

            //Retrieving Mail box Messages
            if (sfe!=null)
            {
                try
                {

                    // The mailbox state value holds a JSON array of messages; any parse or
                    // formatting failure is logged and skips the rest of this source, while
                    // entries already added are kept.
                    var msgs = JsonConvert.DeserializeObject<List<MailBoxMessage>>(sfe.Value);
                    // Date and Time are strings, so this ordering is textual; with the yyyy-MM-dd
                    // and HH:mm:ss layout that GetTime expects, text order matches time order.
                    foreach (var msg in msgs.OrderByDescending(sf => sf.Date).ThenByDescending(sf => sf.Time))
                    {
                        // Mailbox entries get no Timestamp, and any status other than "new" counts
                        // as read.
                        var messagesVm = new MessagesModel
                        {
                            MessageType = Constants.MessagesType.VideoMessage,
                            From = msg.Client,
                            FromName = msg.Client,
                            Time = GetTime(msg.Date, msg.Time, _deviceInfo),
                            Id = msg.Id,
                            Read = msg.Status != "new",
                            MediaSip = msg.Media_sipid,
                            SenderId = null
                        };
                        messages.Add(messagesVm);

                    }
                }
                catch (Exception ex)
                {
                    LogBroker.Instance.TraceDebug($"#LOCAL# GetMessages {ex}");
                }
            }

            //Retrieving Sip Call Messages
            var contacts = Queries.GetAllContacts(realm).ToList();

            foreach (var callItem in Queries.GetCallHistory(realm))
            {
               
                var contact = contacts.Find(sfe => sfe.SipId == callItem.FromSipId);
                DateTime dtCall;

                // Values above 9999999999, ten nines, are read as milliseconds, the rest as
                // seconds. For example, 1700000000 is taken as seconds, while 1700000000000, with
                // 13 digits, is taken as milliseconds.
                if (callItem.Date>9999999999)
                {
                    dtCall = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(callItem.Date).UtcDateTime, selectedTimeZone);
                }
                else
                {
                    dtCall = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeSeconds(callItem.Date).UtcDateTime, selectedTimeZone);
                }

                MessagesModel messageViewModel = new MessagesModel
                {
                    MessageType = MapMessageType(callItem.CallStatus, callItem.Incoming),
                    From = callItem.FromSipId,
                    FromName = contact != null ? contact.DisplayName : "Not Found",
                    Time = FormatDateTime(dtCall, _deviceInfo),
                    Timestamp = callItem.Date,
                    Id = callItem.Id,
                    Read = callItem.Read,
                    MediaSip = callItem.MediaSipId
                };
                messages.Add(messageViewModel);
            }
            
            //Retrieving Sip Messages
            var msgList = Queries.GetSipMessages(realm);
            foreach (var messageItem in msgList)
            {
                var contact = contacts.Find(sfe => sfe.SipId == messageItem.From);

                MessagesModel messageViewModel = new MessagesModel
                {
                    MessageType = Constants.MessagesType.ReceivedMessage,
                    From = messageItem.From,
                    FromName = contact != null ? contact.DisplayName : "Not Found",
                    Time = FormatDateTime(messageItem.Date.UnixTimeStampToDateTime(), _deviceInfo),
                    Timestamp = messageItem.Date,
                    Id = messageItem.Id,
                    Read = messageItem.Read,
                    MediaSip = messageItem.Digest
                };
                messages.Add(messageViewModel);

            }

            //Retrieving Video Messages

            var system = Queries.GetVideoDoorEntrySystem(realm).FirstOrDefault();
            // Falls back to an empty prefix when the door-entry system or its voicemail-prefix
            // state is absent.
            var prefix = system?.States?.FirstOrDefault(s => s.Sfetype == "SFE_Sip_Address_VMPrefix")?.Value ?? "";
            var msgsVideo = Queries.GetAllVideoMessagesDescending(realm);
            foreach (var msg in msgsVideo)
            {
                DateTime dtVideoMessage;

                if (msg.Date > 9999999999)
                {
                    dtVideoMessage = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(msg.Date).UtcDateTime, selectedTimeZone);
                }
                else
                {
                    dtVideoMessage = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeSeconds(msg.Date).UtcDateTime, selectedTimeZone);
                }

                var messagesVm = new MessagesModel
                {
                    MessageType = Constants.MessagesType.VideoMessage,
                    From = msg.SenderId,
                    FromName = msg.From,
                    Time = FormatDateTime(dtVideoMessage, _deviceInfo),
                    Timestamp = msg.Date,
                    Id = msg.Id,
                    Read = msg.Read,
                    MediaSip = prefix + StripPrefix(msg.Filename, msg.IdMailbox.ToString()),
                    SenderId = msg.SenderId
                };
                messages.Add(messagesVm);

            }
            realm.TryDispose();

            return messages;
        }

        /// <summary>
        /// Strips only a leading match; a match found later in the string leaves the target
        /// unchanged.
        /// </summary>
        private string StripPrefix(string target, string prefix)
        {
            var pos = target.IndexOf(prefix);
            return pos == 0 ? target.Substring(prefix.Length) : target;
        }

        private string GetTime(string date, string time, DeviceInfoData deviceInfo)
        {
            // Date and time are joined with a space and must match the pattern exactly; any other
            // layout yields an empty display string instead of an exception.
            if (DateTime.TryParseExact(date + " " + time, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var res))
            {
                return FormatDateTime(res, deviceInfo);
            }
            return string.Empty;
        }

        /// <summary>
        /// With no device info, this falls back to 24-hour time and day-first dates. Otherwise it
        /// uses the device's settings: 15:05 in 12-hour mode renders as "03:05 PM", then the
        /// localized joining token, then the date as dd/MM/yyyy for GGMMAA or MM/dd/yyyy for any
        /// other format.
        /// </summary>
        private string FormatDateTime(DateTime date, DeviceInfoData deviceInfo)
        {
            if (deviceInfo != null)
            {
                var hourFormat = (Constants.HourFormat)deviceInfo.HourFormat;
                var dateFormat = (Constants.DateFormat)deviceInfo.DateFormat;
                // In 12-hour mode, hours 12 to 23 get " PM" and hours 0 to 11 get " AM"; "hh" maps
                // 0 to 12 and 13 to 1.
                var amPm = hourFormat == Constants.HourFormat.TwentyFour ? "" : date.TimeOfDay.Hours >= 12 ? " PM" : " AM";

                return date.ToString(hourFormat == Constants.HourFormat.TwentyFour ? "HH:mm" : "hh:mm", CultureInfo.InvariantCulture) + amPm
                       + " " + AppResources.CallRegisterHourDateConcatenationToken + " " +
                       date.ToString(dateFormat == Constants.DateFormat.GGMMAA ? "dd/MM/yyyy" : "MM/dd/yyyy",
                           CultureInfo.InvariantCulture);
            }

            return $"{date:HH:mm} {AppResources.CallRegisterHourDateConcatenationToken} {date:dd/MM/yyyy}";
        }

        /// <summary>
        /// Status 0 is handled apart from the CallStatus members; the switch compiles only because
        /// none of the listed members equals 0. Direction matters only for 0 and Success, and any
        /// unlisted status maps to the generic Call type.
        /// </summary>
        private Constants.MessagesType MapMessageType(int status, bool isIncoming)
        {
            switch (status)
            {
                case 0:
                    return isIncoming ? Constants.MessagesType.ReceivedCall : Constants.MessagesType.DoneCall;
                case (int)ChatCallInfoLog.CallStatus.Missed:
                    return Constants.MessagesType.MissedCall;
                case (int)ChatCallInfoLog.CallStatus.Success:
                    return isIncoming ? Constants.MessagesType.RefusedCall : Constants.MessagesType.DoneCall;
                case (int)ChatCallInfoLog.CallStatus.Aborted:
                case (int)ChatCallInfoLog.CallStatus.MissedMaxReached:
                    return Constants.MessagesType.RefusedCall;
                case (int)ChatCallInfoLog.CallStatus.HiddenBecauseLocalNumber:
                    return Constants.MessagesType.MissedCall; 
                case (int)ChatCallInfoLog.CallStatus.Answered:
                    return Constants.MessagesType.ReceivedCall;
                default:
                    return Constants.MessagesType.Call;
            }
        }

        public void Dispose()
        {
            // The subscription tokens are released before the realm they were created on.
            _mailboxChangedSubscription?.TryDispose();
            _videoMessagesChangedSubscription?.TryDispose();
            _realm?.Dispose();
        }
    }
}
