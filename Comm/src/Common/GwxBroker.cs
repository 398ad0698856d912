using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Zeroconf;
using Comm.Log;
using Comm.Model;

namespace Comm.Common
{
    /// <summary>
    /// Discovers the gateways on the local network through zeroconf.
    /// </summary>
    public sealed class GwxBroker : IObserver<Gateway>
    {
        public const string NoError = "No Error";
        private const string Service = "_melveto-devctrl._tcp.local.";
        private const int DefaultScanTimeMillis = 3000;
        private static readonly object Padlock = new object();
        private static GwxBroker _instance;
        private IDisposable _resolveDisposable;

        /// <summary>
        /// Each call starts a new 3-second scan. Duplicate announcements of one gateway are merged
        /// by DeviceUUID; unparseable hosts stay in as one null item.
        /// </summary>
        public IObservable<Gateway> GatewaysStream()
        {
            var gwxes = ZeroconfResolver.Resolve(Service, TimeSpan.FromMilliseconds(DefaultScanTimeMillis))
                .Select(gwx => Gateway.Parse(gwx, Service))
                .Distinct(g => g?.DeviceUUID);

            return gwxes;
        }

        ///<summary>Restituisce la lista dei gateways nella lista targets[]</summary>
        public static IObservable<Gateway> GatewaysStream(IEnumerable<string> targets)
        {
            // Completes once one gateway per target has arrived or the scan ends. The targets are
            // enumerated on every item and for the count, so duplicate targets make Take wait for
            // more gateways than can match.
            var gwxes = ZeroconfResolver.Resolve(Service, TimeSpan.FromMilliseconds(DefaultScanTimeMillis))
                .Select(gwx => Gateway.Parse(gwx, Service))
                .Distinct(g => g?.DeviceUUID)
                .Where(g=>targets.Contains(g?.DeviceUUID))
                .Take(targets.Count()) ;

            return gwxes;
        }

        public static async Task<IEnumerable<Gateway>> GetGwxsAsync()
        {
            LogBroker.Instance.TraceDebug("Getting local gateway...", true);
            // Waits the full 3 seconds and returns every host, with no duplicate filtering; the
            // Select is lazy, so parsing happens when the result is enumerated.
            IReadOnlyList<IZeroconfHost> gws = await ZeroconfResolver.ResolveAsync(Service, TimeSpan.FromMilliseconds(DefaultScanTimeMillis)).ConfigureAwait(true);
            LogBroker.Instance.TraceDebug("Local gateway get", true);
            return gws.Select(g => Gateway.Parse(g, Service));
        }

        // Raised when the service discovery is completed
        public EventHandler<EventArgsCompleted> DiscoveryCompleted { get; set; }

        public static GwxBroker Instance
        {
            get
            {
                // Double-checked lock; see ConnectivityMonitor.Instance.
                if (_instance == null)
                    // Avoid active locking for performance reasons, the only case of problem is when the singleton is not yet initialized
                    lock (Padlock)
                    {
                        if (_instance == null)
                            _instance = new GwxBroker();
                    }
                return _instance;
            }
        }

        // These are the devControllers that are actually connected
        public ObservableCollection<Gateway> Gateways { get; }

        private GwxBroker()
        {
            // Set new instances
            Gateways = new ObservableCollection<Gateway>();
        }

        /// <summary>
        /// Clears the list and cancels any running scan before starting a new one, so results from
        /// an old scan are not added to the new list.
        /// </summary>
        public void StartDiscovery([CallerMemberName] string callingMethod = "")
        {
            // Clear current devControllers
            try
            {
                // Clearing can fail, for example while a handler is still reading the collection;
                // it is logged and discovery goes on.
                Gateways.Clear();
            }
            catch (Exception e)
            {
                LogBroker.Instance.TraceDebug("GwxBroker, exception managed: " + e.Message, true);
            }

            // Releases the previous subscription; without this it would keep calling OnNext into
            // the list that was just cleared.
            StopDiscovery();

            Discovery(callingMethod);
        }

        private void Discovery(string callingMethod)
        {
            /* Make observable a zeroconf device stream and filter out, if any, duplicates (because of mDNS procol design) */
            IObservable<Gateway> gateways = ZeroconfResolver.Resolve(Service, TimeSpan.FromMilliseconds(DefaultScanTimeMillis))
                .Select(gwx => Gateway.Parse(gwx, Service))
                .Where(g => g != null)
                .Distinct(g => g?.DeviceUUID);

            /* Subscribe for the start */
            _resolveDisposable = gateways.Subscribe(this);
            // The scan runs for 3 seconds, then OnCompleted or OnError fires and releases the
            // subscription.
            LogBroker.Instance.TraceDebug("Discovery started from " + callingMethod, true);
        }

        public void StopDiscovery()
        {
            LogBroker.Instance.TraceDebug("Discovery stopped", true);
            DisposeBroker();
        }

        /// <summary>
        /// Called when zeroconf service discovery is completed
        /// </summary>
        public void OnCompleted()
        {
            LogBroker.Instance.TraceDebug("Discovery completed", true);
            DisposeBroker();
            // The subscription is released before raising the event, so a handler can call
            // StartDiscovery again right away.
            DiscoveryCompleted?.Invoke(this, new EventArgsCompleted());
        }

        /// <summary>
        /// Called when zeroconf service discovery goes in error
        /// </summary>
        /// <param name="error"></param>
        public void OnError(Exception error)
        {
            LogBroker.Instance.TraceDebug("GwxBroker: error \"" + error.Message + "\"", true);
            DisposeBroker();
            // Discovery failures reach callers only as this event with IsError set; nothing is
            // thrown.
            DiscoveryCompleted?.Invoke(this, new EventArgsCompleted(error.Message));
        }

        /// <summary>
        /// Called when a bonjour device, more exactly a gateway, is discovered by zeroconf framework
        /// </summary>
        /// <param name="device"></param>
        public void OnNext(Gateway device)
        {
            // Discovery filters out nulls before this point, but this method is public and can
            // also be called directly.
            if (device != null)
            {
                // List of gateways is augmented
                Gateways.Add(device);
            }
        }

        public void ClearGateways()
        {
            try
            {
                Gateways.Clear();
            }
            catch (InvalidOperationException e)
            {
                Utils.TraceException(e);
            }
        }

        // Dispose the zero conf service
        public void DisposeBroker()
        {
            _resolveDisposable?.Dispose();
            _resolveDisposable = null;
        }

        // Event arguments class for service discovery completion
        public class EventArgsCompleted : EventArgs
        {
            public bool IsError { get; }
            public string ErrorMessage { get; }
            public string GatewayUuid { get; }

            // Construct with error message parameter for completion with no error
            public EventArgsCompleted()
            {
                ErrorMessage = NoError;
                IsError=false ;
            }

            // Construct with error message parameter for completion with error
            public EventArgsCompleted(string error)
            {
                ErrorMessage = error;
                IsError = true;
            }
            public EventArgsCompleted(string error, bool isError, string gatewayUuid)
            {
                ErrorMessage = error;
                IsError = isError;
                GatewayUuid = gatewayUuid;
            }
        }
    }
}
