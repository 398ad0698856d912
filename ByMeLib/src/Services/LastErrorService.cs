/*
 * Keeps one shared collection of error entries per gateway, keyed by device id, and fed by several
 * event sources. Start creates the collection, then on a background task reads the expected
 * gateway ids from the realm, records errors for the current state and subscribes the handlers.
 * Connectivity, gateway-list, websocket and IP connector events each funnel into SetError. Stop
 * removes the same handlers. ByMeErrors is null until Start has run, so the handlers and readers
 * depend on Start coming first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Comm.Common;
using Comm.Connectivity;
using Comm.IPConnector;
using Comm.Model;
using Realms;
using Swordfish.NET.Collections;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using System.Threading.Tasks;

namespace ByMeLib.Services
{
    public static class LastErrorService
    {
        public static ConcurrentObservableCollection<ByMeErrorItem> ByMeErrors { get; private set; }

        public static async Task Start()
        {
            // The collection is created before the background task, so callers can bind to
            // ByMeErrors as soon as Start returns, even while the first checks are still running.
            ByMeErrors = new ConcurrentObservableCollection<ByMeErrorItem>();

            await Task.Run(() =>
            {
                var atomProjectOperations = ByMeRealmProvider.GetRealm();
                // Only the device ids are kept, so the list stays usable after the realm is
                // disposed at the end of the task.
                var expectedConnectedGatewaysUuids = atomProjectOperations.GetMainPlantGwxConnectionModels()?.ToList().Select(gw => gw.DeviceUUID).ToList();

                if (!ConnectivityMonitor.Instance.IsConnected)
                {
                    SetErrorForNoConnectivity(expectedConnectedGatewaysUuids);
                }
                ConnectivityMonitor.Instance.OnConnectivityChanged +=   InstanceOnOnConnectivityChanged;


                DiffFromExpectedAndFound(expectedConnectedGatewaysUuids, GwxBroker.Instance.Gateways);
                GwxBroker.Instance.Gateways.CollectionChanged += GatewaysOnCollectionChanged;

                ConnectionSetupService.Instance.OnWebSocketError += WebSocketError;
                IpcClient.WebSocketError += WebSocketError;
                IpcClient.IpConnectorError += IpConnectorError;

                // The realm is disposed only after every subscription is made and the first diff
                // is done.
                atomProjectOperations.TryDispose();
            });
        }

        public static void Stop()
        {
            ConnectivityMonitor.Instance.OnConnectivityChanged -= InstanceOnOnConnectivityChanged;
            GwxBroker.Instance.Gateways.CollectionChanged -= GatewaysOnCollectionChanged;

            ConnectionSetupService.Instance.OnWebSocketError -= WebSocketError;
            IpcClient.WebSocketError -= WebSocketError;
            IpcClient.IpConnectorError -= IpConnectorError;
        }

        private static void WebSocketError(object sender, GwxBroker.EventArgsCompleted e)
        {
            SetError(e.GatewayUuid, ByMeError.Websocket);
        }

        private static void GatewaysOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Each change to the gateway list opens a fresh realm to re-read the expected ids,
            // then disposes it.
            var atomProjectOperations = ByMeRealmProvider.GetRealm();
            var expected = atomProjectOperations.GetMainPlantGwxConnectionModels()?.ToList().Select(gw => gw.DeviceUUID).ToList();

            DiffFromExpectedAndFound(expected, GwxBroker.Instance.Gateways);

            atomProjectOperations.TryDispose();
        }

        private static void InstanceOnOnConnectivityChanged(object sender, ConnectivityMonitorEventArgs args)
        {
            var atomProjectOperations = ByMeRealmProvider.GetRealm();
            var expectedConnectedGatewaysUuids = atomProjectOperations.GetMainPlantGwxConnectionModels()?.ToList().Select(gw => gw.DeviceUUID).ToList();

            // Regaining connectivity records nothing and clears no existing entries.
            if (!args.IsConnected)
            {
                SetErrorForNoConnectivity(expectedConnectedGatewaysUuids);
            }

            atomProjectOperations.TryDispose();
        }


        private static void IpConnectorError(object sender, IpConnectorErrorArgs e)
        {
            SetError(e.Duid, ByMeError.IpConnectorError, e.Error);
        }

        private static void SetError(string duid, ByMeError error, ErrorCodes ipconnectorError = ErrorCodes.NO_ERR)
        {
            // Events without a device id are ignored, because entries are keyed by id.
            if (duid == null) return;

            string value;
            // IP connector errors store the error code's text, or the localized Disconnected text
            // when that text is "-1". Every other kind stores the ByMeError name.
            if (error == ByMeError.IpConnectorError)
            {
                value = ipconnectorError.ToString() != "-1" ? ipconnectorError.ToString() : AppResources.Disconnected;
            }
            else
            {
                value = error.ToString();
            }

            // Each id has at most one entry. For example, gateway "A" holding NoConnectivity that
            // then gets a websocket error keeps its position, with its value now Websocket.
            var exists = ByMeErrors.FirstOrDefault(i => i.Key == duid);
            if (exists == null)
            {
                ByMeErrors.Add(new ByMeErrorItem(duid, value));
                return;
            }

            var index = ByMeErrors.IndexOf(exists);
            // The item at that index is replaced with a new one rather than having its Value
            // changed in place.
            ByMeErrors[index] = new ByMeErrorItem(duid, value);
        }


        private static void DiffFromExpectedAndFound(List<string> expected, ObservableCollection<Gateway> found)
        {
            // An id is skipped if ConnectionSetupService reports it connected, or if the realm's
            // main plant models contain it. Otherwise, it gets NotFoundOnMdns when no discovered
            // gateway has that DeviceUUID.
            expected.ForEach(duid =>
            {
                if (ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == duid))
                {
                    return;
                }

                var atomProjectOperations = ByMeRealmProvider.GetRealm();
                var isPlant = atomProjectOperations.GetMainPlantGwxConnectionModels().Any(g => g.DeviceUUID == duid);
                atomProjectOperations.TryDispose();

                if (isPlant)
                {
                    //we don't care if plant is not connected
                    return;
                }

                if (found.All(f => f.DeviceUUID != duid))
                {
                    SetError(duid, ByMeError.NotFoundOnMdns);
                }
            });
        }
        

        /// <summary>
        /// Marks every expected id with NoConnectivity, replacing any earlier entry for that id.
        /// </summary>
        private static void SetErrorForNoConnectivity(List<string> expected)
        {
            expected.ForEach((duid) =>
            {
                SetError(duid, ByMeError.NoConnectivity);
            });
        }
    }

    /// <summary>
    /// Pairs a device id with the display text of its latest error.
    /// </summary>
    public class ByMeErrorItem
    {
        public string Key { get; }
        public string Value { get; set; }

        public ByMeErrorItem(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
