/*
 * Exposes a Java server-communication class to managed code through JNI, so C# callers can run
 * requests and fetch authorization tokens, code pairs, profiles and code-for-token exchanges on
 * the Java implementation. Each Java method is bound in three parts. A public virtual method turns
 * its managed arguments into JNI handles and invokes the Java method. A static n_ callback lets
 * Java reach a managed override of that method. A handler lazily builds and caches the delegate
 * for that callback, and the Register attribute names it. Calls go through the static _members
 * table, which holds the Java class reference and looks up methods by name-plus-signature strings.
 * Local references made for arguments are released in finally blocks, and arrays are copied back
 * so element changes made by the other side survive the call.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Amazon.Identity.Auth.Device.Endpoint
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']"
	[global::Android.Runtime.Register("com/amazon/identity/auth/device/endpoint/ServerCommunication", DoNotGenerateAcw=true)]
	public partial class ServerCommunication : global::Java.Lang.Object
	{
		/// <summary>
		/// Raw handle of the Java class reference held by _members. It is marked new because it
		/// hides the base class's own class_ref, so code in this class resolves to this Java class
		/// and not to the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's member table, so base-class plumbing looks
		/// up constructors and methods against this Java class and not a parent.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares the managed type of an instance with the threshold to choose how a
		/// call is dispatched. This property supplies the Java side of that comparison: the class
		/// handle from _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed side of the threshold pair: the type registered with _members, which is
		/// ServerCommunication itself. Subclasses inherit this value, so it differs from their
		/// runtime type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java instance that already exists. The transfer value
		/// decides whether this peer takes over the given reference or leaves it with the caller.
		/// </summary>
		protected ServerCommunication (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Single shared table for the class: it binds the JNI class name to this managed type and
		/// caches the method and constructor IDs resolved from the __id strings below. Every
		/// instance call in this file relies on it, so the class name must match the Register
		/// attribute above.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/amazon/identity/auth/device/endpoint/ServerCommunication", typeof (ServerCommunication));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']/constructor[@name='ServerCommunication' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ServerCommunication () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves the handle at zero for a plain managed construction. A non-zero
			// handle here means the Java object already exists, for example when Java created it
			// and is activating this managed peer, and creating a second Java object would orphan
			// one of them.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// JNI signature of the no-argument constructor. StartCreateInstance and
			// FinishCreateInstance both use it as the constructor to look up and invoke.
			const string __id = "()V";
			// Creates the Java object for the runtime type, not the declared one. A managed
			// subclass therefore gets an instance of its own Java class, and Java-side virtual
			// calls can reach its overrides.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// The new object arrives as a local reference. TransferLocalRef lets this peer take
			// ownership, keeping a long-lived reference and releasing the local one, so the handle
			// stays valid after this frame returns.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			// Finishes construction only after SetHandle, because the Java constructor may call
			// back into managed code that needs this peer already bound to its handle.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the executeRequest callback. It stays null until the runtime first
		/// asks for the handler.
		/// </summary>
		static Delegate cb_executeRequest_Lcom_amazon_identity_auth_device_endpoint_AbstractPandaRequest_Landroid_content_Context_;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of ExecuteRequest. The runtime calls it when registering
		/// native methods for a managed subclass, so that Java calls to executeRequest reach
		/// n_ExecuteRequest.
		/// </summary>
		static Delegate GetExecuteRequest_Lcom_amazon_identity_auth_device_endpoint_AbstractPandaRequest_Landroid_content_Context_Handler ()
		{
			// Creates the delegate once and reuses it afterwards. CreateDelegate wraps the
			// callback so that a managed exception is passed back to Java rather than escaping
			// across the JNI boundary. The cast picks a delegate type whose parameter list matches
			// the callback: environment, this, and two object references returning one reference.
			if (cb_executeRequest_Lcom_amazon_identity_auth_device_endpoint_AbstractPandaRequest_Landroid_content_Context_ == null)
				cb_executeRequest_Lcom_amazon_identity_auth_device_endpoint_AbstractPandaRequest_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ExecuteRequest_Lcom_amazon_identity_auth_device_endpoint_AbstractPandaRequest_Landroid_content_Context_);
			return cb_executeRequest_Lcom_amazon_identity_auth_device_endpoint_AbstractPandaRequest_Landroid_content_Context_;
		}

		/// <summary>
		/// Entry point from Java. Every parameter is a raw JNI reference owned by the calling Java
		/// frame, which is why each one is wrapped with DoNotTransfer and never deleted here.
		/// </summary>
		static IntPtr n_ExecuteRequest_Lcom_amazon_identity_auth_device_endpoint_AbstractPandaRequest_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_request, IntPtr native_context)
		{
			// Finds or creates the managed peer for the Java receiver, so the virtual call below
			// runs the subclass override rather than this base binding.
			global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A zero reference from Java becomes a null request, and the override receives null
			// unchanged.
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractPandaRequest? request = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractPandaRequest> (native_request, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands Java a fresh local reference that Java owns after return. A
			// null result becomes a zero handle, which Java sees as null.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ExecuteRequest (request, context));
		}

#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']/method[@name='executeRequest' and count(parameter)=2 and parameter[1][@type='com.amazon.identity.auth.device.endpoint.AbstractPandaRequest'] and parameter[2][@type='android.content.Context']]"
		[Register ("executeRequest", "(Lcom/amazon/identity/auth/device/endpoint/AbstractPandaRequest;Landroid/content/Context;)Lcom/amazon/identity/auth/device/endpoint/Response;", "GetExecuteRequest_Lcom_amazon_identity_auth_device_endpoint_AbstractPandaRequest_Landroid_content_Context_Handler")]
		[global::Java.Interop.JavaTypeParameters (new global::System.String [] {"T extends com.amazon.identity.auth.device.endpoint.Response"})]
		public virtual unsafe global::Java.Lang.Object? ExecuteRequest (global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractPandaRequest? request, global::Android.Content.Context? context)
		{
			// Method name plus full JNI signature. _members uses it to find and cache the method
			// ID. It must match the Java method exactly or the lookup fails.
			const string __id = "executeRequest.(Lcom/amazon/identity/auth/device/endpoint/AbstractPandaRequest;Landroid/content/Context;)Lcom/amazon/identity/auth/device/endpoint/Response;";
			try {
				// Two argument slots on the stack, in the same order as the signature: request
				// first, then context.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null managed argument is passed as a zero handle, which Java receives as null.
				// Otherwise the peer's existing handle is passed and no new reference is created.
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Calls the Java method virtually when this object's exact type is
				// ServerCommunication. For a managed subclass the call is made non-virtually, so
				// an override that calls base reaches the Java code rather than looping back into
				// itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The Java result is typed only as a type parameter bounded by Response, so the
				// managed return type is Java.Lang.Object and callers must convert it.
				// TransferLocalRef lets the wrapper take over and release the returned local
				// reference. A null result gives null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the argument peers reachable until the Java call has returned, so
				// finalization cannot release the handles passed in __args while Java still uses
				// them.
				global::System.GC.KeepAlive (request);
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for the getAuthorizationTokens callback. It is built on first request by
		/// the handler below.
		/// </summary>
		static Delegate cb_getAuthorizationTokens_Lcom_amazon_identity_auth_device_token_RefreshAtzToken_Ljava_lang_String_arrayLjava_lang_String_Landroid_content_Context_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
		#pragma warning disable 0169
		/// <summary>
		/// Returns the native callback for getAuthorizationTokens and creates the wrapped delegate
		/// only on first use. The delegate type's parameter list matches the callback: environment,
		/// this and six references.
		/// </summary>
		static Delegate GetGetAuthorizationTokens_Lcom_amazon_identity_auth_device_token_RefreshAtzToken_Ljava_lang_String_arrayLjava_lang_String_Landroid_content_Context_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler ()
		{
			if (cb_getAuthorizationTokens_Lcom_amazon_identity_auth_device_token_RefreshAtzToken_Ljava_lang_String_arrayLjava_lang_String_Landroid_content_Context_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ == null)
				cb_getAuthorizationTokens_Lcom_amazon_identity_auth_device_token_RefreshAtzToken_Ljava_lang_String_arrayLjava_lang_String_Landroid_content_Context_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLL_L) n_GetAuthorizationTokens_Lcom_amazon_identity_auth_device_token_RefreshAtzToken_Ljava_lang_String_arrayLjava_lang_String_Landroid_content_Context_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_);
			return cb_getAuthorizationTokens_Lcom_amazon_identity_auth_device_token_RefreshAtzToken_Ljava_lang_String_arrayLjava_lang_String_Landroid_content_Context_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
		}

		/// <summary>
		/// Called by Java when a managed subclass overrides getAuthorizationTokens. All six
		/// argument references belong to the Java caller.
		/// </summary>
		static IntPtr n_GetAuthorizationTokens_Lcom_amazon_identity_auth_device_token_RefreshAtzToken_Ljava_lang_String_arrayLjava_lang_String_Landroid_content_Context_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_refreshAtzToken, IntPtr native_directedId, IntPtr native_scopes, IntPtr native_context, IntPtr native_options, IntPtr native_appInfo)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Token.RefreshAtzToken? refreshAtzToken = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Token.RefreshAtzToken> (native_refreshAtzToken, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string. A zero reference gives null.
			string? directedId = JNIEnv.GetString (native_directedId, JniHandleOwnership.DoNotTransfer);
			// Builds a managed copy of the Java String[]. Changes the override makes to this copy
			// do not reach the Java array until the copy-back below.
			string[]? scopes = (string[]?) JNIEnv.GetArray (native_scopes, JniHandleOwnership.DoNotTransfer, typeof (string));
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Bundle? options = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_options, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo> (native_appInfo, JniHandleOwnership.DoNotTransfer);
			// Calls the override, then builds a new Java array from the managed token array and
			// returns it to Java.
			IntPtr __ret = JNIEnv.NewArray<global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken>(__this.GetAuthorizationTokens (refreshAtzToken, directedId, scopes, context, options, appInfo));
			// Java arrays are shared by reference. Writing the managed elements back into the
			// caller's array keeps element changes made by the override visible to Java. For
			// example, if the override replaces scopes[0], the Java caller sees the new first
			// element after return. Skipped when Java passed null.
			if (scopes != null)
				JNIEnv.CopyArray (scopes, native_scopes);
			return __ret;
		}

#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']/method[@name='getAuthorizationTokens' and count(parameter)=6 and parameter[1][@type='com.amazon.identity.auth.device.token.RefreshAtzToken'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String[]'] and parameter[4][@type='android.content.Context'] and parameter[5][@type='android.os.Bundle'] and parameter[6][@type='com.amazon.identity.auth.device.dataobject.AppInfo']]"
		[Register ("getAuthorizationTokens", "(Lcom/amazon/identity/auth/device/token/RefreshAtzToken;Ljava/lang/String;[Ljava/lang/String;Landroid/content/Context;Landroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)[Lcom/amazon/identity/auth/device/dataobject/AuthorizationToken;", "GetGetAuthorizationTokens_Lcom_amazon_identity_auth_device_token_RefreshAtzToken_Ljava_lang_String_arrayLjava_lang_String_Landroid_content_Context_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler")]
		public virtual unsafe global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken[]? GetAuthorizationTokens (global::Com.Amazon.Identity.Auth.Device.Token.RefreshAtzToken? refreshAtzToken, string? directedId, string[]? scopes, global::Android.Content.Context? context, global::Android.OS.Bundle? options, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo)
		{
			// Signature of the six-argument overload. It returns an AuthorizationToken array, and
			// the argument order must match __args below.
			const string __id = "getAuthorizationTokens.(Lcom/amazon/identity/auth/device/token/RefreshAtzToken;Ljava/lang/String;[Ljava/lang/String;Landroid/content/Context;Landroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)[Lcom/amazon/identity/auth/device/dataobject/AuthorizationToken;";
			// Creates a Java string as a local reference. A null directedId gives a zero handle,
			// which Java reads as null. The reference is deleted in the finally block.
			IntPtr native_directedId = JNIEnv.NewString (directedId);
			// Creates a new Java String[] holding the managed elements, so Java works on its own
			// array rather than on managed memory.
			IntPtr native_scopes = JNIEnv.NewArray (scopes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				// Slot order follows the signature: token, directedId, scopes, context, options,
				// appInfo. Swapping two slots would pass the wrong object to Java rather than
				// raise a managed error.
				__args [0] = new JniArgumentValue ((refreshAtzToken == null) ? IntPtr.Zero : ((global::Java.Lang.Object) refreshAtzToken).Handle);
				__args [1] = new JniArgumentValue (native_directedId);
				__args [2] = new JniArgumentValue (native_scopes);
				__args [3] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [4] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				__args [5] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Converts the returned Java array into a managed AuthorizationToken array and
				// releases the local reference because of TransferLocalRef. A null Java result
				// gives null.
				return (global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken));
			} finally {
				// Releases the local string reference on success and on failure alike. Without
				// this, repeated calls on one thread could use up its local reference table.
				JNIEnv.DeleteLocalRef (native_directedId);
				// Only a non-null managed array has something to receive the copy-back. Copying
				// first and deleting second keeps the Java array alive while its elements are
				// read. If Java changed an element, the caller's scopes array now holds that
				// change.
				if (scopes != null) {
					JNIEnv.CopyArray (native_scopes, scopes);
					JNIEnv.DeleteLocalRef (native_scopes);
				}
				// Keeps every managed argument alive until the Java call has finished. scopes is
				// included because its elements are read in the copy-back above.
				global::System.GC.KeepAlive (refreshAtzToken);
				global::System.GC.KeepAlive (scopes);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (options);
				global::System.GC.KeepAlive (appInfo);
			}
		}

		/// <summary>
		/// Cached delegate for the getCodePair callback. It is filled on first use by the handler
		/// below.
		/// </summary>
		static Delegate cb_getCodePair_arrayLcom_amazon_identity_auth_device_dataobject_Scope_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
		#pragma warning disable 0169
		/// <summary>
		/// Supplies the native callback for getCodePair when a managed subclass is registered,
		/// creating the wrapped delegate once. The delegate type's parameter list matches the
		/// callback: environment, this and three references.
		/// </summary>
		static Delegate GetGetCodePair_arrayLcom_amazon_identity_auth_device_dataobject_Scope_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler ()
		{
			if (cb_getCodePair_arrayLcom_amazon_identity_auth_device_dataobject_Scope_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ == null)
				cb_getCodePair_arrayLcom_amazon_identity_auth_device_dataobject_Scope_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_GetCodePair_arrayLcom_amazon_identity_auth_device_dataobject_Scope_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_);
			return cb_getCodePair_arrayLcom_amazon_identity_auth_device_dataobject_Scope_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
		}

		/// <summary>
		/// Java-to-managed entry for getCodePair. The three incoming references are borrowed from
		/// the Java caller.
		/// </summary>
		static IntPtr n_GetCodePair_arrayLcom_amazon_identity_auth_device_dataobject_Scope_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_scopes, IntPtr native_context, IntPtr native_appInfo)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a managed Scope array whose elements are peers wrapping the Java elements. A
			// zero reference gives null.
			global::Com.Amazon.Identity.Auth.Device.Dataobject.Scope[]? scopes = (global::Com.Amazon.Identity.Auth.Device.Dataobject.Scope[]?) JNIEnv.GetArray (native_scopes, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Amazon.Identity.Auth.Device.Dataobject.Scope));
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo> (native_appInfo, JniHandleOwnership.DoNotTransfer);
			// Runs the override and returns its CodePair as a new local reference that Java owns.
			// A null result becomes Java null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetCodePair (scopes, context, appInfo));
			// Writes the managed elements back into the Java Scope array so that replacements made
			// by the override reach the Java caller. The typed overload is used because the
			// elements are Java objects and not strings.
			if (scopes != null)
				JNIEnv.CopyArray<global::Com.Amazon.Identity.Auth.Device.Dataobject.Scope> (scopes, native_scopes);
			return __ret;
		}

#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']/method[@name='getCodePair' and count(parameter)=3 and parameter[1][@type='com.amazon.identity.auth.device.dataobject.Scope[]'] and parameter[2][@type='android.content.Context'] and parameter[3][@type='com.amazon.identity.auth.device.dataobject.AppInfo']]"
		[Register ("getCodePair", "([Lcom/amazon/identity/auth/device/dataobject/Scope;Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)Lcom/amazon/identity/auth/device/dataobject/CodePair;", "GetGetCodePair_arrayLcom_amazon_identity_auth_device_dataobject_Scope_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler")]
		public virtual unsafe global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair? GetCodePair (global::Com.Amazon.Identity.Auth.Device.Dataobject.Scope[]? scopes, global::Android.Content.Context? context, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo)
		{
			const string __id = "getCodePair.([Lcom/amazon/identity/auth/device/dataobject/Scope;Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)Lcom/amazon/identity/auth/device/dataobject/CodePair;";
			// Builds a Java Scope array from the managed elements' handles. The typed NewArray
			// fixes the Java element type as Scope.
			IntPtr native_scopes = JNIEnv.NewArray<global::Com.Amazon.Identity.Auth.Device.Dataobject.Scope>(scopes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Scopes comes first here, unlike the string-based methods, matching getCodePair's
				// signature.
				__args [0] = new JniArgumentValue (native_scopes);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [2] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned CodePair and takes over its local reference. A null Java
				// result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies any element replacements Java made back into the managed array, then
				// frees the temporary Java array. Both steps are skipped for null scopes.
				if (scopes != null) {
					JNIEnv.CopyArray<global::Com.Amazon.Identity.Auth.Device.Dataobject.Scope> (native_scopes, scopes);
					JNIEnv.DeleteLocalRef (native_scopes);
				}
				global::System.GC.KeepAlive (scopes);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (appInfo);
			}
		}

		/// <summary>
		/// Cached delegate for the getProfile callback. It is built the first time its handler is
		/// asked for it.
		/// </summary>
		static Delegate cb_getProfile_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
		#pragma warning disable 0169
		/// <summary>
		/// Named by getProfile's Register attribute. It returns the delegate that routes Java calls
		/// into n_GetProfile and creates it once. The delegate type's parameter list matches the
		/// callback: environment, this and four references.
		/// </summary>
		static Delegate GetGetProfile_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler ()
		{
			if (cb_getProfile_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ == null)
				cb_getProfile_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_L) n_GetProfile_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_);
			return cb_getProfile_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
		}

		/// <summary>
		/// Called from Java for a managed override of getProfile. It takes no arrays, so no
		/// copy-back is needed after the call.
		/// </summary>
		static IntPtr n_GetProfile_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_authzToken, IntPtr native_options, IntPtr native_appInfo)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Converts the Java token string into a managed string. A zero reference gives null.
			string? authzToken = JNIEnv.GetString (native_authzToken, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Bundle? options = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_options, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo> (native_appInfo, JniHandleOwnership.DoNotTransfer);
			// Runs the override and gives Java a new local reference to the resulting JSONObject.
			// A null result becomes Java null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetProfile (context, authzToken, options, appInfo));
			return __ret;
		}

#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']/method[@name='getProfile' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.os.Bundle'] and parameter[4][@type='com.amazon.identity.auth.device.dataobject.AppInfo']]"
		[Register ("getProfile", "(Landroid/content/Context;Ljava/lang/String;Landroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)Lorg/json/JSONObject;", "GetGetProfile_Landroid_content_Context_Ljava_lang_String_Landroid_os_Bundle_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler")]
		public virtual unsafe global::Org.Json.JSONObject? GetProfile (global::Android.Content.Context? context, string? authzToken, global::Android.OS.Bundle? options, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo)
		{
			const string __id = "getProfile.(Landroid/content/Context;Ljava/lang/String;Landroid/os/Bundle;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)Lorg/json/JSONObject;";
			// Only the token string needs a fresh JNI reference. The other arguments already have
			// peer handles, which are passed directly.
			IntPtr native_authzToken = JNIEnv.NewString (authzToken);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_authzToken);
				__args [2] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				__args [3] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The Java method returns an org.json.JSONObject, which is wrapped as a managed
				// JSONObject peer. A null Java result gives null.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the temporary string reference whether or not the Java call throws. The
				// KeepAlive calls that follow cover the arguments passed through their existing
				// handles.
				JNIEnv.DeleteLocalRef (native_authzToken);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (options);
				global::System.GC.KeepAlive (appInfo);
			}
		}

		/// <summary>
		/// Cached delegate for the seven-argument getTokensFromCode callback. It is kept separate
		/// from the six-argument overload's cache because the two Java signatures differ.
		/// </summary>
		static Delegate cb_getTokensFromCode_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback for the overload that takes a codeVerifier, creating the delegate
		/// only once. The delegate type's parameter list matches the callback: environment, this
		/// and seven references.
		/// </summary>
		static Delegate GetGetTokensFromCode_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler ()
		{
			if (cb_getTokensFromCode_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ == null)
				cb_getTokensFromCode_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLLL_L) n_GetTokensFromCode_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_);
			return cb_getTokensFromCode_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
		}

		/// <summary>
		/// Java-to-managed entry for the seven-argument overload. Its parameter order, with
		/// codeVerifier second and context before appInfo, mirrors the Java signature.
		/// </summary>
		static IntPtr n_GetTokensFromCode_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_code, IntPtr native_codeVerifier, IntPtr native_redirectUri, IntPtr native_scopes, IntPtr native_directedId, IntPtr native_context, IntPtr native_appInfo)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? code = JNIEnv.GetString (native_code, JniHandleOwnership.DoNotTransfer);
			string? codeVerifier = JNIEnv.GetString (native_codeVerifier, JniHandleOwnership.DoNotTransfer);
			string? redirectUri = JNIEnv.GetString (native_redirectUri, JniHandleOwnership.DoNotTransfer);
			string[]? scopes = (string[]?) JNIEnv.GetArray (native_scopes, JniHandleOwnership.DoNotTransfer, typeof (string));
			string? directedId = JNIEnv.GetString (native_directedId, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo> (native_appInfo, JniHandleOwnership.DoNotTransfer);
			// Calls the seven-argument override and packs its token array into a new Java array
			// for the caller.
			IntPtr __ret = JNIEnv.NewArray<global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken>(__this.GetTokensFromCode (code, codeVerifier, redirectUri, scopes, directedId, context, appInfo));
			// Copies any scope strings the override changed back into the Java caller's array.
			// Skipped when Java passed null.
			if (scopes != null)
				JNIEnv.CopyArray (scopes, native_scopes);
			return __ret;
		}

#pragma warning restore 0169


		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']/method[@name='getTokensFromCode' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String[]'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='android.content.Context'] and parameter[7][@type='com.amazon.identity.auth.device.dataobject.AppInfo']]"
		[Register ("getTokensFromCode", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)[Lcom/amazon/identity/auth/device/dataobject/AuthorizationToken;", "GetGetTokensFromCode_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler")]
		public virtual unsafe global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken[]? GetTokensFromCode (string? code, string? codeVerifier, string? redirectUri, string[]? scopes, string? directedId, global::Android.Content.Context? context, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo)
		{
			// Signature of the overload with codeVerifier. It must match exactly, or the other
			// getTokensFromCode overload could be confused with this one during lookup.
			const string __id = "getTokensFromCode.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)[Lcom/amazon/identity/auth/device/dataobject/AuthorizationToken;";
			// Five local references are created here: four strings and one array. Each is released
			// in the finally block, whatever the Java call does.
			IntPtr native_code = JNIEnv.NewString (code);
			IntPtr native_codeVerifier = JNIEnv.NewString (codeVerifier);
			IntPtr native_redirectUri = JNIEnv.NewString (redirectUri);
			// The scopes array is created between the string conversions so that the handles line
			// up with their argument slots below.
			IntPtr native_scopes = JNIEnv.NewArray (scopes);
			IntPtr native_directedId = JNIEnv.NewString (directedId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (native_code);
				__args [1] = new JniArgumentValue (native_codeVerifier);
				__args [2] = new JniArgumentValue (native_redirectUri);
				__args [3] = new JniArgumentValue (native_scopes);
				__args [4] = new JniArgumentValue (native_directedId);
				__args [5] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [6] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				// Seven slots, in signature order: code, codeVerifier, redirectUri, scopes,
				// directedId, context, appInfo.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Converts the returned Java array into managed AuthorizationToken objects and
				// releases its local reference. A null Java result gives null.
				return (global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken));
			} finally {
				// Frees the three string references first. Zero handles from null strings are also
				// passed to DeleteLocalRef.
				JNIEnv.DeleteLocalRef (native_code);
				JNIEnv.DeleteLocalRef (native_codeVerifier);
				JNIEnv.DeleteLocalRef (native_redirectUri);
				// Copies Java's changes back into the managed scopes, then drops the temporary
				// array. Both steps are skipped when scopes was null.
				if (scopes != null) {
					JNIEnv.CopyArray (native_scopes, scopes);
					JNIEnv.DeleteLocalRef (native_scopes);
				}
				JNIEnv.DeleteLocalRef (native_directedId);
				global::System.GC.KeepAlive (scopes);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (appInfo);
			}
		}

		/// <summary>
		/// Cached delegate for the six-argument getTokensFromCode callback, which has no
		/// codeVerifier and takes appInfo before context.
		/// </summary>
		static Delegate cb_getTokensFromCode_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the callback for the six-argument overload. The delegate is built once, with a
		/// parameter list that matches the callback: environment, this and six references.
		/// </summary>
		static Delegate GetGetTokensFromCode_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Landroid_content_Context_Handler ()
		{
			if (cb_getTokensFromCode_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Landroid_content_Context_ == null)
				cb_getTokensFromCode_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLL_L) n_GetTokensFromCode_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Landroid_content_Context_);
			return cb_getTokensFromCode_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-managed entry for the six-argument overload. Unlike the seven-argument entry,
		/// native_appInfo comes before native_context here, matching the Java signature.
		/// </summary>
		static IntPtr n_GetTokensFromCode_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_code, IntPtr native_redirectUri, IntPtr native_scopes, IntPtr native_directedId, IntPtr native_appInfo, IntPtr native_context)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? code = JNIEnv.GetString (native_code, JniHandleOwnership.DoNotTransfer);
			string? redirectUri = JNIEnv.GetString (native_redirectUri, JniHandleOwnership.DoNotTransfer);
			string[]? scopes = (string[]?) JNIEnv.GetArray (native_scopes, JniHandleOwnership.DoNotTransfer, typeof (string));
			string? directedId = JNIEnv.GetString (native_directedId, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo> (native_appInfo, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Calls the six-argument managed overload with its arguments in the same order, then
			// returns the tokens as a new Java array.
			IntPtr __ret = JNIEnv.NewArray<global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken>(__this.GetTokensFromCode (code, redirectUri, scopes, directedId, appInfo, context));
			if (scopes != null)
				JNIEnv.CopyArray (scopes, native_scopes);
			return __ret;
		}

#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']/method[@name='getTokensFromCode' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String[]'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='com.amazon.identity.auth.device.dataobject.AppInfo'] and parameter[6][@type='android.content.Context']]"
		[Register ("getTokensFromCode", "(Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;Lcom/amazon/identity/auth/device/dataobject/AppInfo;Landroid/content/Context;)[Lcom/amazon/identity/auth/device/dataobject/AuthorizationToken;", "GetGetTokensFromCode_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Landroid_content_Context_Handler")]
		public virtual unsafe global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken[]? GetTokensFromCode (string? code, string? redirectUri, string[]? scopes, string? directedId, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo, global::Android.Content.Context? context)
		{
			// Signature without codeVerifier. appInfo is the fifth argument and context the sixth,
			// the reverse of the other overload.
			const string __id = "getTokensFromCode.(Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;Lcom/amazon/identity/auth/device/dataobject/AppInfo;Landroid/content/Context;)[Lcom/amazon/identity/auth/device/dataobject/AuthorizationToken;";
			IntPtr native_code = JNIEnv.NewString (code);
			IntPtr native_redirectUri = JNIEnv.NewString (redirectUri);
			IntPtr native_scopes = JNIEnv.NewArray (scopes);
			// Four local references are created here: three strings and the scopes array. All are
			// released in the finally block.
			IntPtr native_directedId = JNIEnv.NewString (directedId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_code);
				__args [1] = new JniArgumentValue (native_redirectUri);
				__args [2] = new JniArgumentValue (native_scopes);
				__args [3] = new JniArgumentValue (native_directedId);
				__args [4] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				// Context goes in the last slot, unlike the seven-argument overload, because this
				// Java signature places it after appInfo.
				__args [5] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Converts and releases the returned Java token array. A null Java result gives a
				// null managed array.
				return (global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken));
			} finally {
				JNIEnv.DeleteLocalRef (native_code);
				JNIEnv.DeleteLocalRef (native_redirectUri);
				if (scopes != null) {
					JNIEnv.CopyArray (native_scopes, scopes);
					JNIEnv.DeleteLocalRef (native_scopes);
				}
				JNIEnv.DeleteLocalRef (native_directedId);
				global::System.GC.KeepAlive (scopes);
				global::System.GC.KeepAlive (appInfo);
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for the getTokensFromCodePair callback, built on first use.
		/// </summary>
		static Delegate cb_getTokensFromCodePair_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback for getTokensFromCodePair, creating the wrapped delegate once. The
		/// delegate type's parameter list matches the callback: environment, this and four
		/// references.
		/// </summary>
		static Delegate GetGetTokensFromCodePair_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler ()
		{
			if (cb_getTokensFromCodePair_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ == null)
				cb_getTokensFromCodePair_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_L) n_GetTokensFromCodePair_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_);
			return cb_getTokensFromCodePair_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_;
		}

		/// <summary>
		/// Java-to-managed entry for getTokensFromCodePair. It receives two strings plus context
		/// and appInfo, so no array is copied back.
		/// </summary>
		static IntPtr n_GetTokensFromCodePair_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userCode, IntPtr native_deviceCode, IntPtr native_context, IntPtr native_appInfo)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? userCode = JNIEnv.GetString (native_userCode, JniHandleOwnership.DoNotTransfer);
			string? deviceCode = JNIEnv.GetString (native_deviceCode, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo> (native_appInfo, JniHandleOwnership.DoNotTransfer);
			// Runs the override and converts its token array into a new Java array for the caller.
			// A null result gives a zero handle.
			IntPtr __ret = JNIEnv.NewArray<global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken>(__this.GetTokensFromCodePair (userCode, deviceCode, context, appInfo));
			return __ret;
		}

#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='ServerCommunication']/method[@name='getTokensFromCodePair' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.Context'] and parameter[4][@type='com.amazon.identity.auth.device.dataobject.AppInfo']]"
		[Register ("getTokensFromCodePair", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)[Lcom/amazon/identity/auth/device/dataobject/AuthorizationToken;", "GetGetTokensFromCodePair_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_Lcom_amazon_identity_auth_device_dataobject_AppInfo_Handler")]
		public virtual unsafe global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken[]? GetTokensFromCodePair (string? userCode, string? deviceCode, global::Android.Content.Context? context, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo? appInfo)
		{
			const string __id = "getTokensFromCodePair.(Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)[Lcom/amazon/identity/auth/device/dataobject/AuthorizationToken;";
			// Both code strings become local references, and both are released in the finally
			// block.
			IntPtr native_userCode = JNIEnv.NewString (userCode);
			IntPtr native_deviceCode = JNIEnv.NewString (deviceCode);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_userCode);
				__args [1] = new JniArgumentValue (native_deviceCode);
				__args [2] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [3] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Converts the returned Java token array to managed form and releases its local
				// reference. A null Java result gives null.
				return (global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Dataobject.AuthorizationToken));
			} finally {
				// Deletes the two temporary string references even if the Java call throws.
				// Context and appInfo are then kept alive because only their raw handles were
				// passed to Java.
				JNIEnv.DeleteLocalRef (native_userCode);
				JNIEnv.DeleteLocalRef (native_deviceCode);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (appInfo);
			}
		}

	}
}
