/*
 * Sends discovery, register and detach requests through the shared IPConnectorBroker and turns the
 * one matching reply into a single value for the caller's observer. Every method first subscribes
 * to the broker event for its request kind. It then sends the request and stores the returned
 * message id in msgId, which the reply filter reads through a closure. Each pipeline turns a
 * timeout or an error reply into a ByMeIpc exception delivered through OnError, and completes
 * after one matching reply. The discovery methods store the result before the observer sees it,
 * and the caller owns the returned subscription.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Comm.IPConnector;
using ByMeLib.DataModel;
using Comm.IPConnector.Response;
using Comm.IPConnector.RequestArgs;
using static Comm.Model.Gateway;

namespace ByMeLib.Connections
{
    public sealed partial class IpcClient : IDisposable
    {
        /// <summary>
        /// The returned task resolves only after the request is sent and its id stored. Disposing
        /// the returned handle before a reply comes removes the OnAmbientDiscovery handler.
        /// </summary>
        async private Task<IDisposable> AmbientDiscovery(IObserver<AmbientDiscoveryResponse> observer, GatewayTypes gatewayType)
        {

            var msgId = String.Empty;
            // RunContinuationsAsynchronously keeps the held replies from resuming inline on the
            // thread that calls SetResult below.
            var sent = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

            // The subscription is made before the request is sent, so a reply that comes back
            // quickly is not missed. The filter reads msgId through the closure, so it compares
            // against the id assigned after the await; a reply handed on before then waits for it (sent).
            var subscription = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnAmbientDiscovery += e.Invoke,
                                                          e => IPConnectorBroker.Instance.OnAmbientDiscovery -= e.Invoke)
                             .Select(ev => ev.EventArgs as OnResponseArgs)
                             .SelectMany(async res => { await sent.Task.ConfigureAwait(false); return res; })
                             .Where(res => res.Response.Msgid.Equals(msgId))
                             .Timeout(_defaultTimeout)
                             .Catch<OnResponseArgs, TimeoutException>(_ => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException($"AmbientDiscovery timeout, MsgId: {msgId}")))
                             .Do(res =>
                             {
                                 // An error reply still carries the matching id. Throwing inside
                                 // Do ends the sequence with OnError on the observer instead of
                                 // OnNext, so SaveAmbients and Take(1) never see that reply.
                                 if (res.Response.IsError())
                                 {
                                     // The broker's Error value appears in the message and is also
                                     // handed to the exception's constructor.
                                     throw new ByMeIpcErrorException($"AmbientDiscovery error, MsgId: {res.Response.Msgid}, Error: {res.Response.Error}", res.Response.Error);
                                 }
                             })
                             .Select(res => res.Response as AmbientDiscoveryResponse)
                             .Do(res => SaveAmbients(res, gatewayType))
                             .Take(1)
                             .Subscribe(observer);
         

            // The returned id replaces the one the filter checks against; the replies held until
            // then are compared once it is set.
            msgId = await IPConnectorBroker.DoAmbientdiscovery(this.Connection, this.Duid, this.Token).ConfigureAwait(false);
            sent.SetResult(true);

            // The subscription was made before the await, so by now a fast reply may already have
            // reached the observer and completed it.
            return subscription;
        }

        /// <summary>
        /// Uses the same subscribe, gate and send order as AmbientDiscovery, but for the system
        /// functions of one category. deleteSfs reaches SaveSystemFunctions through internalDsf.
        /// </summary>
        async private Task<IDisposable> SfDiscovery(IObserver<SFDiscoveryResponse> observer, GatewayTypes gatewayType, string sfCategory, bool deleteSfs)
        {

            var msgId = String.Empty;
            var sent = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

            var internalDsf = deleteSfs;

            // Where sits before Timeout, so replies with other ids never reset the timer. With
            // Take(1) after it, the timeout bounds the wait for the first matching reply. The
            // Catch message reads msgId at the moment the timeout fires.
            var subscription = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnSfDiscovery += e.Invoke,
                                                          e => IPConnectorBroker.Instance.OnSfDiscovery -= e.Invoke)
                             .Select(ev => ev.EventArgs as OnResponseArgs)
                             .SelectMany(async res => { await sent.Task.ConfigureAwait(false); return res; })
                             .Where(res => res.Response.Msgid.Equals(msgId))
                             .Timeout(_defaultTimeout)
                             .Catch<OnResponseArgs, TimeoutException>(_ => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException($"SfDiscovery timeout, MsgId: {msgId}")))
                             .Do(res =>
                             {
                                 if (res.Response.IsError())
                                 {
                                     throw new ByMeIpcErrorException($"SfDiscovery error, MsgId: {res.Response.Msgid}, Error: {res.Response.Error}", res.Response.Error);
                                 }
                             })
                             .Select(res => res.Response as SFDiscoveryResponse)
                             .Do(res =>
                             {
                                 // Only when the requested category equals the Diagnostics entry
                                 // of SystemFunctionCategory does the response also go to
                                 // TrySyncWithNtpServer. That call runs before the save and before
                                 // the observer's OnNext.
                                 if (sfCategory == IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.Diagnostics])
                                 {
                                     this.TrySyncWithNtpServer(res);
                                 }

                                 SaveSystemFunctions(res, gatewayType, sfCategory, internalDsf);
                             })
                             .Take(1)
                             .Subscribe(observer);


            // An empty int list is sent along with the category.
            msgId = await IPConnectorBroker.DoSfDiscovery(this.Connection, this.Duid, this.Token, new List<int>(), sfCategory).ConfigureAwait(false);
            sent.SetResult(true);

            return subscription;
        }

        /// <summary>
        /// There is no sent gate here. Replies are compared against msgId as they arrive, and msgId
        /// holds String.Empty until the request call below returns. The response is always saved
        /// under the WhereIAm category with the delete flag set to true.
        /// </summary>
        async private Task<IDisposable> SfDiscoveryByAlarm(IObserver<SFDiscoveryResponse> observer, GatewayTypes gatewayTypes, Boolean isFirstConnection)
        {

            var msgId = String.Empty;

            var subscription = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnSfDiscoveryByAlarm += e.Invoke,
                                                          e => IPConnectorBroker.Instance.OnSfDiscoveryByAlarm -= e.Invoke)
                             .Select(ev => ev.EventArgs as OnResponseArgs)
                             .Where(res => res.Response.Msgid.Equals(msgId))
                             .Timeout(_defaultTimeout)
                             .Catch<OnResponseArgs, TimeoutException>(_ => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException($"ByAlarmSfDiscovery timeout, MsgId: {msgId}")))
                             .Do(res =>
                             {
                                 if (res.Response.IsError())
                                 {
                                     throw new ByMeIpcErrorException($"ByAlarmSfDiscovery error, MsgId: {res.Response.Msgid}, Error: {res.Response.Error}", res.Response.Error);
                                 }
                             })
                             .Select(res => res.Response as SFDiscoveryResponse)
                             .Do(res =>
                             {
                                 SaveSystemFunctions(res, gatewayTypes, IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.WhereIAm], true);

                             })
                             .Take(1)
                             .Subscribe(observer);


            // On a reconnection the keepalive is paused around the request. On the first
            // connection it is left as it is.
            if (isFirstConnection==false)
                this.StopKeepalive();

            msgId = await IPConnectorBroker.DoSFDiscovery_ByAlarm(this.Connection, this.Duid, this.Token, DataManager.Instance.AccessCodeByAlarm).ConfigureAwait(false);

            // If the request call throws, execution never reaches this point and the keepalive is
            // not restarted.
            if (isFirstConnection == false)
                this.SendKeepAlive();

            return subscription;
        }

        /// <summary>
        /// This method is synchronous: it blocks on .Result until the broker returns the message
        /// id. A failed request surfaces as an AggregateException, and the subscription already
        /// made is then not returned to the caller.
        /// </summary>
        private IDisposable Register(IObserver<RegisterResponse> observer, List<RegisterArgs> listRegisterArgs)
        {
            var msgId = String.Empty;

            var subscription = Observable
                .FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnRegister += e.Invoke,
                                             e => IPConnectorBroker.Instance.OnRegister -= e.Invoke)
                .Select(ev => ev.EventArgs as OnResponseArgs)
                .Where(res => res.Response.Msgid.Equals(msgId))
                .Timeout(_defaultTimeout)
                .Catch<OnResponseArgs, TimeoutException>(_ => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException($"Register timeout, MsgId: {msgId}")))
                .Do(res =>
                {
                    // An error reply ends the observer's sequence with a ByMeIpcErrorException
                    // instead of delivering a RegisterResponse.
                    if (res.Response.IsError())
                    {
                        throw new ByMeIpcErrorException($"Register error, MsgId: {res.Response.Msgid}, Error: {res.Response.Error}", res.Response.Error);
                    }
                })
                .Select(res => res.Response as RegisterResponse)
                .Take(1)
                .Subscribe(observer);

            msgId = IPConnectorBroker.DoRegister(this.Connection, this.Duid, this.Token, listRegisterArgs).Result;

            return subscription;
        }

        /// <summary>
        /// Follows the same blocking pattern as Register, sending the given DetachAction and
        /// expecting a DetachResponse.
        /// </summary>
        private IDisposable Detach(IObserver<DetachResponse> observer, DetachAction action)
        {
            var msgId = String.Empty;

            var subscription = Observable
                .FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnDetach += e.Invoke,
                                             e => IPConnectorBroker.Instance.OnDetach -= e.Invoke)
                .Select(ev => ev.EventArgs as OnResponseArgs)
                .Where(res => res.Response.Msgid.Equals(msgId))
                .Timeout(_defaultTimeout)
                .Catch<OnResponseArgs, TimeoutException>(_ => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException($"Detach timeout, MsgId: {msgId}")))
                .Do(res =>
                {
                    if (res.Response.IsError())
                    {
                        throw new ByMeIpcErrorException($"Detach error, MsgId: {res.Response.Msgid}, Error: {res.Response.Error}", res.Response.Error);
                    }
                })
                .Select(res => res.Response as DetachResponse)
                .Take(1)
                .Subscribe(observer);

            // This call blocks until the id is known. After that the subscription stays attached
            // until one matching reply, an error reply or the timeout ends it, or the caller
            // disposes it.
            msgId = IPConnectorBroker.DoDetach(this.Connection, this.Duid, this.Token, action).Result;

            return subscription;
        }
    }
}
