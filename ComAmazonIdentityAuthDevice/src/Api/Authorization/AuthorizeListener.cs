/*
 * Binds a Java abstract listener class to .NET so that managed subclasses receive the cancel,
 * error and success outcomes of an authorization request. Java calls into managed code through the
 * static n_ methods; each is wrapped in a delegate created lazily by the Get…Handler method named
 * in the matching Register attribute. Each n_ method finds the managed peer and dispatches to the
 * abstract typed override. Calls in the other direction (RequestType and the OnRequest… methods)
 * pack their arguments into JNI values and invoke the Java implementation nonvirtually through the
 * shared static _members table. The interface's Java.Lang.Object callbacks are explicitly
 * implemented by casting to the specific result type and forwarding to the same abstract
 * overrides.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {
	/// <java-name>
	/// com/amazon/identity/auth/device/api/authorization/AuthorizeListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/AuthorizeListener", DoNotGenerateAcw=true)]
	public abstract class AuthorizeListener : global::Java.Lang.Object, global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener, global::Com.Amazon.Identity.Auth.Device.Api.Authorization.ICancellableListener {
		/// <summary>
		/// Cached marshaling delegate for onCancel. It stays null until the runtime first asks for
		/// the handler, and it is static, so every instance of every subclass shares it.
		/// </summary>
		static Delegate? cb_onCancel_Lcom_amazon_identity_auth_device_api_authorization_AuthCancellation_;
		/// <summary>
		/// Cached marshaling delegate for onError, created on first request and shared the same
		/// way.
		/// </summary>
		static Delegate? cb_onError_Lcom_amazon_identity_auth_device_AuthError_;
		/// <summary>
		/// Cached marshaling delegate for onSuccess, created on first request and shared the same
		/// way.
		/// </summary>
		static Delegate? cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_AuthorizeResult_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='AuthorizeListener']/method[@name='onCancel' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.AuthCancellation']]"
		[global::Android.Runtime.Register ("onCancel", "(Lcom/amazon/identity/auth/device/api/authorization/AuthCancellation;)V", "GetOnCancel_Lcom_amazon_identity_auth_device_api_authorization_AuthCancellation_Handler")]
		public abstract void OnCancel (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthCancellation? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='AuthorizeListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.AuthError']]"
		[global::Android.Runtime.Register ("onError", "(Lcom/amazon/identity/auth/device/AuthError;)V", "GetOnError_Lcom_amazon_identity_auth_device_AuthError_Handler")]
		public abstract void OnError (global::Com.Amazon.Identity.Auth.Device.AuthError? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='AuthorizeListener']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.AuthorizeResult']]"
		[global::Android.Runtime.Register ("onSuccess", "(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeResult;)V", "GetOnSuccess_Lcom_amazon_identity_auth_device_api_authorization_AuthorizeResult_Handler")]
		public abstract void OnSuccess (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeResult? p0);

		public void OnCancel (Java.Lang.Object? p0) { }
		public void OnError (Java.Lang.Object? p0) { }
		public void OnSuccess (Java.Lang.Object? p0) { }

		/// <summary>
		/// JNI handle of the Java class, read from the shared member table rather than looked up on
		/// each access.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Java.Lang.Object this type's member table, so base-class JNI lookups
			// resolve against this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Class handle that the base class uses together with ThresholdType to tell this
			// binding type apart from a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed type registered for this Java class, which the base class compares against
			// the runtime type of the instance.
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Wraps an existing Java object. transfer says whether the new wrapper takes ownership of
		/// javaReference or leaves it with the caller.
		/// </summary>
		protected AuthorizeListener (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
				/// <summary>
				/// Member table keyed by the Java class name. Every method, constructor and class
				/// lookup in this type goes through it, and it is built once during type
				/// initialization.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/AuthorizeListener", typeof (AuthorizeListener));
		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeListener']/constructor[@name='AuthorizeListener' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AuthorizeListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java peer is already attached, so the constructor must not
			// create a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// Passes the runtime type, so the Java instance is created for the actual subclass
				// rather than for this binding type.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Adopts the returned local reference as this wrapper's handle. This must happen
				// before FinishCreateInstance, which runs the constructor on this object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object that was just attached.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeListener']/method[@name='getRequestType' and count(parameter)=0]"
		public unsafe string RequestType {
			[global::Android.Runtime.Register ("getRequestType", "()Ljava/lang/String;", "")]
			get {
				// Method name plus JNI signature, used as the lookup key into the member table.
				const string __id = "getRequestType.()Ljava/lang/String;";
				try {
					// Calls the Java getter nonvirtually, so the base Java implementation runs.
					// GetString converts the returned Java string and releases its local
					// reference.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='AuthorizeListener']/method[@name='onCancel' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.AuthCancellation']]"
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static Delegate GetOnCancel_Lcom_amazon_identity_auth_device_api_authorization_AuthCancellation_Handler ()
		{
			// On the first request, wraps n_OnCancel in a delegate of the marshal type. Later
			// requests reuse the cached delegate.
			if (cb_onCancel_Lcom_amazon_identity_auth_device_api_authorization_AuthCancellation_ == null)
				cb_onCancel_Lcom_amazon_identity_auth_device_api_authorization_AuthCancellation_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCancel_Lcom_amazon_identity_auth_device_api_authorization_AuthCancellation_);
			// Returns the delegate that the runtime registers as the native implementation of
			// onCancel.
			return cb_onCancel_Lcom_amazon_identity_auth_device_api_authorization_AuthCancellation_;
		}

		/// <summary>
		/// Entry point Java calls for onCancel. native__this is the Java listener and native_p0 is
		/// the cancellation argument.
		/// </summary>
		static void n_OnCancel_Lcom_amazon_identity_auth_device_api_authorization_AuthCancellation_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Maps the Java object back to its managed subclass instance. DoNotTransfer leaves the
			// reference with the JNI call frame, and the null-forgiving operator asserts that a
			// peer exists.
			var __this = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// p0 is null when Java passes null, and it is forwarded as is.
			var p0 = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthCancellation> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the subclass's override of the typed abstract method.
			__this.OnCancel (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='AuthorizeListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.AuthError']]"
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static Delegate GetOnError_Lcom_amazon_identity_auth_device_AuthError_Handler ()
		{
			// Creates the onError delegate on the first request, exactly as the cancel handler
			// does.
			if (cb_onError_Lcom_amazon_identity_auth_device_AuthError_ == null)
				cb_onError_Lcom_amazon_identity_auth_device_AuthError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnError_Lcom_amazon_identity_auth_device_AuthError_);
			// Returns the cached onError delegate.
			return cb_onError_Lcom_amazon_identity_auth_device_AuthError_;
		}

		/// <summary>
		/// Entry point for onError, with the same argument layout as the cancel entry point.
		/// </summary>
		static void n_OnError_Lcom_amazon_identity_auth_device_AuthError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Resolves the managed listener without taking ownership of the reference.
			var __this = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java error object, or yields null if Java passed null.
			var p0 = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.AuthError> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Hands the error to the subclass override.
			__this.OnError (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeListener']/method[@name='onRequestCancel' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='com.amazon.identity.auth.device.workflow.WorkflowCancellation']]"
		[global::Android.Runtime.Register ("onRequestCancel", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lcom/amazon/identity/auth/device/workflow/WorkflowCancellation;)V", "")]
		public unsafe void OnRequestCancel (global::Android.Content.Context? context, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord? request, global::Com.Amazon.Identity.Auth.Device.Workflow.WorkflowCancellation? cancellation)
		{
			// Lookup key for the Java onRequestCancel method with its three-argument signature.
			const string __id = "onRequestCancel.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lcom/amazon/identity/auth/device/workflow/WorkflowCancellation;)V";
			try {
				// Argument block on the stack, sized for the three parameters and released when
				// the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null context is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				// A null cancellation is passed as IntPtr.Zero, which Java receives as null.
				__args [2] = new JniArgumentValue ((cancellation == null) ? IntPtr.Zero : cancellation.Handle);
				// Nonvirtual call, so the Java base class's onRequestCancel runs rather than any
				// override.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the wrappers reachable until the JNI call has finished, so their handles
				// stay valid while Java uses them.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (request);
				global::System.GC.KeepAlive (cancellation);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeListener']/method[@name='onRequestCompletion' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='android.net.Uri']]"
		[global::Android.Runtime.Register ("onRequestCompletion", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Landroid/net/Uri;)V", "")]
		public unsafe void OnRequestCompletion (global::Android.Content.Context? context, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord? request, global::Android.Net.Uri? uri)
		{
			// Lookup key for onRequestCompletion, which takes a context, a request record and the
			// response Uri.
			const string __id = "onRequestCompletion.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Landroid/net/Uri;)V";
			try {
				// Stack argument block for the three parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				// The Uri is cast to Java.Lang.Object to reach its handle, and a null Uri becomes
				// IntPtr.Zero.
				__args [2] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				// Invokes the Java base implementation nonvirtually.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds all three arguments alive until the call returns.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (request);
				global::System.GC.KeepAlive (uri);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeListener']/method[@name='onRequestError' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='java.lang.Exception']]"
		[global::Android.Runtime.Register ("onRequestError", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Ljava/lang/Exception;)V", "")]
		public unsafe void OnRequestError (global::Android.Content.Context? context, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord? request, global::Java.Lang.Exception? e)
		{
			// Lookup key for onRequestError, which takes a context, a request record and the
			// exception.
			const string __id = "onRequestError.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Ljava/lang/Exception;)V";
			try {
				// Stack argument block for the three parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				// The exception's handle is taken through Throwable, and a null exception becomes
				// IntPtr.Zero.
				__args [2] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) e).Handle);
				// Invokes the Java base implementation nonvirtually.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the context, request and exception reachable until after the JNI call.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (request);
				global::System.GC.KeepAlive (e);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='AuthorizeListener']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.AuthorizeResult']]"
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static Delegate GetOnSuccess_Lcom_amazon_identity_auth_device_api_authorization_AuthorizeResult_Handler ()
		{
			// Creates the onSuccess delegate on the first request and caches it for later
			// requests.
			if (cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_AuthorizeResult_ == null)
				cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_AuthorizeResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Lcom_amazon_identity_auth_device_api_authorization_AuthorizeResult_);
			// Returns the cached onSuccess delegate.
			return cb_onSuccess_Lcom_amazon_identity_auth_device_api_authorization_AuthorizeResult_;
		}

		/// <summary>
		/// Entry point for onSuccess, where native_p0 is the authorization result.
		/// </summary>
		static void n_OnSuccess_Lcom_amazon_identity_auth_device_api_authorization_AuthorizeResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Resolves the managed listener for the Java object.
			var __this = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java result, or yields null if Java passed null.
			var p0 = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Delivers the result to the subclass override.
			__this.OnSuccess (p0);
		}

		/// <summary>
		/// Interface callback taking a general Java object. JavaCast converts it to
		/// AuthCancellation so the typed abstract override receives it.
		/// </summary>
		void global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener.OnCancel (Java.Lang.Object? p0) => OnCancel (global::Java.Interop.JavaObjectExtensions.JavaCast<AuthCancellation> (p0));
		/// <summary>
		/// Converts the general argument to AuthError and forwards it to the typed error override.
		/// </summary>
		void global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener.OnError (Java.Lang.Object? p0) => OnError (global::Java.Interop.JavaObjectExtensions.JavaCast<AuthError> (p0));
		/// <summary>
		/// Converts the general argument to AuthorizeResult and forwards it to the typed success
		/// override.
		/// </summary>
		void global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener.OnSuccess (Java.Lang.Object? p0) => OnSuccess (global::Java.Interop.JavaObjectExtensions.JavaCast<AuthorizeResult> (p0));
	}
}
