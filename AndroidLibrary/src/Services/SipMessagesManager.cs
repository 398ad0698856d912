using System.Collections.Generic;
using ByMeLib.Database;
using Comm.Log;
using Comm.SIP;
using Comm.SIP.Utils;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.Services.SipMessagesManager))]
namespace AndroidLibrary.Services
{
    /// <summary>
    /// Handles the SIP messages the engine receives while the call service runs: the video
    /// gateway's replies to the app's requests (init status, nicknames, mailbox database) go to the
    /// listeners registered for them. Other messages are only logged.
    /// </summary>
    public class SipMessagesManager : ISipMessageHandler
    {
        /// <summary>The one the shared code gets as its ISipMessageHandler.</summary>
        public static SipMessagesManager Instance => (SipMessagesManager)Xamarin.Forms.DependencyService.Get<ISipMessageHandler>();

        private readonly List<IVideoGatewayMessageListener> _listeners = new List<IVideoGatewayMessageListener>();

        public void OnMessageReceived(SipMessage sipMessage)
        {
            var text = sipMessage?.Text ?? string.Empty;
            IVideoGatewayMessageListener[] listeners;
            lock (_listeners)
            {
                listeners = _listeners.ToArray();
            }

            foreach (var listener in listeners)
            {
                if (VideoGatewayHelper.IsGetInitStatusReply(text))
                {
                    listener.OnInitStatusReply(text);
                }
                else if (VideoGatewayHelper.IsGetNicksReply(text))
                {
                    listener.OnNicknamesReply(text);
                }
                else if (VideoGatewayHelper.Props.MailBoxDatabaseName.Equals(sipMessage?.Koala))
                {
                    listener.OnMailbox(sipMessage.Koala);
                }
            }

            LogBroker.Instance.TraceDebug($"SipMessage: {text} Panda: {sipMessage?.Panda} Koala: {sipMessage?.Koala}");
        }

        public void OnMessageDeliveryStatus(string messageId, bool success)
        {
            LogBroker.Instance.TraceDebug($"SipMessage {messageId} delivered: {success}");
        }

        public void AddVideoGatewayMessageListener(IVideoGatewayMessageListener listener)
        {
            lock (_listeners)
            {
                if (!_listeners.Contains(listener))
                {
                    _listeners.Add(listener);
                }
            }
        }

        public void RemoveVideoGatewayMessageListener(IVideoGatewayMessageListener listener)
        {
            lock (_listeners)
            {
                _listeners.Remove(listener);
            }
        }
    }
}
