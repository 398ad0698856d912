/*
 * Exposes a Java logout request class to .NET so managed code can build it and call its
 * getEndPoint, getExtraParameters, generateResponse and logRequest methods over JNI, and so Java
 * can call back into managed overrides. Calls from managed code go through the static _members
 * table, which looks up the Java method by name and signature. Calls from Java arrive through
 * static n_ methods, whose delegates are created lazily by the handler methods named in the
 * Register attributes. Each n_ method finds the managed peer for the raw handle, runs the member
 * and turns the result back into a JNI local reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Endpoint
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='LogoutRequest']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/endpoint/LogoutRequest", DoNotGenerateAcw=true)]
	public class LogoutRequest : global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractJsonPandaRequest {
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='LogoutRequest']/constructor[@name='LogoutRequest' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.dataobject.AppInfo'] and parameter[3][@type='java.lang.String']]"
		[Register (".ctor", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;Ljava/lang/String;)V", "")]
		public unsafe LogoutRequest (global::Android.Content.Context? context, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo, string? authzToken) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given IntPtr.Zero, so a nonzero Handle means a Java object
			// is already bound to this peer and no second one may be created.
			if (Handle != IntPtr.Zero)
				return;

			// The token becomes a Java string local reference, which the finally block deletes
			// whether or not construction throws.
			var native_authzToken = global::Android.Runtime.JNIEnv.NewString (authzToken);
			try {
				// There are three stack slots, one for each parameter in the constructor's JNI
				// signature, and they need no freeing.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				// A null context is passed to Java as a null reference rather than dereferenced.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (appInfo == null ? IntPtr.Zero : appInfo.Handle);
				__args [2] = new JniArgumentValue (native_authzToken);
				// The steps must stay in this order: start the instance, then adopt its handle
				// with SetHandle, then run FinishCreateInstance on this, which needs the handle
				// already set.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;Ljava/lang/String;)V", GetType (), __args);
				// TransferLocalRef makes the peer take ownership of the returned local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_authzToken);
				// These keep context and appInfo reachable until the JNI call that used their raw
				// handles has returned.
				GC.KeepAlive (context);
				GC.KeepAlive (appInfo);
			}
		}

		/// <summary>
		/// The base returns a plain Java.Lang.Object, so this forwards to GenerateResponseDotNet
		/// and both paths share one implementation with the narrower LogoutResponse type.
		/// </summary>
		protected override global::Java.Lang.Object? GenerateResponse (global::Com.Amazon.Identity.Auth.Device.Endpoint.HttpResponse? p0)
		{
			return GenerateResponseDotNet (p0);
		}

		/// <summary>
		/// This caches the marshalling delegate so it is built once and reused for every Java
		/// callback.
		/// </summary>
		static Delegate? cb_getEndPoint;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on EndPoint names this method, and it supplies the native
		/// callback for getEndPoint.
		/// </summary>
		static Delegate GetGetEndPointHandler ()
		{
			if (cb_getEndPoint is null)
				cb_getEndPoint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEndPoint);
			return cb_getEndPoint;
		}
#pragma warning restore 0169

		/// <summary>
		/// DoNotTransfer is used because the this-reference belongs to the JNI caller, and the
		/// string returned is a new local reference for Java to own.
		/// </summary>
		static IntPtr n_GetEndPoint (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Endpoint.LogoutRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.EndPoint;
			return JNIEnv.NewString (__ret);
		}

		static Delegate? cb_getExtraParameters;
#pragma warning disable 0169
		static Delegate GetGetExtraParametersHandler ()
		{
			if (cb_getExtraParameters is null)
				cb_getExtraParameters = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetExtraParameters);
			return cb_getExtraParameters;
		}
#pragma warning restore 0169

		/// <summary>
		/// This reads ExtraParameters, which may be a managed override, and copies the Pair list
		/// out as a Java list local reference.
		/// </summary>
		static IntPtr n_GetExtraParameters (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Endpoint.LogoutRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.ExtraParameters;
			return global::Android.Runtime.JavaList<global::Android.Util.Pair>.ToLocalJniHandle (__ret);
		}

		static Delegate? cb_generateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_;
#pragma warning disable 0169
		static Delegate GetGenerateResponseDotNet_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_Handler ()
		{
			if (cb_generateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_ is null)
				cb_generateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GenerateResponseDotNet_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_);
			return cb_generateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_;
		}
#pragma warning restore 0169

		/// <summary>
		/// A null native_httpResponse gives a null httpResponse, which GenerateResponseDotNet
		/// passes on to Java as a null reference.
		/// </summary>
		static IntPtr n_GenerateResponseDotNet_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_httpResponse)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Endpoint.LogoutRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var httpResponse = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Endpoint.HttpResponse> (native_httpResponse, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GenerateResponseDotNet (httpResponse));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='LogoutRequest']/method[@name='generateResponse' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.endpoint.HttpResponse']]"
		[Register ("generateResponse", "(Lcom/amazon/identity/auth/device/endpoint/HttpResponse;)Lcom/amazon/identity/auth/device/endpoint/LogoutResponse;", "GetGenerateResponseDotNet_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_Handler")]
		protected virtual unsafe global::Com.Amazon.Identity.Auth.Device.Endpoint.LogoutResponse? GenerateResponseDotNet (global::Com.Amazon.Identity.Auth.Device.Endpoint.HttpResponse? httpResponse)
		{
			// The id joins the Java method name and its JNI signature, and _members uses it to
			// find the method ID.
			const string __id = "generateResponse.(Lcom/amazon/identity/auth/device/endpoint/HttpResponse;)Lcom/amazon/identity/auth/device/endpoint/LogoutResponse;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (httpResponse == null ? IntPtr.Zero : httpResponse.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result's local reference is transferred to the wrapper, and a null Java
				// result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.LogoutResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// This keeps httpResponse alive until after the call that used its raw handle.
				GC.KeepAlive (httpResponse);
			}
		}

		static Delegate? cb_logRequest;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on LogRequest names this method, and it supplies the native
		/// callback for logRequest.
		/// </summary>
		static Delegate GetLogRequestHandler ()
		{
			if (cb_logRequest is null)
				cb_logRequest = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_LogRequest);
			return cb_logRequest;
		}

		/// <summary>
		/// This is the Java-to-managed entry for logRequest, so a managed override of LogRequest
		/// runs when Java calls it.
		/// </summary>
		static void n_LogRequest (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Amazon.Identity.Auth.Device.Endpoint.LogoutRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LogRequest ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='LogoutRequest']/method[@name='logRequest' and count(parameter)=0]"
		[Register ("logRequest", "()V", "GetLogRequestHandler")]
		protected override unsafe void LogRequest ()
		{
			const string __id = "logRequest.()V";
			// The method takes no arguments, so null is passed in place of an argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// All instances share this table; it holds the Java class reference and resolves the
		/// methods named by each __id string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/endpoint/LogoutRequest", typeof (LogoutRequest));
		/// <summary>
		/// The new modifier hides the base class_ref, so code in this type resolves against the
		/// LogoutRequest Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this type's table makes member lookups made through the base use this Java
			// class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// This gives the Java class of this binding type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// This gives the managed type that _members was built for.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This wraps an existing Java object's handle, and transfer states whether the wrapper
		/// takes ownership of that reference.
		/// </summary>
		protected LogoutRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		protected override unsafe string EndPoint {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='LogoutRequest']/method[@name='getEndPoint' and count(parameter)=0]"
			[Register ("getEndPoint", "()Ljava/lang/String;", "GetGetEndPointHandler")]
			get {
				const string __id = "getEndPoint.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The Java string is converted to a .NET string, and TransferLocalRef releases its
				// local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		protected override unsafe global::System.Collections.Generic.IList<global::Android.Util.Pair>? ExtraParameters {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='LogoutRequest']/method[@name='getExtraParameters' and count(parameter)=0]"
			[Register ("getExtraParameters", "()Ljava/util/List;", "GetGetExtraParametersHandler")]
			get {
				const string __id = "getExtraParameters.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned Java list is wrapped as a JavaList of Pair, taking ownership of the
				// local reference.
				return global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
