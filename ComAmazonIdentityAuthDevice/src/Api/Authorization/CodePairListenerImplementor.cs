/*
 * Lets managed code receive and invoke the two outcome callbacks of the Java CodePairListener
 * class. When Java calls onError or onSuccess on a managed subclass, the call reaches a static n_
 * method through the delegate that the Register attribute names. That method looks up the managed
 * instance and calls the abstract OnError or OnSuccess. CodePairListenerInvoker goes the other
 * way: it wraps an existing Java listener object and forwards each call to the Java method. The
 * untyped IListener methods cast their argument to the typed result and reuse the same abstract
 * methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/CodePairListener", DoNotGenerateAcw=true)]
	public abstract class CodePairListener : global::Java.Lang.Object, global::Com.Amazon.Identity.Auth.Device.Api.IListener {
		/// <summary>
		/// Cached native-callback delegates. Each is built the first time its Get...Handler method
		/// runs and is returned as is after that.
		/// </summary>
		static Delegate cb_onError_Lcom_amazon_identity_auth_device_CodePairError_;
		static Delegate cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate the runtime binds to Java's onError. It is created once, with
		/// JNINativeWrapper.CreateDelegate wrapping n_OnError for calls that arrive from Java.
		/// </summary>
		static Delegate GetOnError_Lcom_amazon_identity_auth_device_CodePairError_Handler ()
		{
			if (cb_onError_Lcom_amazon_identity_auth_device_CodePairError_ == null)
				cb_onError_Lcom_amazon_identity_auth_device_CodePairError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnError_Lcom_amazon_identity_auth_device_CodePairError_);
			return cb_onError_Lcom_amazon_identity_auth_device_CodePairError_;
		}

		/// <summary>
		/// Entry point for Java's onError: jnienv is the JNI environment, native__this is the Java
		/// listener and native_p0 is the error object. DoNotTransfer leaves both incoming
		/// references owned by the caller, so neither lookup frees them.
		/// </summary>
		static void n_OnError_Lcom_amazon_identity_auth_device_CodePairError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairListener __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A zero native_p0 yields a null p0, which is passed on unchanged to OnError.
			global::Com.Amazon.Identity.Auth.Device.CodePairError? p0 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.CodePairError> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0!);
		}

		static Delegate GetOnSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_Handler ()
		{
			if (cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_ == null)
				cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_);
			return cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_;
		}

		/// <summary>
		/// Same path as n_OnError, for Java's onSuccess and its result object.
		/// </summary>
		static void n_OnSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairListener __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult? p0 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnSuccess (p0!);
		}
#pragma warning restore 0169

		/// <summary>
		/// JNI handle of the Java class, taken from the shared _members lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// binding stands for. This lets it tell a call on this exact type from one on a managed
		/// subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this peer takes ownership of
		/// javaReference.
		/// </summary>
		protected CodePairListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CodePairListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached, so no new one is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Passing the runtime type lets a managed subclass get an instance of its own Java
			// class rather than the base one. SetHandle with TransferLocalRef takes over the
			// returned local reference, and FinishCreateInstance then completes construction.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// The third Register argument names the handler getter that links Java's onError to
		/// n_OnError, so subclass overrides receive those Java calls.
		/// </summary>
		[global::Android.Runtime.Register ("onError", "(Lcom/amazon/identity/auth/device/CodePairError;)V", "GetOnError_Lcom_amazon_identity_auth_device_CodePairError_Handler")]
		public abstract void OnError (global::Com.Amazon.Identity.Auth.Device.CodePairError? p0);

		[global::Android.Runtime.Register ("onSuccess", "(Lcom/amazon/identity/auth/device/api/authorization/CodePairResult;)V", "GetOnSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_Handler")]
		public abstract void OnSuccess (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult? p0);

		/// <summary>
		/// Explicit IListener implementation: JavaCast converts the untyped Java object to
		/// CodePairError, and the call lands in the same abstract OnError, so both entry points
		/// share one implementation.
		/// </summary>
		void global::Com.Amazon.Identity.Auth.Device.Api.IListener.OnError (global::Java.Lang.Object? p0)
		{
			OnError (p0.JavaCast<global::Com.Amazon.Identity.Auth.Device.CodePairError> ());
		}

		void global::Com.Amazon.Identity.Auth.Device.Api.IListener.OnSuccess (global::Java.Lang.Object? p0)
		{
			OnSuccess (p0.JavaCast<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult> ());
		}

		/// <summary>
		/// Member lookup for the Java CodePairListener class; every JNI call and handle query in
		/// this class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/CodePairListener", typeof (CodePairListener));
	}

	/// <summary>
	/// Wrapper for Java listener objects reached from managed code. Its overrides forward calls
	/// into Java instead of handling them.
	/// </summary>
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/CodePairListener", DoNotGenerateAcw=true)]
	internal class CodePairListenerInvoker : CodePairListener {

		public CodePairListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::Android.Runtime.Register ("onError", "(Lcom/amazon/identity/auth/device/CodePairError;)V", "GetOnError_Lcom_amazon_identity_auth_device_CodePairError_Handler")]
		public override unsafe void OnError (global::Com.Amazon.Identity.Auth.Device.CodePairError? p0)
		{
			// __id is the Java method name plus its JNI signature, which selects the onError
			// overload to call.
			const string __id = "onError.(Lcom/amazon/identity/auth/device/CodePairError;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 is sent as a Java null; otherwise its handle is read through the Java
				// Throwable view of the object.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the Java call returns, so its handle is not released
				// while Java may still read it.
				GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("onSuccess", "(Lcom/amazon/identity/auth/device/api/authorization/CodePairResult;)V", "GetOnSuccess_Lcom_amazon_identity_auth_device_api_authorization_CodePairResult_Handler")]
		public override unsafe void OnSuccess (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult? p0)
		{
			// Same marshalling as OnError, with the result passed as a plain Java object handle.
			const string __id = "onSuccess.(Lcom/amazon/identity/auth/device/api/authorization/CodePairResult;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// The invoker's own member lookup: same Java class, but tied to CodePairListenerInvoker as
		/// the managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/CodePairListener", typeof (CodePairListenerInvoker));
	}
}
