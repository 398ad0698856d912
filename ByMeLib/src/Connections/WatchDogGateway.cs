/*
 * Checks every 30 seconds whether each main-plant gateway, local or cloud, is connected and starts
 * discovery for the first one that is neither connected nor connecting. A lazily created singleton
 * holds the Rx interval subscription: Start creates it once, StopWatchDog disposes it, and a
 * failing check rebuilds it. After each check it logs the open Realm instances and, on non-iOS
 * devices, may restart the app when the database has grown too large.
 */
using static ByMeLib.Constants;
using Comm.Common;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using Comm.Log;
using ByMeLib.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ByMeLib.Connections
{
    public sealed class WatchDogGateway
    {
        /// <summary>
        /// Watch interval in milliseconds (30 s); the first check also comes only after one full
        /// interval.
        /// </summary>
        const int DiscoveryRetry = 30_000;
        /// <summary>
        /// Argument passed to RestartApp when the database is too large.
        /// </summary>
        const int RebootTime = 7000;
        IDisposable _watchDogSubscription;
        readonly IApplicationLauncher _appLauncher = DependencyService.Get<IApplicationLauncher>();

        public static bool IsWatching { get; private set; }

        static WatchDogGateway _instance;
        /// <summary>
        /// Created on first access; the constructor is private, so this is the only instance.
        /// </summary>
        public static WatchDogGateway Instance
        {
            get
            {
                if (_instance == null)
                {
                    LogBroker.Instance.TraceDebug("Create watchdog");
                    _instance = new WatchDogGateway();
                }

                return _instance;
            }
        }

        WatchDogGateway()
        {
            IsWatching = false;
        }

        /// <summary>
        /// Does nothing while a subscription exists. Each tick runs Watch on a thread-pool task, so
        /// a slow check does not hold up the timer and checks can overlap.
        /// </summary>
        public void Start()
        {
            if (_watchDogSubscription == null)
            {
                LogBroker.Instance.TraceDebug("Start watching");
                void watchdogAction()
                {
                    Watch();
                }

                _watchDogSubscription = Observable
                                       .Interval(TimeSpan.FromMilliseconds(DiscoveryRetry))
                                       .Subscribe(_ =>
                                       {
                                           Task.Run(watchdogAction);
                                       });
            }
            else
            {
                LogBroker.Instance.TraceDebug("WatchDog is already started");
            }
        }

        /// <summary>
        /// Clearing the field after disposal lets a later Start build a new subscription.
        /// </summary>
        public void StopWatchDog()
        {
            _watchDogSubscription.TryDispose();
            _watchDogSubscription = null;
            LogBroker.Instance.TraceDebug("Watchdog stopped");
        }

        /// <summary>
        /// Skips the check when no user is logged in. Cloud gateways are checked only when no local
        /// one needed discovery, and at most one StartDiscovery call is made per check.
        /// </summary>
        void Watch()
        {
            if(UserManager.UserManager.Instance.CurrentUser == null)
            {
                LogBroker.Instance.TraceDebug("WATCHDOG: do not watch if current user is null!");
                return;
            }
            try
            {
                bool found = false;
                LogBroker.Instance.TraceDebug("WATCHDOG: do watch");
                var (gateways, cloudGateways) = ConnectionSetupService.Instance.GetMainPlantGateways();

                foreach (ServerData configuredGateway in gateways)
                {
                    // A gateway already in the connecting list is left alone; otherwise the first
                    // one missing from the connected list starts discovery and ends the loop.
                    if (ConnectionSetupService.Instance.ConnectingGateway.FirstOrDefault(c => c.Duid == configuredGateway.ServerUuid) == null)
                    {
                        var connectedGateway = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => g.Duid == configuredGateway.ServerUuid);
                        if (connectedGateway == null)
                        {
                            LogBroker.Instance.TraceDebug("Gateway not found in connected gateway List - " + configuredGateway.ServerUuid);
                            found = true;
                            ConnectionSetupService.Instance.StartDiscovery(false);
                            break;
                        }
                        else
                        {
                            LogBroker.Instance.TraceDebug("Gateway already connected - " + configuredGateway.ServerUuid);
                        }
                    }
                    else
                    {
                        LogBroker.Instance.TraceDebug("Gateway is altready in connecting phase - " + configuredGateway.ServerUuid);
                    }
                }

                if (!found)
                {
                    foreach (GwxConnectionModel cloudGatewayConfiguration in cloudGateways)
                    {
                        var alreadyConnected = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => g.Duid == cloudGatewayConfiguration.DeviceUUID);
                        var connecting = ConnectionSetupService.Instance.ConnectingGateway.FirstOrDefault(c => c.Duid == cloudGatewayConfiguration.DeviceUUID);
                        var configuredGateway = gateways.FirstOrDefault(g => g.ServerUuid == cloudGatewayConfiguration.DeviceUUID);

                        if (connecting == null)
                        {
                            // A cloud gateway whose DeviceUUID matches a configured ServerUuid is
                            // skipped here even when disconnected, since the local loop above
                            // already covers it.
                            if (alreadyConnected == null && configuredGateway == null)
                            {
                                LogBroker.Instance.TraceDebug("Cloud Gateway not found in connected gateway list - " + cloudGatewayConfiguration.DeviceUUID);
                                ConnectionSetupService.Instance.StartDiscovery(false);
                                break;
                            }
                            LogBroker.Instance.TraceDebug("Cloud gateway already connected or already configured - " + cloudGatewayConfiguration.DeviceUUID);
                        }
                        else
                        {
                            LogBroker.Instance.TraceDebug("Gateway " + cloudGatewayConfiguration.DeviceUUID + " is already in connecting phase");
                        }
                    }
                }

                (gateways as List<ServerData>).TryDispose();
                (cloudGateways as List<GwxConnectionModel>).TryDispose();
            }
            catch (Exception ex)
            {
                // Any failure restarts the subscription, so the next check comes a full interval
                // after the failure; the Realm check in finally still runs.
                Utils.TraceException(ex);
                StopWatchDog();
                Start();
            }
            finally
            {
                RealmDbWorkaround();
            }

			// A generation-0 collection follows every check, including ones that failed.
			GC.Collect(0);
        }

        /// <summary>
        /// Logs Realm instances on every platform, then returns early on iOS. The size from
        /// GetDbSize is in KB and is divided by 1024 to get MB; for example 215,040 KB gives 210
        /// MB, which exceeds the 200 MB limit and restarts the app on an MTS device type. A size of
        /// zero or less skips the check, and exceptions are only traced.
        /// </summary>
        void RealmDbWorkaround()
        {
            try
            {
                ByMeRealmProvider.PrintRealmInstancesList();

                if (Constants.DeviceInfoMobile.IsIOS) return;

                long dbSizeInKb = _appLauncher.GetDbSize();

                if (dbSizeInKb > 0)
                {
                    double kbValue = (double)dbSizeInKb / 1024;
                    double availableMemory = _appLauncher.GetAvailableMemory();
                    LogBroker.Instance.TraceInfo($"MEMORY: Realm Database Size is {kbValue:0.###}MB");

                    if (Constants.UIMeasure.DeviceType.IsMts() && kbValue > 200)
                    {
                        //kill app and restart
                        LogBroker.Instance.TraceDebug("MEMORY: The App will be killed and restarted because I need to clean the DB");
                        _appLauncher.RestartApp(RebootTime);
                    }
                }
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
        }
    }
}
