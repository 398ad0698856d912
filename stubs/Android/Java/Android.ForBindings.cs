// Stand-in for the Android host (Mono.Android): the Android types the Java bindings (ComMelsarelProvisioning, OrgDratazaCoreTools, ComAmazonIdentityAuthDevice)
// name, declared partial here with only what the bindings need; their owners' folders hold the rest.
// No Java VM runs here.
using System;
using Android.Runtime;

namespace Android.Content {
    public abstract partial class BroadcastReceiver : Java.Lang.Object {
        public BroadcastReceiver () { }
        protected BroadcastReceiver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }
}

namespace Android.Net {
    [Register ("android/net/Network", DoNotGenerateAcw = true)]
    public partial class Network : Java.Lang.Object { }

    [Register ("android/net/NetworkInfo", DoNotGenerateAcw = true)]
    public partial class NetworkInfo : Java.Lang.Object { }

    [Register ("android/net/ConnectivityManager", DoNotGenerateAcw = true)]
    public partial class ConnectivityManager : Java.Lang.Object { }
}

namespace Android.Bluetooth {
    [Register ("android/bluetooth/BluetoothDevice", DoNotGenerateAcw = true)]
    public sealed partial class BluetoothDevice : Java.Lang.Object { }
}

namespace Android.Bluetooth.LE {
    [Register ("android/bluetooth/le/ScanResult", DoNotGenerateAcw = true)]
    public sealed partial class ScanResult : Java.Lang.Object { }
}

namespace Android.Views {
    public partial class View : Java.Lang.Object {
        protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }

    public partial class ViewGroup : View {
        protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }
}

namespace Android.Widget {
    public partial class ImageView : Android.Views.View {
        protected ImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }

    public partial class ImageButton : ImageView {
        protected ImageButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }
}

namespace Android.Util {
    [Register ("android/util/Pair", DoNotGenerateAcw = true)]
    public partial class Pair : Java.Lang.Object { }
}

namespace Android.Text.Format {
    [Register ("android/text/format/Time", DoNotGenerateAcw = true)]
    public partial class Time : Java.Lang.Object { }
}

namespace Android.Content {
    [Register ("android/content/ContentValues", DoNotGenerateAcw = true)]
    public sealed partial class ContentValues : Java.Lang.Object { }
}

namespace Android.App {
    [Register ("android/app/Fragment", DoNotGenerateAcw = true)]
    public partial class Fragment : Java.Lang.Object {
        public Fragment () { }
        protected Fragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }
}
