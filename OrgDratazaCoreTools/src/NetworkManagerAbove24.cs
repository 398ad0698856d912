/*
 * Wraps the Java class org/drataza/core/tools/NetworkManagerAbove24 so managed code can create it
 * and call it through JNI. Each member follows one of two paths. Outbound, a virtual member packs
 * its arguments into JniArgumentValue slots and asks the shared _members table to call the Java
 * method by name and signature, converting the JNI reference that comes back. Inbound, each Java
 * method has a cached delegate, a handler getter named in its Register attribute, and a static n_
 * callback; the callback finds the managed peer and calls the virtual member, so managed overrides
 * run when Java calls in.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Org.Drataza.Core.Tools
{
	/// <summary>
	/// Network manager class used with Android SDK 24 and above
	/// </summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']"
	[global::Android.Runtime.Register("org/drataza/core/tools/NetworkManagerAbove24", DoNotGenerateAcw=true)]
	public class NetworkManagerAbove24 : global::Java.Lang.Object, global::Org.Drataza.Core.Tools.INetworkManagerInterface {
		/// <summary>
		/// Single lookup table for the Java class, shared by every instance. It caches the class
		/// reference and the method IDs that the __id strings below resolve to; the type argument
		/// ties the Java name to this managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/drataza/core/tools/NetworkManagerAbove24", typeof (NetworkManagerAbove24));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the same cached peer type as
		/// ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared member table to the Java.Lang.Object base, so the invoke helpers
		/// resolve methods against this class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Java interop")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the static table, so all instances share one set of cached method IDs.
			get { return _members; }
		}

		/// <summary>
		/// Java class used as the dispatch threshold: calls on a plain instance can target this
		/// class directly instead of searching from the object's runtime class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Java interop")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type matching ThresholdClass; an instance whose runtime type differs from it is
		/// treated as a managed subclass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Java interop")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java object already exists and only a managed peer is needed; transfer says
		/// whether the peer takes over the incoming reference.
		/// </summary>
		protected NetworkManagerAbove24 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/constructor[@name='NetworkManagerAbove24' and count(parameter)=3 and parameter[1][@type='org.drataza.core.tools.AndroidPlatformHelper'] and parameter[2][@type='android.net.ConnectivityManager'] and parameter[3][@type='boolean']]"
		[Register (".ctor", "(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", "")]
		public unsafe NetworkManagerAbove24 (global::Org.Drataza.Core.Tools.AndroidPlatformHelper? helper, global::Android.Net.ConnectivityManager? cm, bool wifiOnly) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI constructor signature: AndroidPlatformHelper, ConnectivityManager and boolean
			// in, void out. It must match the Register attribute and the Java constructor exactly,
			// or the lookup fails at run time.
			const string __id = "(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V";

			// If a handle is already bound, the Java object exists and a second one must not be
			// created, so construction stops here.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Three stack slots, one per Java constructor parameter, in declaration order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null helper is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue (helper == null ? IntPtr.Zero : helper.Handle);
				// The cast reaches the Java.Lang.Object Handle property of the ConnectivityManager
				// wrapper; null again becomes IntPtr.Zero.
				__args [1] = new JniArgumentValue (cm == null ? IntPtr.Zero : ((global::Java.Lang.Object) cm).Handle);
				// The bool goes by value as a JNI boolean, so it needs no KeepAlive below.
				__args [2] = new JniArgumentValue (wifiOnly);
				// Starts creating the Java instance for this object's runtime type, which may be a
				// managed subclass rather than this class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// Binds the new reference to this peer. TransferLocalRef lets the peer take over
				// the local reference returned by the start call.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes construction with the same signature and arguments, after SetHandle so
				// the peer is already bound when it runs.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the managed wrappers reachable until the JNI calls above have returned, so
				// the raw handles copied into __args stay valid.
				GC.KeepAlive (helper);
				GC.KeepAlive (cm);
			}
		}

		/// <summary>
		/// Delegate for the getActiveNetwork callback, created on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate? cb_getActiveNetwork;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on ActiveNetwork; the runtime calls it to get the native
		/// entry point when a managed subclass overrides that property.
		/// </summary>
		static Delegate GetGetActiveNetworkHandler ()
		{
			// Plain lazy initialisation with no lock; if two threads race, each builds an
			// equivalent wrapper and one of them is kept.
			if (cb_getActiveNetwork == null)
				cb_getActiveNetwork = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActiveNetwork);
			return cb_getActiveNetwork;
		}

		/// <summary>
		/// Entry point Java calls. jnienv is the JNI environment pointer and native__this the Java
		/// object whose managed peer is wanted.
		/// </summary>
		static IntPtr n_GetActiveNetwork (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the incoming reference belongs to the JNI call frame; the
			// null-forgiving operator assumes a peer is always found.
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual property, so an override runs, and returns a new local reference
			// to the result that Java takes over.
			return JNIEnv.ToLocalJniHandle (__this.ActiveNetwork);
		}
#pragma warning restore 0169

		/// <summary>
		/// Network that the Java side reports as active, wrapped as a managed object.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Java interop")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072:Target parameter argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The return value of the source method does not have matching annotations.", Justification = "<Pending>")]
		public virtual unsafe global::Android.Net.Network? ActiveNetwork {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='getActiveNetwork' and count(parameter)=0]"
			[Register ("getActiveNetwork", "()Landroid/net/Network;", "GetGetActiveNetworkHandler")]
			get {
				// Key for the method-ID cache: the Java method name, then its JNI signature with
				// no parameters and an android.net.Network result.
				const string __id = "getActiveNetwork.()Landroid/net/Network;";
				// Virtual dispatch, so a Java subclass's getActiveNetwork is used when there is
				// one; no arguments, hence null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned local reference and releases it through TransferLocalRef; a
				// null reference yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Network> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the getActiveNetworkInfo callback, filled by the getter below on
		/// first use.
		/// </summary>
		static Delegate? cb_getActiveNetworkInfo;
#pragma warning disable 0169
		static Delegate GetGetActiveNetworkInfoHandler ()
		{
			// Same lazy, lock-free fill pattern as the other handler getters.
			if (cb_getActiveNetworkInfo == null)
				cb_getActiveNetworkInfo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActiveNetworkInfo);
			return cb_getActiveNetworkInfo;
		}

		/// <summary>
		/// Java-to-managed entry for getActiveNetworkInfo.
		/// </summary>
		static IntPtr n_GetActiveNetworkInfo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The virtual property supplies the value; ToLocalJniHandle gives Java its own local
			// reference to return.
			return JNIEnv.ToLocalJniHandle (__this.ActiveNetworkInfo);
		}
#pragma warning restore 0169

		/// <summary>
		/// NetworkInfo that the Java side reports as active. It is read through the same virtual
		/// object-call path as ActiveNetwork.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "Java interop")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072:Target parameter argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The return value of the source method does not have matching annotations.", Justification = "<Pending>")]
		public virtual unsafe global::Android.Net.NetworkInfo? ActiveNetworkInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='getActiveNetworkInfo' and count(parameter)=0]"
			[Register ("getActiveNetworkInfo", "()Landroid/net/NetworkInfo;", "GetGetActiveNetworkInfoHandler")]
			get {
				// Signature: no parameters, android.net.NetworkInfo result.
				const string __id = "getActiveNetworkInfo.()Landroid/net/NetworkInfo;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A null result from Java gives null here; a non-null one is wrapped, and the
				// local reference is released.
				return global::Java.Lang.Object.GetObject<global::Android.Net.NetworkInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the getProxyHost(Context) callback. The field name records the
		/// parameter type so it stays distinct from any overload.
		/// </summary>
		static Delegate? cb_getProxyHost_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Returned to the runtime when it binds getProxyHost for a managed subclass.
		/// </summary>
		static Delegate GetGetProxyHost_Landroid_content_Context_Handler ()
		{
			if (cb_getProxyHost_Landroid_content_Context_ == null)
				cb_getProxyHost_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetProxyHost_Landroid_content_Context_);
			return cb_getProxyHost_Landroid_content_Context_;
		}

		/// <summary>
		/// native_context is the raw Context reference Java passed in.
		/// </summary>
		static IntPtr n_GetProxyHost_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Context without taking over the reference, which stays owned by the JNI
			// call.
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// Turns the managed string into a new Java string reference for Java to return.
			return JNIEnv.NewString (__this.GetProxyHost (context));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='getProxyHost' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getProxyHost", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetProxyHost_Landroid_content_Context_Handler")]
		public virtual unsafe string? GetProxyHost (global::Android.Content.Context? context)
		{
			// The finally block keeps context alive until the call returns, even if the Java
			// method throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed as IntPtr.Zero; the Java side receives null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				const string __id = "getProxyHost.(Landroid/content/Context;)Ljava/lang/String;";
				// Object result: the returned reference is a java.lang.String local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the Java string into a managed string and frees the local reference; a
				// null reference gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Delegate cache for the getProxyPort(Context) callback.
		/// </summary>
		static Delegate? cb_getProxyPort_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on GetProxyPort; lazily builds the native wrapper.
		/// </summary>
		static Delegate GetGetProxyPort_Landroid_content_Context_Handler ()
		{
			if (cb_getProxyPort_Landroid_content_Context_ == null)
				cb_getProxyPort_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_GetProxyPort_Landroid_content_Context_);
			return cb_getProxyPort_Landroid_content_Context_;
		}

		/// <summary>
		/// Returns a plain int, so no reference conversion is needed on the way back.
		/// </summary>
		static int n_GetProxyPort_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// The port value from the virtual method goes back to Java unchanged.
			return __this.GetProxyPort (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='getProxyPort' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getProxyPort", "(Landroid/content/Context;)I", "GetGetProxyPort_Landroid_content_Context_Handler")]
		public virtual unsafe int GetProxyPort (global::Android.Content.Context? context)
		{
			// try/finally only so context stays reachable during the call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Signature: one Context parameter, JNI int (I) result.
				const string __id = "getProxyPort.(Landroid/content/Context;)I";
				// The int comes straight from JNI, with no handle to release.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Delegate cache for the hasHttpProxy(Context) callback.
		/// </summary>
		static Delegate? cb_hasHttpProxy_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Getter named in the Register attribute on HasHttpProxy.
		/// </summary>
		static Delegate GetHasHttpProxy_Landroid_content_Context_Handler ()
		{
			if (cb_hasHttpProxy_Landroid_content_Context_ == null)
				cb_hasHttpProxy_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasHttpProxy_Landroid_content_Context_);
			return cb_hasHttpProxy_Landroid_content_Context_;
		}

		/// <summary>
		/// Boolean result, passed back to Java as a JNI boolean.
		/// </summary>
		static bool n_HasHttpProxy_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// The answer comes from the virtual method, so an override decides it.
			return __this.HasHttpProxy (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='hasHttpProxy' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("hasHttpProxy", "(Landroid/content/Context;)Z", "GetHasHttpProxy_Landroid_content_Context_Handler")]
		public virtual unsafe bool HasHttpProxy (global::Android.Content.Context? context)
		{
			// Same argument-packing pattern as GetProxyPort, with a boolean result.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Signature: one Context parameter, boolean (Z) result.
				const string __id = "hasHttpProxy.(Landroid/content/Context;)Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Delegate cache for the isCurrentlyConnected(Context) callback.
		/// </summary>
		static Delegate? cb_isCurrentlyConnected_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on IsCurrentlyConnected.
		/// </summary>
		static Delegate GetIsCurrentlyConnected_Landroid_content_Context_Handler ()
		{
			if (cb_isCurrentlyConnected_Landroid_content_Context_ == null)
				cb_isCurrentlyConnected_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsCurrentlyConnected_Landroid_content_Context_);
			return cb_isCurrentlyConnected_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-managed entry; returns the managed method's boolean result.
		/// </summary>
		static bool n_IsCurrentlyConnected_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			return __this.IsCurrentlyConnected (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='isCurrentlyConnected' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isCurrentlyConnected", "(Landroid/content/Context;)Z", "GetIsCurrentlyConnected_Landroid_content_Context_Handler")]
		public virtual unsafe bool IsCurrentlyConnected (global::Android.Content.Context? context)
		{
			// Connection state is decided on the Java side; this only marshals context and the
			// boolean result.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Signature: one Context parameter, boolean result.
				const string __id = "isCurrentlyConnected.(Landroid/content/Context;)Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Delegate cache for registerNetworkCallbacks(Context); the delegate type is an Action
		/// because the method returns nothing.
		/// </summary>
		static Delegate? cb_registerNetworkCallbacks_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on RegisterNetworkCallbacks.
		/// </summary>
		static Delegate GetRegisterNetworkCallbacks_Landroid_content_Context_Handler ()
		{
			if (cb_registerNetworkCallbacks_Landroid_content_Context_ == null)
				cb_registerNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RegisterNetworkCallbacks_Landroid_content_Context_);
			return cb_registerNetworkCallbacks_Landroid_content_Context_;
		}

		/// <summary>
		/// Void entry point: it forwards context to the managed method and returns nothing to Java.
		/// </summary>
		static void n_RegisterNetworkCallbacks_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.RegisterNetworkCallbacks (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='registerNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("registerNetworkCallbacks", "(Landroid/content/Context;)V", "GetRegisterNetworkCallbacks_Landroid_content_Context_Handler")]
		public virtual unsafe void RegisterNetworkCallbacks (global::Android.Content.Context? context)
		{
			// Registration itself happens in the Java method; this side only passes context and
			// keeps it reachable during the call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Signature: one Context parameter, void result.
				const string __id = "registerNetworkCallbacks.(Landroid/content/Context;)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Delegate cache for setWifiOnly(boolean), the setter for the flag the constructor also
		/// takes.
		/// </summary>
		static Delegate? cb_setWifiOnly_Z;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on SetWifiOnly.
		/// </summary>
		static Delegate GetSetWifiOnly_ZHandler ()
		{
			if (cb_setWifiOnly_Z == null)
				cb_setWifiOnly_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetWifiOnly_Z);
			return cb_setWifiOnly_Z;
		}

		/// <summary>
		/// isWifiOnlyEnabled arrives as a JNI boolean already converted to a managed bool.
		/// </summary>
		static void n_SetWifiOnly_Z (IntPtr jnienv, IntPtr native__this, bool isWifiOnlyEnabled)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetWifiOnly (isWifiOnlyEnabled);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='setWifiOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setWifiOnly", "(Z)V", "GetSetWifiOnly_ZHandler")]
		public virtual unsafe void SetWifiOnly (bool isWifiOnlyEnabled)
		{
			// No try/finally here: the only argument is a value type, so no managed wrapper needs
			// to be kept alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isWifiOnlyEnabled);
			// Signature: one boolean parameter, void result.
			const string __id = "setWifiOnly.(Z)V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for unregisterNetworkCallbacks(Context), the counterpart of
		/// registerNetworkCallbacks.
		/// </summary>
		static Delegate? cb_unregisterNetworkCallbacks_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on UnregisterNetworkCallbacks.
		/// </summary>
		static Delegate GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler ()
		{
			if (cb_unregisterNetworkCallbacks_Landroid_content_Context_ == null)
				cb_unregisterNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UnregisterNetworkCallbacks_Landroid_content_Context_);
			return cb_unregisterNetworkCallbacks_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-managed entry; the Context wrapper does not take over the incoming reference.
		/// </summary>
		static void n_UnregisterNetworkCallbacks_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.UnregisterNetworkCallbacks (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='unregisterNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("unregisterNetworkCallbacks", "(Landroid/content/Context;)V", "GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler")]
		public virtual unsafe void UnregisterNetworkCallbacks (global::Android.Content.Context? context)
		{
			// Same marshalling as RegisterNetworkCallbacks. Pairing and matching the two calls is
			// left to the Java side.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Signature: one Context parameter, void result.
				const string __id = "unregisterNetworkCallbacks.(Landroid/content/Context;)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Delegate cache for the parameterless updateDnsServers callback.
		/// </summary>
		static Delegate? cb_updateDnsServers;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on UpdateDnsServers.
		/// </summary>
		static Delegate GetUpdateDnsServersHandler ()
		{
			if (cb_updateDnsServers == null)
				cb_updateDnsServers = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UpdateDnsServers);
			return cb_updateDnsServers;
		}

		/// <summary>
		/// Takes only the environment and the Java object, because the Java method has no
		/// parameters.
		/// </summary>
		static void n_UpdateDnsServers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove24> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.UpdateDnsServers ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove24']/method[@name='updateDnsServers' and count(parameter)=0]"
		[Register ("updateDnsServers", "()V", "GetUpdateDnsServersHandler")]
		public virtual unsafe void UpdateDnsServers ()
		{
			// Signature: no parameters and void, so the call below passes null for the argument
			// array.
			const string __id = "updateDnsServers.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}
}
