using Xunit;

// The app's statics (Forms.Init, MessagingCenter, the in-memory store, the broker) are one per
// process: test classes touching them in parallel corrupt one another, so the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileByMe.Tests
{
    internal static class TestRunData
    {
        /// <summary>
        /// Each test run keeps the app's preferences and files in a folder of its own: runs on one
        /// machine (and the app started by hand) would otherwise share the temp folder's. It is the
        /// home too, as the host makes it, also for the stores opened before the app starts.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void OwnAndroidData()
        {
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"mobilebyme-tests-{System.Environment.ProcessId}");
            System.Environment.SetEnvironmentVariable("ANDROID_DATA", folder);
            System.Environment.SetEnvironmentVariable("HOME", folder);
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, "Documents"));
        }
    }
}
