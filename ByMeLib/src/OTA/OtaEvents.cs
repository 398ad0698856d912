/*
 * Persists two OTA flags through Xamarin.Essentials Preferences and relays OTA callbacks, each
 * made of a sequence number and a payload, to subscribers as typed event arguments. Each On...
 * method of OTAReceiver builds one OtaEventArgs subclass and hands it to InvokeEvent, which raises
 * the single static OnOTAEvent. Subscribers tell the callbacks apart by the runtime type of the
 * arguments they receive, then cast to read the payload. OtaPreferenceManager only writes its
 * flags here; nothing in this file reads them back.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace ByMeLib.OTA
{

    public static class OtaPreferenceManager
    {
        /// <summary>
        /// These strings are the storage names, so renaming either one leaves values saved under
        /// the old name unreachable by code using the new one.
        /// </summary>
        private const string IfOtaDownloadIsVerifiedKey = "isOtaVerified";
        private const string IfOtaReadyToInstallKey = "IfOTAReadyToInstall";

        public static void SetIfOtaDownloadIsVerified(bool value)
        {
            // Set stores the bool under the key and replaces any value saved earlier, so the
            // latest call wins.
            Preferences.Set(IfOtaDownloadIsVerifiedKey, value);
        }

        public static void SetIfOtaReadyToInstall(bool value)
        {
            Preferences.Set(IfOtaReadyToInstallKey, value);
        }
    }

    public static class OTAReceiver
    {
        /// <summary>
        /// Being static, this event keeps every subscribed handler, and the object behind it, alive
        /// until the handler is removed with -=.
        /// </summary>
        public static event EventHandler<OtaEventArgs> OnOTAEvent;

        public static void OnLogLine(int seq, string line)
        {
            InvokeEvent(new LogLineArgs { Seq = seq, Line = line });
        }

        public static void OnDownloadStatusPb(int seq, string mbDownloaded)
        {
            InvokeEvent(new OnDownloadStatusPbArgs { Seq = seq, MbDownloaded = mbDownloaded });
        }

        public static void OnVerifyStatusPb(int seq, string info)
        {
            InvokeEvent(new OnVerifyStatusPbArgs { Seq = seq, Info = info });
        }

        public static void OnUpdateAvailable(int seq, string actionId, string href, string name)
        {
            InvokeEvent(new OnUpdateAvailabeArgs { Seq = seq, ActionId = actionId, Href = href, Name = name });
        }

        public static void OnNoUpdateAvailable(int seq)
        {
            InvokeEvent(new OnNoUpdateAvailableArgs { Seq = seq });
        }

        public static void OnConfigResult(int seq, bool isSuccess)
        {
            InvokeEvent(new OnConfigResultArgs { Seq = seq, IsSuccess = isSuccess });
        }

        public static void OnOtaDownloaded(int seq, bool isSuccess, string info)
        {
            InvokeEvent(new OnOtaDownloadedArgs { Seq = seq, IsSuccess = isSuccess, Info = info });
        }

        public static void OnOtaVerified(int seq, bool isSuccess)
        {
            InvokeEvent(new OnOtaVerifiedArgs { Seq = seq, IsSuccess = isSuccess });
        }

        public static void OnFeedback(int seq, string targetCbConfigId, bool isSuccess)
        {
            // The object initializer assigns by name, so the property order differs from the
            // parameter order without any effect.
            InvokeEvent(new OnFeedbackArgs { Seq = seq, IsSuccess = isSuccess, TargetCbConfigId = targetCbConfigId });
        }

        public static void OnCertificateError(int seq, string message)
        {
            InvokeEvent(new OnCertificateErrorArgs { Seq = seq, Message = message });
        }

        public static void OnGetListPkgsReceived(int seq, List<string> list)
        {
            // The same List instance is passed on, not a copy, so a handler that changes it
            // changes the caller's list too.
            InvokeEvent(new OnGetListPkgsReceivedArgs { Seq = seq, List = list });
        }

        public static void OnGetPathPkgsReceived(int seq, string path)
        {
            InvokeEvent(new OnGetPathPkgsReceivedArgs { Seq = seq, Path = path });
        }

        public static void OnGetLogFilesPathReceived(int seq, string path)
        {
            InvokeEvent(new OnGetLogFilesPathReceivedArgs { Seq = seq, Path = path });
        }

        public static void OnGetLevelFilesVerbosityReceived(int seq, int level)
        {
            InvokeEvent(new OnGetLevelFilesVerbosityReceivedArgs { Seq = seq, Level = level });
        }

        public static void OnDataReceived(bool boolValue)
        {
            // This is the only entry point without a sequence number, so Seq keeps its default of
            // 0 here.
            InvokeEvent(new OnDataReceivedArgs
            {
                ValueBool = boolValue,
            });
        }

        private static void InvokeEvent(OtaEventArgs args)
        {
            // When no handler is subscribed, the arguments are dropped silently. Handlers run
            // synchronously on the calling thread, and an exception thrown by one of them
            // propagates back to the On... caller. The sender is null because there is no
            // instance.
            OnOTAEvent?.Invoke(null, args);
        }
    }

    /// <summary>
    /// Base for every OTA argument type. Seq is the one property all of them share, so handlers can
    /// read it before checking the concrete type.
    /// </summary>
    public class OtaEventArgs : EventArgs
    {
        public int Seq { get; set; }
    }

    public class LogLineArgs : OtaEventArgs
    {
        public string Line { get; set; }
    }

    public class OnDownloadStatusPbArgs : OtaEventArgs
    {
        public string MbDownloaded { get; set; }
    }

    public class OnUpdateAvailabeArgs : OtaEventArgs
    {
        public string ActionId { get; set; }
        public string Href { get; set; }
        public string Name { get; set; }
    }

    public class OnVerifyStatusPbArgs : OtaEventArgs
    {
        public string Info { get; set; }
    }

    public class OnNoUpdateAvailableArgs : OtaEventArgs
    {
        // No additional properties
    }

    public class OnConfigResultArgs : OtaEventArgs
    {
        public bool IsSuccess { get; set; }
    }

    public class OnOtaDownloadedArgs : OtaEventArgs
    {
        public string Info { get; set; }
        public bool IsSuccess { get; set; }
    }

    public class OnOtaVerifiedArgs : OtaEventArgs
    {
        public bool IsSuccess { get; set; }
    }

    public class OnFeedbackArgs : OtaEventArgs
    {
        public string TargetCbConfigId { get; set; }
        public bool IsSuccess { get; set; }
    }

    public class OnCertificateErrorArgs : OtaEventArgs
    {
        public string Message { get; set; }
    }

    public class OnGetListPkgsReceivedArgs : OtaEventArgs
    {
        public List<string> List { get; set; }
    }

    public class OnGetPathPkgsReceivedArgs : OtaEventArgs
    {
        public string Path { get; set; }
    }

    public class OnGetLogFilesPathReceivedArgs : OtaEventArgs
    {
        public string Path { get; set; }
    }

    public class OnGetLevelFilesVerbosityReceivedArgs : OtaEventArgs
    {
        public int Level { get; set; }
    }

    public class OnDataReceivedArgs : OtaEventArgs
    {
        public bool ValueBool { get; set; }
    }
}
