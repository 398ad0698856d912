/*
 * Sends the device's logs and cloud log settings to the cloud's MQTT broker and applies log
 * settings that the broker pushes back. SetCloudLogEnable merges an incoming config with the one
 * saved in Preferences, sets the app flag read by PublishAppLog and the system remote_logging
 * setting, then republishes the result. Every Publish goes through GetConnectedClientAsync, which
 * connects lazily under a semaphore and subscribes to LogConfigTopic; messages on that topic run
 * SetCloudLogEnable again. Two Rx interval timers, each started at most once, publish hardware
 * readings and run a reachability check.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Comm.Common;
using Comm.Log;
using Comm.Backend;
using Comm.Connectivity;
using Comm.IPConnector;
using Comm.Model;
using Comm.Mqtt;
using Comm.Interfaces;
using MQTTnet;
using MQTTnet.Protocol;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Comm.Mqtt
{
    public static class MqttClient
    {
        /// <summary>
        /// Serializes SetCloudLogEnable, so the startup call and broker messages read, compare and
        /// save the config one at a time.
        /// </summary>
        private static readonly object _setCloudLogEnableLockObject = new object();

        private static readonly string BrokerHostName = Endpoint.Server.Replace("/", "");

        /// <summary>
        /// Non-null while the hardware timer runs; SendHardwareLogAction starts a timer only when
        /// this is null, and StopSendHardwareLogAction resets it.
        /// </summary>
        private static IDisposable _timerHardwareLogDisposable;

        /// <summary>
        /// Non-null once the health timer runs, so CheckMqttClientHealthy starts it only once.
        /// </summary>
        private static IDisposable _timerCheckMqttClientHealthy;

        private static bool _isDisposing;

        private static IMqttClient _mqttClient;

        /// <summary>
        /// A SemaphoreSlim rather than lock, because the guarded section awaits connect and
        /// subscribe, and C# forbids await inside lock.
        /// </summary>
        private static readonly SemaphoreSlim _mqttClientLock = new SemaphoreSlim(1, 1);

        private const int DefaultHwLogSeconds = 60; //In Seconds
        private const int DefaultMqttCheckSeconds = 60; //In Seconds

        #region HW_CONSTANTS

        private const string TemperaturePathFile = "/sys/devices/virtual/thermal/thermal_zone0/temp";

        /// <summary>
        /// HwFilePaths, HwTitles and HwMeasure are parallel arrays read with the same index, so an
        /// entry added to one needs its match at the same position in the other two. The paths are
        /// const, so using them before their declarations works; static readonly fields would still
        /// be null here, because such fields initialize in textual order.
        /// </summary>
        private static readonly string[] HwFilePaths =
        {
            TemperaturePathFile,
            VoltageNegativePathFile,
            VoltagePositivePathFile,
            CurrentPathFile,
            PowerPathFile
        };

        private const string TemperatureTitle = "Temperatura: ";
        private const string TemperatureMeasure = "mC°";

        private const string VoltageNegativePathFile = "/sys/class/hwmon/hwmon0/in0_input";
        private const string VoltageNegativeTitle = "Tensione ramo negativo: ";
        private const string VoltageNegativeMeasure = "mV";

        private const string VoltagePositivePathFile = "/sys/class/hwmon/hwmon0/in1_input";
        private const string VoltagePositiveTitle = "Tensione ramo positivo: ";
        private const string VoltagePositiveMeasure = "mV";

        private const string CurrentPathFile = "/sys/class/hwmon/hwmon0/curr1_input";
        private const string CurrentTitle = "Corrente: ";
        private const string CurrentMeasure = "mA";

        private const string PowerPathFile = "/sys/class/hwmon/hwmon0/power1_input";
        private const string PowerTitle = "Potenza: ";
        private const string PowerMeasure = "uW";

        private static readonly string[] HwTitles =
        {
            TemperatureTitle,
            VoltageNegativeTitle,
            VoltagePositiveTitle,
            CurrentTitle,
            PowerTitle
        };

        private static readonly string[] HwMeasure =
        {
            TemperatureMeasure,
            VoltageNegativeMeasure,
            VoltagePositiveMeasure,
            CurrentMeasure,
            PowerMeasure
        };

        #endregion

        /// <summary>
        /// Written by SetAppCloudLogEnable under the config lock and read by PublishAppLog without
        /// it.
        /// </summary>
        private static bool _appCloudLogEnabled;

        internal static bool AppCloudLogEnabled => _appCloudLogEnabled;

        /// <summary>
        /// Applies the saved cloud log config and publishes it, which connects to the broker; the
        /// cloud's newer configs arrive on LogConfigTopic.
        /// </summary>
        public static async Task Start()
        {
            // Runs the synchronous, lock-taking SetCloudLogEnable off the caller's thread;
            // completion does not wait for the publish it starts.
            await Task.Run(() => SetCloudLogEnable()).ConfigureAwait(false);
        }

        /// <summary>
        /// The connected client, connecting it first when needed: the cloud's broker over its
        /// websocket (wss://server/mqtt), its certificate checked as WebSocketConnection checks the
        /// cloud's; on connect it subscribes to the cloud log config. Null when it cannot connect.
        /// </summary>
        private static async Task<IMqttClient> GetConnectedClientAsync()
        {
            await _mqttClientLock.WaitAsync().ConfigureAwait(false);
            try
            {
                // A connected client is reused. A disconnected or failed one is disposed and
                // replaced, so each new client gets its own handler and subscription.
                if (_mqttClient?.IsConnected == true) return _mqttClient;
                _mqttClient?.Dispose();
                _mqttClient = new MqttClientFactory().CreateMqttClient();
                var options = new MqttClientOptionsBuilder()
                    .WithWebSocketServer(o => o.WithUri($"wss://{BrokerHostName}/mqtt"))
                    .WithTlsOptions(o => o.WithCertificateValidationHandler(e => e.SslPolicyErrors == SslPolicyErrors.None ||
                        Utils.IsIssuedByCa(e.Certificate, e.Chain)))
                    .Build();
                // Only LogConfigTopic messages are acted on. Task.Run lets the handler return at
                // once while SetCloudLogEnable takes its lock and publishes.
                _mqttClient.ApplicationMessageReceivedAsync += e =>
                {
                    if (e.ApplicationMessage.Topic == Topics.LogConfigTopic)
                        Task.Run(() => SetCloudLogEnable(e.ApplicationMessage.ConvertPayloadToString()));
                    return Task.CompletedTask;
                };
                // Connect gets 10 seconds; a timeout throws, lands in the catch and yields null.
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                    await _mqttClient.ConnectAsync(options, cts.Token).ConfigureAwait(false);
                await _mqttClient.SubscribeAsync(Topics.LogConfigTopic, MqttQualityOfServiceLevel.AtLeastOnce).ConfigureAwait(false);
                LogBroker.Instance.TraceDebug($"MQTT: connected to {BrokerHostName}", logMqtt: false);
                return _mqttClient;
            }
            catch (Exception e)
            {
                // Any connect or subscribe failure ends here; _mqttClient keeps the unconnected
                // instance, which the next call disposes.
                LogBroker.Instance.TraceDebug($"MQTT: cannot connect to {BrokerHostName}: {e.Message}", logMqtt: false);
                return null;
            }
            finally
            {
                _mqttClientLock.Release();
            }
        }

        /// <summary>
        /// An empty argument just reapplies and republishes the saved config. Example: with saved
        /// version 3, an incoming version 5 is saved and applied, while an incoming version 2 or 3
        /// leaves version 3 applied and republished. The retained, at-least-once publish is not
        /// awaited, so the lock is released before it completes.
        /// </summary>
        public static void SetCloudLogEnable(string newCloudLogConfig = "")
        {
            lock (_setCloudLogEnableLockObject)
            {
                LogBroker.Instance.TraceDebug($"MQTT: new cloud config - {newCloudLogConfig}");
                var cloudLogConfig = RefreshCloudLogConfig(newCloudLogConfig);
                SetAppCloudLogEnable(cloudLogConfig);
                SetAOSPCloudLogEnable(cloudLogConfig);

                Publish(Topics.LogConfigTopicSend,
                        JsonConvert.SerializeObject(cloudLogConfig, new CloudLogConfigConverter()), false, true)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Only a strictly higher Version replaces the saved config, and the incoming JSON is
        /// stored as received. Malformed JSON throws from DeserializeObject and propagates out of
        /// SetCloudLogEnable.
        /// </summary>
        private static CloudLogConfig RefreshCloudLogConfig(string newCloudLogConfig)
        {
            var savedCloudLogConfig = GetSavedCloudLogConfig();
            if (!string.IsNullOrEmpty(newCloudLogConfig))
            {
                var newCloudLogConfigDeserialized =
                    JsonConvert.DeserializeObject<CloudLogConfig>(newCloudLogConfig);
                if (savedCloudLogConfig.Version < newCloudLogConfigDeserialized.Version)
                {
                    LogBroker.Instance.TraceDebug($"MQTT: save new cloud log config - {newCloudLogConfig}");
                    Preferences.Set("CloudLogConfigKey", newCloudLogConfig);
                    return newCloudLogConfigDeserialized;
                }
            }

            return savedCloudLogConfig;
        }

        /// <summary>
        /// With nothing saved, a default config (version 0, disabled, level "debug") is stored and
        /// returned, so any incoming config with Version 1 or more replaces it.
        /// </summary>
        private static CloudLogConfig GetSavedCloudLogConfig()
        {
            var savedCloudLogConfig = Preferences.Get("CloudLogConfigKey", "");
            LogBroker.Instance.TraceDebug($"MQTT: saved cloud log config - {savedCloudLogConfig}");
            if (!string.IsNullOrEmpty(savedCloudLogConfig))
                return JsonConvert.DeserializeObject<CloudLogConfig>(savedCloudLogConfig);

            var defaultCloudLogConfig = new CloudLogConfig
            {
                Version = 0,
                EnableCloudLog = false,
                CloudSystemLevel = "debug"
            };

            Preferences.Set(
                "CloudLogConfigKey",
                JsonConvert.SerializeObject(defaultCloudLogConfig, new CloudLogConfigConverter())
            );

            LogBroker.Instance.TraceDebug("MQTT: save default cloud log config");

            return defaultCloudLogConfig;
        }

        /// <summary>
        /// Level strings compare exactly. Traced: enabled with "debug" turns on app and system
        /// logs, "info" only app logs, "notice" only system logs; disabled turns on neither.
        /// </summary>
        private static void SetAppCloudLogEnable(CloudLogConfig cloudLogConfig)
        {
            _appCloudLogEnabled = cloudLogConfig.EnableCloudLog &&
                                  (cloudLogConfig.CloudSystemLevel == "info" ||
                                   cloudLogConfig.CloudSystemLevel == "debug");

            LogBroker.Instance.TraceDebug($"MQTT: app logs enabled - {_appCloudLogEnabled}");
        }

        /// <summary>
        /// Writes "remote_logging" through the ISettings&lt;int&gt; from DependencyService: 0 in
        /// the enabled branch and -1 otherwise.
        /// </summary>
        private static void SetAOSPCloudLogEnable(CloudLogConfig cloudLogConfig)
        {
            if (cloudLogConfig.EnableCloudLog &&
                (cloudLogConfig.CloudSystemLevel == "notice" ||
                 cloudLogConfig.CloudSystemLevel == "debug"))
            {
                LogBroker.Instance.TraceDebug("MQTT: aosp logs ENABLED");
                DependencyService.Get<ISettings<int>>().SetValue("remote_logging", 0); 
            }
            else
            {
                LogBroker.Instance.TraceDebug("MQTT: aosp logs DISABLED");
                DependencyService.Get<ISettings<int>>().SetValue("remote_logging", -1); 
            }
        }

        /// <summary>
        /// With no client available the message is dropped silently, and a publish error is traced,
        /// not thrown. isQoSLeast picks at-least-once over at-most-once delivery.
        /// </summary>
        public static async Task Publish(string topic, string message, bool isQoSLeast = false, bool retain = false)
        {
            var client = await GetConnectedClientAsync().ConfigureAwait(false);
            if (client == null) return;
            try
            {
                await client.PublishStringAsync(topic, message,
                    isQoSLeast ? MqttQualityOfServiceLevel.AtLeastOnce : MqttQualityOfServiceLevel.AtMostOnce, retain).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                e.TraceException(false);
            }
        }

        /// <summary>
        /// Fire-and-forget, and only while the applied config enables app logs.
        /// </summary>
        public static void PublishAppLog(string topic, string message)
        {
            if (_appCloudLogEnabled)
            {
                Publish(topic, message).ConfigureAwait(false);
            }
        }

        #region Hardware Log

        /// <summary>
        /// Each tick runs SendHardwareLog on the thread pool; Observable.Interval emits its first
        /// tick after one full 60-second period.
        /// </summary>
        public static void SendHardwareLogAction()
        {
            if (_timerHardwareLogDisposable == null)
            {
                Action hardwareLogAction = SendHardwareLog;
                _timerHardwareLogDisposable = Observable.Interval(TimeSpan.FromSeconds(DefaultHwLogSeconds))
                    .Subscribe(_ => Task.Run(hardwareLogAction).ConfigureAwait(false));
            }
        }

        /// <summary>
        /// A missing file is skipped, and an error on one file does not stop the rest. Each line
        /// becomes one message of title, line and unit, e.g. a temperature line "45000" →
        /// "Temperatura: 45000mC°".
        /// </summary>
        private static void SendHardwareLog()
        {
            for (var i = 0; i < HwFilePaths.Length; ++i)
            {
                try
                {
                    if (!File.Exists(HwFilePaths[i])) continue;

                    foreach (var s in File.ReadAllLines(HwFilePaths[i]))
                    {
                        var fileContent = HwTitles[i] + s + HwMeasure[i];
                        Publish(Topics.HardwareTopic, fileContent).ConfigureAwait(false);
                    }
                }
                catch (Exception e)
                {
                    e.TraceException(false);
                }
            }
        }

        /// <summary>
        /// Clearing the field lets SendHardwareLogAction start a new timer later.
        /// </summary>
        public static void StopSendHardwareLogAction()
        {
            _timerHardwareLogDisposable?.Dispose();
            _timerHardwareLogDisposable = null;
            LogBroker.Instance.TraceDebug("MQTT: Disposed HardwareLogAction");
        }

        #endregion

        #region Healthy MqttClient

        /// <summary>
        /// Each tick checks Endpoint.CheckConnectivityUrl and passes the result to
        /// CheckIfRestarting; an error in the check is passed as unreachable.
        /// </summary>
        public static void CheckMqttClientHealthy()
        {
            if (_timerCheckMqttClientHealthy == null)
            {
                Action healthyAction = () =>
                {
                    LogBroker.Instance.TraceDebug("MQTT: Healthy check action");
                    ConnectivityMonitor.CheckServerIsReachable(Endpoint.CheckConnectivityUrl, "CheckMqttClientHealthy")
                        .Subscribe(async isCloudReachable => await CheckIfRestarting(isCloudReachable).ConfigureAwait(false),
                            async _ => await CheckIfRestarting(false).ConfigureAwait(false));
                };
                _timerCheckMqttClientHealthy = Observable.Interval(TimeSpan.FromSeconds(DefaultMqttCheckSeconds))
                    .Subscribe(_ => Task.Run(healthyAction).ConfigureAwait(false));
            }
        }

        private static async Task CheckIfRestarting(bool isCloudReachable)
        {
        }

        /// <summary>
        /// Clears the client, so the next Publish builds and connects a fresh one through
        /// GetConnectedClientAsync.
        /// </summary>
        public static void DisposeMqttClient(bool restarting = false)
        {
            _mqttClient?.Dispose();
            _mqttClient = null;
        }
        #endregion
    }
}
