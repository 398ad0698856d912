// Stand-in for Xamarin.Essentials' MainThread: the host's main thread, reached through
// Xamarin.Forms' Device (whose platform services the host installs in Forms.Init).
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials {
    public static class MainThread {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        public static void BeginInvokeOnMainThread (Action action)
        {
            if (IsMainThread)
                action ();
            else
                Device.BeginInvokeOnMainThread (action);
        }

        public static Task InvokeOnMainThreadAsync (Func<Task> funcTask)
        {
            if (IsMainThread)
                return funcTask ();
            return Device.InvokeOnMainThreadAsync (funcTask);
        }
    }
}
