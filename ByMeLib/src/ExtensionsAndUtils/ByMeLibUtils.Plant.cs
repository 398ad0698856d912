using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Interfaces;
using ByMeLib.LedNotification;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ByMeLib.ExtensionsAndUtils
{
    /// <summary>
    /// What the app asks about the main plant and its gateways, the device's settings and the
    /// values gateways send as text.
    /// </summary>
    public static partial class ByMeLibUtils
    {
        public static bool IsPlantIoT() =>
            string.Equals(DataManager.Instance.MainPlantType, nameof(PlantType.IOT), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Set while the app is logging out from the alarm gateway: its pages then leave without
        /// asking.
        /// </summary>
        public static bool ShouldLogoutFromSeldatix { get; set; }

        public static bool IsSeldatix2InPlant() => MainPlantModels().Contains("SELDATIX2");

        public static bool IsVgIpInPlant() => MainPlantModels().Contains("VGIP");

        /// <summary>
        /// A P495 gateway (a thermostat: STW or STL; its telemetry keys carry the 495 prefix) is
        /// among the main plant's gateways.
        /// </summary>
        public static bool IsP495GwsConfigured() => MainPlantModels().Any(Comm.Model.Gateway.IsThermostat);

        /// <summary>The main plant has gateways and all of them are P378 ones (video, AG and alarm models).</summary>
        public static bool IsOnlyP378GwsConnected()
        {
            var models = MainPlantModels();
            return models.Count > 0 && models.All(Comm.Model.Gateway.IsP378Gateway);
        }

        /// <summary>The main plant has gateways and all of them are AG (P378) ones.</summary>
        public static bool IsOnlyP378AgConnected()
        {
            var models = MainPlantModels();
            return models.Count > 0 && models.All(m => m.StartsWith("AG", StringComparison.Ordinal));
        }

        /// <summary>The uid of the main plant's AG gateway, or null without one.</summary>
        public static string GetP378AgDuid()
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                return Queries.GetMainPlantGateways(realm).ToList()
                    .FirstOrDefault(g => g.Serverinfo?.Servertag?.StartsWith("AG", StringComparison.Ordinal) == true)?.ServerUuid;
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// The permissions the main plant's gateway granted this user, as it stored them; null,
        /// with stored false, when it stored none.
        /// </summary>
        public static List<string> GetPermissions(out bool stored)
        {
            var json = Preferences.Get($"Permissions_{DataManager.Instance.MainPlantUid}", null);
            stored = json != null;
            return stored ? JsonConvert.DeserializeObject<List<string>>(json) : null;
        }

        /// <summary>The protocol version the main plant's AG gateway reported, 0 when unknown.</summary>
        public static double GetAGProtocolVersion()
        {
            var text = Preferences.Get($"AGProtocolVersion_{DataManager.Instance.MainPlantUid}", null);
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var version) ? version : 0;
        }

        /// <summary>Asks every connected gateway for its configuration again, which re-reads the time of the one that is NTP server.</summary>
        public static void ResyncNtpServerInfo()
        {
            foreach (var client in Connections.ConnectionSetupService.Instance.ConnectedGateways.ToList())
            {
                client.ResyncNtpServer();
            }
        }

        /// <summary>True when version is at least minimum; an unreadable version is not.</summary>
        public static bool IsVersionHigherOrEqualThan(string minimum, string version) =>
            Version.TryParse(minimum, out var min) && Version.TryParse(version, out var current) && current >= min;

        /// <summary>
        /// The anomaly states of the alarm plant: the control unit's (no link, mains, battery, PSTN,
        /// GSM...) and a device's tamper.
        /// </summary>
        public static bool IsValidSaiPlantAnomalyState(this string sfeType) =>
            sfeType == "SFE_State_DeviceTamper" || typeof(Constants.SaiPlantControlUnitState)
                .GetFields().Any(f => sfeType != null && sfeType.Equals(f.GetRawConstantValue()));

        public static bool IsCelsiusDegreesSelected()
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                var deviceInfo = Queries.GetDeviceInfo(realm).FirstOrDefault();
                return deviceInfo == null || deviceInfo.TemperatureType == (int)Constants.TemperatureConfiguration.Celsius;
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// A Celsius reading sent as text, shown in the unit chosen in the settings with its
        /// symbol: "20" gives "20°C", or "68°F" in Fahrenheit.
        /// </summary>
        public static string GetConvertedTemperature(this string value) =>
            SFUtils.WeatherStationData.TemperatureByCurrentTemperatureUnit(value) + SFUtils.WeatherStationData.CurrentTemperatureUnit;

        /// <summary>A number sent as text, read with a dot as decimal separator; 0 when unreadable.</summary>
        public static double ConvertToDoubleValue(string value) =>
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result) ? result : 0;

        public static double ConvertMetersPerSecondToKmsPerHour(double metersPerSecond) => metersPerSecond * 3.6;

        /// <summary>
        /// The time of a Unix timestamp (seconds, or milliseconds) in the named time zone, or in
        /// the local one when the name is unknown.
        /// </summary>
        public static DateTime DateTimeFromUnixTimeStamp(long timestamp, string timeZoneId, bool isMilliseconds = false)
        {
            var utc = isMilliseconds ? DateTimeOffset.FromUnixTimeMilliseconds(timestamp) : DateTimeOffset.FromUnixTimeSeconds(timestamp);
            TimeZoneInfo zone;
            try
            {
                zone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            }
            catch (Exception)
            {
                zone = TimeZoneInfo.Local;
            }
            return TimeZoneInfo.ConvertTime(utc, zone).DateTime;
        }

        public static void SetImmersiveMode() => DependencyService.Get<ISystembarManager>()?.SetImmersiveMode(true);

        public static void ResetImmersiveMode() => DependencyService.Get<ISystembarManager>()?.SetImmersiveMode(false);

        public static bool IsCurrentlyInImmersiveMode() => DependencyService.Get<ISystembarManager>()?.IsImmersiveMode() == true;

        private static List<string> MainPlantModels()
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                return Queries.GetMainPlantGwxConnectionModels(realm).ToList().Select(g => g.Model ?? string.Empty).ToList();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// After a heavy page goes: collects what it left behind and logs the memory still in use.
        /// </summary>
        public static void AnalyzeMemoryAndPleaseLetMeLive()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Comm.Log.LogBroker.Instance.TraceDebug($"Memory in use: {GC.GetTotalMemory(false) / 1024} KB");
        }

        /// <summary>
        /// Which energy types the plant measures (electricity, gas, water, thermal energy, by
        /// index), read from the store.
        /// </summary>
        public static bool[] GetEnergyTypesAvailable()
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                return realm.GetEnergyTypesAvailableInWriteTransaction();
            }
            finally
            {
                realm.TryDispose();
            }
        }
    }
}
