/*
 * Outbound SIP messaging contract: read and answered notifications for calls, messages and video
 * messages, status and database requests, and settings changes, each carrying a MessengerParams
 * alongside its payload.
 */
using System.Collections.Generic;

namespace Comm.SIP
{
    public interface IDratazaMessenger
    {
        void SendSIPCallAnsweredNotification(string callId, MessengerParams param);
        void SendSIPCallReadNotification(IEnumerable<string> callIds, MessengerParams param);
        void SendSIPMessageReadNotification(IEnumerable<string> messageIds, MessengerParams param);

        void SendSIPVideoMessageDeletedNotification(string videoMessageId, string origtime, string caller, MessengerParams param);
        void SendSIPAllVideoMessagesDeletedNotification(MessengerParams param);
        void SendSIPVideoMessageReadNotification(string videoMessageId, string origtime, string caller, MessengerParams param);
        /// <summary>
        /// The three sequences mirror the id, origtime and caller parameters of
        /// SendSIPVideoMessageReadNotification above.
        /// </summary>
        void SendSIPVideoMessagesReadNotification(IEnumerable<string> videomessageIds, IEnumerable<string> origtime, IEnumerable<string> caller, MessengerParams param);

        /// <summary>
        /// The only method here without MessengerParams; it addresses an explicit recipient
        /// instead.
        /// </summary>
        void SendDataMessage(string recipient, string content);

        void RequestPICGStatus(MessengerParams param);
        void RequestNicknames(MessengerParams param);
        void RequestVoicemailDatabase(MessengerParams param);
        void SetVoicemailEnabled(bool enabled, MessengerParams param);
        void SetDndEnabled(bool enabled, MessengerParams param);
        void SendActuatorMessage(ActuatorPCL actuator, MessengerParams param);
        void SetMyAptName(string name, string name2, string extName, MessengerParams param);
        /// <summary>
        /// Content arrives as already formatted JSON text, so callers serialize before calling.
        /// </summary>
        void SetMyAptParams(string jsonFormattedContent, MessengerParams param);
        void SendOutDoorMessage(string jsonFormattedContent, MessengerParams param);

        void ResetVoicemailWelcomeMessage(MessengerParams param);
        void SetNickname(string name, MessengerParams param);
    }
}
