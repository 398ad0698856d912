/*
 * Helpers for IpcClient's connection pipelines. Static adapters attach delegates to the broker's
 * expire and do-action events and cast raw event patterns to typed request and response objects.
 * Instance steps take and return a (Duid, token) pair so they can be chained: they run
 * system-function discovery per category, register what is found, and download or load the
 * language dictionary by comparing hashes. Error handlers report through IpcError and then either
 * drop the client from the connecting list or detach and disconnect it.
 */
using Comm;
using static Comm.Common.GwxBroker;
using Comm.IPConnector;
using Comm.IPConnector.Request;
using Comm.IPConnector.RequestArgs;
using Comm.IPConnector.Response;
using Comm.Log;
using static Comm.Model.Gateway;
using Swordfish.NET.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ByMeLib.DataModel;

namespace ByMeLib.Connections
{
    public sealed partial class IpcClient : IDisposable
    {
        private static void AddExpireHandler(EventHandler<EventArgs> e)
        {
            // Delegate removal matches on target and method, so RemoveExpireHandler must receive
            // the same handler instance that was passed here.
            IPConnectorBroker.Instance.OnExpire += e.Invoke;
        }

        private static void RemoveExpireHandler(EventHandler<EventArgs> e)
        {
            IPConnectorBroker.Instance.OnExpire -= e.Invoke;
        }

        private static OnGatewayRequestArgs ToGatewayRequestArgs(EventPattern<EventArgs> ev)
        {
            // The `as` cast yields null when the args are of another type, so callers get null
            // instead of an exception.
            return ev.EventArgs as OnGatewayRequestArgs;
        }

        private static ExpireGatewayRequest ToExpireRequest(OnGatewayRequestArgs gwRequest)
        {
            return gwRequest.Request as ExpireGatewayRequest;
        }

        private static void AddDoActionHandler(EventHandler<EventArgs> e)
        {
            IPConnectorBroker.Instance.OnDoAction += e.Invoke;
        }

        private static void RemoveDoActionHandler(EventHandler<EventArgs> e)
        {
            IPConnectorBroker.Instance.OnDoAction -= e.Invoke;
        }

        private static OnResponseArgs ToResponseArgs(EventPattern<EventArgs> ev)
        {
            return ev.EventArgs as OnResponseArgs;
        }

        private static DoActionResponse ToDoActionResponse(OnResponseArgs res)
        {
            return res.Response as DoActionResponse;
        }

        private async void OnOndemandSessionResponse(SessionResponse sessionResponse,
            ConcurrentObservableCollection<IpcClient> connectedGateways,
            ConcurrentObservableCollection<IpcClient> connectingGateways, string password, Action<SFDiscoveryResponse> subAction)
        {
            // Any missing level in the chain gives null, and the port then falls back to 0.
            var connections = sessionResponse?.Result?.FirstOrDefault()?.Communication;

            // The port is set before attaching so the attach that follows uses it.
            Gateway.Port = connections?.Ipport ?? 0;

            await IpcConnectFromOndemandAttach(connectedGateways, connectingGateways, password, subAction)
                .ConfigureAwait(false);
        }

        private void OnOndemandAttachError(Exception ex, ConcurrentObservableCollection<IpcClient> connectingGateways)
        {
            // The client is removed from the connecting list before the error is reported, so it
            // no longer counts as connecting.
            connectingGateways.Remove(this);
            IpcError(ex);
        }

        private IObservable<AmbientDiscoveryResponse> StartAmbientDiscovery((string, string) res)
        {
            // The incoming pair is ignored. Observable.Create runs AmbientDiscovery again for each
            // new subscription.
            return Observable.Create<AmbientDiscoveryResponse>(observer => AmbientDiscovery(observer, EndPointType));
        }

        private (string, string) DuidWithoutToken((string, string) res)
        {
            // Keeps this client's Duid and replaces the token with an empty string.
            return (Duid, "");
        }

        private bool IsOwnGateway((string, int) item)
        {
            // Only the first item is compared with this client's Duid; the int is ignored.
            return item.Item1 == Duid;
        }

