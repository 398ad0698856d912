/*
 * Android implementation of IApplicationLauncher, registered with the Xamarin.Forms
 * DependencyService. It checks for and launches other packages through the PackageManager and
 * reports free memory. It manages byme-mobile.db in the app's files directory by running shell
 * commands (du, ls, cp) and reading their output and error streams. An info file holding
 * "lastRunVersion;backupVersion" links TryToCreateDbBackup, which copies the database to
 * byme-mobile.db.bck, with TryToSwapDb, which copies that backup back over the database. It also
 * captures logcat to a file, prunes APKs in Downloads, restarts the app via an alarm and process
 * exit, reboots the device and writes the global NTP server setting.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidLibrary.DependencyServices.ApplicationManagement;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using Comm.Common;
using Comm.Log;
using Java.Lang;
using Java.Util.Concurrent;
using Xamarin.Essentials;
using Xamarin.Forms;
using File = System.IO.File;
using Process = Java.Lang.Process;
using Runtime = Java.Lang.Runtime;
using BufferedReader = Java.IO.BufferedReader;
using RequestNtpIpAddress = ByMeLib.DataModel.NtpServer.NtpServerSetResponse;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.ApplicationManagement.ApplicationLauncher))]
namespace AndroidLibrary.DependencyServices.ApplicationManagement
{
    public class ApplicationLauncher : IApplicationLauncher
    {
        /// <summary>
        /// Taken once from the current activity when the instance is created, so an activity must
        /// exist at that time.
        /// </summary>
        private readonly PackageManager _pm = Platform.CurrentActivity.PackageManager;
        /// <summary>
        /// Default restart delay in milliseconds for DoRestart and TryRebootApp.
        /// </summary>
        private const int RebootTime = 7000;

        public bool ApplicationAvailable(string package)
        {
            try
            {
                // With flags 0 only existence matters; GetPackageInfo throws NameNotFoundException
                // for a package that isn't installed.
                _pm.GetPackageInfo(package, 0);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }

        public void LaunchApp(string package)
        {
            // Null when the package is missing or has no launch activity; then nothing happens and
            // no error is reported.
            Intent intent = _pm.GetLaunchIntentForPackage(package);
            if (intent != null)
            {
                Platform.CurrentActivity.StartActivity(intent);
            }
        }

        public void LaunchApp(string package, string intentKey, string intentParams)
        {
            Intent intent = _pm.GetLaunchIntentForPackage(package);
            if (intent != null)
            {
                // The parameter string is attached as a single string extra under intentKey.
                intent.PutExtra(intentKey, intentParams);
                Platform.CurrentActivity.StartActivity(intent);
            }
        }

        public double GetAvailableMemory()
        {
            ActivityManager.MemoryInfo mi = new ActivityManager.MemoryInfo();
            ((ActivityManager)Android.App.Application.Context.GetSystemService(Service.ActivityService)).GetMemoryInfo(mi);
            // Integer division by 1048576 (bytes per MiB) happens before the conversion to double,
            // so the fraction is lost: 3,000,000 bytes gives 2, not 2.86.
            double availableMegs = mi.AvailMem / 1048576L;
            LogBroker.Instance.TraceInfo($"MEMORY: AvailableMemory is {availableMegs}MB - Threshold is {mi.Threshold / 1048576L}MB - LowMemory is {mi.LowMemory}");
            return availableMegs;
        }
           

        public long GetDbSize()
        {
            long bytes = -1;
            Process p = null;
            BufferedReader reader = null;
            try
            {
                // du -k runs in the files directory and prints the size in kilobytes, a tab, then
                // the file name, so the returned value is in KB.
                p = Runtime.GetRuntime().Exec("du -k byme-mobile.db", null, Android.App.Application.Context.FilesDir);
                string line;
                System.IO.Stream reader2 = p.ErrorStream;
                using (var inputStreamReader = new Java.IO.InputStreamReader(p.InputStream))
                {
                    reader = new BufferedReader(inputStreamReader);
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Each line overwrites the result. A failed parse sets it to 0, while no
                        // output at all leaves -1; for example, "1024\tbyme-mobile.db" yields
                        // 1024.
                        long.TryParse(line.Split("\t".ToCharArray())[0], out bytes);
                    }

                    reader.Close();

                    reader.TryDispose();

                    // Standard error is read only after standard output is drained, and each of
                    // its lines is logged, for example when the file doesn't exist.
                    using (var inputStreamReader2 = new Java.IO.InputStreamReader(reader2))
                    {
                        reader = new BufferedReader(inputStreamReader2);
                        while ((line = reader.ReadLine()) != null)
                        {
                            LogBroker.Instance.TraceError("DB Size fetch Error: " + line);
                        }

                        reader.Close();
                        p.WaitFor();
                    }
                }
            }
            catch (Java.IO.IOException e)
            {
                e.TraceException();
            }
            finally
            {
                reader?.Close();
                reader.TryDispose();
                p?.Destroy();
                p.TryDispose();
            }

            var deviceInfoManager = DependencyService.Get<IDeviceInfoManager>();
            LogBroker.Instance.TraceDebug($"App version: {deviceInfoManager?.GetSoftwareVersion()}");
            return bytes;
        }

        public void TryToSwapDb()
        {
            try
            {
                var filesDir = Android.App.Application.Context.FilesDir;
                var baseContext = Android.App.Application.Context.ApplicationContext;
                // The version code of the installed package is what both info-file numbers are
                // compared against.
                var currentVersion = baseContext.PackageManager.GetPackageInfo(baseContext.PackageName, 0).VersionCode;
                // The info file holds "lastRunVersion;backupVersion" as integers; a part that
                // doesn't parse becomes 0.
                var dbInfoFileName = filesDir + "/db_schema_version_info.txt";

                if (File.Exists(dbInfoFileName))
                {
                    var fileContent = File.ReadAllText(dbInfoFileName);
                    var splitFileContent = fileContent.Split(';');
                    // Exactly one ';' is required; any other content is only logged, and the file
                    // is left as it is.
                    if (splitFileContent is { Length: 2 })
                    {
                        int.TryParse(splitFileContent[0], out var lastRunAppVersion);
                        int.TryParse(splitFileContent[1], out var currentBckAppVersion);
                        LogBroker.Instance.TraceDebug($"lastRunAppVersion = {lastRunAppVersion}; currentBckAppVersion = {currentBckAppVersion}");
                        // A swap happens only when the app is newer than the last run and the
                        // backup was made by this same version. With current 6, "5;6" copies the
                        // backup over the database; "5;5" copies nothing.
                        if (lastRunAppVersion < currentVersion && currentBckAppVersion == currentVersion)
                        {
                            LogBroker.Instance.TraceDebug("Swapping DB");
                            CopyFile(true);
                        }
                        // Runs after every parsed read, so the last-run part is moved to the
                        // current version whether or not a swap took place; "5;5" becomes "6;5".
                        File.WriteAllText(dbInfoFileName, $"{currentVersion};{currentBckAppVersion}");
                    }
                    else
                    {
                        LogBroker.Instance.TraceDebug("File " + dbInfoFileName + " Content: " + fileContent);
                    }
                }
            }
            catch (System.Exception e)
            {
                e.TraceException();
            }
        }

        public void TryToCreateDbBackup()
        {
            try
            {
                var filesDir = Android.App.Application.Context.FilesDir;
                var baseContext = Android.App.Application.Context.ApplicationContext;
                var currentVersion = baseContext.PackageManager.GetPackageInfo(baseContext.PackageName, 0).VersionCode;
                var dbInfoFileName = filesDir + "/db_schema_version_info.txt";

                bool existsDbInfoFile = File.Exists(dbInfoFileName);
                // Three cases. With no backup, the database is copied and the file becomes "v;v".
                // With a backup but no info file, only "v;v" is written. With both present, the
                // backup is refreshed only when it is older than the current version.
                if (!FindBackup())
                {
                    LogBroker.Instance.TraceDebug("Copying DB");
                    CopyFile();
                    LogBroker.Instance.TraceDebug("Creating Info File");
                    File.WriteAllText(dbInfoFileName, $"{currentVersion};{currentVersion}");
                }
                else if (!existsDbInfoFile)
                {
                    LogBroker.Instance.TraceDebug("Creating Info File");
                    File.WriteAllText(dbInfoFileName, $"{currentVersion};{currentVersion}");
                }
                else
                {
                    var fileContent = File.ReadAllText(dbInfoFileName);
                    var splitFileContent = fileContent.Split(';');
                    if (splitFileContent != null && splitFileContent.Length == 2)
                    {
                        int.TryParse(splitFileContent[0], out var lastRunAppVersion);
                        int.TryParse(splitFileContent[1], out var currentBckAppVersion);
                        LogBroker.Instance.TraceDebug($"lastRunAppVersion = {lastRunAppVersion}; currentBckAppVersion = {currentBckAppVersion}");
                        // With current 6 and "5;5", the backup is refreshed and the file becomes
                        // "5;6", the state that TryToSwapDb treats as swappable; "6;6" leaves
                        // everything untouched.
                        if (currentBckAppVersion < currentVersion)
                        {
                            LogBroker.Instance.TraceDebug("Copying DB");
                            CopyFile();
                            File.WriteAllText(dbInfoFileName, $"{lastRunAppVersion};{currentVersion}");
                        }
                    }
                    else
                    {
                        LogBroker.Instance.TraceDebug("File " + dbInfoFileName + " Content: " + fileContent);
                    }
                }
            }
            catch (System.Exception e)
            {
                e.TraceException();
            }
        }

        private static bool FindBackup()
        {
            var filesDir = Android.App.Application.Context.FilesDir;

            bool bckExists = false;
            Process p = null;
            BufferedReader reader = null;
            try
            {
                // ls prints the name when the file exists and writes a message to standard error
                // otherwise; relative names resolve against filesDir.
                p = Runtime.GetRuntime()
                           .Exec("ls byme-mobile.db.bck", null, filesDir);
                string line;
                System.IO.Stream reader2 = p.ErrorStream;
                reader = new BufferedReader(
                    new Java.IO.InputStreamReader(
                        p.InputStream));
                while ((line = reader.ReadLine()) != null)
                {
                    // Only an exact match after trimming counts as found.
                    bckExists = line.Trim() == "byme-mobile.db.bck";
                    if (bckExists)
                    {
                        break;
                    }
                }

                reader.Close();
                reader = new BufferedReader(
                    new Java.IO.InputStreamReader(
                        reader2));
                // When the backup is absent, the message from ls arrives here and is logged.
                while ((line = reader.ReadLine()) != null)
                {
                    LogBroker.Instance.TraceError("DB Backup not found Error: " + line);
                }

                reader.Close();
                p.WaitFor();
            }
            catch (Java.IO.IOException e)
            {
                e.TraceException();
            }
            finally
            {
                reader?.Close();
                reader.TryDispose();
                p?.Destroy();
                p.TryDispose();
            }

            return bckExists;
        }

        /// <summary>
        /// swapDb is the method parameter to determine which file is the source.
        /// Default value is always false, for the typical scenario to create a new backup from the productive file.
        /// But in case we have crashed before normal operation of the app started,
        /// so the productive file is lost, we have to swap the later productive file to the productive file again.
        /// swapDb is always true while calling this method in TryToSwapDb method.
        /// </summary>
        /// <param name="swapDb"></param>
        private static void CopyFile(bool swapDb = false)
        {
            Process p = null;
            BufferedReader reader = null;
            try
            {
                string line;
                // Relative names resolve against FilesDir, the working directory passed to Exec
                // below.
                string cmd = swapDb ? "cp byme-mobile.db.bck byme-mobile.db" : "cp byme-mobile.db byme-mobile.db.bck";
                p = Runtime.GetRuntime()
                          .Exec(cmd,
                              null,
                              Android.App.Application.Context.FilesDir);
                // Only standard error is read: cp prints nothing on success, so any line here is a
                // failure message.
                reader = new BufferedReader(
                    new Java.IO.InputStreamReader(
                        p.ErrorStream));
                while ((line = reader.ReadLine()) != null)
                {
                    LogBroker.Instance.TraceError("Copy file Error: " + line);
                }

                // Waiting makes sure the copy has finished before callers write the info file.
                p.WaitFor();
            }
            catch (Java.IO.IOException e)
            {
                e.TraceException();
            }
            finally
            {
                reader?.Close();
                reader.TryDispose();
                p?.Destroy();
                p.TryDispose();
            }
        }

        public void UploadLogs(string path)
        {
            Process p = null;
            try
            {
                string logFile = path + "/logcat.txt";
                // With -f, logcat writes every tag at Debug level and above, with timestamps, to
                // logcat.txt under path; without -d it keeps running.
                p = Runtime.GetRuntime().Exec(new string[] { "logcat", "-v", "time", "-f", logFile, "*:D" });
                // Waits at most 3000 ms; the finally block then destroys the process, which ends
                // the capture.
                p.WaitFor(3000L, TimeUnit.Milliseconds);
            }
            catch (System.Exception e)
            {
                e.TraceException();
            }
            finally
            {
                p?.Destroy();
                p.TryDispose();
            }
        }

        public void RestartApp(int rebootTime)
        {
            DoRestart(Platform.CurrentActivity, rebootTime);
        }

        public static bool TryRebootDevice()
        {
            var pm = (PowerManager)Platform.CurrentActivity.GetSystemService(Context.PowerService);
            // Reboot with a null reason; Android allows this only for callers holding the reboot
            // permission.
            pm.Reboot(null);
            return true;
        }

        public static bool TryRebootApp()
        {
            DoRestart(Platform.CurrentActivity, RebootTime);
            return false;
        }

        public void DeleteApksFromDownload()
        {
            var path = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
            if (path is null)
            {
                return;
            }

            var directory = new DirectoryInfo(path);
            // Keeps the newest APK by creation time and deletes the rest, so with three APKs the
            // two older ones are removed. The extension check is exact and case-sensitive, on top
            // of the pattern match.
            var info = directory.GetFiles("*.apk").Where(p => (p.Extension == ".apk")).OrderByDescending(p => p.CreationTime).Skip(1).ToArray();
            foreach (var file in info)
            {
                // A try for each file, so one failed delete doesn't stop the others.
                try
                {
                    File.Delete(file.FullName);
                    LogBroker.Instance.TraceDebug($"Deleted file {file.Name}");
                }
                catch (System.Exception e)
                {
                    e.TraceException();
                }
            }
        }

        /// <summary>
        /// Schedules a relaunch through AlarmManager and then ends the process; the alarm starts
        /// the launch activity milliDeltaTime ms later.
        /// </summary>
        public static void DoRestart(Context c, int milliDeltaTime = RebootTime)
        {
            try
            {
                if (c == null)
                {
                    LogBroker.Instance.TraceError("Was not able to restart application, Context null");
                    return;
                }

                PackageManager pm = c.PackageManager;
                if (pm == null)
                {
                    LogBroker.Instance.TraceError("Was not able to restart application, PM null");
                    return;
                }

                Intent mStartActivity = pm.GetLaunchIntentForPackage(c.PackageName);
                if (mStartActivity == null)
                {
                    LogBroker.Instance.TraceError("Was not able to restart application, mStartActivity null");
                    return;
                }

                // ClearTop makes the relaunched activity clear any activities above it in its
                // task.
                mStartActivity.AddFlags(ActivityFlags.ClearTop);
                // CancelCurrent cancels an existing PendingIntent with the same fixed request
                // code, so repeated calls leave a single scheduled restart.
                PendingIntent mPendingIntent = PendingIntent.GetActivity(c, 223344, mStartActivity,
                    PendingIntentFlags.CancelCurrent);
                AlarmManager mgr = (AlarmManager)c.GetSystemService(Context.AlarmService);
                // Rtc uses wall-clock time, so the alarm fires at now plus milliDeltaTime (7000 ms
                // with the default) and doesn't wake a sleeping device.
                mgr.Set(AlarmType.Rtc, (JavaSystem.CurrentTimeMillis() + milliDeltaTime), mPendingIntent);
                Runtime.GetRuntime().Exec(new string[] { "sh", "-c", "v" }).WaitFor();
                ((Activity)c).FinishAffinity();
                // Exit(0) ends the process at once, so nothing after it runs.
                Runtime.GetRuntime().Exit(0);
            }
            catch (System.Exception e)
            {
                e.TraceException();
            }
        }

        /// <summary>
        /// write in db table Settings.Global 'ntp_server' the IpAddress
        /// </summary>
        /// <param name="ipAddress"></param>
        public RequestNtpIpAddress SetNtpServer(string ipAddress)
        {
            var contentResolver = Platform.CurrentActivity.ContentResolver;
            var setIpRes = RequestNtpIpAddress.Success;

            // Writes only when the stored value differs; an equal value returns AlreadySet.
            if (Android.Provider.Settings.Global.GetString(contentResolver, "ntp_server") != ipAddress)
            {
                Android.Provider.Settings.Global.PutString(contentResolver, "ntp_server", ipAddress);

                // The value is read back to confirm the write, and a mismatch reports Fail.
                if (Android.Provider.Settings.Global.GetString(contentResolver, "ntp_server") != ipAddress)
                {
                    setIpRes = RequestNtpIpAddress.Fail;
                }
            }
            else
            {
                setIpRes = RequestNtpIpAddress.AlreadySet;
            }

            //Restart auto time
            //after this instruction the time is actually synchronized by the relative server (time at which we set the ip)

            Android.Provider.Settings.Global.PutInt(contentResolver, "auto_time", 0);
            // Auto time is switched off and then on in every case, including Fail and AlreadySet.
            Android.Provider.Settings.Global.PutInt(contentResolver, "auto_time", 1);

            return setIpRes;
        }
    }
}
