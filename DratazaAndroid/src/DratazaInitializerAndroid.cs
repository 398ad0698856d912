/*
 * Builds a DratazaConfig for the Android build. It loads the native libraries, passes the JNI
 * environment and application context to DratazaAndroid, and copies bundled assets into the app's
 * files directory: the default rc, the factory rc and an optional CA file. It records each copy's
 * path in the config. On devices where IsMts() is true, it also scans the public Downloads folder
 * for marker files. One marker enables debug logs; another supplies up to nine audio tuning
 * overrides, read line by line.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Net;
using Android.Provider;
using Android.OS;
using Android.Runtime;
using System;
using System.IO;
using IoFile = System.IO.File;
using Comm.SIP;
using Comm.Log;
using Debug = System.Diagnostics.Debug;
using Exception = System.Exception;
using String = System.String;
using Drataza;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib;

namespace Drataza.Android
{
    /// <summary>
    /// The only state is constants and the library list, so Init can run more than once; each call
    /// overwrites the copied files.
    /// </summary>
    public class DratazaInitializerAndroid : IDratazaInitializer
    {
        /// <summary>
        /// Name of the bundled asset holding the default rc text, copied to LocalRcFileName.
        /// </summary>
        private const string AssetRcFileName = "dratazarc_default";
        private const string LocalRcFileName = "default_rc";
        /// <summary>
        /// Name of the bundled factory rc asset, copied to LocalFactoryFileName.
        /// </summary>
        private const string AssetsFactoryFileName = "dratazarc_factory";
        private const string LocalFactoryFileName = "factory_rc";
        /// <summary>
        /// Matched with Contains, so any Downloads file whose name includes this text counts, for
        /// example "old_drataza_override_v1.txt".
        /// </summary>
        private const string OverrideFileName = "drataza_override_v1.txt";
        /// <summary>
        /// Also matched with Contains; the file's contents are never read, only its name.
        /// </summary>
        private const string EnableDebugLogsFileName = "drataza_debug";


        // Keep this order !
        readonly string[] _libraries =
        {
            "c++_shared",
            "bctoolbox",
            "ortp",
            "mediastreamer",
            "drataza"
        };


        /// <summary>
        /// Function to initialize the Drataza core.
        /// </summary>
        public DratazaConfig Init(string caName = null)
        {
            // Libraries load one at a time in array order; a library that cannot be loaded makes
            // LoadLibrary throw, which ends Init before any file is copied.
            foreach (string lib in _libraries)
            {
                global::Java.Lang.JavaSystem.LoadLibrary(lib);
            }

            // This comes after the loop, once every native library is loaded.
            DratazaAndroid.setAndroidContext(JNIEnv.Handle, global::Android.App.Application.Context.Handle);

            var config = new DratazaConfig();

            // Assets live inside the package and have no ordinary file path, so each needed asset
            // is copied here and the config gets a real path to it.
            var filesDir = global::Android.App.Application.Context.FilesDir.AbsolutePath;
            var assets = global::Android.App.Application.Context.Assets;

            config.RcPath = global::System.IO.Path.Combine(filesDir, LocalRcFileName);
            // The whole asset is read as text and written to RcPath, replacing any earlier copy.
            using (StreamReader reader = new StreamReader(assets.Open(AssetRcFileName)))
            {
                string text = reader.ReadToEnd();
                IoFile.WriteAllText(config.RcPath, text);
            }

            // With a null or empty caName no CA file is copied and CaPath is not assigned here;
            // otherwise the same name is used for the asset and the destination file.
            if (!string.IsNullOrEmpty(caName))
            {
                config.CaPath = global::System.IO.Path.Combine(filesDir, caName);
                using (var br = new BinaryReader(assets.Open(caName)))
                {
                    using (var fs = new System.IO.FileStream(config.CaPath, System.IO.FileMode.Create))
                    {
                        using (var bw = new BinaryWriter(fs))
                        {
                            // The CA asset is copied byte by byte in 2048-byte chunks, so binary
                            // content passes through unchanged. Read can return fewer bytes than
                            // asked, so only read bytes are written. A 5000-byte asset gives reads
                            // of 2048, 2048 and 904, then 0, which ends the loop.
                            byte[] buffer = new byte[2048];
                            int read;
                            while ((read = br.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                bw.Write(buffer, 0, read);
                            }

                            bw.Close();
                            fs.Close();
                            br.Close();
                        }
                    }
                }
            }

            // The factory rc is copied the same way as the default rc, as text, overwriting any
            // earlier copy.
            config.FactoryPath = global::System.IO.Path.Combine(filesDir, LocalFactoryFileName);
            using (StreamReader reader = new StreamReader(assets.Open(AssetsFactoryFileName)))
            {
                string text = reader.ReadToEnd();
                IoFile.WriteAllText(config.FactoryPath, text);
            }

            // On other device types the Downloads scan is skipped, and the config carries only the
            // file paths.
            if (ByMeLib.Constants.UIMeasure.DeviceType.IsMts())
            {
                // The null-conditional skips ListFiles when no Downloads directory is returned,
                // and ListFiles itself can return null, which the next check covers.
                Java.IO.File[] downloadFiles = global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryDownloads)?.ListFiles();
                if (downloadFiles != null)
                {
                    foreach (Java.IO.File f in downloadFiles)
                    {
                        // The two name checks are independent, so one file can both enable debug
                        // logs and be parsed as an override file.
                        if (f.Name.Contains(EnableDebugLogsFileName))
                        {
                            config.EnableDebugLogs = true;
                        }

                        // If several files match, each is parsed in listing order, and a later
                        // file overwrites any value an earlier one set.
                        if (f.Name.Contains(OverrideFileName))
                        {
                            // A failure while reading the file is logged as a warning, and the
                            // loop goes on with the next file; nothing from that file is applied.
                            try
                            {
                                // Each line index maps to one setting: 0 speaker gain, 1 mic gain,
                                // 2 delay, 3 noisegate, 4 threshold, 5 floorgain, 6 ec_cng, 7
                                // ec_ns, 8 iterate time. Lines past the ninth are ignored. A file
                                // with lines "1.5", "2" and "100" sets only speaker gain 1.5, mic
                                // gain 2 and delay 100.
                                string[] allLines = IoFile.ReadAllLines(f.Path);
                                if (allLines.Length >= 1)
                                {
                                    // float.TryParse without a culture argument uses the device's
                                    // current culture, so the expected decimal separator depends
                                    // on locale. A line that fails to parse leaves only its own
                                    // setting unassigned; later lines are still parsed.
                                    if (float.TryParse(allLines[0], out float speakerGain))
                                    {
                                        config.OverrideVGSpeakerGain = speakerGain;
                                        LogBroker.Instance.TraceInfo($"Override Speaker gain set to {speakerGain}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override gain set for Speaker. \"{allLines[0]}\" is not a valid float.", true);
                                    }
                                }

                                if (allLines.Length >= 2)
                                {
                                    if (float.TryParse(allLines[1], out float micGain))
                                    {
                                        config.OverrideVGMicGain = micGain;
                                        LogBroker.Instance.TraceInfo($"Override Microphone gain set to {micGain}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override gain set for Microphone. \"{allLines[1]}\" is not a valid float.", true);
                                    }
                                }

                                if (allLines.Length >= 3)
                                {
                                    // Integer lines must hold a whole number; "100.0" fails here
                                    // and delay is not set.
                                    if (int.TryParse(allLines[2], out int delay))
                                    {
                                        config.OverrideVG2Delay = delay;
                                        LogBroker.Instance.TraceInfo($"Override Delay set to {delay}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override delay set for MTS. \"{allLines[2]}\" is not a valid int.", true);
                                    }
                                }

                                if (allLines.Length >= 4)
                                {
                                    // The fourth line is parsed as an integer.
                                    if (int.TryParse(allLines[3], out int noisegate))
                                    {
                                        config.OverrideNoisegate = noisegate;
                                        LogBroker.Instance.TraceInfo($"Override Noisegate set to {noisegate}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override Noisegate set. \"{allLines[3]}\" is not a valid bool.", true);
                                    }
                                }

                                if (allLines.Length >= 5)
                                {
                                    // The fifth line is parsed as a float, so a value such as
                                    // "0.05" is accepted.
                                    if (float.TryParse(allLines[4], out float threshold))
                                    {
                                        config.OverrideNGThreshold = threshold;
                                        LogBroker.Instance.TraceInfo($"Override Noisegate Threshold time set to {threshold}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override Noisegate Threshold set. \"{allLines[4]}\" is not a valid float.", true);
                                    }
                                }

                                if (allLines.Length >= 6)
                                {
                                    if (float.TryParse(allLines[5], out float floorgain))
                                    {
                                        config.OverrideNGFloorgain = floorgain;
                                        LogBroker.Instance.TraceInfo($"Override Noisegate Floorgain time set to {floorgain}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override Noisegate Floorgain set. \"{allLines[5]}\" is not a valid float.", true);
                                    }
                                }

                                if (allLines.Length >= 7)
                                {
                                    // The seventh line is parsed as an integer and stored
                                    // unchanged in OverrideEcCngDisable.
                                    if (int.TryParse(allLines[6], out int ecCngDisable))
                                    {
                                        config.OverrideEcCngDisable = ecCngDisable;
                                        LogBroker.Instance.TraceInfo($"Override ec_cng_disable set to {ecCngDisable}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override ec_cng_disable set. \"{allLines[6]}\" is not a valid int.", true);
                                    }
                                }

                                if (allLines.Length >= 8)
                                {
                                    // The eighth line is parsed the same way as the seventh and
                                    // stored in OverrideEcNsDisable.
                                    if (int.TryParse(allLines[7], out int ecNsDisable))
                                    {
                                        config.OverrideEcNsDisable = ecNsDisable;
                                        LogBroker.Instance.TraceInfo($"Override ec_ns_enable set to {ecNsDisable}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override ec_ns_enable set. \"{allLines[7]}\" is not a valid int.", true);
                                    }
                                }

                                if (allLines.Length >= 9)
                                {
                                    // The ninth line is the last one read; it is parsed as an
                                    // integer for OverrideIterateTime.
                                    if (int.TryParse(allLines[8], out int iterateTime))
                                    {
                                        config.OverrideIterateTime = iterateTime;
                                        LogBroker.Instance.TraceInfo($"Override Iterate time set to {iterateTime}", true);
                                    }
                                    else
                                    {
                                        LogBroker.Instance.TraceInfo($"No override iterate time set for MTS. \"{allLines[8]}\" is not a valid int.", true);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // The warning carries both the exception message and its stack
                                // trace.
                                LogBroker.Instance.TraceWarning($"Cannot read drataza_override_v1.txt due error: {ex.Message} {ex.StackTrace}", true);
                            }
                        }

                        // Every listed file reaches TryDispose after both name checks, whether it
                        // matched or not.
                        f.TryDispose();
                    }
                }
            }

            // The returned config holds the copied file paths, plus any flags and overrides found
            // during the Downloads scan.
            return config;
        }
    }
}
