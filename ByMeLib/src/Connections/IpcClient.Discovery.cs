/*
 * Each method builds a cold observable that, per subscription, sends one request to the gateway
 * through IPConnectorBroker and emits the single matching reply. Every pipeline subscribes to the
 * broker's event before the request goes out and keeps only the reply whose Msgid equals the id
 * returned by the send. A timeout or an error reply is turned into a ByMe exception. The reply is
 * stored as a side effect (language dictionary or system functions) before it reaches the
 * subscriber, and Take(1) then completes the stream and detaches the event handler.
 */
using ByMeLib.ExtensionsAndUtils;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using static Comm.Model.Gateway;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using IPConnectorProtocol = Comm.IPConnector.IPConnectorProtocol;

namespace ByMeLib.Connections
{
    /// <summary>
    /// Classe principale per la gestione delle connessioni, logica di dominio, persistence, di una centrale MHLink.
    /// </summary>
    public sealed partial class IpcClient : IDisposable
    {
        #region Connessioni

        /// <summary>
        /// With enDefaultLang true the request asks for "en"; otherwise the language comes from
        /// SetCurrentLang(). Emits one RetrieveLangDictionaryResponse after UpdateLangDictionary
        /// has run on it.
        /// </summary>
        private IObservable<RetrieveLangDictionaryResponse> DoRetrieveLangDictionary(bool enDefaultLang = false)
        {
            return Observable.Create<RetrieveLangDictionaryResponse>(async observer =>
            {
                var lang = enDefaultLang ? "en" : SetCurrentLang();

                // Starts empty and is assigned only after the request is sent; the reply can be handed
                // on before then, so each reply waits for it (sent) before the msgId match.
                string msgId = string.Empty;
                var sent = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Timeout starts at subscription, so its window also covers the time spent sending
                // the request. An error reply is thrown from Do and reaches the observer as
                // OnError, so UpdateLangDictionary never runs for it.
                var sub = Observable
                    .FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnRetrieveLangDictionary += e.Invoke, e => IPConnectorBroker.Instance.OnRetrieveLangDictionary -= e.Invoke)
                        .Select(ev => ev.EventArgs as OnResponseArgs)
                        .SelectMany(async res => { await sent.Task.ConfigureAwait(false); return res; })
                        .Where(res => res.Response.Msgid.Equals(msgId))
                        .Timeout(_defaultTimeout)
                        .Catch<OnResponseArgs, TimeoutException>(a => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException($"RetrieveLangDictionary timeout, MsgId: {msgId}")))
                        .Do(res => { if (res.Response.IsError()) throw new ByMeIpcErrorException($"RetrieveLangDictionary error, MsgId: {res.Response.Msgid}, Error: {res.Response.Error}", res.Response.Error); })
                        .Select(res => res.Response as RetrieveLangDictionaryResponse)
                        .Do(UpdateLangDictionary)
                        .Take(1)
                        .Subscribe(observer);

                // The handler is attached before this send, so a reply can't arrive unobserved.
                // SetResult then releases the waiting replies to be compared with the real id.
                msgId = await IPConnectorBroker.DoRetrieveLangDictionary(Connection, Duid, Token, lang).ConfigureAwait(false);
                sent.SetResult(true);

                // Disposing the outer subscription disposes this one, which removes the handler
                // from the broker event.
                return sub;
            });
        }

        /// <summary>
        /// Discovers the configuration system functions; deleteSfs is passed unchanged to
        /// SaveSystemFunctions as its last argument.
        /// </summary>
        private IObservable<SFDiscoveryResponse> DoConfDiscovery(GatewayTypes gatewayType, bool deleteSfs)
        {
            return Observable.Create<SFDiscoveryResponse>(async observer =>
            {
                bool internalDsf = deleteSfs;
                string msgId = string.Empty;
                // On a successful reply, TrySyncWithNtpServer runs first. SaveSystemFunctions then
                // stores the functions under the Confdiscovery category before the reply is
                // emitted.
                var sub = Observable
                    .FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnSfDiscovery += e.Invoke, e => IPConnectorBroker.Instance.OnSfDiscovery -= e.Invoke)
                        .Select(ev => ev.EventArgs as OnResponseArgs)
                        .Where(res => res.Response.Msgid.Equals(msgId))
                        .Timeout(_defaultTimeout)
                        .Catch<OnResponseArgs, TimeoutException>(a => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException($"ConfDiscovery timeout, MsgId: {msgId}")))
                        .Do(res => { if (res.Response.IsError()) throw new ByMeIpcErrorException($"ConfDiscovery error, MsgId: {res.Response.Msgid}, Error: {res.Response.Error}", res.Response.Error); })
                        .Select(res => res.Response as SFDiscoveryResponse)
                        .Do(res => { this.TrySyncWithNtpServer(res); SaveSystemFunctions(res, gatewayType, IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.Confdiscovery], internalDsf); })
                        .Take(1)
                        .Subscribe(observer);
                msgId = await IPConnectorBroker.DoSfDiscovery_ConfGateway(Connection, Duid, Token).ConfigureAwait(false);

                return sub;
            });
        }

        /// <summary>
        /// Same flow as DoConfDiscovery but for the info request. The reply is saved under the
        /// Infodiscovery category, with false as the last SaveSystemFunctions argument and no NTP
        /// sync.
        /// </summary>
        private IObservable<SFDiscoveryResponse> DoInfoDiscovery(GatewayTypes gatewayType)
        {
            return Observable.Create<SFDiscoveryResponse>(async observer =>
            {
                string msgId = string.Empty;
                var sub = Observable
                    .FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnSfDiscovery += e.Invoke, e => IPConnectorBroker.Instance.OnSfDiscovery -= e.Invoke)
                        .Select(ev => ev.EventArgs as OnResponseArgs)
                        .Where(res => res.Response.Msgid.Equals(msgId))
                        .Timeout(_defaultTimeout)
                        .Catch<OnResponseArgs, TimeoutException>(a => Observable.Throw<OnResponseArgs>(new ByMeIpcTimeoutException($"InfoDiscovery timeout, MsgId: {msgId}")))
                        .Do(res => { if (res.Response.IsError()) throw new ByMeIpcErrorException($"InfoDiscovery error, MsgId: {res.Response.Msgid}, Error: {res.Response.Error}", res.Response.Error); })
                        .Select(res => res.Response as SFDiscoveryResponse)
                        .Do(res => IpcClient.SaveSystemFunctions(res, gatewayType, IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.Infodiscovery], false))
                        .Take(1)
                        .Subscribe(observer);
                // The Where filter reads msgId each time a reply arrives, so it compares against
                // the id assigned here once the send completes.
                msgId = await IPConnectorBroker.DoSfDiscovery_InfoGateway(Connection, Duid, Token).ConfigureAwait(false);

                return sub;
            });
        }

        #endregion Connessioni
    }
}
