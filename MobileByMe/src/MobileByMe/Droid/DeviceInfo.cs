using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

using Comm.Common;
using Comm.Log;

using ByMeLib;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using ByMeLib.Resx;

using Java.Lang;
using Java.Net;
using Java.Util;

using MobileByMe.Interfaces;

using Realms;

using Xamarin.Forms;
using Exception = System.Exception;
using Application = Android.App.Application;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(MobileByMe.Droid.DeviceInfo))]
namespace MobileByMe.Droid
{
    /// <summary>
    /// Class that implements IDeviceInfoManager for managing device information that implements IDeviceInfoManager interface
    /// </summary>
    public class DeviceInfo : IDeviceInfoManager
    {
        /// <summary>
        /// Returned by GetIpAddress when no non-loopback IPv4 address is found or enumeration
        /// throws.
        /// </summary>
        private const string DummyIpAddress = "127.0.0.1";

        public Task<bool> IsIpAddressNotUsed(string ipAddress)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the device serial number.
        /// </summary>
        /// <returns>The serial number.</returns>
        public string GetSerialNumber()
        {
            Realm realmDataBase = null;
            // Remains empty when the Realm write fails, so callers must handle an empty serial.
            string serial = "";

            // Before version 9 Android manages the serial number as devices Build.Serial.
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Pie)
            {
                serial = Build.Serial;
                global::Android.Util.Log.Debug(nameof(GetSerialNumber), $"Lower version of Android P ---> {serial}");
            }
            // Androind P or later has mainanined the serial number method but the Build.Serial always returns unknown.
            // We need toactiviate required permission and to use new method: Build.GetSerial().
            // Version 10 returns through the GetSerial method only callable from the auth system
            // Version 11 disables the call to GetSerial for all no-system apps, then it generates a random GUID,
            // the first time the application starts, which it saves in a private Realm table.
            // Further calls they will retrieve the value from the DB
            else if ((int)Build.VERSION.SdkInt == (int)BuildVersionCodes.Pie)
            {
                serial = Build.GetSerial(); //Deprecated
                global::Android.Util.Log.Debug(nameof(GetSerialNumber), $"Equal version of Android P ---> {serial}");
            }
            else
            {
                // On Android 10 and later a random UUID stands in for the serial and is persisted
                // so it stays stable across calls.
                realmDataBase = ByMeRealmProvider.GetRealm();
                try
                {
                    // Read and insert run in one write transaction, so two concurrent first calls
                    // cannot both add a row.
                    realmDataBase.Write(() =>
                        {
                            SerialNumber majSerialNumber = Queries.GetSerialNumber(realmDataBase)
                                                               .FirstOrDefault();

                            if (majSerialNumber != null)
                            {
                                serial = majSerialNumber.Uuid;
                                global::Android.Util.Log.Debug(nameof(GetSerialNumber), $"Greater version of Android P ---> Get: {serial}");
                            }
                            else
                            {
                                var entity = new SerialNumber
                                {
                                    Uuid = UUID.RandomUUID().ToString()
                                };
                                // The second argument requests an update, so an existing object
                                // with the same key is overwritten rather than duplicated.
                                realmDataBase.Add(entity,
                                                  true);

                                serial = entity.Uuid;
                                global::Android.Util.Log.Debug(nameof(GetSerialNumber), $"Greater version of Android P ---> Set: {serial}");
                            }
                        });
                }
                catch (Exception ex)
                {
                    ex.TraceException();
                }
                finally
                {
                    // Runs even after an exception so the Realm instance is always released.
                    realmDataBase.TryDispose();
                }
            }

            return serial;
        }

