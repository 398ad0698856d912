using System;
using System.Collections.Generic;
using Comm.SIP;

namespace Drataza.Android
{
    /// <summary>
    /// Sends the app's requests to the video gateway as SIP messages through the engine
    /// (SendSystemMessage): an actuator's body goes to the actuator's address, a request to the
    /// referee (the gateway's SIP id) in the given domain. Replies come back through the engine's
    /// message handlers. Only what the app sends is written.
    /// </summary>
    public class DratazaMessenger : IDratazaMessenger
    {
        public static DratazaMessenger Instance { get; } = new DratazaMessenger();

        private static IDratazaEngine Engine => DratazaEngine.Instance;

        private static void Send(MessengerParams param, string content, string koala = null)
            => Engine.SendSystemMessage(Engine.CreateDratazaAddress(param.RefereeSipId, param.UseDomain), content, koala, null);

        public void SendActuatorMessage(ActuatorPCL actuator, MessengerParams param)
            => Engine.SendSystemMessage(Engine.CreateDratazaAddress(actuator.ActuatorId, param.UseDomain), actuator.Content, null, null);

        // The replies are read as GET_INIT_STATUS_REPLY, GET_NICKS_REPLY and a "mailbox.db" Koala.
        public void RequestPICGStatus(MessengerParams param) => Send(param, "GET_INIT_STATUS");
        public void RequestNicknames(MessengerParams param) => Send(param, "GET_NICKS");
        public void RequestVoicemailDatabase(MessengerParams param) => Send(param, "GET_MAILBOX", "mailbox.db");

        public void SetNickname(string name, MessengerParams param) => Send(param, $"NICK_CHANGE;{name}");
        public void SetMyAptParams(string jsonFormattedContent, MessengerParams param) => Send(param, $"SET_APT_PARAMS;{jsonFormattedContent}");

        public void SendSIPCallAnsweredNotification(string callId, MessengerParams param) => throw new NotImplementedException();
        public void SendSIPCallReadNotification(IEnumerable<string> callIds, MessengerParams param) => throw new NotImplementedException();
        public void SendSIPMessageReadNotification(IEnumerable<string> messageIds, MessengerParams param) => throw new NotImplementedException();
        public void SendSIPVideoMessageDeletedNotification(string videoMessageId, string origtime, string caller, MessengerParams param) => throw new NotImplementedException();
        public void SendSIPAllVideoMessagesDeletedNotification(MessengerParams param) => throw new NotImplementedException();
        public void SendSIPVideoMessageReadNotification(string videoMessageId, string origtime, string caller, MessengerParams param) => throw new NotImplementedException();
        public void SendSIPVideoMessagesReadNotification(IEnumerable<string> videomessageIds, IEnumerable<string> origtime, IEnumerable<string> caller, MessengerParams param) => throw new NotImplementedException();
        public void SendDataMessage(string recipient, string content) => throw new NotImplementedException();
        public void SetVoicemailEnabled(bool enabled, MessengerParams param) => throw new NotImplementedException();
        public void SetDndEnabled(bool enabled, MessengerParams param) => throw new NotImplementedException();
        public void SetMyAptName(string name, string name2, string extName, MessengerParams param) => throw new NotImplementedException();
        public void SendOutDoorMessage(string jsonFormattedContent, MessengerParams param) => throw new NotImplementedException();
        public void ResetVoicemailWelcomeMessage(MessengerParams param) => throw new NotImplementedException();
    }
}
