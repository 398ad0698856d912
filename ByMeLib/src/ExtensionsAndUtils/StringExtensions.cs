using System;

namespace ByMeLib.ExtensionsAndUtils
{
    public static class StringExtensions
    {
        #region Public Extensions

        /// <summary>
        /// Null stays null. Strips spaces, straight and curly apostrophes, CR and LF, so "Living
        /// Room's\r\n" becomes "LivingRooms".
        /// </summary>
        public static string ToStringId(this string value) => value?.Replace(" ", "")
                                                                     .Replace("'", "")
                                                                     .Replace("’", "")
                                                                     .Replace("\r", "")
                                                                     .Replace("\n", "");

        /// <summary>
        /// Passes the model string through unchanged; null handling is left to Gateway.
        /// </summary>
        public static bool IsAG(this string model) => Comm.Model.Gateway.IsAG(model);

        public static bool IsIoT(this string model) => Comm.Model.Gateway.IsIoT(model);

        /// <summary>True when version is at least other; an unreadable version is not.</summary>
        public static bool IsVersionHigherOrEqualThan(this string version, string other) =>
            ByMeLibUtils.IsVersionHigherOrEqualThan(other, version);

        /// <summary>Subscribes and lets the sequence run to its end; an error is only logged.</summary>
        public static IDisposable SubscribeToObservableAwaiter<T>(this IObservable<T> source) =>
            source.Subscribe(_ => { }, e => Comm.Common.Utils.TraceException(e));
        #endregion
    }
}
