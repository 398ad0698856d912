/*
 * Reads a persisted secure-connection flag through Xamarin.Essentials Preferences; when no value
 * is stored it returns true and also writes true.
 */
using Xamarin.Essentials;

namespace ByMeLib.Connections
{
    public static class SecureCommunicationManager
    {
        private const string Key = "IS_SECURE";

        public static bool GetIfSecure()
        {
            bool isSecure = true;

            if (Preferences.ContainsKey(Key))
            {
                isSecure = Preferences.Get("IS_SECURE", true);
            }
            else
            {
                Preferences.Set("IS_SECURE", true);
            }

            return isSecure;
        }
    }
}
