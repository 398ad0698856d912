using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Comm.IPConnector;
using Comm.IPConnector.Response;

namespace ByMeLib.Connections
{
    public sealed partial class IpcClient : IDisposable
    {
        async Task<IDisposable> KeepAlive(IObserver<KeepaliveResponse> observer)
        {
            // Wait for a response
            var msgId = string.Empty;
            // Record replies before sending so a fast reply is not missed. The filter is applied
            // to the recorded replies after the send has assigned the real id.
            var replies = Observable.FromEventPattern(
                        e => IPConnectorBroker.Instance.OnKeepAlive += e,
                        e => IPConnectorBroker.Instance.OnKeepAlive -= e
                    )
                    .Select(ev => ev.EventArgs as OnResponseArgs)
                    .Replay();
            var replyConnection = replies.Connect();

            // The id returned by the send is what the reply filter compares against.
            var (completed, msgid) = await IPConnectorBroker.DoKeepAlive(Connection, Duid, Token).ConfigureAwait(false);
            msgId = msgid;

            var response = replies
                    .Where(i => i.Response.Msg == msgId)
                    .Timeout(_keepAliveTimeout)
                    .Catch<OnResponseArgs, TimeoutException>((ex) => Observable.Throw<OnResponseArgs>(new ByMeIpcErrorException(ex.Message, (int)ByMeExceptionConstants.ReasonCodes.TIMEOUT)))
                    .Do((r) => { if (r == null) return; if (r.Response.Result == 0) { if (r.Response.IPPort == 0) throw new ByMeIpcErrorException("Received keep alive response but not have a valid ipport", 0); } else throw new ByMeIpcErrorException(r.Response.Description, r.Response.Result); })
                    .Select(r => r.Response as KeepaliveResponse)
                    .Take(1)
                    .Finally(() => replyConnection.Dispose())
                    .Subscribe(observer);
            // Send the Keep-Alive telegram
            if (completed == false)
            {
                // A failed send reports an error, but the reply subscription is still returned to
                // the caller.
                observer.OnError(new ByMeIpcErrorException("KeepAlive not sent", -1));
            }

            return response;
        }

        bool FilterOngatewayRefreshStateRequest(OnGatewayRequestArgs x)
        {
            // Only requests whose source equals this gateway's Duid pass.
            return x.Request.Source == Duid;
        }

        private bool FilterOngatewayChangeStatusRequest(OnGatewayRequestArgs x)
        {
            return x.Request.Source == Duid;
        }
    }
}
