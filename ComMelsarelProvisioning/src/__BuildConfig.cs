/*
 * Exposes a Java class's build constants to .NET and lets managed code create or wrap instances of
 * that Java class through JNI. The constants are C# consts, so their values are compiled into any
 * code that reads them. The static _members table resolves the Java type once. It supplies the
 * class handle, the managed peer type and the constructor call that the members below rely on.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;

namespace Com.Melsarel.Provisioning {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("com/melsarel/provisioning/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {
		
		/// <summary>
		/// Binds the JNI class name to this managed type. Each handle property and the constructor
		/// read from this one shared table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/melsarel/provisioning/BuildConfig", typeof (BuildConfig));

		internal static new IntPtr class_ref {
			get {
				// Gives the same class handle that ThresholdClass returns.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from debugger and editor; the binding runtime reads these overrides to learn
		/// which Java class and managed type this peer maps to.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes ownership of
		/// the reference.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A non-zero handle means a Java object is already attached, so creating another would
			// leave a second, unused Java instance.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The signature "()V" selects the no-argument Java constructor.
			global::Java.Interop.JniObjectReference __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Takes ownership of the returned local reference as this wrapper's handle.
			SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Completes the two-step creation begun above with the same signature, after the
			// handle is in place.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"

		[Register ("BUILD_TYPE")]
		public const string BuildType = "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[Obsolete ("deprecated")]
		[Register ("APPLICATION_ID")]
		public const string ApplicationId = "com.melsarel.provisioning";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']/field[@name='FLAVOR']"

		[Register ("FLAVOR")]
		public const string Flavor = "";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"

		[Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = "com.melsarel.provisioning";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"

		[Register ("VERSION_NAME")]
		public const string VersionName = "1.0";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"

		[Register ("VERSION_CODE")]
		public const int VersionCode = 1;
	}
}
