// Stand-in for the Android host (Mono.Android): the base of every Java peer. No Java VM runs here,
// so a peer holds the handle it is given and nothing more; an object created here has handle Zero.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {
    [Register ("java/lang/Object", DoNotGenerateAcw = true)]
    public partial class Object : IJavaObject, IJavaPeerable, IDisposable {
        static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

        public Object () { }
        public Object (IntPtr handle, JniHandleOwnership transfer) { SetHandle (handle, transfer); }
        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new JniObjectReference (Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected void SetHandle (IntPtr value, JniHandleOwnership transfer) { Handle = value; }
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType ();
        public void Dispose () { Dispose (true); GC.SuppressFinalize (this); }
        protected virtual void Dispose (bool disposing) { }
        // java.lang.Object.equals without a VM: the default identity comparison.
        public virtual bool Equals (Object obj) => ReferenceEquals (this, obj);
        public static implicit operator Object (string value) => value == null ? null : new String (value);

        // A null reference has no peer; any other handle is wrapped by the type's (IntPtr, JniHandleOwnership) constructor.
        public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => (T) GetObject (handle, transfer, typeof (T));
        public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T> (handle, transfer);
        public static IJavaObject GetObject (IntPtr handle, JniHandleOwnership transfer, Type type = null)
        {
            if (handle == IntPtr.Zero)
                return null;
            type = type == null || type.IsInterface || type.IsAbstract ? typeof (Object) : type;
            return (IJavaObject) Activator.CreateInstance (type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                    null, new object [] { handle, transfer }, null);
        }
    }
}

namespace Android.Runtime {
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
    public partial interface IJavaObject : IDisposable { IntPtr Handle { get; } }
}
