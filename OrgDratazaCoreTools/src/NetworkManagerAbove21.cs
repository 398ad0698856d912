/*
 * Exposes the Java class org.drataza.core.tools.NetworkManagerAbove21 to managed code. Each public
 * member forwards its call over JNI to the Java method named in its Register attribute, and passes
 * Java null for any null argument. Calls in the other direction go through the static
 * Get...Handler connectors, which the runtime finds by the names given in those attributes. Each
 * connector builds and caches a delegate around an n_ method, which finds the managed peer of the
 * Java object and calls the matching virtual member, so a managed subclass override is reached
 * from Java. Every lookup goes through the shared _members table, keyed by Java method name and
 * signature, and each call is made on this object's Java handle.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Text;
namespace Org.Drataza.Core.Tools
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']"
    [global::Android.Runtime.Register("org/drataza/core/tools/NetworkManagerAbove21", DoNotGenerateAcw = true)]
    public class NetworkManagerAbove21 : global::Java.Lang.Object, global::Org.Drataza.Core.Tools.INetworkManagerInterface
    {
        /// <summary>
        /// Holds the getActiveNetwork connector delegate. It stays null until
        /// GetGetActiveNetworkHandler first runs, and that same delegate is returned afterwards.
        /// </summary>
        static Delegate cb_getActiveNetwork;
#pragma warning disable 0169
        /// <summary>
        /// This is the connector named in the Register attribute on ActiveNetwork. It wraps
        /// n_GetActiveNetwork with JNINativeWrapper.CreateDelegate so Java can call it, and builds
        /// the delegate only when the cache is empty.
        /// </summary>
        static Delegate GetGetActiveNetworkHandler()
        {
            if (cb_getActiveNetwork == null)
                cb_getActiveNetwork = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetActiveNetwork);
            return cb_getActiveNetwork;
        }

        /// <summary>
        /// Runs when Java calls getActiveNetwork on an object that has a managed peer. It looks up
        /// the existing peer with DoNotTransfer because Java still owns the incoming handle. It
        /// then reads the virtual ActiveNetwork property and hands back a new local reference for
        /// Java to own.
        /// </summary>
        static IntPtr n_GetActiveNetwork(IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.ActiveNetwork);
        }

#pragma warning restore 0169

        /// <summary>
        /// Holds the getActiveNetworkInfo connector delegate, filled lazily by
        /// GetGetActiveNetworkInfoHandler.
        /// </summary>
        static Delegate cb_getActiveNetworkInfo;
#pragma warning disable 0169
        /// <summary>
        /// Follows the same create-once pattern as GetGetActiveNetworkHandler, here for the
        /// ActiveNetworkInfo property.
        /// </summary>
        static Delegate GetGetActiveNetworkInfoHandler()
        {
            if (cb_getActiveNetworkInfo == null)
                cb_getActiveNetworkInfo = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetActiveNetworkInfo);
            return cb_getActiveNetworkInfo;
        }

        /// <summary>
        /// Works the same way as n_GetActiveNetwork, but reads ActiveNetworkInfo and returns it to
        /// Java as a fresh local reference.
        /// </summary>
        static IntPtr n_GetActiveNetworkInfo(IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.ActiveNetworkInfo);
        }

#pragma warning restore 0169

        /// <summary>
        /// Holds the getProxyHost connector delegate, null until first requested.
        /// </summary>
        static Delegate cb_getProxyHost_Landroid_content_Context_;
#pragma warning disable 0169
        /// <summary>
        /// The Func type has three IntPtr inputs because the Java method takes a Context besides
        /// the environment and receiver, and it returns a string handle.
        /// </summary>
        static Delegate GetGetProxyHost_Landroid_content_Context_Handler()
        {
            if (cb_getProxyHost_Landroid_content_Context_ == null)
                cb_getProxyHost_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetProxyHost_Landroid_content_Context_);
            return cb_getProxyHost_Landroid_content_Context_;
        }

        /// <summary>
        /// Java still owns the receiver and context handles, so both are wrapped with
        /// DoNotTransfer. The managed string result is copied into a new Java string for the
        /// return.
        /// </summary>
        static IntPtr n_GetProxyHost_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_context)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // This lookup needs only the handle, not jnienv, because the context is an ordinary
            // object argument.
            global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.GetProxyHost(context));
        }
#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// Its cache field, cb_getProxyPort_Landroid_content_Context_, is declared further down
        /// with the other late caches.
        /// </summary>
        static Delegate GetGetProxyPort_Landroid_content_Context_Handler()
        {
            if (cb_getProxyPort_Landroid_content_Context_ == null)
                cb_getProxyPort_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, int>)n_GetProxyPort_Landroid_content_Context_);
            return cb_getProxyPort_Landroid_content_Context_;
        }

        /// <summary>
        /// The int from GetProxyPort goes back to Java unchanged because primitives need no handle
        /// conversion.
        /// </summary>
        static int n_GetProxyPort_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_context)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, JniHandleOwnership.DoNotTransfer);
            return __this.GetProxyPort(context);
        }

#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// Builds the hasHttpProxy connector once. The delegate type returns bool to match the Java
        /// boolean result.
        /// </summary>
        static Delegate GetHasHttpProxy_Landroid_content_Context_Handler()
        {
            if (cb_hasHttpProxy_Landroid_content_Context_ == null)
                cb_hasHttpProxy_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_HasHttpProxy_Landroid_content_Context_);
            return cb_hasHttpProxy_Landroid_content_Context_;
        }

        /// <summary>
        /// Resolves the receiver and context, then returns the bool from the virtual HasHttpProxy
        /// directly.
        /// </summary>
        static bool n_HasHttpProxy_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_context)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, JniHandleOwnership.DoNotTransfer);
            return __this.HasHttpProxy(context);
        }

#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// Builds and caches the isCurrentlyConnected connector in the same create-once way.
        /// </summary>
        static Delegate GetIsCurrentlyConnected_Landroid_content_Context_Handler()
        {
            if (cb_isCurrentlyConnected_Landroid_content_Context_ == null)
                cb_isCurrentlyConnected_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool>)n_IsCurrentlyConnected_Landroid_content_Context_);
            return cb_isCurrentlyConnected_Landroid_content_Context_;
        }

        /// <summary>
        /// Calls the virtual IsCurrentlyConnected with the wrapped context and passes its bool
        /// straight back.
        /// </summary>
        static bool n_IsCurrentlyConnected_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_context)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, JniHandleOwnership.DoNotTransfer);
            return __this.IsCurrentlyConnected(context);
        }

#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// Uses an Action delegate here because registerNetworkCallbacks returns void.
        /// </summary>
        static Delegate GetRegisterNetworkCallbacks_Landroid_content_Context_Handler()
        {
            if (cb_registerNetworkCallbacks_Landroid_content_Context_ == null)
                cb_registerNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_RegisterNetworkCallbacks_Landroid_content_Context_);
            return cb_registerNetworkCallbacks_Landroid_content_Context_;
        }

        /// <summary>
        /// Forwards the Java call to RegisterNetworkCallbacks. Nothing is returned, so no handle is
        /// created.
        /// </summary>
        static void n_RegisterNetworkCallbacks_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_context)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, JniHandleOwnership.DoNotTransfer);
            __this.RegisterNetworkCallbacks(context);
        }

#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// The Z in the name is the JNI code for a boolean parameter, so the delegate takes a bool
        /// third argument rather than a handle.
        /// </summary>
        static Delegate GetSetWifiOnly_ZHandler()
        {
            if (cb_setWifiOnly_Z == null)
                cb_setWifiOnly_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_SetWifiOnly_Z);
            return cb_setWifiOnly_Z;
        }

        /// <summary>
        /// The flag is a primitive and arrives as a plain bool, so only the receiver needs a peer
        /// lookup.
        /// </summary>
        static void n_SetWifiOnly_Z(IntPtr jnienv, IntPtr native__this, bool isWifiOnlyEnabled)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetWifiOnly(isWifiOnlyEnabled);
        }

#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// Builds the unregisterNetworkCallbacks connector once, with an Action delegate for the
        /// void result.
        /// </summary>
        static Delegate GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler()
        {
            if (cb_unregisterNetworkCallbacks_Landroid_content_Context_ == null)
                cb_unregisterNetworkCallbacks_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_UnregisterNetworkCallbacks_Landroid_content_Context_);
            return cb_unregisterNetworkCallbacks_Landroid_content_Context_;
        }

        /// <summary>
        /// Wraps the receiver and context without taking ownership, then calls the virtual
        /// UnregisterNetworkCallbacks.
        /// </summary>
        static void n_UnregisterNetworkCallbacks_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_context)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, JniHandleOwnership.DoNotTransfer);
            __this.UnregisterNetworkCallbacks(context);
        }

#pragma warning restore 0169

#pragma warning disable 0169
        /// <summary>
        /// The delegate takes only the environment and receiver because updateDnsServers has no
        /// parameters.
        /// </summary>
        static Delegate GetUpdateDnsServersHandler()
        {
            if (cb_updateDnsServers == null)
                cb_updateDnsServers = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_UpdateDnsServers);
            return cb_updateDnsServers;
        }

        /// <summary>
        /// Looks up the peer and calls UpdateDnsServers. There are no arguments to convert and
        /// nothing to return.
        /// </summary>
        static void n_UpdateDnsServers(IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Drataza.Core.Tools.NetworkManagerAbove21 __this = global::Java.Lang.Object.GetObject<global::Org.Drataza.Core.Tools.NetworkManagerAbove21>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.UpdateDnsServers();
        }

#pragma warning restore 0169
        /// <summary>
        /// These are the caches for the remaining connectors. C# allows static fields to be
        /// declared after the methods that use them, and each one stays null until its
        /// Get...Handler first runs.
        /// </summary>
        static Delegate cb_getProxyPort_Landroid_content_Context_;
        static Delegate cb_hasHttpProxy_Landroid_content_Context_;
        static Delegate cb_isCurrentlyConnected_Landroid_content_Context_;
        static Delegate cb_registerNetworkCallbacks_Landroid_content_Context_;
        static Delegate cb_setWifiOnly_Z;
        static Delegate cb_unregisterNetworkCallbacks_Landroid_content_Context_;
        static Delegate cb_updateDnsServers;

        /// <summary>
        /// Hides the base class_ref and returns the JNI class handle held by _members for this Java
        /// class.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the base class the shared _members table, so its machinery resolves fields and
        /// methods against this Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Reports the Java class handle of this exact binding type to the base class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Reports the managed type registered in _members, NetworkManagerAbove21 itself, next to
        /// ThresholdClass.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The runtime uses this to wrap a Java object that already exists. The transfer value
        /// tells the base class whether to take over that reference.
        /// </summary>
        protected NetworkManagerAbove21(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// This one table is used by every member. It ties the JNI class name to this managed type
        /// and looks up methods by name plus JNI signature, so those strings must match the Java
        /// class exactly.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("org/drataza/core/tools/NetworkManagerAbove21", typeof(NetworkManagerAbove21));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/constructor[@name='NetworkManagerAbove21' and count(parameter)=3 and parameter[1][@type='org.drataza.core.tools.AndroidPlatformHelper'] and parameter[2][@type='android.net.ConnectivityManager'] and parameter[3][@type='boolean']]"
        [Register(".ctor", "(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", "")]
        public unsafe NetworkManagerAbove21(global::Org.Drataza.Core.Tools.AndroidPlatformHelper helper, global::Android.Net.ConnectivityManager cm, bool wifiOnly) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already set when the Java side created this object and the managed peer
            // is being attached to it. In that case no second Java instance is made.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                // Holds the three constructor arguments in the order of the JNI signature: helper,
                // connectivity manager, flag.
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                // A null helper becomes IntPtr.Zero, which Java sees as null.
                __args[0] = new JniArgumentValue((helper == null) ? IntPtr.Zero : ((global::Java.Lang.Object)helper).Handle);
                __args[1] = new JniArgumentValue((cm == null) ? IntPtr.Zero : ((global::Java.Lang.Object)cm).Handle);
                // The bool is passed as a JNI primitive, with no handle and no keep-alive needed.
                __args[2] = new JniArgumentValue(wifiOnly);
                // Passing this.GetType() lets a managed subclass allocate its own Java type
                // instead of this base class. The returned reference is the new, not yet
                // constructed, Java object.
                var __r = _members.InstanceMethods.StartCreateInstance("(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", this.GetType(), __args);
                // The handle is set before FinishCreateInstance so the peer already exists while
                // the Java constructor runs. TransferLocalRef makes this object take over the
                // local reference.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java constructor on the allocated object, using the same signature and
                // arguments.
                _members.InstanceMethods.FinishCreateInstance("(Lorg/drataza/core/tools/AndroidPlatformHelper;Landroid/net/ConnectivityManager;Z)V", this, __args);
            }
            finally
            {
                // Keeps helper and cm reachable until the JNI calls above return, so the handles
                // copied into __args are not released by collection mid-call.
                global::System.GC.KeepAlive(helper);
                global::System.GC.KeepAlive(cm);
            }
        }

        /// <summary>
        /// Reads the Java getActiveNetwork result through a virtual call, so a Java override is
        /// honoured.
        /// </summary>
        public unsafe virtual global::Android.Net.Network ActiveNetwork
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='getActiveNetwork' and count(parameter)=0]"
            [Register("getActiveNetwork", "()Landroid/net/Network;", "GetGetActiveNetworkHandler")]
            get
            {
                // TransferLocalRef lets the returned wrapper own the local reference, and a Java
                // null result gives a managed null.
                return global::Java.Lang.Object.GetObject<global::Android.Net.Network>(_members.InstanceMethods.InvokeVirtualObjectMethod("getActiveNetwork.()Landroid/net/Network;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Reads getActiveNetworkInfo the same way ActiveNetwork reads getActiveNetwork.
        /// </summary>
        public unsafe virtual global::Android.Net.NetworkInfo ActiveNetworkInfo
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='getActiveNetworkInfo' and count(parameter)=0]"
            [Register("getActiveNetworkInfo", "()Landroid/net/NetworkInfo;", "GetGetActiveNetworkInfoHandler")]
            get
            {
                // The local reference is taken over in the same way, so there is nothing for the
                // caller to free.
                return global::Java.Lang.Object.GetObject<global::Android.Net.NetworkInfo>(_members.InstanceMethods.InvokeVirtualObjectMethod("getActiveNetworkInfo.()Landroid/net/NetworkInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='getProxyHost' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register("getProxyHost", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetProxyHost_Landroid_content_Context_Handler")]
        public unsafe virtual string GetProxyHost(global::Android.Content.Context context)
        {
            // The try/finally exists so the context is kept alive in every case, including when
            // the Java call throws.
            try
            {
                // One slot is enough for the single Context parameter.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null context is sent as Java null, and the Java method decides how to handle
                // it.
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // The key string joins the method name and JNI signature with a dot. The result is
                // a raw local reference to a Java string.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("getProxyHost.(Landroid/content/Context;)Ljava/lang/String;", this, __args);
                // Copies the Java string into a managed string and takes over the local reference,
                // so it is released here.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the context reachable until after the JNI call, so its handle in __args
                // stays valid.
                global::System.GC.KeepAlive(context);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='getProxyPort' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register("getProxyPort", "(Landroid/content/Context;)I", "GetGetProxyPort_Landroid_content_Context_Handler")]
        public unsafe virtual int GetProxyPort(global::Android.Content.Context context)
        {
            // Follows the same argument setup as GetProxyHost, but the call returns a primitive.
            try
            {
                // Reserves one stack slot for the Context argument.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null context is sent as Java null.
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // The Java int comes back directly, with no handle to convert or free.
                return _members.InstanceMethods.InvokeVirtualInt32Method("getProxyPort.(Landroid/content/Context;)I", this, __args);
            }
            finally
            {
                // Keeps the context alive for the duration of the call.
                global::System.GC.KeepAlive(context);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='hasHttpProxy' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register("hasHttpProxy", "(Landroid/content/Context;)Z", "GetHasHttpProxy_Landroid_content_Context_Handler")]
        public unsafe virtual bool HasHttpProxy(global::Android.Content.Context context)
        {
            // Forwards to Java hasHttpProxy, guarding the context for the whole call.
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // Returns the Java boolean as a C# bool.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod("hasHttpProxy.(Landroid/content/Context;)Z", this, __args);
            }
            finally
            {
                // Keeps the context reachable until the JNI call has returned.
                global::System.GC.KeepAlive(context);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='isCurrentlyConnected' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register("isCurrentlyConnected", "(Landroid/content/Context;)Z", "GetIsCurrentlyConnected_Landroid_content_Context_Handler")]
        public unsafe virtual bool IsCurrentlyConnected(global::Android.Content.Context context)
        {
            // Forwards to Java isCurrentlyConnected, using the same context handling as
            // HasHttpProxy.
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // The method is looked up by name and signature and its boolean result returned.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod("isCurrentlyConnected.(Landroid/content/Context;)Z", this, __args);
            }
            finally
            {
                // Keeps the context alive through the call.
                global::System.GC.KeepAlive(context);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='registerNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register("registerNetworkCallbacks", "(Landroid/content/Context;)V", "GetRegisterNetworkCallbacks_Landroid_content_Context_Handler")]
        public unsafe virtual void RegisterNetworkCallbacks(global::Android.Content.Context context)
        {
            // Forwards to Java registerNetworkCallbacks with one Context argument.
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // Uses a void invoke because the Java method returns nothing.
                _members.InstanceMethods.InvokeVirtualVoidMethod("registerNetworkCallbacks.(Landroid/content/Context;)V", this, __args);
            }
            finally
            {
                // Keeps the context reachable until the call completes.
                global::System.GC.KeepAlive(context);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='setWifiOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register("setWifiOnly", "(Z)V", "GetSetWifiOnly_ZHandler")]
        public unsafe virtual void SetWifiOnly(bool isWifiOnlyEnabled)
        {
            // There is no try/finally because the only argument is a primitive and no object needs
            // keeping alive.
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(isWifiOnlyEnabled);
            // Calls Java setWifiOnly with the flag. Any state change happens on the Java side.
            _members.InstanceMethods.InvokeVirtualVoidMethod("setWifiOnly.(Z)V", this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='unregisterNetworkCallbacks' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register("unregisterNetworkCallbacks", "(Landroid/content/Context;)V", "GetUnregisterNetworkCallbacks_Landroid_content_Context_Handler")]
        public unsafe virtual void UnregisterNetworkCallbacks(global::Android.Content.Context context)
        {
            // Forwards to Java unregisterNetworkCallbacks, mirroring RegisterNetworkCallbacks.
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // Uses a void invoke with the single Context argument.
                _members.InstanceMethods.InvokeVirtualVoidMethod("unregisterNetworkCallbacks.(Landroid/content/Context;)V", this, __args);
            }
            finally
            {
                // Keeps the context alive until the call returns.
                global::System.GC.KeepAlive(context);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='NetworkManagerAbove21']/method[@name='updateDnsServers' and count(parameter)=0]"
        [Register("updateDnsServers", "()V", "GetUpdateDnsServersHandler")]
        public unsafe virtual void UpdateDnsServers()
        {
            // Passes null for the argument pointer because updateDnsServers takes no parameters.
            _members.InstanceMethods.InvokeVirtualVoidMethod("updateDnsServers.()V", this, null);
        }

    }
}
