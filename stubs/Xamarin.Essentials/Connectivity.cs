// Stand-in for Xamarin.Essentials' Connectivity: the network interfaces of the machine the host
// runs on, and their changes. The host stands for a phone, so a wired link is reported as the
// phone's Wi-Fi.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials {
    public enum ConnectionProfile { Unknown = 0, Bluetooth = 1, Cellular = 2, Ethernet = 3, WiFi = 4 }

    public class ConnectivityChangedEventArgs : EventArgs {
    }

    public static class Connectivity {
        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            NetworkInterface.GetAllNetworkInterfaces ()
                .Where (n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select (n => n.NetworkInterfaceType switch {
                    NetworkInterfaceType.Ppp or NetworkInterfaceType.Wwanpp or NetworkInterfaceType.Wwanpp2 => ConnectionProfile.Cellular,
                    NetworkInterfaceType.Unknown => ConnectionProfile.Unknown,
                    _ => ConnectionProfile.WiFi,
                })
                .Distinct ()
                .ToList ();

        static EventHandler<ConnectivityChangedEventArgs> changed;

        // Raised on the main thread, as on the device, while anyone listens.
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged {
            add {
                if (changed == null)
                    NetworkChange.NetworkAddressChanged += OnNetworkChanged;
                changed += value;
            }
            remove {
                changed -= value;
                if (changed == null)
                    NetworkChange.NetworkAddressChanged -= OnNetworkChanged;
            }
        }

        static void OnNetworkChanged (object sender, EventArgs e) =>
            MainThread.BeginInvokeOnMainThread (() => changed?.Invoke (null, new ConnectivityChangedEventArgs ()));
    }
}
