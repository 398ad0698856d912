/*
 * Exposes a Java network helper class to managed code through JNI. Each managed member looks up
 * its Java method by a "name.signature" key in the shared static _members table, invokes it on
 * this object's Java handle, and converts the returned reference, string or primitive back to a
 * managed value. For calls in the other direction, each Java method has a static n_ function that
 * resolves the managed peer from the raw handle and calls the virtual managed member, so a managed
 * override is the code that runs. The Get...Handler methods create those n_ delegates on first
 * request and cache them in static fields. Every instance call needs a live Java handle, so an
 * object must come from one of the two constructors before any member is used.
 */
using System;
using Java.Interop;

using Android.Runtime;

namespace Org.Drataza.Core.Tools {
	/// <summary>
	///  <para>Class that provides network utils for SDK above 26 </para>
	/// </summary>
	[global::Android.Runtime.Register ("org/drataza/core/tools/NetworkManagerAbove26", DoNotGenerateAcw=true)]
	public class NetworkManagerAbove26 : global::Java.Lang.Object, global::Org.Drataza.Core.Tools.INetworkManagerInterface {

		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared _members table rather than looked
		/// up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the single static member table to the Java.Lang.Object base, so base-class JNI
		/// lookups resolve against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, names the Java class and managed type this binding stands
		/// for; the runtime compares them with an instance's actual type when it chooses how to
		/// dispatch a call.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer says whether this
		/// wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected NetworkManagerAbove26 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java object with the three-argument constructor. The base call is given
		/// IntPtr.Zero, so no Java object exists yet when the body starts.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", "")]
		public unsafe NetworkManagerAbove26 (global::Org.Drataza.Core.Tools.AndroidPlatformHelper helper, global::Android.Net.ConnectivityManager cm, bool wifiOnly)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means a Java object already exists for this peer, so the
			// constructor returns without creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// JNI arguments are filled in signature order: helper, connectivity manager, then
				// the flag; a null managed object is passed as a null JNI reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((helper == null) ? IntPtr.Zero : ((global::Java.Lang.Object) helper).Handle);
				__args [1] = new JniArgumentValue ((cm == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cm).Handle);
				__args [2] = new JniArgumentValue (wifiOnly);
				// Passing GetType() rather than the declared type lets the runtime build the Java
				// counterpart of a managed subclass when this constructor is reached from one.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", GetType (), __args);
				// The handle is attached before FinishCreateInstance, so the managed peer is
				// already registered when construction is completed; TransferLocalRef makes the
				// peer take over the local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", this, __args);
			} finally {
				// Keeps helper and cm reachable until the JNI call has returned, since only their
				// raw handles were placed in the argument block and collecting them could release
				// those references mid-call.
				GC.KeepAlive (helper);
				GC.KeepAlive (cm);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getActiveNetwork; null until its handler
		/// method is first called.
		/// </summary>
		static Delegate cb_getActiveNetwork;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on ActiveNetwork; the runtime calls it
		/// when binding the Java method to managed code and gets the same delegate on later calls.
		/// </summary>
		static Delegate GetGetActiveNetworkHandler ()
		{
			if (cb_getActiveNetwork == null)
				cb_getActiveNetwork = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActiveNetwork);
			return cb_getActiveNetwork;
		}

		/// <summary>
		/// Entry point for calls coming from Java. DoNotTransfer is used because the Java caller
		/// still owns native__this; the result is returned as a new local reference, and a null
		/// Network becomes a null reference.
		/// </summary>
		static IntPtr n_GetActiveNetwork (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ActiveNetwork);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getActiveNetwork virtually, so an override on the Java side is honoured;
		/// the method takes no arguments, hence the null argument block.
		/// </summary>
		public virtual unsafe global::Android.Net.Network ActiveNetwork {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='getActiveNetwork' and count(parameter)=0]"
			[Register ("getActiveNetwork", "()Landroid/net/Network;", "GetGetActiveNetworkHandler")]
			get {
				const string __id = "getActiveNetwork.()Landroid/net/Network;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Takes ownership of the returned local reference and maps it to a managed
				// Network, giving null when Java returns null.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Network> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getActiveNetworkInfo, built lazily like the
		/// others.
		/// </summary>
		static Delegate cb_getActiveNetworkInfo;
#pragma warning disable 0169
		static Delegate GetGetActiveNetworkInfoHandler ()
		{
			if (cb_getActiveNetworkInfo == null)
				cb_getActiveNetworkInfo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActiveNetworkInfo);
			return cb_getActiveNetworkInfo;
		}

