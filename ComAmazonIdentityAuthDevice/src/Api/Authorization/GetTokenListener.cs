/*
 * Bridges a Java token-result callback to managed code in both directions. GetTokenListener is the
 * abstract type that managed code subclasses: when Java calls onError or onSuccess, the runtime
 * uses the handler name in each Register attribute to fetch a cached delegate, which wraps the
 * native handles and calls the managed override. Its explicit IListener methods accept general
 * Java objects and cast them to the specific result types before forwarding.
 * GetTokenListenerInvoker goes the other way: it wraps a Java listener that has no managed
 * subclass and turns OnError or OnSuccess calls into JNI calls on that Java object.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/GetTokenListener", DoNotGenerateAcw=true)]
	public abstract class GetTokenListener : global::Java.Lang.Object, global::Com.Amazon.Identity.Auth.Device.Api.IListener {

		/// <summary>
		/// The third Register string names the static method that supplies the native callback
		/// delegate for Java's onError.
		/// </summary>
		[Register ("onError", "(Lcom/amazon/identity/auth/device/AuthError;)V", "GetOnError_Lcom_amazon_identity_auth_device_AuthError_Handler")]
		public abstract void OnError (global::Com.Amazon.Identity.Auth.Device.AuthError p0);

		[Register ("onSuccess", "(Lcom/amazon/identity/auth/device/api/authorization/GetTokenResult;)V", "GetOnSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_Handler")]
		public abstract void OnSuccess (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.GetTokenResult p0);

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java listener; the invoker and the runtime use this when a Java object
		/// already exists.
		/// </summary>
		protected GetTokenListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java listener with the no-argument constructor, passing GetType() so Java
		/// callbacks reach the managed subclass's overrides.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe GetTokenListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already bound to this peer, so a second one is
			// not created.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Holds the onError callback delegate; it is static, so every instance and subclass shares
		/// one delegate.
		/// </summary>
		static Delegate cb_onError_Lcom_amazon_identity_auth_device_AuthError_;
#pragma warning disable 0169
		static Delegate GetOnError_Lcom_amazon_identity_auth_device_AuthError_Handler ()
		{
			// The delegate is built on the first request and the same object is returned after
			// that; CreateDelegate wraps the handler so it can be used as a JNI callback.
			if (cb_onError_Lcom_amazon_identity_auth_device_AuthError_ == null)
				cb_onError_Lcom_amazon_identity_auth_device_AuthError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnError_Lcom_amazon_identity_auth_device_AuthError_);
			return cb_onError_Lcom_amazon_identity_auth_device_AuthError_;
		}

		/// <summary>
		/// Entry point Java calls for onError; native__this is the Java listener and native_p0 its
		/// AuthError argument.
		/// </summary>
		static void n_OnError_Lcom_amazon_identity_auth_device_AuthError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because these references belong to the JNI caller, so the
			// wrappers must not release them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.GetTokenListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AuthError> (native_p0, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so the override in the concrete managed subclass handles the error.
			__this.OnError (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for onSuccess, following the same lazy pattern as the onError delegate.
		/// </summary>
		static Delegate cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_;
#pragma warning disable 0169
		static Delegate GetOnSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_Handler ()
		{
			if (cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_ == null)
				cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_);
			return cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_;
		}

		static void n_OnSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.GetTokenListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.GetTokenResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java GetTokenResult without taking ownership and passes it to the
			// subclass's OnSuccess.
			__this.OnSuccess (p0);
		}
#pragma warning restore 0169

		void global::Com.Amazon.Identity.Auth.Device.Api.IListener.OnError (global::Java.Lang.Object p0)
		{
			// IListener delivers a general Java object, so JavaCast converts it to AuthError,
			// checking the Java type, before the typed OnError runs.
			OnError (Java.Interop.JavaObjectExtensions.JavaCast<Com.Amazon.Identity.Auth.Device.AuthError> (p0));
		}

		void global::Com.Amazon.Identity.Auth.Device.Api.IListener.OnSuccess (global::Java.Lang.Object p0)
		{
			// Same as the IListener.OnError forwarding above, but casts to GetTokenResult and
			// calls the typed OnSuccess.
			OnSuccess (Java.Interop.JavaObjectExtensions.JavaCast<Com.Amazon.Identity.Auth.Device.Api.Authorization.GetTokenResult> (p0));
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/GetTokenListener", typeof (GetTokenListener));
	}

	/// <summary>
	/// Registered under the same Java class name, so a Java listener with no managed subclass is
	/// wrapped in this concrete type instead of the abstract one.
	/// </summary>
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/GetTokenListener", DoNotGenerateAcw=true)]
	internal class GetTokenListenerInvoker : GetTokenListener, global::Com.Amazon.Identity.Auth.Device.Api.IListener {
		public GetTokenListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[Register ("onError", "(Lcom/amazon/identity/auth/device/AuthError;)V", "GetOnError_Lcom_amazon_identity_auth_device_AuthError_Handler")]
		public override unsafe void OnError (global::Com.Amazon.Identity.Auth.Device.AuthError p0)
		{
			// Forwards the error to the Java object's own onError through JNI rather than handling
			// it in managed code.
			const string __id = "onError.(Lcom/amazon/identity/auth/device/AuthError;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// AuthError's handle is read through Java.Lang.Throwable; null becomes IntPtr.Zero
				// and reaches Java as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
				// InvokeAbstractVoidMethod dispatches virtually on the Java object, so the Java
				// implementation runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the argument wrapper alive until the Java call has returned, even if it
				// throws.
				GC.KeepAlive (p0);
			}
		}

		[Register ("onSuccess", "(Lcom/amazon/identity/auth/device/api/authorization/GetTokenResult;)V", "GetOnSuccess_Lcom_amazon_identity_auth_device_api_authorization_GetTokenResult_Handler")]
		public override unsafe void OnSuccess (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.GetTokenResult p0)
		{
			const string __id = "onSuccess.(Lcom/amazon/identity/auth/device/api/authorization/GetTokenResult;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passes the result handle, or Java null for a null result, to the Java onSuccess
				// implementation.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Uses the same Java class name as GetTokenListener but records the invoker as the managed
		/// peer type, so instances resolve to this concrete class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/GetTokenListener", typeof (GetTokenListenerInvoker));
	}
}
