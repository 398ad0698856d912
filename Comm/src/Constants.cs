/*
 * Shared compile-time values for the communication layer: proxy configuration lifetimes, a
 * concurrent call limit, SIP header names, default audio gains per device group, device capability
 * flags and remote logging keys.
 */
namespace Comm
{
    public static class Constants
    {
        /// <summary>
        /// Expressed in seconds: 900 s is 15 minutes, while the cloud value below is 60 × 60 × 24 ×
        /// 60 = 5,184,000 s, which is 60 days.
        /// </summary>
        public const int DratazaProxyCfgExpireTimeSec = 900;
        public const int DratazaProxyCfgExpireTimeCloudSec = 60 * 60 * 24 * 60;
        public const int DratazaMaxConcurrentCalls = 3;

        //SIP header names
        public const string HeaderMobileImei = "Mobile-IMEI";
        /// <summary>
        /// Same text as CustomHeaders.DeviceName; the IMEI header above likewise equals
        /// CustomHeaders.MobileIMEI.
        /// </summary>
        public const string HeaderDeviceName = "MyName";

        /// <summary>
        /// Generic defaults in decibels; each suffixed group below holds the same four roles with
        /// other values.
        /// </summary>
        public const float DefaultPlaybackGain2FDb = 0.0f;
        public const float DefaultMicGain2FDb = 5.0f;
        public const float DefaultPlaybackGainIpDb = 0.0f;
        public const float DefaultMicGainIpDb = 5.0f;

        // GXV3370 and GXV3240
        public const float DefaultPlaybackGain2FDbMts4 = 6.0f;
        public const float DefaultMicGain2FDbMts4 = -2.0f;
        public const float DefaultPlaybackGainIpDbMts4 = 6.0f;
        public const float DefaultMicGainIpDbMts4 = -1.0f;

        // GXV3275
        public const float DefaultPlaybackGain2FDbMts7 = 8.0f;
        public const float DefaultMicGain2FDbMts7 = -2.0f;
        public const float DefaultPlaybackGainIpDbMts7 = 6.0f;
        public const float DefaultMicGainIpDbMts7 = 1.0f;

        //GXV3350
        public const float DefaultPlaybackGain2FDbMts10 = 5.0f;
        public const float DefaultMicGain2FDbMts10 = 1.0f;
        public const float DefaultPlaybackGainIpDbMts10 = -2.0f;
        public const float DefaultMicGainIpDbMts10 = 4.0f;

        //BITMASK
        public const int DeviceHasBuiltinAec = 0x1;          //1
        /// <summary>
        /// Each flag in this block, including 0x1 above, is a distinct power of two, so flags
        /// combine in one int: 0x1 | 0x8 = 9, tested with (mask &amp; flag) != 0.
        /// </summary>
        public const int DeviceHasBuiltinAecCrappy = 0x2;   //2   
        public const int DeviceUseAndroidMic = 0x4;          //4
        public const int DeviceHasBuiltinOpenSlesAec = 0x8; //8
        public const int DeviceHasCrappyAndroidFastTrack = 0x10;     //16
        public const int DeviceHasCrappyAndroidFastRecord = 0x20;    //32
        public const int DeviceHasUnstandardLibmedia = 0x40;          //64
        public const int DeviceHasCrappyOpenGl = 0x80;                //128
        public const int DeviceHasCrappyOpenSles = 0x100;             //256
        public const int DeviceUseAndroidCamCorder = 0x200;          //512

        //for Remote logging
        public const string CloudLogConfigKey = "CloudLogConfigKey";
        public const string RemoteLoggingSetting = "remote_logging";
        /// <summary>
        /// Shell command text that writes 0 to the global setting named by RemoteLoggingSetting;
        /// the disable command below writes -1 instead.
        /// </summary>
        public const string EnableAospRemoteLogging = "settings put global remote_logging 0";
        public const string DisableAospRemoteLogging = "settings put global remote_logging -1";
        /// <summary>
        /// Lowercase level names matching the syslog severity keywords, from debug, the least
        /// severe, to emerg, the most severe.
        /// </summary>
        public struct CloudLogLevel
        {
            public const string Debug = "debug";
            public const string Info = "info";
            public const string Notice = "notice";
            public const string Warning = "warning";
            public const string Err = "err";
            public const string Crit = "crit";
            public const string Alert = "alert";
            public const string Emerg = "emerg";
        }

    }
}
