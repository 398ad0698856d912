/*
 * Reads and writes integer entries in Android's global settings table through the current
 * activity's content resolver. SetValue logs the value before and after the write, so the log
 * shows whether the write took effect; a write that returns false or throws is only logged, never
 * reported to the caller.
 */
[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.SettingsDependencyService))]
namespace AndroidLibrary.DependencyServices
{
    using Android.Provider;
    using Comm.Interfaces;
    using Comm.Log;
    using System;
    using Xamarin.Essentials;
    using static Android.Provider.Settings;

    public class SettingsDependencyService : ISettings<int>
    {
        public void SetValue(string settingName, int value)
        {
            var contentResolver = Platform.CurrentActivity.ContentResolver;

            if (this.TryGetValue(settingName, out int currentValue))
            {
                LogBroker.Instance.TraceDebug($"SETTINGS: setting - {settingName}, value - {currentValue}. Set value to {value}");
            }

            try
            {
                // Writing global settings needs the WRITE_SECURE_SETTINGS permission; without it
                // the call throws and the catch below logs it.
                if (!Global.PutInt(contentResolver, settingName, value))
                {
                    LogBroker.Instance.TraceDebug($"SETTINGS: error during set of new value!!!");
                }
            }
            catch (Exception e)
            {
                LogBroker.Instance.TraceError($"SETTINGS: error - {e}");
            }

            if (this.TryGetValue(settingName, out int newValue))
            {
                LogBroker.Instance.TraceDebug($"SETTINGS: setting - {settingName}, value - {newValue}");
            }
        }

        public bool TryGetValue(string settingName, out int outValue)
        {
            // Settings.Global.GetInt without a default throws when the setting does not exist, so
            // a missing setting returns false and leaves outValue at int.MinValue.
            outValue = int.MinValue;

            try
            {
                outValue = Global.GetInt(Platform.CurrentActivity.ContentResolver, settingName);
            }
            catch (Exception e)
            {
                LogBroker.Instance.TraceError($"SETTINGS: error - {e}");
                return false;
            }

            return true;
        }
    }
}
