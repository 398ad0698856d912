/*
 * Exposes three Java classes from the authorization package to managed Android code by forwarding
 * each call through JNI. AuthorizationHelper and AuthorizationResponseProcessor offer static
 * methods that turn managed strings, string arrays, lists and Android objects into JNI handles,
 * invoke the Java method named by its signature, convert any result back and release the temporary
 * local references in a finally block. AuthorizationRequest wraps an instance whose GetUrl and
 * HandleResponse are virtual: managed calls reach Java, and registered n_ callbacks let Java reach
 * a managed override. Each class owns one static JniPeerMembers object that its constructors,
 * methods and peer properties all use to find the Java class and its members. Managed arguments
 * are kept alive with GC.KeepAlive until the Java call has returned.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Amazon.Identity.Auth.Device.Authorization {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationHelper']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/AuthorizationHelper", DoNotGenerateAcw=true)]
	public partial class AuthorizationHelper : global::Java.Lang.Object {
		/// <summary>
		/// JNI handle of the Java class, read from the shared _members table; new hides the
		/// class_ref of the base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object code this class's member table, so lookups resolve
		/// against this Java class rather than a base class; the attributes hide it from the
		/// debugger and the editor.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both name this class; the runtime compares them with an
		/// object's actual type to tell a plain wrapper from a managed subclass.
		/// </summary>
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

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the reference it is given.
		/// </summary>
		protected AuthorizationHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once, when the type is initialized, from the JNI class name; every later call
		/// looks members up on it by a "name.signature" string, which is resolved when that call is
		/// made.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/AuthorizationHelper", typeof (AuthorizationHelper));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationHelper']/field[@name='AUTHZ_QUERY_PARAMS']"
		[Register ("AUTHZ_QUERY_PARAMS")]
		public const string AuthzQueryParams = @"authzParams";

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationHelper']/constructor[@name='AuthorizationHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AuthorizationHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor leaves the handle at zero, so a non-zero handle here means a
			// Java peer is already attached and no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass the Java constructor runs only in FinishCreateInstance, so
			// the handle is attached first; calls back into managed overrides during construction
			// can then find this object.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef makes this object take over the local reference from
			// StartCreateInstance and hold it past the end of this call.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationHelper']/method[@name='getCommonScopesForAuthorization' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='java.util.List&lt;com.amazon.identity.auth.device.dataobject.RequestedScope&gt;']]"
		[Register ("getCommonScopesForAuthorization", "(Landroid/content/Context;[Ljava/lang/String;Ljava/util/List;)[Ljava/lang/String;", "")]
		public static unsafe string[] GetCommonScopesForAuthorization (global::Android.Content.Context context, string[] requestedScopes, global::System.Collections.Generic.IList<global::Com.Amazon.Identity.Auth.Device.Dataobject.RequestedScope> cachedScopes)
		{
			// The managed array is copied into a new Java String[] whose local reference is
			// released in the finally block.
			IntPtr native_requestedScopes = global::Android.Runtime.JNIEnv.NewArray (requestedScopes);
			// The managed list becomes a java.util.List local reference, also released in the
			// finally block.
			IntPtr native_cachedScopes = global::Android.Runtime.JavaList<global::Com.Amazon.Identity.Auth.Device.Dataobject.RequestedScope>.ToLocalJniHandle (cachedScopes);
			try {
				// Arguments go in the order of the Java parameter list; the three slots must match
				// the three types in the signature string.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null context is sent as IntPtr.Zero, which Java sees as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_requestedScopes);
				__args [2] = new JniArgumentValue (native_cachedScopes);
				// The static method is found by name plus JNI signature; its return type
				// [Ljava/lang/String; is what lets the next line read the result as an array of
				// strings.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getCommonScopesForAuthorization.(Landroid/content/Context;[Ljava/lang/String;Ljava/util/List;)[Ljava/lang/String;", __args);
				// GetArray builds a managed string[] from the Java array, so a Java result of two
				// strings comes back as a string[2], and it takes over and frees the returned
				// local reference.
				return (string[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				// Only a non-null managed array had a Java copy made from it: its contents are
				// copied back so any writes on the Java side show up in the caller's array, then
				// the reference is freed.
				if (requestedScopes != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_requestedScopes, requestedScopes);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestedScopes);
				}
				// The list reference is released whether or not cachedScopes was null.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_cachedScopes);
				// Keeps the managed wrappers reachable until here, so their Java references cannot
				// be released by the collector while Java still holds handles taken from them.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (requestedScopes);
				global::System.GC.KeepAlive (cachedScopes);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationHelper']/method[@name='getCustomQueryParams' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("getCustomQueryParams", "(Landroid/os/Bundle;)Ljava/lang/String;", "")]
		public static unsafe string GetCustomQueryParams (global::Android.OS.Bundle authzQueryParameters)
		{
			// Only the Bundle handle is passed, so there is nothing to convert or free beyond the
			// returned string.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((authzQueryParameters == null) ? IntPtr.Zero : ((global::Java.Lang.Object) authzQueryParameters).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getCustomQueryParams.(Landroid/os/Bundle;)Ljava/lang/String;", __args);
				// The Java string is copied into a managed string and its local reference is freed
				// by GetString.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (authzQueryParameters);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationHelper']/method[@name='getOAuth2ErrorUrl' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getOAuth2ErrorUrl", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetOAuth2ErrorUrl (global::Android.Content.Context context)
		{
			// Same pattern as GetCustomQueryParams, with a Context as the only argument.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getOAuth2ErrorUrl.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationHelper']/method[@name='getOAuth2Url' and count(parameter)=9 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String[]'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean'] and parameter[8][@type='android.os.Bundle'] and parameter[9][@type='com.amazon.identity.auth.device.dataobject.AppInfo']]"
		[Register ("getOAuth2Url", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;ZZLandroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)Ljava/lang/String;", "")]
		public static unsafe string GetOAuth2Url (global::Android.Content.Context context, string packageName, string clientId, string[] scopes, string requestId, bool doRememberMe, bool skipSignIn, global::Android.OS.Bundle options, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo appInfo)
		{
			// The three strings and the scopes array are converted before the try; each conversion
			// is paired with a delete in the finally block.
			IntPtr native_packageName = global::Android.Runtime.JNIEnv.NewString (packageName);
			IntPtr native_clientId = global::Android.Runtime.JNIEnv.NewString (clientId);
			IntPtr native_scopes = global::Android.Runtime.JNIEnv.NewArray (scopes);
			IntPtr native_requestId = global::Android.Runtime.JNIEnv.NewString (requestId);
			try {
				// Nine slots, one per Java parameter; the order must match the signature string
				// exactly.
				JniArgumentValue* __args = stackalloc JniArgumentValue [9];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_packageName);
				__args [2] = new JniArgumentValue (native_clientId);
				__args [3] = new JniArgumentValue (native_scopes);
				__args [4] = new JniArgumentValue (native_requestId);
				// The two booleans are passed by value as JNI booleans and need no cleanup.
				__args [5] = new JniArgumentValue (doRememberMe);
				__args [6] = new JniArgumentValue (skipSignIn);
				// A null options or appInfo becomes Java null, as with context.
				__args [7] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				__args [8] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				// The ZZ in the signature stands for the two boolean parameters between requestId
				// and options.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getOAuth2Url.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;ZZLandroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)Ljava/lang/String;", __args);
				// The URL comes back as a Java string and is copied into a managed string.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// JNI keeps only a limited number of local references per call frame, so each
				// temporary is freed here rather than left until control returns to Java.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_packageName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_clientId);
				// Scopes are copied back only when a managed array was given, which lets changes
				// made by Java reach the caller.
				if (scopes != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_scopes, scopes);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_scopes);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestId);
				// Only the arguments passed as wrapper handles are kept alive; the strings were
				// already copied into Java.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (scopes);
				global::System.GC.KeepAlive (options);
				global::System.GC.KeepAlive (appInfo);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationHelper']/method[@name='sendAuthorizationCodeAsResponse' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='com.amazon.identity.auth.device.authorization.api.AuthorizationListener']]"
		[Register ("sendAuthorizationCodeAsResponse", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/amazon/identity/auth/device/authorization/api/AuthorizationListener;)V", "")]
		public static unsafe void SendAuthorizationCodeAsResponse (string code, string clientId, string redirectURI, global::Com.Amazon.Identity.Auth.Device.Authorization.Api.IAuthorizationListener listener)
		{
			// Each string becomes a Java string local reference that the finally block frees.
			IntPtr native_code = global::Android.Runtime.JNIEnv.NewString (code);
			IntPtr native_clientId = global::Android.Runtime.JNIEnv.NewString (clientId);
			IntPtr native_redirectURI = global::Android.Runtime.JNIEnv.NewString (redirectURI);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_code);
				__args [1] = new JniArgumentValue (native_clientId);
				__args [2] = new JniArgumentValue (native_redirectURI);
				// The listener is cast to Java.Lang.Object to get its handle, so an implementation
				// that does not derive from Java.Lang.Object makes this cast throw
				// InvalidCastException.
				__args [3] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// The Java method returns void, so there is no result handle to read or free.
				_members.StaticMethods.InvokeVoidMethod ("sendAuthorizationCodeAsResponse.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/amazon/identity/auth/device/authorization/api/AuthorizationListener;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_code);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_clientId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_redirectURI);
				// The listener is the only wrapper argument here and is held until the call is
				// done.
				global::System.GC.KeepAlive (listener);
			}
		}

	}

	/// <java-name>
	/// com/amazon/identity/auth/device/authorization/AuthorizationRequest
	/// </java-name>
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/AuthorizationRequest", DoNotGenerateAcw=true)]
	public partial class AuthorizationRequest : global::Com.Amazon.Identity.Auth.Device.AbstractRequest {
		/// <summary>
		/// JNI handle of the Java request class, taken from this class's own _members, which hides
		/// the one in AbstractRequest.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points base-class lookups at this class's members instead of those of AbstractRequest.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both thresholds name this class, so the runtime can tell when an instance is a managed
		/// subclass.
		/// </summary>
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

		/// <summary>
		/// Protected so that managed subclasses and the runtime can wrap an existing Java object.
		/// </summary>
		protected AuthorizationRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table for the Java request class; the constructor and both virtual methods look
		/// up their Java members through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/AuthorizationRequest", typeof (AuthorizationRequest));

		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[Register (".ctor", "(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest;Ljava/lang/String;[Ljava/lang/String;Landroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;Lcom/amazon/identity/auth/device/authorization/api/AuthorizationListener;)V", "")]
		public unsafe AuthorizationRequest (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest originalRequest, string clientId, string[] scopes, global::Android.OS.Bundle options, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo appInfo, global::Com.Amazon.Identity.Auth.Device.Authorization.Api.IAuthorizationListener listener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once when a Java peer is already attached, as in the parameterless
			// constructors.
			if (Handle != IntPtr.Zero)
				return;

			// Only clientId and scopes need new Java objects; the other arguments already have
			// handles.
			IntPtr native_clientId = global::Android.Runtime.JNIEnv.NewString (clientId);
			IntPtr native_scopes = global::Android.Runtime.JNIEnv.NewArray (scopes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				// Six slots, filled in the order of the Java constructor's parameters, with null
				// wrappers sent as Java null.
				__args [0] = new JniArgumentValue ((originalRequest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) originalRequest).Handle);
				__args [1] = new JniArgumentValue (native_clientId);
				__args [2] = new JniArgumentValue (native_scopes);
				__args [3] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				__args [4] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				__args [5] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// The same argument block goes to StartCreateInstance and FinishCreateInstance,
				// since either may be the one that runs the Java constructor.
				var __o = _members.InstanceMethods.StartCreateInstance ("(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest;Ljava/lang/String;[Ljava/lang/String;Landroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;Lcom/amazon/identity/auth/device/authorization/api/AuthorizationListener;)V", GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest;Ljava/lang/String;[Ljava/lang/String;Landroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;Lcom/amazon/identity/auth/device/authorization/api/AuthorizationListener;)V", this, __args);
			} finally {
				// clientId is freed unconditionally, while the scopes copy is freed only when a
				// managed array was supplied.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_clientId);
				if (scopes != null) {
					// Copies any Java-side changes back into the caller's scopes array before the
					// reference is dropped.
					global::Android.Runtime.JNIEnv.CopyArray (native_scopes, scopes);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_scopes);
				}
				// All five wrapper and array arguments stay reachable until construction is
				// finished.
				global::System.GC.KeepAlive (originalRequest);
				global::System.GC.KeepAlive (scopes);
				global::System.GC.KeepAlive (options);
				global::System.GC.KeepAlive (appInfo);
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Cached callback delegate, named by the connector in GetUrl's Register attribute; the
		/// runtime asks for it when a managed subclass overrides GetUrl.
		/// </summary>
		static Delegate cb_getUrl_Landroid_content_Context_;
		#pragma warning disable 0169
		static Delegate GetGetUrl_Landroid_content_Context_Handler ()
		{
			// The delegate is made on the first request and returned again on later ones.
			if (cb_getUrl_Landroid_content_Context_ == null)
				cb_getUrl_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetUrl_Landroid_content_Context_);
			return cb_getUrl_Landroid_content_Context_;
		}

		/// <summary>
		/// Entry point Java calls for an overridden getUrl: it finds the managed peer for the Java
		/// this and context without taking their references, calls the virtual GetUrl, and returns
		/// the result as a new Java string.
		/// </summary>
		static IntPtr n_GetUrl_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::Com.Amazon.Identity.Auth.Device.Authorization.AuthorizationRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.AuthorizationRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetUrl (p0));
		}
		#pragma warning restore 0169

		/// <java-name>
		/// getUrl
		/// </java-name>
		[Register ("getUrl", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetUrl_Landroid_content_Context_Handler")]
		public override unsafe string GetUrl (global::Android.Content.Context context)
		{
			// For a plain wrapper this is a virtual Java call; when this is a managed subclass the
			// Java method is called non-virtually, so base.GetUrl inside an override does not loop
			// back through n_GetUrl.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getUrl.(Landroid/content/Context;)Ljava/lang/String;", this, __args);
				// The returned Java string is copied into a managed string and its local reference
				// freed.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for the HandleResponse connector, made the same way as the GetUrl one.
		/// </summary>
		static Delegate cb_handleResponse_Landroid_net_Uri_Landroid_content_Context_;
		#pragma warning disable 0169
		static Delegate GetHandleResponse_Landroid_net_Uri_Landroid_content_Context_Handler ()
		{
			if (cb_handleResponse_Landroid_net_Uri_Landroid_content_Context_ == null)
				cb_handleResponse_Landroid_net_Uri_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_HandleResponse_Landroid_net_Uri_Landroid_content_Context_);
			return cb_handleResponse_Landroid_net_Uri_Landroid_content_Context_;
		}

		/// <summary>
		/// Java calls this for an overridden handleResponse: both handles are wrapped without
		/// taking ownership and the managed result is returned as is, since a bool needs no
		/// conversion.
		/// </summary>
		static bool n_HandleResponse_Landroid_net_Uri_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uri, IntPtr native_context)
		{
			global::Com.Amazon.Identity.Auth.Device.Authorization.AuthorizationRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.AuthorizationRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p1 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.HandleResponse (p0, p1);
			return __ret;
		}
		#pragma warning restore 0169

		/// <java-name>
		/// handleResponse
		/// </java-name>
		[Register ("handleResponse", "(Landroid/net/Uri;Landroid/content/Context;)Z", "GetHandleResponse_Landroid_net_Uri_Landroid_content_Context_Handler")]
		public override unsafe bool HandleResponse (global::Android.Net.Uri uri, global::Android.Content.Context context)
		{
			// Both arguments go over as handles, with null sent as Java null, and no temporary
			// references are created.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The Java boolean result is returned directly, with the same virtual or
				// non-virtual choice as in GetUrl.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("handleResponse.(Landroid/net/Uri;Landroid/content/Context;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (uri);
				global::System.GC.KeepAlive (context);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationResponseProcessor']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/AuthorizationResponseProcessor", DoNotGenerateAcw=true)]
	public sealed partial class AuthorizationResponseProcessor : global::Java.Lang.Object {
		/// <summary>
		/// JNI handle of the Java response processor class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Makes base-class lookups use this class's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both thresholds name this class; being sealed, it can have no managed subclasses.
		/// </summary>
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

		/// <summary>
		/// Internal, so only this assembly and the runtime can wrap an existing Java object of this
		/// type.
		/// </summary>
		internal AuthorizationResponseProcessor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table for the Java processor class, used by its constructor and its static
		/// HandleResponse.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/AuthorizationResponseProcessor", typeof (AuthorizationResponseProcessor));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationResponseProcessor']/constructor[@name='AuthorizationResponseProcessor' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AuthorizationResponseProcessor () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when a peer is already attached.
			if (Handle != IntPtr.Zero)
				return;

			// The class is sealed, so the Java object is always created for exactly this type.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationResponseProcessor']/method[@name='handleResponse' and count(parameter)=5 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='java.lang.String[]'] and parameter[4][@type='boolean'] and parameter[5][@type='com.amazon.identity.auth.device.authorization.api.AuthorizationListener']]"
		[Register ("handleResponse", "(Landroid/content/Context;Landroid/net/Uri;[Ljava/lang/String;ZLcom/amazon/identity/auth/device/authorization/api/AuthorizationListener;)V", "")]
		public static unsafe void HandleResponse (global::Android.Content.Context context, global::Android.Net.Uri uri, string[] requestedScopes, bool returnAccessToken, global::Com.Amazon.Identity.Auth.Device.Authorization.Api.IAuthorizationListener listener)
		{
			// requestedScopes becomes a Java String[]; its local reference is released after the
			// call only if the managed array was non-null.
			IntPtr native_requestedScopes = global::Android.Runtime.JNIEnv.NewArray (requestedScopes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A null uri is passed on as Java null; nothing here checks it.
				__args [1] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				__args [2] = new JniArgumentValue (native_requestedScopes);
				// returnAccessToken goes over by value as the Z in the signature.
				__args [3] = new JniArgumentValue (returnAccessToken);
				// As with the helper methods, the listener must derive from Java.Lang.Object for
				// this cast to succeed.
				__args [4] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// The Java method returns void, so nothing is converted back.
				_members.StaticMethods.InvokeVoidMethod ("handleResponse.(Landroid/content/Context;Landroid/net/Uri;[Ljava/lang/String;ZLcom/amazon/identity/auth/device/authorization/api/AuthorizationListener;)V", __args);
			} finally {
				// Copies back any changes Java made to the scopes array, then frees its reference.
				if (requestedScopes != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_requestedScopes, requestedScopes);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestedScopes);
				}
				// Keeps every wrapper and array argument reachable until the Java call has
				// finished.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (uri);
				global::System.GC.KeepAlive (requestedScopes);
				global::System.GC.KeepAlive (listener);
			}
		}

	}
}
