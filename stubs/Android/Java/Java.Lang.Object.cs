// Stand-in for the Android host (Mono.Android): the base of every Java peer. No Java VM runs here,
// so a peer holds the handle it is given and nothing more.
using System;
using Android.Runtime;

namespace Java.Lang {
    public partial class Object : IJavaObject, IDisposable {
        public Object () { }
        public Object (IntPtr handle, JniHandleOwnership transfer) { SetHandle (handle, transfer); }
        public IntPtr Handle { get; private set; }
        protected void SetHandle (IntPtr value, JniHandleOwnership transfer) { Handle = value; }
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType ();
        public void Dispose () { Dispose (true); GC.SuppressFinalize (this); }
        protected virtual void Dispose (bool disposing) { }
    }
}

namespace Android.Runtime {
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
    public partial interface IJavaObject : IDisposable { IntPtr Handle { get; } }
}
