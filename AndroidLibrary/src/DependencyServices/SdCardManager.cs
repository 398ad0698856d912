using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS.Storage;
using Widgets;
using Widgets.CommonLandscapeView.VideoentryphoneOptions.Utils;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.SdCardManager))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// Follows the device's removable SD card: its state when first asked, then each mount and
    /// removal the system broadcasts, told to SdCardEvent and MediaEvent listeners alike. The path
    /// is the card's root while mounted, null otherwise.
    /// </summary>
    public class SdCardManager : ISdCardManager
    {
        private const string SerialFileName = "serial.txt";
        private static readonly Lazy<SdCardManager> LazyInstance = new Lazy<SdCardManager>(CreateWatching);

        public ISdCardManager GetInstance() => LazyInstance.Value;

        public bool IsMounted { get; private set; }

        /// <summary>A mounted card that carries no serial.txt at its root.</summary>
        public bool IsMountedWithoutSerialTxt => IsMounted && !File.Exists(System.IO.Path.Combine(Path, SerialFileName));

        public string Path { get; private set; }

        public event EventHandler<MediaArgs> MediaEvent;
        public event EventHandler<SdCardEventArgs> SdCardEvent;

        private static SdCardManager CreateWatching()
        {
            var context = Android.App.Application.Context;
            var manager = new SdCardManager();
            var card = (context.GetSystemService(Context.StorageService) as StorageManager)?.StorageVolumes
                .FirstOrDefault(v => v.IsRemovable && v.State == Android.OS.Environment.MediaMounted);
            manager.IsMounted = card?.Directory != null;
            manager.Path = card?.Directory?.AbsolutePath;

            var filter = new IntentFilter(Intent.ActionMediaMounted);
            filter.AddAction(Intent.ActionMediaUnmounted);
            filter.AddAction(Intent.ActionMediaRemoved);
            filter.AddAction(Intent.ActionMediaBadRemoval);
            filter.AddDataScheme("file");
            context.RegisterReceiver(new MountReceiver(manager), filter);
            return manager;
        }

        private void OnMountChanged(bool isMounted, string path)
        {
            IsMounted = isMounted;
            Path = isMounted ? path : null;
            SdCardEvent?.Invoke(this, new SdCardEventArgs(IsMounted, Path));
            MediaEvent?.Invoke(this, new MediaArgs(IsMounted, Path));
        }

        private class MountReceiver : BroadcastReceiver
        {
            private readonly SdCardManager _manager;

            public MountReceiver(SdCardManager manager) { _manager = manager; }

            public override void OnReceive(Context context, Intent intent)
                => _manager.OnMountChanged(intent.Action == Intent.ActionMediaMounted, intent.Data?.Path);
        }
    }
}
