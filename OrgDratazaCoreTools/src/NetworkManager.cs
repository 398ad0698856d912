/*
 * Binds a Java BroadcastReceiver subclass, built from a helper, a ConnectivityManager and a
 * boolean, so managed code can call it and subclass it. Each Java method has a managed virtual
 * wrapper that packs arguments into a JNI argument buffer and calls through the shared _members
 * lookup. Each one also has a static native callback, plus a delegate built on demand by the
 * handler method named in its Register attribute. When Java calls one of these methods, the
 * callback finds the managed peer from the JNI handle and calls the managed virtual, so a managed
 * override runs. An override that is not replaced calls back into the Java implementation, and
 * Java objects passed in stay reachable until each call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Drataza.Core.Tools
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']"
	[global::Android.Runtime.Register ("org/drataza/core/tools/NetworkManager", DoNotGenerateAcw=true)]
	public class NetworkManager : global::Android.Content.BroadcastReceiver, global::Org.Drataza.Core.Tools.INetworkManagerInterface {
		/// <summary>
		/// Lookup of the Java class shared by every wrapper below; methods are resolved on it by
		/// name and JNI signature, for example "getProxyPort.(Landroid/content/Context;)I".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/drataza/core/tools/NetworkManager", typeof (NetworkManager));

		/// <summary>
		/// Raw JNI handle of that Java class, hiding the inherited member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared lookup to the base binding code, so it resolves members against this
		/// class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members: the Java class handle and the
		/// managed type this binding stands for.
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
		/// Wraps an existing Java reference without running any Java constructor; transfer says
		/// whether the wrapper takes ownership of it.
		/// </summary>
		protected NetworkManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/constructor[@name='NetworkManager' and count(parameter)=3 and parameter[1][@type='org.drataza.core.tools.AndroidPlatformHelper'] and parameter[2][@type='android.net.ConnectivityManager'] and parameter[3][@type='boolean']]"
		[Register (".ctor", "(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", "")]
		public unsafe NetworkManager (global::Org.Drataza.Core.Tools.AndroidPlatformHelper? helper, global::Android.Net.ConnectivityManager? cm, bool wifiOnly)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means a Java object is already attached to this managed
			// instance, as when the Java side constructs it, so no second Java instance is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The three constructor arguments in the order of the JNI signature: helper, cm,
				// then wifiOnly as a JNI boolean.
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (helper);
				__args [1] = new JniArgumentValue (cm);
				__args [2] = new JniArgumentValue (wifiOnly);
				// Creates the Java instance for GetType(), so a managed subclass gets an instance
				// of its own Java class rather than of NetworkManager itself.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", GetType (), __args);
				// The peer adopts the new local reference, then FinishCreateInstance runs the Java
				// constructor with the same three arguments.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", this, __args);
			} finally {
				// Only the two reference arguments need keeping alive; wifiOnly is passed by
				// value.
				global::System.GC.KeepAlive (helper);
				global::System.GC.KeepAlive (cm);
			}
		}

		/// <summary>
		/// Cached delegate for the getActiveNetwork callback, built on first use by the handler
		/// method named in the Register attribute of ActiveNetwork.
		/// </summary>
		static Delegate? cb_getActiveNetwork;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, wrapping n_GetActiveNetwork so managed exceptions are handled
		/// at the JNI boundary, and returns the cached one after that.
		/// </summary>
		static Delegate GetGetActiveNetworkHandler ()
		{
			if (cb_getActiveNetwork is null)
				cb_getActiveNetwork = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetActiveNetwork);
			return cb_getActiveNetwork;
		}

		/// <summary>
		/// Entry point when Java calls getActiveNetwork. The handle is only borrowed
		/// (DoNotTransfer) to find the managed peer, then the managed property runs. Its result
		/// goes back as a new local reference, or zero for null.
		/// </summary>
		static IntPtr n_GetActiveNetwork (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ActiveNetwork);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='getActiveNetwork' and count(parameter)=0]"
		public virtual unsafe global::Android.Net.Network? ActiveNetwork {
			[Register ("getActiveNetwork", "()Landroid/net/Network;", "GetGetActiveNetworkHandler")]
			get {
				// Calls getActiveNetwork with no arguments. For a managed subclass the call is
				// made non-virtually, so it reaches the Java implementation instead of looping
				// back into an override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getActiveNetwork.()Landroid/net/Network;", this, null);
				// The returned wrapper takes over the local reference; a null Java result gives
				// null.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Network> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same caching pattern as cb_getActiveNetwork, for getActiveNetworkInfo.
		/// </summary>
		static Delegate? cb_getActiveNetworkInfo;
#pragma warning disable 0169
		static Delegate GetGetActiveNetworkInfoHandler ()
		{
			if (cb_getActiveNetworkInfo is null)
				cb_getActiveNetworkInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetActiveNetworkInfo);
			return cb_getActiveNetworkInfo;
		}

		/// <summary>
		/// Same routing as n_GetActiveNetwork: borrowed peer lookup, the managed property, then a
		/// new local reference returned to Java.
		/// </summary>
		static IntPtr n_GetActiveNetworkInfo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ActiveNetworkInfo);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='getActiveNetworkInfo' and count(parameter)=0]"
		public virtual unsafe global::Android.Net.NetworkInfo? ActiveNetworkInfo {
			[Register ("getActiveNetworkInfo", "()Landroid/net/NetworkInfo;", "GetGetActiveNetworkInfoHandler")]
			get {
				// There are no arguments, so a null buffer is passed; the NetworkInfo wrapper then
				// owns the returned local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getActiveNetworkInfo.()Landroid/net/NetworkInfo;", this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Net.NetworkInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for getProxyHost, built on first request by the handler below.
		/// </summary>
		static Delegate? cb_getProxyHost_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetProxyHost_Landroid_content_Context_Handler ()
		{
			if (cb_getProxyHost_Landroid_content_Context_ is null)
				cb_getProxyHost_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetProxyHost_Landroid_content_Context_);
			return cb_getProxyHost_Landroid_content_Context_;
		}

		/// <summary>
		/// Both incoming handles are borrowed; the managed string result becomes a new Java string
		/// reference owned by the Java caller.
		/// </summary>
		static IntPtr n_GetProxyHost_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetProxyHost (context));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='getProxyHost' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getProxyHost", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetProxyHost_Landroid_content_Context_Handler")]
		public virtual unsafe string? GetProxyHost (global::Android.Content.Context? context)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// The Context goes into the single JNI slot; a null context is passed as a null
				// reference.
				__args [0] = new JniArgumentValue (context);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getProxyHost.(Landroid/content/Context;)Ljava/lang/String;", this, __args);
				// Converts the returned Java string to a managed string and releases the local
				// reference; a null Java string yields null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the Context wrapper reachable until the Java call has returned.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for getProxyPort, filled by the handler below on first use.
		/// </summary>
		static Delegate? cb_getProxyPort_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetProxyPort_Landroid_content_Context_Handler ()
		{
			if (cb_getProxyPort_Landroid_content_Context_ is null)
				cb_getProxyPort_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetProxyPort_Landroid_content_Context_);
			return cb_getProxyPort_Landroid_content_Context_;
		}

		/// <summary>
		/// The int result needs no conversion and goes back to Java as is.
		/// </summary>
		static int n_GetProxyPort_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.GetProxyPort (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='getProxyPort' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getProxyPort", "(Landroid/content/Context;)I", "GetGetProxyPort_Landroid_content_Context_Handler")]
		public virtual unsafe int GetProxyPort (global::Android.Content.Context? context)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// The 32-bit int from the Java method is returned directly, with no local
				// reference to release.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getProxyPort.(Landroid/content/Context;)I", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for hasHttpProxy, filled by the handler below.
		/// </summary>
		static Delegate? cb_hasHttpProxy_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetHasHttpProxy_Landroid_content_Context_Handler ()
		{
			if (cb_hasHttpProxy_Landroid_content_Context_ is null)
				cb_hasHttpProxy_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_HasHttpProxy_Landroid_content_Context_);
			return cb_hasHttpProxy_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps the peer and Context from borrowed handles and returns the managed method's bool
		/// to Java.
		/// </summary>
		static bool n_HasHttpProxy_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.HasHttpProxy (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='hasHttpProxy' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("hasHttpProxy", "(Landroid/content/Context;)Z", "GetHasHttpProxy_Landroid_content_Context_Handler")]
		public virtual unsafe bool HasHttpProxy (global::Android.Content.Context? context)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// The Java boolean result is returned directly.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("hasHttpProxy.(Landroid/content/Context;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for isCurrentlyConnected, filled by the handler below.
		/// </summary>
		static Delegate? cb_isCurrentlyConnected_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetIsCurrentlyConnected_Landroid_content_Context_Handler ()
		{
			if (cb_isCurrentlyConnected_Landroid_content_Context_ is null)
				cb_isCurrentlyConnected_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_IsCurrentlyConnected_Landroid_content_Context_);
			return cb_isCurrentlyConnected_Landroid_content_Context_;
		}

		/// <summary>
		/// Same routing as n_HasHttpProxy: borrowed handles in, the managed bool result out.
		/// </summary>
		static bool n_IsCurrentlyConnected_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.IsCurrentlyConnected (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='isCurrentlyConnected' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isCurrentlyConnected", "(Landroid/content/Context;)Z", "GetIsCurrentlyConnected_Landroid_content_Context_Handler")]
		public virtual unsafe bool IsCurrentlyConnected (global::Android.Content.Context? context)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isCurrentlyConnected.(Landroid/content/Context;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for onReceive, which lets a Java call to onReceive reach a managed
		/// override of OnReceive.
		/// </summary>
		static Delegate? cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
#pragma warning disable 0169
		static Delegate GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler ()
		{
			if (cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ is null)
				cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnReceive_Landroid_content_Context_Landroid_content_Intent_);
			return cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
		}

		/// <summary>
		/// When Java calls onReceive, both Context and Intent arrive as borrowed handles; they are
		/// wrapped and passed to the managed OnReceive.
		/// </summary>
		static void n_OnReceive_Landroid_content_Context_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_intent)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			var intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			__this.OnReceive (context, intent);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='onReceive' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.Intent']]"
		[Register ("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler")]
		public override unsafe void OnReceive (global::Android.Content.Context? context, global::Android.Content.Intent? intent)
		{
			// Overrides BroadcastReceiver.OnReceive by calling this class's Java onReceive with
			// both arguments in signature order; both stay reachable until it returns.
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (context);
				__args [1] = new JniArgumentValue (intent);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onReceive.(Landroid/content/Context;Landroid/content/Intent;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (intent);
			}
		}

		/// <summary>
		/// Cached delegate for registerNetworkCallbacks, filled by the handler below.
		/// </summary>
		static Delegate? cb_registerNetworkCallbacks_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetRegisterNetworkCallbacks_Landroid_content_Context_Handler ()
		{
			if (cb_registerNetworkCallbacks_Landroid_content_Context_ is null)
				cb_registerNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterNetworkCallbacks_Landroid_content_Context_);
			return cb_registerNetworkCallbacks_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps the peer and Context from borrowed handles and calls the managed method; nothing
		/// is returned to Java.
		/// </summary>
		static void n_RegisterNetworkCallbacks_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.RegisterNetworkCallbacks (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='registerNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("registerNetworkCallbacks", "(Landroid/content/Context;)V", "GetRegisterNetworkCallbacks_Landroid_content_Context_Handler")]
		public virtual unsafe void RegisterNetworkCallbacks (global::Android.Content.Context? context)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// The method returns void, so no result is converted back.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("registerNetworkCallbacks.(Landroid/content/Context;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for setWifiOnly, whose single argument is a JNI boolean.
		/// </summary>
		static Delegate? cb_setWifiOnly_Z;
#pragma warning disable 0169
		static Delegate GetSetWifiOnly_ZHandler ()
		{
			if (cb_setWifiOnly_Z is null)
				cb_setWifiOnly_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetWifiOnly_Z);
			return cb_setWifiOnly_Z;
		}

		/// <summary>
		/// The JNI boolean arrives as a bool and goes straight to the managed SetWifiOnly.
		/// </summary>
		static void n_SetWifiOnly_Z (IntPtr jnienv, IntPtr native__this, bool isWifiOnlyEnabled)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetWifiOnly (isWifiOnlyEnabled);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='setWifiOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setWifiOnly", "(Z)V", "GetSetWifiOnly_ZHandler")]
		public virtual unsafe void SetWifiOnly (bool isWifiOnlyEnabled)
		{
			// There is no try/finally here because the only argument is a bool, so no managed
			// object needs keeping alive.
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isWifiOnlyEnabled);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setWifiOnly.(Z)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for unregisterNetworkCallbacks, filled by the handler below.
		/// </summary>
		static Delegate? cb_unregisterNetworkCallbacks_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler ()
		{
			if (cb_unregisterNetworkCallbacks_Landroid_content_Context_ is null)
				cb_unregisterNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterNetworkCallbacks_Landroid_content_Context_);
			return cb_unregisterNetworkCallbacks_Landroid_content_Context_;
		}

		/// <summary>
		/// Same routing as n_RegisterNetworkCallbacks: borrowed peer and Context, void result.
		/// </summary>
		static void n_UnregisterNetworkCallbacks_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.UnregisterNetworkCallbacks (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='unregisterNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("unregisterNetworkCallbacks", "(Landroid/content/Context;)V", "GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler")]
		public virtual unsafe void UnregisterNetworkCallbacks (global::Android.Content.Context? context)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// Calls the Java unregisterNetworkCallbacks with the Context in the single JNI
				// slot.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("unregisterNetworkCallbacks.(Landroid/content/Context;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for updateDnsServers, which takes and returns nothing.
		/// </summary>
		static Delegate? cb_updateDnsServers;
#pragma warning disable 0169
		static Delegate GetUpdateDnsServersHandler ()
		{
			if (cb_updateDnsServers is null)
				cb_updateDnsServers = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UpdateDnsServers);
			return cb_updateDnsServers;
		}

		/// <summary>
		/// Only the peer is resolved; there are no arguments to unwrap and no result to return.
		/// </summary>
		static void n_UpdateDnsServers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.UpdateDnsServers ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManager']/method[@name='updateDnsServers' and count(parameter)=0]"
		[Register ("updateDnsServers", "()V", "GetUpdateDnsServersHandler")]
		public virtual unsafe void UpdateDnsServers ()
		{
			// A null argument buffer stands for the empty ()V parameter list.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updateDnsServers.()V", this, null);
		}

	}
}
