using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using Comm.Log;
using Xamarin.Forms;

namespace Comm.Common
{
    /// <summary>
    /// Helpers shared by every part: exception tracing, thread checks, unit conversions and the
    /// process-wide flags the app reads.
    /// </summary>
    public static class Utils
    {
        private static X509Certificate2 _caCertificate;

        /// <summary>
        /// Raised by InvokeLogout when the session can no longer be renewed.
        /// </summary>
        public static event EventHandler Logout;

        /// <summary>
        /// True while the gateway is being reset to factory settings; navigation then stays where
        /// it is.
        /// </summary>
        public static bool IsInFactoryResetModality { get; set; }

        /// <summary>
        /// Number of Realm instances currently open, kept by the Realm provider.
        /// </summary>
        public static int RealmCurrentInstances { get; set; }

        /// <summary>
        /// CA the gateways' and cloud's certificates are issued by; loaded once from the platform.
        /// </summary>
        public static X509Certificate2 CaCertificate =>
            _caCertificate ??= DependencyService.Get<ICerts>().GetCertificate(".crt");

        /// <summary>
        /// Whether the server's certificate is issued by the CA (CaCertificate): with the certificates
        /// the server sent, its chain leads to that CA itself, each one signed by the one above and in force.
        /// </summary>
        internal static bool IsIssuedByCa(X509Certificate certificate, X509Chain chain)
        {
            using (var caChain = new X509Chain())
            {
                caChain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
                caChain.ChainPolicy.CustomTrustStore.Add(CaCertificate);
                caChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                caChain.ChainPolicy.ExtraStore.AddRange(chain.ChainElements.Cast<X509ChainElement>().Select(x => x.Certificate).ToArray());
                return caChain.Build(new X509Certificate2(certificate));
            }
        }

        public static void TraceException(this Exception e, bool logMqtt = true)
        {
            LogBroker.Instance.TraceError($"EXCEPTION: {e?.GetType().Name}: {e?.Message}{Environment.NewLine}{e?.StackTrace}", logMqtt);
        }

        public static void TraceTryDisposeException(Exception ex, string callingMethod, string callingFilePath, int callingFileLineNumber)
        {
            LogBroker.Instance.TraceError($"TryDispose failed, called from {callingMethod} ({callingFilePath}:{callingFileLineNumber}): {ex}");
        }

        public static string GetCurrentMethod([CallerMemberName] string callingMethod = "") => callingMethod;

        /// <summary>
        /// Says whether the caller runs on the UI thread, and warns when it does: the methods that
        /// call this wait on the network.
        /// </summary>
        public static bool IsMethodOnMainThread(string method)
        {
            bool onMainThread;
            try
            {
                onMainThread = !Device.IsInvokeRequired;
            }
            catch (InvalidOperationException)
            {
                // Forms not started yet: there is no UI thread.
                onMainThread = false;
            }

            if (onMainThread)
                LogBroker.Instance.TraceWarning($"{method} is running on the main thread");
            return onMainThread;
        }

        public static void InvokeLogout() => Logout?.Invoke(null, EventArgs.Empty);

        public static double ToFahrenheit(double celsius) => celsius * 9 / 5 + 32;

        /// <summary>
        /// Rounds a set point to the tenth of a degree it is set in.
        /// </summary>
        public static double RoundedValue(double value) => Math.Round(value, 1, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Splits ascending indices into runs of consecutive values: 2,3,4,7 gives [2,3,4] and [7].
        /// </summary>
        public static List<List<int>> GroupByContiguity(IEnumerable<int> indices)
        {
            var groups = new List<List<int>>();
            foreach (var index in indices)
            {
                if (groups.Count > 0)
                {
                    var last = groups[groups.Count - 1];
                    if (last[last.Count - 1] + 1 == index)
                    {
                        last.Add(index);
                        continue;
                    }
                }
                groups.Add(new List<int> { index });
            }
            return groups;
        }
    }
}