		/// <summary>
		/// Same path as n_GetActiveNetwork, but returning the managed NetworkInfo as a local
		/// reference.
		/// </summary>
		static IntPtr n_GetActiveNetworkInfo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ActiveNetworkInfo);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java getActiveNetworkInfo with no arguments and wraps the result, or returns null
		/// if Java returns null.
		/// </summary>
		public virtual unsafe global::Android.Net.NetworkInfo ActiveNetworkInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='getActiveNetworkInfo' and count(parameter)=0]"
			[Register ("getActiveNetworkInfo", "()Landroid/net/NetworkInfo;", "GetGetActiveNetworkInfoHandler")]
			get {
				const string __id = "getActiveNetworkInfo.()Landroid/net/NetworkInfo;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Net.NetworkInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for getProxyHost calls from Java.
		/// </summary>
		static Delegate cb_getProxyHost_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetProxyHost_Landroid_content_Context_Handler ()
		{
			if (cb_getProxyHost_Landroid_content_Context_ == null)
				cb_getProxyHost_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetProxyHost_Landroid_content_Context_);
			return cb_getProxyHost_Landroid_content_Context_;
		}

		/// <summary>
		/// Both handles are borrowed from the Java caller (DoNotTransfer). The managed string
		/// result is copied into a new Java string with NewString before returning.
		/// </summary>
		static IntPtr n_GetProxyHost_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetProxyHost (context));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='getProxyHost' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getProxyHost", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetProxyHost_Landroid_content_Context_Handler")]
		public virtual unsafe string GetProxyHost (global::Android.Content.Context context)
		{
			// Lookup key in the form "name.signature", used to find and cache the Java method ID.
			const string __id = "getProxyHost.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as a null reference; what Java does with it is
				// up to the Java method.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Converts the returned Java string to a managed string and releases the local
				// reference; a null Java string yields null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps context reachable until the call returns, because only its raw handle was
				// passed.
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for getProxyPort calls from Java.
		/// </summary>
		static Delegate cb_getProxyPort_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetProxyPort_Landroid_content_Context_Handler ()
		{
			if (cb_getProxyPort_Landroid_content_Context_ == null)
				cb_getProxyPort_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_GetProxyPort_Landroid_content_Context_);
			return cb_getProxyPort_Landroid_content_Context_;
		}

		/// <summary>
		/// The managed int is returned directly as a JNI int, with no conversion.
		/// </summary>
		static int n_GetProxyPort_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.GetProxyPort (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='getProxyPort' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getProxyPort", "(Landroid/content/Context;)I", "GetGetProxyPort_Landroid_content_Context_Handler")]
		public virtual unsafe int GetProxyPort (global::Android.Content.Context context)
		{
			const string __id = "getProxyPort.(Landroid/content/Context;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The port is whatever int the Java method returns; no range is checked here.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for hasHttpProxy calls from Java.
		/// </summary>
		static Delegate cb_hasHttpProxy_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetHasHttpProxy_Landroid_content_Context_Handler ()
		{
			if (cb_hasHttpProxy_Landroid_content_Context_ == null)
				cb_hasHttpProxy_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasHttpProxy_Landroid_content_Context_);
			return cb_hasHttpProxy_Landroid_content_Context_;
		}

		/// <summary>
		/// Resolves the peer and context from borrowed handles and returns the managed bool as the
		/// JNI boolean.
		/// </summary>
		static bool n_HasHttpProxy_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.HasHttpProxy (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='hasHttpProxy' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("hasHttpProxy", "(Landroid/content/Context;)Z", "GetHasHttpProxy_Landroid_content_Context_Handler")]
		public virtual unsafe bool HasHttpProxy (global::Android.Content.Context context)
		{
			// The trailing Z marks a boolean return, matched by InvokeVirtualBooleanMethod.
			const string __id = "hasHttpProxy.(Landroid/content/Context;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for isCurrentlyConnected calls from Java.
		/// </summary>
		static Delegate cb_isCurrentlyConnected_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetIsCurrentlyConnected_Landroid_content_Context_Handler ()
		{
			if (cb_isCurrentlyConnected_Landroid_content_Context_ == null)
				cb_isCurrentlyConnected_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsCurrentlyConnected_Landroid_content_Context_);
			return cb_isCurrentlyConnected_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-managed path for isCurrentlyConnected, identical in shape to the hasHttpProxy
		/// entry point.
		/// </summary>
		static bool n_IsCurrentlyConnected_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.IsCurrentlyConnected (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='isCurrentlyConnected' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isCurrentlyConnected", "(Landroid/content/Context;)Z", "GetIsCurrentlyConnected_Landroid_content_Context_Handler")]
		public virtual unsafe bool IsCurrentlyConnected (global::Android.Content.Context context)
		{
			// Key for the Java isCurrentlyConnected method, which takes a Context and returns a
			// boolean.
			const string __id = "isCurrentlyConnected.(Landroid/content/Context;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for registerNetworkCallbacks; an Action is used because the Java method
		/// returns void.
		/// </summary>
		static Delegate cb_registerNetworkCallbacks_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetRegisterNetworkCallbacks_Landroid_content_Context_Handler ()
		{
			if (cb_registerNetworkCallbacks_Landroid_content_Context_ == null)
				cb_registerNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RegisterNetworkCallbacks_Landroid_content_Context_);
			return cb_registerNetworkCallbacks_Landroid_content_Context_;
		}

		/// <summary>
		/// Forwards a Java registerNetworkCallbacks call to the virtual managed method; nothing is
		/// returned to Java.
		/// </summary>
		static void n_RegisterNetworkCallbacks_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.RegisterNetworkCallbacks (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='registerNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("registerNetworkCallbacks", "(Landroid/content/Context;)V", "GetRegisterNetworkCallbacks_Landroid_content_Context_Handler")]
		public virtual unsafe void RegisterNetworkCallbacks (global::Android.Content.Context context)
		{
			// Key for the Java registerNetworkCallbacks method; its effects, and whether it must
			// be paired with unregisterNetworkCallbacks, live entirely on the Java side.
			const string __id = "registerNetworkCallbacks.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for setWifiOnly calls from Java.
		/// </summary>
		static Delegate cb_setWifiOnly_Z;
#pragma warning disable 0169
		static Delegate GetSetWifiOnly_ZHandler ()
		{
			if (cb_setWifiOnly_Z == null)
				cb_setWifiOnly_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetWifiOnly_Z);
			return cb_setWifiOnly_Z;
		}

		/// <summary>
		/// The flag arrives as a plain bool, so only the peer needs resolving.
		/// </summary>
		static void n_SetWifiOnly_Z (IntPtr jnienv, IntPtr native__this, bool isWifiOnlyEnabled)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetWifiOnly (isWifiOnlyEnabled);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='setWifiOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setWifiOnly", "(Z)V", "GetSetWifiOnly_ZHandler")]
		public virtual unsafe void SetWifiOnly (bool isWifiOnlyEnabled)
		{
			// No GC.KeepAlive is needed here because the only argument is a value, not an object
			// handle.
			const string __id = "setWifiOnly.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isWifiOnlyEnabled);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for unregisterNetworkCallbacks calls from Java.
		/// </summary>
		static Delegate cb_unregisterNetworkCallbacks_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler ()
		{
			if (cb_unregisterNetworkCallbacks_Landroid_content_Context_ == null)
				cb_unregisterNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UnregisterNetworkCallbacks_Landroid_content_Context_);
			return cb_unregisterNetworkCallbacks_Landroid_content_Context_;
		}

		/// <summary>
		/// Forwards a Java unregisterNetworkCallbacks call to the virtual managed method.
		/// </summary>
		static void n_UnregisterNetworkCallbacks_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.UnregisterNetworkCallbacks (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='unregisterNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("unregisterNetworkCallbacks", "(Landroid/content/Context;)V", "GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler")]
		public virtual unsafe void UnregisterNetworkCallbacks (global::Android.Content.Context context)
		{
			// Key for the Java unregisterNetworkCallbacks method, which takes a Context and
			// returns void.
			const string __id = "unregisterNetworkCallbacks.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for updateDnsServers, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate cb_updateDnsServers;
#pragma warning disable 0169
		static Delegate GetUpdateDnsServersHandler ()
		{
			if (cb_updateDnsServers == null)
				cb_updateDnsServers = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UpdateDnsServers);
			return cb_updateDnsServers;
		}

		/// <summary>
		/// Only the peer is resolved, since the Java method has no parameters.
		/// </summary>
		static void n_UpdateDnsServers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove26> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateDnsServers ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove26']/method[@name='updateDnsServers' and count(parameter)=0]"
		[Register ("updateDnsServers", "()V", "GetUpdateDnsServersHandler")]
		public virtual unsafe void UpdateDnsServers ()
		{
			// Key for the Java updateDnsServers method; the call passes a null argument block
			// because there are no parameters.
			const string __id = "updateDnsServers.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Shared member table for this Java class, used by every property and method above; it
		/// maps each "name.signature" key to a cached JNI method ID and provides the class handle.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/drataza/core/tools/NetworkManagerAbove26", typeof (NetworkManagerAbove26));
	}
}
