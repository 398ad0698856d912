using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Drataza.Core.Tools {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='AndroidPlatformHelper']"
	[global::Android.Runtime.Register ("org/drataza/core/tools/AndroidPlatformHelper", DoNotGenerateAcw=true)]
	public class AndroidPlatformHelper : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/drataza/core/tools/AndroidPlatformHelper", typeof (AndroidPlatformHelper));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected AndroidPlatformHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