        /// <summary>
        /// Gets the mac address.
        /// </summary>
        /// <returns>The mac address.</returns>
        public string GetMacAddress()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the ip address of enabled network interface.
        /// </summary>
        /// <returns>The ip address.</returns>
        public string GetIpAddress()
        {
            try
            {
                // Returns the first non-loopback IPv4 address in enumeration order; IPv6 addresses
                // are skipped.
                IEnumeration networkEnumeration = NetworkInterface.NetworkInterfaces;

                while (networkEnumeration != null && networkEnumeration.HasMoreElements)
                {
                    var networkInterface = networkEnumeration.NextElement() as NetworkInterface;
                    IEnumeration inetAddressEnumeration = networkInterface?.InetAddresses;

                    while (inetAddressEnumeration != null && inetAddressEnumeration.HasMoreElements)
                    {
                        if (inetAddressEnumeration.NextElement() is InetAddress inetAddress &&
                            !inetAddress.IsLoopbackAddress && inetAddress is Inet4Address)
                        {
                            return inetAddress.HostAddress;
                        }
                    }
                }
            }
            catch (SocketException exception)
            {
                LogBroker.Instance.TraceError(exception.Message);
            }
            catch (NoSuchElementException exception)
            {
                LogBroker.Instance.TraceError(exception.Message);
            }

            return DummyIpAddress;
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <return></return>
        public string GetDhcpIpAddress()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <return></return>
        public string GetStaticIpAddress()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <return></return>
        public bool IsDhcpEnabled()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <return></return>
        public string GetNetmask()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <return></return>
        public string GetDnsServer()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <return></return>
        public string GetNetworkGatewayIp()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// not used
        /// </summary>
        public void SetStaticNetworkConfiguration(string ipAddress, string netmaskString, string gatewayString, string[] dnsServer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// not used
        /// </summary>
        public void SetDhcpConfiguration()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <return></return>
        public string GetHardwareVersion()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the software version of the application.
        /// </summary>
        public string GetSoftwareVersion()
        {
            var context = Application.Context;
            return context.PackageManager.GetPackageInfo(context.PackageName,
                                                         0).VersionName;
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <return></return>
        public string GetOsVersion()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the value of specific volume value.
        /// </summary>
        public bool SetVolumeValue(Vol vol, int value)
        {
            bool retVal = false;
            var audioManager = (AudioManager)Application.Context.GetSystemService(Context.AudioService);

            // Out-of-range values are rejected without touching audio; an in-range value returns
            // true even for an unhandled Vol.
            if (value >= 0 && value <= 100)
            {
                switch (vol)
                {
                    case Vol.Ring:
                        // Percent is scaled to the stream's step range and truncated, e.g. 50% of
                        // a 7-step max gives 3.
                        audioManager.SetStreamVolume(Stream.Ring, (int)(value / 100.0 * audioManager.GetStreamMaxVolume(Stream.Ring)), VolumeNotificationFlags.PlaySound);
                        break;
                    case Vol.Media:
                        // The Media setting drives the voice call stream, matching GetVolumeValue.
                        audioManager.SetStreamVolume(Stream.VoiceCall, (int)(value / 100.0 * audioManager.GetStreamMaxVolume(Stream.VoiceCall)), VolumeNotificationFlags.PlaySound);
                        break;
                    default:
                        break;
                }

                retVal = true;
            }

            return retVal;
        }

        public event EventHandler<SilentModeChangedEventArgs> IsSilentModeChanged;

        /// <summary>
        /// Sets silent mode.
        /// </summary>
        public void SetSilentMode(bool isSilent)
        {
            var audioManager = (AudioManager)Application.Context.GetSystemService(Context.AudioService);

            audioManager.RingerMode = isSilent ? RingerMode.Silent : RingerMode.Normal;
        }

        public void SetSilentSysBarIcon()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the silent mode status.
        /// </summary>
        /// <returns>True if is Silent.</returns>
        public bool GetIsSilent()
        {
            var audioManager = (AudioManager)Application.Context.GetSystemService(Context.AudioService);

            // Vibrate counts as silent, since anything other than Normal returns true.
            return audioManager.RingerMode != RingerMode.Normal;
        }

        /// <summary>
        /// Gets the device language.
        /// </summary>
        /// <returns>the language.</returns>
        public string GetPlatformSpecificLanguage()
        {
            string lang = Locale.Default.Language;

            // Java may report Hebrew with the legacy code "iw"; it is mapped to "he" for the app's
            // language lookup.
            if (lang == "iw")
            {
                lang = "he";
            }

            return lang;
        }

        /// <summary>
        /// Gets the device screen density.
        /// </summary>
        /// <returns>The screen density.</returns>
        public float GetDeviceScreenDensity()
        {
            var display = new DisplayMetrics();
            Application.Context.GetSystemService(Context.WindowService)
                       .JavaCast<IWindowManager>()
                       .DefaultDisplay.GetMetrics(display);
            return display.Density;
        }

        /// <summary>
        /// Sets the androind app language, and notify all app that may need to update the language
        /// </summary>
        /// <param name="language">Language.</param>
        public void SetLanguage(System.Globalization.CultureInfo language)
        {
            // Resources, app language and default thread cultures are set together so new threads
            // and lookups agree.
            AppResources.Culture = language;
            Languages.CurrentLanguage = language;
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = language;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = language;

            // Subscribers listen with an empty message key, so the same empty string must be used
            // there.
            MessagingCenter.Send<object, CultureChangedMessage>(this, string.Empty, new CultureChangedMessage(language));
        }

        public void SetSystemLanguage(System.Globalization.CultureInfo language)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Try to set the device's date and time. Returns false if it is not possible.
        /// </summary>
        /// <param name="dateFromNtpServer">The UTC DateTime received from server</param>
        /// <param name="timezone">The timezone received from server</param>
        /// <returns>True if the date is set correctly</returns>
        public bool TrySetDateTime(DateTime? dateFromNtpServer, string timezone = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets device width in pixel.
        /// </summary>
        /// <returns>The device width.</returns>
        public float GetDeviceWidth()
        {
            var display = new DisplayMetrics();
            Application.Context.GetSystemService(Context.WindowService)
                       .JavaCast<IWindowManager>()
                       .DefaultDisplay.GetMetrics(display);
            return display.WidthPixels;
        }

        /// <summary>
        /// Gets device height in pixel.
        /// </summary>
        /// <returns>The device height.</returns>
        public float GetDeviceHeight()
        {
            var display = new DisplayMetrics();
            Application.Context.GetSystemService(Context.WindowService)
                       .JavaCast<IWindowManager>()
                       .DefaultDisplay.GetMetrics(display);
            return display.HeightPixels;
        }

        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <returns>The device type.</returns>
        public DeviceType GetDeviceType()
        {
            // Phones are always Phone; tablets split on whether width/height is at most 4:3.
            if (Application.Context.Resources.GetBoolean(Resource.Boolean.isTablet))
            {
                const float AspectRatio4x3 = 4f / 3;

                if (GetAspectRatio() <= AspectRatio4x3)
                {
                    return DeviceType.tablet4_3;
                }

                return DeviceType.tablet16_9;
            }

            return DeviceType.mobile;
        }

        /// <summary>
        /// Gets the aspect ratio.
        /// </summary>
        /// <returns>The aspect ratio.</returns>
        private static float GetAspectRatio()
        {
            DisplayMetrics displayMetrics = new DisplayMetrics();
            Context context = Application.Context;
            context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>()
                   .DefaultDisplay.GetMetrics(displayMetrics);

            // Both sides are scaled by density, so the factor cancels in the ratio.
            float yScale = displayMetrics.HeightPixels * displayMetrics.Density;
            float xScale = displayMetrics.WidthPixels * displayMetrics.Density;

            // The nav bar is added back to the height because GetMetrics excludes it.
            var navBarHeight = GetNavBarHeight(context, displayMetrics.Density) * displayMetrics.Density;

            if (navBarHeight > 0)
            {
                yScale += navBarHeight;
            }

            // Width over height, e.g. 1280 x 800 with no nav bar gives 1.6, which is over 4:3 and
            // yields 16:10.
            float aspectRatio = xScale / yScale;

            return aspectRatio;
        }

        private static int GetNavBarHeight(Context ctx, float displayDensity)
        {
            if (HasNavBar)
            {
                var resources = ctx.Resources;
                var orientation = resources.Configuration.Orientation;
                int resourceId;

                // Checks if the device is a tablet
                if (ctx.Resources.GetBoolean(Resource.Boolean.isTablet))
                {
                    // Tablets keep the bar at the bottom in landscape, so landscape height is
                    // read; phones read the side bar width.
                    resourceId = resources.GetIdentifier(
                        orientation == global::Android.Content.Res.Orientation.Portrait ? "navigation_bar_height" : "navigation_bar_height_landscape",
                        "dimen", "android");
                }
                else
                {
                    resourceId = resources.GetIdentifier(
                        orientation == global::Android.Content.Res.Orientation.Portrait ? "navigation_bar_height" : "navigation_bar_width",
                        "dimen", "android");
                }

                // Zero means the platform defines no such dimension, so no nav bar height is
                // reported.
                if (resourceId > 0)
                {
                    var orientationSpecificNavBarHeight = resources.GetDimensionPixelSize(resourceId);

                    return orientationSpecificNavBarHeight;
                }
            }

            return 0;
        }

        /// <summary>
        /// Determines whether the device has a hardware navigation bar.
        /// </summary>
        /// <value><c>true</c> if has nav bar; otherwise, <c>false</c>.</value>
        private static bool HasNavBar
        {
            get
            {
                var display = Application.Context.GetSystemService(Context.WindowService)
                                         .JavaCast<IWindowManager>().DefaultDisplay;

                DisplayMetrics disp = new DisplayMetrics();
                display.GetRealMetrics(disp);

                int realWidth = disp.WidthPixels;
                int realHeight = disp.HeightPixels;

                display.GetMetrics(disp);

                int displayWidth = disp.WidthPixels;
                int displayHeight = disp.HeightPixels;

                // Real metrics include system bars and GetMetrics excludes them, so any difference
                // means a nav bar takes space.
                return realWidth - displayWidth > 0 || realHeight - displayHeight > 0;
            }
        }

        /// <summary>
        /// Gets the volume value.
        /// </summary>
        /// <returns>The volume value.</returns>
        /// <param name="vol">Vol.</param>
        public int GetVolumeValue(Vol vol)
        {
            var audioManager = (AudioManager)Application.Context.GetSystemService(Context.AudioService);
            // Stays -1 for an unhandled Vol, which callers receive as -1.
            double retVal = -1.0;

            switch (vol)
            {
                case Vol.Ring:
                    retVal = audioManager.GetStreamVolume(Stream.Ring);
                    // Converts steps to a percent, e.g. 3 of 7 becomes 42 after truncation.
                    retVal = retVal / audioManager.GetStreamMaxVolume(Stream.Ring) * 100;
                    break;
                case Vol.Media:
                    retVal = audioManager.GetStreamVolume(Stream.VoiceCall);
                    retVal = retVal / audioManager.GetStreamMaxVolume(Stream.VoiceCall) * 100;
                    break;
                default:
                    break;
            }

            return (int)retVal;
        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        /// <returns>The device name.</returns>
        public string GetDeviceName()
        {
            return Build.Device;
        }

        public void SetCodecAudioParams()
        {
            LogBroker.Instance.TraceInfo("ATTENTION: Method not implemented!!!");
        }
    }
}
