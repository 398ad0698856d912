/*
 * Wraps the Java class org.drataza.core.tools.NetworkManagerAbove23 so .NET code can create it and
 * call its methods through JNI, and so Java can call back into managed subclasses that override
 * them. Every managed call passes its arguments as JNI values and looks up the Java method through
 * the shared static `_members`, using a "name.signature" key. Each Java method also has a static
 * `n_` callback. Its delegate is built lazily by a handler method named in the `Register`
 * attribute, so that a call from Java reaches the managed override. The public constructor creates
 * the Java object in two steps, start then finish, with the handle bound in between.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Drataza.Core.Tools {
	// Metadata.xml XPath class reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']"
	[global::Android.Runtime.Register ("org/drataza/core/tools/NetworkManagerAbove23", DoNotGenerateAcw=true)]
	public class NetworkManagerAbove23 : global::Java.Lang.Object, global::Org.Drataza.Core.Tools.INetworkManagerInterface {
		
		/// <summary>
		/// JNI class reference for the Java type, read from the shared peer-members table rather
		/// than looked up again.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		/// <summary>
		/// Exposes the static `_members` table to the Java.Lang.Object base, which needs it to
		/// resolve this type's Java methods and fields.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, gives the Java.Lang.Object base this binding's Java class
		/// and managed type, so it can tell calls on this exact type from calls on a managed
		/// subclass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067", Justification = "That's the JNI Peer Members business.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2072", Justification = "That's the JNI Peer Members business.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with the Java class in `_members`, here NetworkManagerAbove23
		/// itself.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067", Justification = "That's the JNI Peer Members business.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Wraps a Java object that already exists; `transfer` says whether this wrapper takes over
		/// the given JNI reference or leaves it with the caller.
		/// </summary>
		protected NetworkManagerAbove23 (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/constructor[@name='NetworkManagerAbove23' and count(parameter)=3 and parameter[1][@type='org.drataza.core.tools.AndroidPlatformHelper'] and parameter[2][@type='android.net.ConnectivityManager'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", "")]
		public unsafe NetworkManagerAbove23 (global::Org.Drataza.Core.Tools.AndroidPlatformHelper? helper, global::Android.Net.ConnectivityManager? cm, bool wifiOnly) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already bound, for example when the Java side
			// built the object first, so creating a second Java instance must be skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;
			
			try {
				// The three arguments live on the stack only for this call; their order must match
				// the JNI signature string `(AndroidPlatformHelper, ConnectivityManager,
				// boolean)`.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null managed argument becomes IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((helper == null) ? IntPtr.Zero : ((global::Java.Lang.Object) helper).Handle);
				__args [1] = new JniArgumentValue ((cm == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cm).Handle);
				__args [2] = new JniArgumentValue (wifiOnly);
				// Passing the runtime type lets a managed subclass get its own Java type
				// allocated, rather than the base class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", ((object) this).GetType (), __args);
				// The new Java object arrives as a local reference; TransferLocalRef makes this
				// wrapper own it, and the handle must be bound before FinishCreateInstance runs.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the now-bound instance with the same signature and
				// arguments.
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", this, __args);
			} finally {
				// Keeps `helper` and `cm` reachable until the JNI call has finished using their
				// raw handles, so they cannot be collected mid-call.
				global::System.GC.KeepAlive (helper);
				global::System.GC.KeepAlive (cm);
			}
		}
		
		/// <summary>
		/// Cached delegate for the Java-to-managed getActiveNetwork callback; it stays null until
		/// the handler is first requested.
		/// </summary>
		static Delegate? cb_getActiveNetwork;
#pragma warning disable 0169
		/// <summary>
		/// Named by the `Register` attribute on ActiveNetwork, so the runtime calls it to get the
		/// native callback when a managed subclass overrides the getter; later requests reuse the
		/// cached delegate.
		/// </summary>
		static Delegate GetGetActiveNetworkHandler ()
		{
			if (cb_getActiveNetwork == null)
				cb_getActiveNetwork = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetActiveNetwork);
			return cb_getActiveNetwork;
		}

		/// <summary>
		/// Entry point used when Java calls getActiveNetwork on an object whose managed peer
		/// overrides it.
		/// </summary>
		static IntPtr n_GetActiveNetwork (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the existing managed peer without taking ownership of Java's `this` reference,
			// reads the virtual ActiveNetwork property, and hands the result back as a new local
			// reference, which Java then owns.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ActiveNetwork);
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Calls the Java getter virtually, so a Java subclass override also runs.
		/// </summary>
		public virtual unsafe global::Android.Net.Network? ActiveNetwork {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='getActiveNetwork' and count(parameter)=0]"
			[Register ("getActiveNetwork", "()Landroid/net/Network;", "GetGetActiveNetworkHandler")]
			get {
				// The "name.signature" key under which `_members` looks up the Java method ID.
				const string __id = "getActiveNetwork.()Landroid/net/Network;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned local reference is handed to the wrapper; a zero handle, meaning
				// Java returned null, yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Network> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Cached delegate for the getActiveNetworkInfo callback, built on first request in the
		/// same way as cb_getActiveNetwork.
		/// </summary>
		static Delegate? cb_getActiveNetworkInfo;
#pragma warning disable 0169
		static Delegate GetGetActiveNetworkInfoHandler ()
		{
			if (cb_getActiveNetworkInfo == null)
				cb_getActiveNetworkInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetActiveNetworkInfo);
			return cb_getActiveNetworkInfo;
		}

		/// <summary>
		/// Same pattern as n_GetActiveNetwork, returning the managed ActiveNetworkInfo value to
		/// Java as a local reference.
		/// </summary>
		static IntPtr n_GetActiveNetworkInfo (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ActiveNetworkInfo);
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Calls Java getActiveNetworkInfo and wraps the NetworkInfo it returns, or returns null if
		/// Java returned null.
		/// </summary>
		public virtual unsafe global::Android.Net.NetworkInfo? ActiveNetworkInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='getActiveNetworkInfo' and count(parameter)=0]"
			[Register ("getActiveNetworkInfo", "()Landroid/net/NetworkInfo;", "GetGetActiveNetworkInfoHandler")]
			get {
				const string __id = "getActiveNetworkInfo.()Landroid/net/NetworkInfo;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Net.NetworkInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Cached delegate for the getProxyHost callback.
		/// </summary>
		static Delegate? cb_getProxyHost_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetProxyHost_Landroid_content_Context_Handler ()
		{
			if (cb_getProxyHost_Landroid_content_Context_ == null)
				cb_getProxyHost_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetProxyHost_Landroid_content_Context_);
			return cb_getProxyHost_Landroid_content_Context_;
		}

		/// <summary>
		/// Called from Java with both `this` and the Context as raw handles; each is wrapped before
		/// the managed override runs.
		/// </summary>
		static IntPtr n_GetProxyHost_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null Context arrives as null here; the `!` only silences the nullable warning
			// and does no check.
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			// Turns the managed string into a new Java string reference for the return value.
			return JNIEnv.NewString (__this.GetProxyHost (context));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='getProxyHost' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getProxyHost", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetProxyHost_Landroid_content_Context_Handler")]
		public virtual unsafe string? GetProxyHost (global::Android.Content.Context? context)
		{
			// One Context argument is marshalled as its handle, or IntPtr.Zero for null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getProxyHost.(Landroid/content/Context;)Ljava/lang/String;", this, __args);
				// Converts the returned Java string to a .NET string and releases the local
				// reference, because ownership is passed with TransferLocalRef.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps `context` alive until the JNI call no longer needs its handle.
				global::System.GC.KeepAlive (context);
			}
		}
		
		/// <summary>
		/// Cached delegate for the getProxyPort callback, whose native signature returns an int.
		/// </summary>
		static Delegate? cb_getProxyPort_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetProxyPort_Landroid_content_Context_Handler ()
		{
			if (cb_getProxyPort_Landroid_content_Context_ == null)
				cb_getProxyPort_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetProxyPort_Landroid_content_Context_);
			return cb_getProxyPort_Landroid_content_Context_;
		}

		/// <summary>
		/// Returns the override's int straight to Java; a primitive needs no reference conversion.
		/// </summary>
		static int n_GetProxyPort_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetProxyPort (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='getProxyPort' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getProxyPort", "(Landroid/content/Context;)I", "GetGetProxyPort_Landroid_content_Context_Handler")]
		public virtual unsafe int GetProxyPort (global::Android.Content.Context? context)
		{
			// Same argument marshalling as GetProxyHost, but the Java int comes back by value, so
			// there is no reference to release.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getProxyPort.(Landroid/content/Context;)I", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}
		
		/// <summary>
		/// Cached delegate for the hasHttpProxy callback, whose native signature returns a boolean.
		/// </summary>
		static Delegate? cb_hasHttpProxy_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetHasHttpProxy_Landroid_content_Context_Handler ()
		{
			if (cb_hasHttpProxy_Landroid_content_Context_ == null)
				cb_hasHttpProxy_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_HasHttpProxy_Landroid_content_Context_);
			return cb_hasHttpProxy_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps `this` and the Context, then returns the managed override's boolean to Java.
		/// </summary>
		static bool n_HasHttpProxy_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			return __this.HasHttpProxy (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='hasHttpProxy' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("hasHttpProxy", "(Landroid/content/Context;)Z", "GetHasHttpProxy_Landroid_content_Context_Handler")]
		public virtual unsafe bool HasHttpProxy (global::Android.Content.Context? context)
		{
			// Calls Java hasHttpProxy with the Context handle and returns its boolean directly.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasHttpProxy.(Landroid/content/Context;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}
		
		/// <summary>
		/// Cached delegate for the isCurrentlyConnected callback.
		/// </summary>
		static Delegate? cb_isCurrentlyConnected_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetIsCurrentlyConnected_Landroid_content_Context_Handler ()
		{
			if (cb_isCurrentlyConnected_Landroid_content_Context_ == null)
				cb_isCurrentlyConnected_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_IsCurrentlyConnected_Landroid_content_Context_);
			return cb_isCurrentlyConnected_Landroid_content_Context_;
		}

		/// <summary>
		/// Same as n_HasHttpProxy but routes to IsCurrentlyConnected.
		/// </summary>
		static bool n_IsCurrentlyConnected_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsCurrentlyConnected (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='isCurrentlyConnected' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isCurrentlyConnected", "(Landroid/content/Context;)Z", "GetIsCurrentlyConnected_Landroid_content_Context_Handler")]
		public virtual unsafe bool IsCurrentlyConnected (global::Android.Content.Context? context)
		{
			// Calls Java isCurrentlyConnected with the Context handle; `context` is kept alive in
			// the finally block.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isCurrentlyConnected.(Landroid/content/Context;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}
		
		/// <summary>
		/// Cached delegate for the registerNetworkCallbacks callback, whose native signature
		/// returns void.
		/// </summary>
		static Delegate? cb_registerNetworkCallbacks_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetRegisterNetworkCallbacks_Landroid_content_Context_Handler ()
		{
			if (cb_registerNetworkCallbacks_Landroid_content_Context_ == null)
				cb_registerNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterNetworkCallbacks_Landroid_content_Context_);
			return cb_registerNetworkCallbacks_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps the handles and forwards to the managed RegisterNetworkCallbacks; there is no
		/// return value to marshal.
		/// </summary>
		static void n_RegisterNetworkCallbacks_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterNetworkCallbacks (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='registerNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("registerNetworkCallbacks", "(Landroid/content/Context;)V", "GetRegisterNetworkCallbacks_Landroid_content_Context_Handler")]
		public virtual unsafe void RegisterNetworkCallbacks (global::Android.Content.Context? context)
		{
			// Invokes Java registerNetworkCallbacks; it pairs by name with
			// UnregisterNetworkCallbacks below, but this wrapper enforces no order of calls.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("registerNetworkCallbacks.(Landroid/content/Context;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}
		
		/// <summary>
		/// Cached delegate for the setWifiOnly callback, which takes a boolean.
		/// </summary>
		static Delegate? cb_setWifiOnly_Z;
#pragma warning disable 0169
		static Delegate GetSetWifiOnly_ZHandler ()
		{
			if (cb_setWifiOnly_Z == null)
				cb_setWifiOnly_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetWifiOnly_Z);
			return cb_setWifiOnly_Z;
		}

		/// <summary>
		/// The boolean arrives as a plain value, so only `this` needs wrapping.
		/// </summary>
		static void n_SetWifiOnly_Z (IntPtr jnienv, IntPtr native__this, bool isWifiOnlyEnabled)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetWifiOnly (isWifiOnlyEnabled);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='setWifiOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setWifiOnly", "(Z)V", "GetSetWifiOnly_ZHandler")]
		public virtual unsafe void SetWifiOnly (bool isWifiOnlyEnabled)
		{
			// No try/finally is needed because the only argument is a bool, with no managed object
			// to keep alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isWifiOnlyEnabled);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setWifiOnly.(Z)V", this, __args);
		}
		
		/// <summary>
		/// Cached delegate for the unregisterNetworkCallbacks callback.
		/// </summary>
		static Delegate? cb_unregisterNetworkCallbacks_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler ()
		{
			if (cb_unregisterNetworkCallbacks_Landroid_content_Context_ == null)
				cb_unregisterNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterNetworkCallbacks_Landroid_content_Context_);
			return cb_unregisterNetworkCallbacks_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps the handles and forwards to the managed UnregisterNetworkCallbacks.
		/// </summary>
		static void n_UnregisterNetworkCallbacks_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			__this.UnregisterNetworkCallbacks (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='unregisterNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("unregisterNetworkCallbacks", "(Landroid/content/Context;)V", "GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler")]
		public virtual unsafe void UnregisterNetworkCallbacks (global::Android.Content.Context? context)
		{
			// Invokes Java unregisterNetworkCallbacks with the Context handle, or IntPtr.Zero when
			// `context` is null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("unregisterNetworkCallbacks.(Landroid/content/Context;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}
		
		/// <summary>
		/// Cached delegate for the argument-free updateDnsServers callback.
		/// </summary>
		static Delegate? cb_updateDnsServers;
#pragma warning disable 0169
		static Delegate GetUpdateDnsServersHandler ()
		{
			if (cb_updateDnsServers == null)
				cb_updateDnsServers = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UpdateDnsServers);
			return cb_updateDnsServers;
		}

		/// <summary>
		/// Takes only the JNI environment and `this`, then calls the managed UpdateDnsServers.
		/// </summary>
		static void n_UpdateDnsServers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove23> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.UpdateDnsServers ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove23']/method[@name='updateDnsServers' and count(parameter)=0]"
		[Register ("updateDnsServers", "()V", "GetUpdateDnsServersHandler")]
		public virtual unsafe void UpdateDnsServers ()
		{
			// Passes a null argument pointer because the Java method takes no parameters.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updateDnsServers.()V", this, null);
		}
		
		/// <summary>
		/// Shared JNI lookup table for this class, keyed by the Java class name and bound to the
		/// managed type; the constructor, every property and every method reach Java through it,
		/// and static initialization sets it before any member uses it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/drataza/core/tools/NetworkManagerAbove23", typeof (NetworkManagerAbove23));
	}
}
