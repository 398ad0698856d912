using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Reactive.Linq;

namespace Comm.Connectivity
{
    /// <summary>
    /// Process-wide singleton: it subscribes to the platform connectivity event once, in its
    /// constructor, and keeps IsConnected and ActiveConnectionType current from then on.
    /// </summary>
    public class ConnectivityMonitor
    {
        private static readonly object Padlock = new object();

        // Instance of this singleton class
        private static ConnectivityMonitor _instance;

        // Event arguments delegate for device state changed
        public delegate void ConnectivityMonitorOnConnectivityChanged(object sender, ConnectivityMonitorEventArgs args);

        // Raised when the connectivity changes
        public event ConnectivityMonitorOnConnectivityChanged OnConnectivityChanged;

        // Get the singleton instance of the monitor
        public static ConnectivityMonitor Instance
        {
            get
            {
                // Double-checked lock: the outer test skips locking once the instance exists, and
                // the inner test stops two threads that both saw null from building two monitors.
                if (_instance == null) // Avoid active locking for performance reasons, the only case of problem is when the singleton is not yet initialized
                {
                    lock (Padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new ConnectivityMonitor();
                        }
                    }
                }
                return _instance;
            }
        }

        // Check if a connection, whatever is the type, is active
        public bool IsConnected { get; private set; }

        // Check the read connection type
        public ByMeConnectionType ActiveConnectionType { get; private set; }

        private ConnectivityMonitor()
        {
            // The state is read before subscribing, so the properties hold a value even if no
            // change event ever fires.
            ActiveConnectionType = GetActiveConnectionType();
            IsConnected = ActiveConnectionType != ByMeConnectionType.None;
            SetupForEvents();
        }

        // Get the active connection type looking the order LAN - Wifi - Mobile
        private static ByMeConnectionType GetActiveConnectionType()
        {
            // A device can report several profiles at once; the checks below pick one by priority,
            // so Ethernet plus WiFi reports LAN.
            var activeConnections = Xamarin.Essentials.Connectivity.ConnectionProfiles;

            // Check if enumarion is not null
            if (activeConnections != null)
            {
                // Check if ethernet is active
                if (activeConnections.Contains(Xamarin.Essentials.ConnectionProfile.Ethernet))
                {
                    Comm.Log.LogBroker.Instance.TraceDebug(ByMeConnectionType.LAN.ToString(), true);
                    return ByMeConnectionType.LAN;
                }

                // Check if wifi is active if not see if mobile is active
                if (activeConnections.Contains(Xamarin.Essentials.ConnectionProfile.WiFi))
                {
                    Comm.Log.LogBroker.Instance.TraceDebug(ByMeConnectionType.Wifi.ToString(), true);
                    return ByMeConnectionType.Wifi;
                }

                // Check if mobile is active
                if (activeConnections.Contains(Xamarin.Essentials.ConnectionProfile.Cellular))
                {
                    Comm.Log.LogBroker.Instance.TraceDebug(ByMeConnectionType.Mobile.ToString(), true);
                    return ByMeConnectionType.Mobile;
                }
            }

            // Reached when the profile list is null or has none of the three known profiles, such
            // as Bluetooth only; IsConnected is then false.
            Comm.Log.LogBroker.Instance.TraceDebug(ByMeConnectionType.None.ToString(), true);
            return ByMeConnectionType.None;
        }

        /// <summary>
        /// Cold observable: nothing is sent until it is subscribed, and each subscription sends its
        /// own HEAD request on the same client. It yields true only for a success status; timeout
        /// or any exception yields false instead of an error.
        /// </summary>
        public static IObservable<bool> CheckServerIsReachable(string server, [CallerMemberName] string callingMethod = "")
        {
            var client = new HttpClient();
            HttpResponseMessage response = null;
            HttpRequestMessage message = null;

            var observable = Observable.FromAsync(async () =>
            {
                Comm.Log.LogBroker.Instance.TraceDebug($"{callingMethod}: checking {server} reachability...");
                message = new HttpRequestMessage(HttpMethod.Head, server.Trim('/'));
                response = await client.SendAsync(message);
                Comm.Log.LogBroker.Instance.TraceDebug($"{callingMethod}:{server} is {(response.IsSuccessStatusCode ? "" : "not ")}reachable");
                return response.IsSuccessStatusCode;
            })
            .Timeout(TimeSpan.FromSeconds(10))
            .Catch<bool, Exception>(exception =>
            {
                Comm.Log.LogBroker.Instance.TraceDebug($"{callingMethod}:{server} is not reachable");
                Comm.Log.LogBroker.Instance.TraceDebug($"{callingMethod}: Exception: " + exception.Message);
                return Observable.Return(false);
            })
            .Do(_ =>
            {
                Comm.Log.LogBroker.Instance.TraceDebug($"{callingMethod}: dispose client");
                message?.Dispose();
                response?.Dispose();
                client?.Dispose();
            });

            return observable;
        }

        // Creation and deletion of event handler for Connectivity.ConnectivityChanged event
        private void SetupForEvents()
        {
            // Removing the handler before adding it keeps one subscription even if this runs more
            // than once.
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= ConnectivityOnConnectivityChanged;
            Xamarin.Essentials.Connectivity.ConnectivityChanged += ConnectivityOnConnectivityChanged;
        }

        // Event raised when the connectivity changes for the connection state and type
        private void ConnectivityOnConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs args)
        {
            // Get current connectivity type
            ActiveConnectionType = GetActiveConnectionType();

            // Get connection state
            IsConnected = ActiveConnectionType != ByMeConnectionType.None;
            Comm.Log.LogBroker.Instance.TraceDebug($"Connectivity type changed to {ActiveConnectionType}", true);

            // Create new device state event arguments
            var eventArgs = new ConnectivityMonitorEventArgs(IsConnected, ActiveConnectionType);

            // Raise event for the device state changed
            OnConnectivityChanged?.Invoke(this, eventArgs);
        }
    }

    public class ConnectivityMonitorEventArgs : EventArgs
    {
        public bool IsConnected { get; }

        public ByMeConnectionType ConnectionType { get; }

        // Constructor that transfers device state and connection type
        public ConnectivityMonitorEventArgs(bool connected, ByMeConnectionType connectionType)
        {
            IsConnected = connected;
            ConnectionType = connectionType;
        }
    }

}
