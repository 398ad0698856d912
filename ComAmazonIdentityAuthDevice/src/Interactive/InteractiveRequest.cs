using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Interactive {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='InteractiveRequest']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/interactive/InteractiveRequest", DoNotGenerateAcw=true)]
	public abstract partial class InteractiveRequest : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/interactive/InteractiveRequest", typeof (InteractiveRequest));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		protected InteractiveRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract global::Java.Lang.Class ListenerClass {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='InteractiveRequest']/method[@name='getListenerClass' and count(parameter)=0]"
			[Register ("getListenerClass", "()Ljava/lang/Class;", "GetGetListenerClassHandler")]
			get;
		}

		public abstract global::Android.OS.Bundle RequestExtras {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='InteractiveRequest']/method[@name='getRequestExtras' and count(parameter)=0]"
			[Register ("getRequestExtras", "()Landroid/os/Bundle;", "GetGetRequestExtrasHandler")]
			get;
		}

		public abstract string RequestType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='InteractiveRequest']/method[@name='getRequestType' and count(parameter)=0]"
			[Register ("getRequestType", "()Ljava/lang/String;", "GetGetRequestTypeHandler")]
			get;
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='InteractiveRequest.Builder']"
		[global::Android.Runtime.Register ("com/amazon/identity/auth/device/interactive/InteractiveRequest$Builder", DoNotGenerateAcw=true)]
		public abstract partial class Builder : global::Java.Lang.Object {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/interactive/InteractiveRequest$Builder", typeof (Builder));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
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

			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='InteractiveRequest.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Ljava/lang/Object;", "GetBuildHandler")]
			public abstract global::Java.Lang.Object Build ();
		}
	}
}
