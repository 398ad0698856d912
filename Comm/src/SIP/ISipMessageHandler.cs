/*
 * Incoming SIP message handling: the handler receives messages and delivery results, and keeps
 * video-gateway listeners through add and remove methods, whose callbacks cover init status,
 * nicknames, do-not-disturb, mailbox and name changes.
 */
using Comm.SIP.Utils;

namespace Comm.SIP
{
    public interface ISipMessageHandler
    {
        void OnMessageReceived(SipMessage sipMessage);
        void OnMessageDeliveryStatus(string messageId, bool success);
        void AddVideoGatewayMessageListener(IVideoGatewayMessageListener listener);
        void RemoveVideoGatewayMessageListener(IVideoGatewayMessageListener listener);
    }

    public interface IVideoGatewayMessageListener
    {
        void OnInitStatusReply(object initStatusReplyModel);
        void OnNicknamesReply(string nicknamesReply);
        void OnDndStatus(bool enabled);
        void OnMailboxStatus(bool enabled);
        void OnMailbox(string mailboxDatabaseName);
        void OnNameChanged(string name, string name2, string extName);
    }
}
