namespace ByMeLib.ExtensionsAndUtils
{
    /// <summary>
    /// What the Android side knows of the app's own state.
    /// </summary>
    public static partial class ByMeLibUtils
    {
        /// <summary>
        /// True once the app's main activity has started in this process. A process that Android
        /// started only for a push or a service (the app having been closed or having crashed)
        /// leaves it false: there the push itself must ring and show the call.
        /// </summary>
        public static bool IsAppNotCrashed { get; set; }

        /// <summary>
        /// Set when a call push raised the ringing alert, so the app can tell it was opened from it.
        /// </summary>
        public static bool IsStartedFromPushNotification { get; set; }

        /// <summary>
        /// True from an incoming intercom call's ringing until its call screen closes.
        /// </summary>
        public static bool IsInCall { get; set; }

        /// <summary>
        /// True while the device shows its standby screen: an incoming call is then announced by
        /// a notification rather than by opening the call screen.
        /// </summary>
        public static bool IsInStandby { get; set; }
    }
}
