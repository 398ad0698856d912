/*
 * Sends IPC requests over a websocket connection and reports each reply to a caller-supplied
 * observer as a single value or an error. Each request method uses the same pattern. It first
 * subscribes to a CommunicationManager or IPConnectorBroker event stream, filtered to the message
 * id of its own request. Only then does it send the request and record the id the send returns.
 * Because the filter lambdas read the id variable each time an event arrives, they match on the
 * real id once it is assigned. Disposing the returned IDisposable detaches the event handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.WebSockets;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ByMeLib.DataModel;
using Comm.IPConnector;
using Comm.IPConnector.RequestArgs;
using Comm.IPConnector.Response;
using static Comm.Model.Gateway;
using Comm.Websocket;
using Newtonsoft.Json;

namespace ByMeLib.Connections
{
    public sealed partial class IpcClient : IDisposable
    {
        /// <summary>
        /// Reads the _msgId field rather than a local, so the id stored after DoDetachAsync returns
        /// is what later OnDetach events are compared with; unlike the other requests this one has
        /// no timeout, and Take(1) ends the subscription after the first matching reply.
        /// </summary>
        public async Task<IDisposable> DetachAsync(IObserver<DetachResponse> observer)
        {
            var disposable = Observable.FromEventPattern<EventArgs>(
                    e => CommunicationManager.OnDetach += e.Invoke, e => CommunicationManager.OnDetach -= e.Invoke)
                .Select(ev => ev.EventArgs as OnResponseArgs)
                .Where(res => res.Response.Msgid.Equals(_msgId))
                .Take(1)
                .Subscribe(res =>
                {
                    // Errors reach the observer through OnError; a successful detach reply is passed
                    // to OnNext followed by OnCompleted.
                    if (res.Response.IsError())
                    {
                        observer.OnError(
                            new ByMeIpcErrorException(
                                $"Detach error, MsgId: {res.Response.Msgid}, " + $"Error: {res.Response.Error}",
                                res.Response.Error));
                    }
                    else
                    {
                        observer.OnNext(res.Response as DetachResponse);
                        observer.OnCompleted();
                    }
                });

            _msgId = await CommunicationManager.DoDetachAsync().ConfigureAwait(false);

            return disposable;
        }

        public async Task<IDisposable> AttachAsync(IObserver<AttachResponse> observer)
        {
            var msgId = string.Empty;

            // The URL has to be resolved before the WebSocketConnection is built, and a new
            // connection replaces whatever Connection held before.
            string url = await GetUrl().ConfigureAwait(false);

            Connection = new WebSocketConnection(
                url,
                false,
                Model,
                Duid,
                false);

            // The reply subscription is made before Connection.Open so an attach reply arriving
            // right after opening is seen; Timeout wraps an expired wait into
            // ByMeIpcTimeoutException, adding the Elapsed entry from the exception's Data when
            // present.
            var disposable = Observable.FromEventPattern<EventArgs>(
                    e => CommunicationManager.OnResponse += e.Invoke, e => CommunicationManager.OnResponse -= e.Invoke)
                .Select(ev => ev.EventArgs as OnResponseArgs)
                .Where(res => res.Response.Msgid.Equals(msgId))
                .Timeout(_defaultTimeout)
                .Catch<OnResponseArgs, TimeoutException>(te => throw new ByMeIpcTimeoutException(
                    "Attach timeout, MsgId: " + msgId +
                    ", Elapsed: " + te.Data?["Elapsed"]))
                .Do(res =>
                {
                    // An error reply is raised as an exception, which ends the sequence with OnError
                    // before the Select, SaveAttachStatus and OnNext below.
                    if (res.Response.IsError())
                    {
                        throw
                            new ByMeIpcErrorException(
                                $"Attach error, MsgId: {res.Response.Msgid}, " + $"Error: {res.Response.Error}. ",
                                res.Response.Error);
                    }
                })
                .Select(res => res.Response as AttachResponse)
                .Do(SaveAttachStatus)
                .Take(1)
                .Subscribe(observer);

            // The handler is attached before Open so no incoming message is dropped between
            // opening and subscribing.
            Connection.IncomingMessage += OnIncomingMessage;

            Connection.ConnectionEstablished += (sender, args) =>
            {
                Debug.WriteLine("Connection established");
            };

            Connection.ConnectionDestroyed += (sender, args) =>
            {
                Debug.WriteLine("Connection destroyed");
            };

            Connection.ConnectionError += (sender, args) =>
            {
                Debug.WriteLine("Connection error");
            };

            Connection.Open();

            return disposable;
        }
        /// <summary>
        /// Waits on _keepAliveTimeout instead of _defaultTimeout.
        /// </summary>
        public async Task<IDisposable> KeepAlive(IObserver<KeepaliveResponse> observer)
        {
            // Replies are recorded before sending so a fast reply is not missed; the filter is
            // applied to them once DoKeepAlive has returned the id.
            var replies = Observable.FromEventPattern<EventArgs>(
                    e => CommunicationManager.OnResponse += e.Invoke, e => CommunicationManager.OnResponse -= e.Invoke)
                .Select(ev => ev.EventArgs as OnResponseArgs)
                .Replay();
            // Connect starts recording OnResponse events right away; the returned handle is
            // disposed in Finally once the filtered sequence ends or is unsubscribed.
            var replyConnection = replies.Connect();

            // DoKeepAlive reports whether the send worked together with the message id that the
            // reply will carry.
            var (success, msgId) = await IPConnectorBroker.DoKeepAlive(Connection, Duid, Token).ConfigureAwait(false);

            var disposable = replies
                .Where(res => res.Response.Msgid.Equals(msgId))
                .Timeout(_keepAliveTimeout)
                .Catch<OnResponseArgs, TimeoutException>(te => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException(
                    "KeepAlive timeout, MsgId: " + msgId)))
                .Do(res =>
                {
                    if (res.Response.IsError())
                    {
                        throw
                            new ByMeIpcErrorException(
                                $"KeepAlive error, MsgId: {res.Response.Msgid}, " + $"Error: {res.Response.Error}",
                                res.Response.Error);
                    }
                })
                .Select(res => res.Response as KeepaliveResponse)
                .Take(1)
                .Finally(() => replyConnection.Dispose())
                .Subscribe(observer);

            // A failed send is reported to the observer straight away, with -1 as the error code.
            if (!success)
            {
                observer.OnError(new ByMeIpcErrorException("KeepAlive not sent", -1));
            }

            return disposable;
        }

        public async Task<IDisposable> SfDiscoveryConfGateway(IObserver<SFDiscoveryResponse> observer)
        {
            var msgId = string.Empty;
            // The local msgId captured by the Where lambda starts out empty and is replaced by the
            // id returned at the end of the method.
            var disposable = Observable.FromEventPattern<EventArgs>(
                    e => CommunicationManager.OnResponse += e.Invoke, e => CommunicationManager.OnResponse -= e.Invoke)
                .Select(ev => ev.EventArgs as OnResponseArgs)
                .Where(res => res.Response.Msgid.Equals(msgId))
                .Timeout(_defaultTimeout)
                .Catch<OnResponseArgs, TimeoutException>(te => throw new ByMeIpcTimeoutException(
                    "SF Discovery Conf Gateway timeout, MsgId: " + msgId +
                    ", Elapsed: " + te.Data?["Elapsed"]))
                .Do(res =>
                {
                    if (res.Response.IsError())
                    {
                        throw
                            new ByMeIpcErrorException(
                                $"SF Discovery Conf Gateway error, MsgId: {res.Response.Msgid}, " +
                                $"Error: {res.Response.Error}. ",
                                res.Response.Error);
                    }
                })
                .Select(res => res.Response as SFDiscoveryResponse)
                .Take(1)
                .Subscribe(observer);

            msgId = await IPConnectorBroker.DoSfDiscovery_ConfGateway(Connection, Duid, Token).ConfigureAwait(false);
            return disposable;
        }

        /// <summary>
        /// The observable is cold: each subscription registers its own listener and sends a new
        /// action request, and disposing the subscription removes that listener.
        /// </summary>
        public IObservable<DoActionResponse> DoAction(ActionCommand command, string value)
        {
            return Observable.Create<DoActionResponse>(observer =>
            {
                var msgId = string.Empty;

                // Unlike the other requests, a timeout here reaches the observer as a raw
                // TimeoutException, and error replies are not turned into exceptions.
                var disposable = Observable.FromEventPattern<EventArgs>(
                        e => IPConnectorBroker.Instance.OnDoAction += e.Invoke, e => IPConnectorBroker.Instance.OnDoAction -= e.Invoke)
                    .Select(ev => ev.EventArgs as OnResponseArgs)
                    .Where(res => res.Response.Msgid.Equals(msgId))
                    .Timeout(_defaultTimeout)
                    .Select(res => res.Response as DoActionResponse)
                    .Take(1)
                    .Subscribe(observer);

                // Command() returns a function that builds the ActionArgs for this command from
                // the given value string.
                var actionArgs = command.Command().Invoke(value);

                // DoAction returns its message id synchronously, so msgId is set before Create
                // returns the subscription.
                msgId = IPConnectorBroker.DoAction(
                    Connection,
                    Duid,
                    Token,
                    new List<ActionArgs> { actionArgs },
                    null,
                    true);

                return disposable;
            });
        }
    }
}