        private void OnAmbientAttachError(Exception ex)
        {
            IpcError(ex);

            // ManagedDisconnect runs whether the detach emits a value or fails.
            Detach(DetachAction.ON_DEMAND)
                .Subscribe(_ => ManagedDisconnect(), _ => ManagedDisconnect());
        }

        /// <summary>
        /// Only res is read; the other parameters do not affect the result.
        /// </summary>
        private async Task<(string, string)> BackgroundOperations(SFDiscoveryResponse res, string token, string dictionaryHash, bool deleteSfs, string newPlantHash)
        {
            if (DiscoveryHasSystemFunctions(res))
                //register system functions
                await Register(res);

            return (Duid, token);
        }

        private async Task<(string, string)> DownloadAndLoadLangDictionary((string, string) res, string token, List<string> permissionCategories, bool deleteSfs, string dictionaryHash, string newPlantHash)
        {
            // The stored hash is keyed by the current UI language and by the gateway id in
            // res.Item1.
            var currentDictionaryHash = LangDictionaryManager.GetCurrentLanguageHash(Resx.Languages.CurrentLanguage.TwoLetterISOLanguageName, res.Item1);

            // A download happens only when a new hash was supplied and the local one is missing or
            // differs. For example, local "" with new "h1" downloads, local "h1" with new "h1"
            // only logs, and a null new hash only logs.
            if (dictionaryHash != null && (string.IsNullOrEmpty(currentDictionaryHash) || currentDictionaryHash != dictionaryHash))
                await ManageRetrieveLangDictionary(EndPointType).ConfigureAwait(false);

            else
                LogBroker.Instance.TraceDebug(
                    $"Dictionary not downloaded. Gateway {Duid} CurrentDictionaryHash: {currentDictionaryHash}, NewDictionaryHash:{dictionaryHash}");

            // The dictionary is loaded whether or not it was downloaded, so it is in memory either
            // way.
            LangDictionaryManager.Instance.LoadDictionary(Resx.Languages.CurrentLanguage.TwoLetterISOLanguageName, res.Item1);

            return (Duid, token);
        }

        private async Task<(string, string)> GetSystemFunctions(string token, bool deleteSfs, string newPlantHash)
        {
            // Sends everything if deletion was requested or the plant hash changed. A null new
            // plant hash counts as unchanged.
            var sendAll = deleteSfs || (newPlantHash != null && !newPlantHash.Equals(PlantHash));

            // Awaiting an observable yields its last element and throws if the sequence is empty.
            var sfDiscoveryResponse = await Observable.Create<SFDiscoveryResponse>(observer => SfDiscovery(observer, EndPointType, IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SYSTEMPROTOCOL], sendAll));

            // Completion is reported with a null sender, including the error state, before any
            // registration.
            ConnectionSetupService.Instance.OnSfDiscoveryCompleted?.Invoke(null, new EventArgsCompleted(sfDiscoveryResponse.Error.ToString(), sfDiscoveryResponse.IsError(), Duid));

            // Only BUS gateways register here.
            if (EndPointType == GatewayTypes.BUS)
                await Register(sfDiscoveryResponse);

            return (Duid, token);
        }

        private async Task<(string, string)> GetSystemFunctionsForAllCategories(string token, bool deleteSfs, string newPlantHash,
            List<string> permissionCategories, AttachResponse attachResponse)
        {
            var sendAll = deleteSfs || (newPlantHash != null && !newPlantHash.Equals(PlantHash));

            // Categories are cleaned before rediscovery so that the loop below refills them.
            CleanSfCategoriesNotReceivedByAttach(permissionCategories, attachResponse.Source, sendAll);

            //since we have changed SysFunctions archive, we need to download system functions again
            foreach (var category in permissionCategories.Except(ExcludedCategories))
            {
                // Categories are discovered one at a time, skipping ExcludedCategories.
                var sfDiscoveryResponse = await Observable.Create<SFDiscoveryResponse>(observer => SfDiscovery(observer, EndPointType, category, sendAll));

                if (DiscoveryHasSystemFunctions(sfDiscoveryResponse))
                    //register system functions
                    await Register(sfDiscoveryResponse);
            }

            return (Duid, token);
        }
    }
}
