// Stand-in for the Android host (Mono.Android's Java.Lang): Throwable/Exception (which, as on a phone,
// are .NET exceptions too), Enum, Class and the interfaces bindings name. No Java VM runs here.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {
    [Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
    public partial class Throwable : global::System.Exception, IJavaObject, IJavaPeerable {
        static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Throwable", typeof (Throwable));

        public Throwable () { }
        public Throwable (string message) : base (message) { }
        public Throwable (string message, Throwable cause) : base (message, cause) { }
        public Throwable (Throwable cause) : base (cause?.Message, cause) { }
        public Throwable (IntPtr handle, JniHandleOwnership transfer) { SetHandle (handle, transfer); }
        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new JniObjectReference (Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected void SetHandle (IntPtr value, JniHandleOwnership transfer) { Handle = value; }
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType ();
        public void Dispose () { Dispose (true); GC.SuppressFinalize (this); }
        protected virtual void Dispose (bool disposing) { }
    }

    [Register ("java/lang/Exception", DoNotGenerateAcw = true)]
    public partial class Exception : Throwable {
        public Exception () { }
        public Exception (string message) : base (message) { }
        public Exception (string message, Throwable cause) : base (message, cause) { }
        public Exception (Throwable cause) : base (cause) { }
        public Exception (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }

    [Register ("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract partial class Enum : Object {
        protected Enum (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }

    [Register ("java/lang/Class", DoNotGenerateAcw = true)]
    public sealed partial class Class : Object {
        public Class (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }

    [Register ("java/lang/CharSequence", "", "Java.Lang.ICharSequenceInvoker")]
    public partial interface ICharSequence : IJavaObject { }

    [Register ("java/lang/Cloneable", "", "Java.Lang.ICloneableInvoker")]
    public partial interface ICloneable : IJavaObject { }
}

namespace Java.IO {
    [Register ("java/io/Serializable", "", "Java.IO.ISerializableInvoker")]
    public partial interface ISerializable : IJavaObject { }
}
