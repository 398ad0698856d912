/*
 * Exposes Java classes from the library's interactive and authorization packages to C# as managed
 * peers. Each peer forwards property reads and method calls over JNI to the Java object it wraps.
 * Every class keeps one static JniPeerMembers table, keyed by its Java class name, that resolves
 * the JNI class and the encoded "name.signature" member strings used by each call. Returned Java
 * references come back as local references and are wrapped or converted before being handed to
 * callers. Public constructors build the Java object in two steps: StartCreateInstance, then
 * SetHandle, then FinishCreateInstance. Only RequestSourceContextWrapper and AuthorizationActivity
 * can be subclassed, and RequestSourceContextWrapper adds native callbacks so that Java calls can
 * reach managed overrides.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Interactive {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceContextWrapper']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/interactive/RequestSourceContextWrapper", DoNotGenerateAcw=true)]
	public class RequestSourceContextWrapper : global::Java.Lang.Object, global::Com.Amazon.Identity.Auth.Device.Interactive.IRequestSource {
		/// <summary>
		/// Holds the JNI lookup state for this class, keyed by its Java class name and shared by
		/// all instances. Every getter, method and constructor below resolves its JNI method ID
		/// through this field.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/amazon/identity/auth/device/interactive/RequestSourceContextWrapper", typeof(RequestSourceContextWrapper));

		/// <summary>
		/// Returns the global JNI class reference held by _members. It uses `new` because the base
		/// Java.Lang.Object has a member of the same name, and without `new` callers would see the
		/// base class's reference.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands this class's member table to the Java.Lang.Object base, so inherited JNI calls
		/// resolve against the RequestSourceContextWrapper Java class and not the base object
		/// class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's JNI class handle to the base type, which compares it with the
		/// instance's actual class when choosing between virtual and non-virtual JNI calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type bound to the Java class. An instance whose runtime type differs
		/// from this one is treated as a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance without creating a new one. The runtime uses it when a
		/// Java reference of this class reaches managed code, and the transfer value decides
		/// whether the wrapper takes ownership of the passed reference.
		/// </summary>
		protected RequestSourceContextWrapper (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Caches the marshalling delegate for getBackingObject so it is built once and then reused
		/// for every later registration.
		/// </summary>
		static Delegate cb_getBackingObject;
#pragma warning disable 0169
		static Delegate GetGetBackingObjectHandler ()
		{
			if (cb_getBackingObject == null)
				cb_getBackingObject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBackingObject);
			return cb_getBackingObject;
		}

		/// <summary>
		/// Receives Java calls to getBackingObject on a managed subclass instance. jnienv is the
		/// calling thread's JNI environment and native__this is the Java object being called.
		/// </summary>
		static IntPtr n_GetBackingObject (IntPtr jnienv, IntPtr native__this)
		{
			// Finds or creates the managed peer for the Java receiver. DoNotTransfer is used
			// because the JVM still owns native__this, and the wrapper must not delete it.
			global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Reads the managed (possibly overridden) property and returns a new local reference
			// to its Java object for the JVM to own. A null result goes back to Java as null.
			return JNIEnv.ToLocalJniHandle (__this.BackingObject);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual so that subclasses can replace the Java method's behaviour. An override becomes
		/// reachable from Java through n_GetBackingObject.
		/// </summary>
		public unsafe virtual global::Java.Lang.Object BackingObject {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceContextWrapper']/method[@name='getBackingObject' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBackingObject", "()Ljava/lang/Object;", "GetGetBackingObjectHandler")]
			get {
				// InvokeVirtualObjectMethod picks virtual or non-virtual dispatch according to
				// whether `this` is a managed subclass. A subclass override that calls
				// base.BackingObject therefore runs the Java implementation instead of looping
				// back through n_GetBackingObject. TransferLocalRef hands the returned local
				// reference to the wrapper, which then releases it, and a null handle yields null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBackingObject.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getContext, filled on first use in the same way as
		/// cb_getBackingObject.
		/// </summary>
		static Delegate cb_getContext;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the Context property's Register attribute. On first call it creates the
		/// delegate from n_GetContext and returns the cached one afterwards.
		/// </summary>
		static Delegate GetGetContextHandler ()
		{
			if (cb_getContext == null)
				cb_getContext = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetContext);
			return cb_getContext;
		}

		/// <summary>
		/// Java-to-managed bridge for getContext. It wraps the receiver without taking ownership,
		/// reads Context, and returns a fresh local reference.
		/// </summary>
		static IntPtr n_GetContext (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceContextWrapper']/constructor[@name='RequestSourceContextWrapper' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe RequestSourceContextWrapper (global::Android.Content.Context context) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the runtime activates this managed peer for a Java object that already exists,
			// for example one constructed on the Java side, Handle is already set. Returning here
			// avoids allocating a second Java object.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// The finally block makes sure context stays reachable even when creation throws.
			try {
				// One JNI argument slot on the stack, matching the single Context parameter in the
				// "(Landroid/content/Context;)V" signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as a null reference, so the Java constructor
				// decides how to handle it.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Passes the runtime type so that a managed subclass gets an instance of its own
				// registered Java type instead of plain RequestSourceContextWrapper. The
				// constructor itself has not run yet.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", ((object) this).GetType (), __args);
				// Binds the new Java object to this wrapper before the Java constructor runs, so
				// callbacks made during construction can find the managed peer. TransferLocalRef
				// lets the wrapper take over and release the local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same argument array. It must come after
				// SetHandle, because it operates on the handle set there.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the managed context wrapper alive until the JNI calls return. Otherwise it
				// could be finalized and its handle released while the raw handle in __args is
				// still in use.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Bound to getContext. An override is served to Java through n_GetContext.
		/// </summary>
		public unsafe virtual global::Android.Content.Context Context {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceContextWrapper']/method[@name='getContext' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getContext", "()Landroid/content/Context;", "GetGetContextHandler")]
			get {
				// Same dispatch and ownership handling as BackingObject, typed as an Android
				// Context. A null Java result returns null.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getContext.()Landroid/content/Context;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getInteractiveState.
		/// </summary>
		static Delegate cb_getInteractiveState;
#pragma warning disable 0169
		/// <summary>
		/// Connector that builds the getInteractiveState callback delegate once and reuses it.
		/// </summary>
		static Delegate GetGetInteractiveStateHandler ()
		{
			if (cb_getInteractiveState == null)
				cb_getInteractiveState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInteractiveState);
			return cb_getInteractiveState;
		}

		/// <summary>
		/// Bridge for Java calls to getInteractiveState on a managed subclass. The interface value
		/// is returned to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetInteractiveState (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer of the Java receiver without taking ownership of
			// native__this.
			global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InteractiveState);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the IInteractiveState interface type. GetObject produces an object implementing
		/// that interface for the returned Java reference, or null when Java returns null.
		/// </summary>
		public unsafe virtual global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState InteractiveState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceContextWrapper']/method[@name='getInteractiveState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInteractiveState", "()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", "GetGetInteractiveStateHandler")]
			get {
				// The encoded member names the Java return type InteractiveState, which must match
				// the Java method exactly or the method lookup fails.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getInteractiveState.()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the boolean isHookNeededOnUIResume callback.
		/// </summary>
		static Delegate cb_isHookNeededOnUIResume;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PP_Z describes a callback that takes only the environment and receiver
		/// pointers and returns a JNI boolean.
		/// </summary>
		static Delegate GetIsHookNeededOnUIResumeHandler ()
		{
			if (cb_isHookNeededOnUIResume == null)
				cb_isHookNeededOnUIResume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsHookNeededOnUIResume);
			return cb_isHookNeededOnUIResume;
		}

		/// <summary>
		/// Returns the managed value directly, because a primitive boolean needs no local reference
		/// or ownership handling.
		/// </summary>
		static bool n_IsHookNeededOnUIResume (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.IsHookNeededOnUIResume;
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual wrapper over the Java boolean getter. Subclass overrides are reachable from Java
		/// through n_IsHookNeededOnUIResume.
		/// </summary>
		public unsafe virtual bool IsHookNeededOnUIResume {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceContextWrapper']/method[@name='isHookNeededOnUIResume' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isHookNeededOnUIResume", "()Z", "GetIsHookNeededOnUIResumeHandler")]
			get {
				// Takes null arguments because the Java method has no parameters, and it returns
				// the JNI boolean as a C# bool.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isHookNeededOnUIResume.()Z", this, null);
			}
		}

		/// <summary>
		/// Delegate cache for the onStartRequest callback. The name encodes the Java parameter type
		/// so that overloads would not clash.
		/// </summary>
		static Delegate cb_onStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPL_V describes a callback with one object argument and no return value,
		/// matching onStartRequest(InteractiveRequestRecord).
		/// </summary>
		static Delegate GetOnStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Handler ()
		{
			if (cb_onStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_ == null)
				cb_onStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_);
			return cb_onStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_;
		}

		/// <summary>
		/// Called by Java when onStartRequest is invoked on a managed subclass instance.
		/// native_request is the Java record argument.
		/// </summary>
		static void n_OnStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_ (IntPtr jnienv, IntPtr native__this, IntPtr native_request)
		{
			global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.RequestSourceContextWrapper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming record without taking ownership, because the JVM owns the
			// argument reference. A null Java argument becomes null.
			global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord> (native_request, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the managed method, which may be an override. If the override calls
			// the base method, it reaches the Java implementation through OnStartRequest below.
			__this.OnStartRequest (request);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceContextWrapper']/method[@name='onStartRequest' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord']]"
		[global::Android.Runtime.Register ("onStartRequest", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", "GetOnStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Handler")]
		public unsafe virtual void OnStartRequest (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request)
		{
			// The try/finally keeps request reachable until the Java call returns.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null request is forwarded to Java as a null reference.
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				// Virtual-aware dispatch, as in the getters, so that a base call from an override
				// reaches the Java onStartRequest.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStartRequest.(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", this, __args);
			} finally {
				// Keeps the request wrapper from being collected while its raw handle sits in
				// __args.
				global::System.GC.KeepAlive (request);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentActivityWrapper']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/interactive/RequestSourceFragmentActivityWrapper", DoNotGenerateAcw=true)]
	public sealed class RequestSourceFragmentActivityWrapper : global::Java.Lang.Object, global::Com.Amazon.Identity.Auth.Device.Interactive.IRequestSource {
		/// <summary>
		/// Member table for the RequestSourceFragmentActivityWrapper Java class. It is shared by
		/// every wrapper of this sealed type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/amazon/identity/auth/device/interactive/RequestSourceFragmentActivityWrapper", typeof(RequestSourceFragmentActivityWrapper));

		/// <summary>
		/// Global JNI class reference for this Java class, hiding the base member of the same name.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the base Java.Lang.Object machinery at this class's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// JNI class handle used by the base type for dispatch decisions.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type bound to this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor is internal and only wraps an existing Java reference. Managed code
		/// therefore gets instances of this type only from Java, for example as values returned
		/// over JNI.
		/// </summary>
		internal RequestSourceFragmentActivityWrapper (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Not virtual and with no connector in its Register attribute, because the class is sealed
		/// and no managed override can exist.
		/// </summary>
		public unsafe global::Java.Lang.Object BackingObject {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentActivityWrapper']/method[@name='getBackingObject' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBackingObject", "()Ljava/lang/Object;", "")]
			get {
				// InvokeAbstractObjectMethod always makes a virtual JNI call, so the Java object's
				// own implementation of getBackingObject runs. The returned local reference is
				// adopted and released by the wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getBackingObject.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads getContext from the wrapped Java object. A null Java result gives null.
		/// </summary>
		public unsafe global::Android.Content.Context Context {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentActivityWrapper']/method[@name='getContext' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getContext", "()Landroid/content/Context;", "")]
			get {
				// Same virtual call and local-reference handling as BackingObject, with the result
				// typed as an Android Context.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getContext.()Landroid/content/Context;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Exposes getInteractiveState as an IInteractiveState.
		/// </summary>
		public unsafe global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState InteractiveState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentActivityWrapper']/method[@name='getInteractiveState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInteractiveState", "()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", "")]
			get {
				// The JNI signature names the Java InteractiveState return type. The result is
				// wrapped as the managed interface.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getInteractiveState.()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Calls isHookNeededOnUIResume on the wrapped Java object and returns its boolean without
		/// any reference handling.
		/// </summary>
		public unsafe bool IsHookNeededOnUIResume {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentActivityWrapper']/method[@name='isHookNeededOnUIResume' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isHookNeededOnUIResume", "()Z", "")]
			get {
				// No argument array is passed because the Java method takes none.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isHookNeededOnUIResume.()Z", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentActivityWrapper']/method[@name='onStartRequest' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord']]"
		[global::Android.Runtime.Register ("onStartRequest", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", "")]
		public unsafe void OnStartRequest (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request)
		{
			// Forwards the request to the Java object's onStartRequest, keeping the wrapper alive
			// during the call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes a null request to Java as null.
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				// Always dispatches virtually to the Java implementation, since there are no
				// managed overrides to route around.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onStartRequest.(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", this, __args);
			} finally {
				// Prevents the request wrapper from being finalized before the JNI call completes.
				global::System.GC.KeepAlive (request);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentWrapper']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/interactive/RequestSourceFragmentWrapper", DoNotGenerateAcw=true)]
	public sealed class RequestSourceFragmentWrapper : global::Java.Lang.Object, global::Com.Amazon.Identity.Auth.Device.Interactive.IRequestSource {
		/// <summary>
		/// Member table for the RequestSourceFragmentWrapper Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/amazon/identity/auth/device/interactive/RequestSourceFragmentWrapper", typeof(RequestSourceFragmentWrapper));

		/// <summary>
		/// Global JNI class reference from the member table.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Makes inherited members resolve against RequestSourceFragmentWrapper.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// JNI class handle reported to the base type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type reported to the base type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java RequestSourceFragmentWrapper. Unlike the activity and
		/// support-fragment wrappers, this class also has a public constructor.
		/// </summary>
		internal RequestSourceFragmentWrapper (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentWrapper']/constructor[@name='RequestSourceFragmentWrapper' and count(parameter)=1 and parameter[1][@type='android.app.Fragment']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Fragment;)V", "")]
		public unsafe RequestSourceFragmentWrapper (global::Android.App.Fragment fragment) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the peer is being activated for a Java object that already
			// exists.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// Creates the Java wrapper around a platform Fragment.
			try {
				// One slot for the single Fragment argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object reaches its Handle. A null fragment becomes a Java
				// null, which is accepted or rejected by the Java constructor.
				__args [0] = new JniArgumentValue ((fragment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fragment).Handle);
				// Allocates the Java object of this sealed type using the
				// "(Landroid/app/Fragment;)V" constructor signature.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/app/Fragment;)V", ((object) this).GetType (), __args);
				// Adopts the new object's local reference as this wrapper's handle before
				// construction finishes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the handle bound by SetHandle.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/app/Fragment;)V", this, __args);
			} finally {
				// Keeps the fragment wrapper alive until the JNI constructor call has returned.
				global::System.GC.KeepAlive (fragment);
			}
		}

		/// <summary>
		/// Reads getBackingObject on the wrapped Java object.
		/// </summary>
		public unsafe global::Java.Lang.Object BackingObject {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentWrapper']/method[@name='getBackingObject' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBackingObject", "()Ljava/lang/Object;", "")]
			get {
				// Virtual call, then the wrapper adopts the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getBackingObject.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads getContext on the wrapped Java object.
		/// </summary>
		public unsafe global::Android.Content.Context Context {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentWrapper']/method[@name='getContext' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getContext", "()Landroid/content/Context;", "")]
			get {
				// A null handle from Java yields a null Context.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getContext.()Landroid/content/Context;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads getInteractiveState on the wrapped Java object.
		/// </summary>
		public unsafe global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState InteractiveState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentWrapper']/method[@name='getInteractiveState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInteractiveState", "()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getInteractiveState.()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Boolean getter with no reference handling.
		/// </summary>
		public unsafe bool IsHookNeededOnUIResume {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentWrapper']/method[@name='isHookNeededOnUIResume' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isHookNeededOnUIResume", "()Z", "")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isHookNeededOnUIResume.()Z", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceFragmentWrapper']/method[@name='onStartRequest' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord']]"
		[global::Android.Runtime.Register ("onStartRequest", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", "")]
		public unsafe void OnStartRequest (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request)
		{
			// Forwards onStartRequest with the request's handle, or null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				// Always a virtual JNI call on the wrapped object.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onStartRequest.(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", this, __args);
			} finally {
				// Keeps request reachable until the call returns.
				global::System.GC.KeepAlive (request);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceSupportFragmentWrapper']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/interactive/RequestSourceSupportFragmentWrapper", DoNotGenerateAcw=true)]
	public sealed class RequestSourceSupportFragmentWrapper : global::Java.Lang.Object, global::Com.Amazon.Identity.Auth.Device.Interactive.IRequestSource {
		/// <summary>
		/// Member table for the RequestSourceSupportFragmentWrapper Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/amazon/identity/auth/device/interactive/RequestSourceSupportFragmentWrapper", typeof(RequestSourceSupportFragmentWrapper));

		/// <summary>
		/// Global JNI class reference for this class.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Routes inherited JNI lookups to this class's table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// JNI class handle for the base type's dispatch checks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type for the base type's dispatch checks.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// As with the activity wrapper, there is no public constructor, so instances only come
		/// from Java references.
		/// </summary>
		internal RequestSourceSupportFragmentWrapper (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Reads getBackingObject from the wrapped Java object.
		/// </summary>
		public unsafe global::Java.Lang.Object BackingObject {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceSupportFragmentWrapper']/method[@name='getBackingObject' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBackingObject", "()Ljava/lang/Object;", "")]
			get {
				// The wrapper adopts and releases the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getBackingObject.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads getContext from the wrapped Java object.
		/// </summary>
		public unsafe global::Android.Content.Context Context {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceSupportFragmentWrapper']/method[@name='getContext' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getContext", "()Landroid/content/Context;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getContext.()Landroid/content/Context;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads getInteractiveState as the managed interface type.
		/// </summary>
		public unsafe global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState InteractiveState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceSupportFragmentWrapper']/method[@name='getInteractiveState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getInteractiveState", "()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getInteractiveState.()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Boolean getter forwarded to Java.
		/// </summary>
		public unsafe bool IsHookNeededOnUIResume {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceSupportFragmentWrapper']/method[@name='isHookNeededOnUIResume' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isHookNeededOnUIResume", "()Z", "")]
			get {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isHookNeededOnUIResume.()Z", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='RequestSourceSupportFragmentWrapper']/method[@name='onStartRequest' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord']]"
		[global::Android.Runtime.Register ("onStartRequest", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", "")]
		public unsafe void OnStartRequest (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request)
		{
			// Forwards onStartRequest to the Java object.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				// Virtual call with one argument. A null request arrives in Java as null.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onStartRequest.(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", this, __args);
			} finally {
				// Holds the request wrapper alive across the JNI call.
				global::System.GC.KeepAlive (request);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='WorkflowFragment']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/interactive/WorkflowFragment", DoNotGenerateAcw=true)]
	public sealed class WorkflowFragment : global::Android.App.Fragment {
		/// <summary>
		/// Member table for the WorkflowFragment Java class, which extends the platform Fragment.
		/// The nested InterfaceConsts class also reads the TAG_ID field through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/amazon/identity/auth/device/interactive/WorkflowFragment", typeof(WorkflowFragment));

		/// <summary>
		/// Global class reference, hiding the Fragment base's class_ref.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Replaces the Fragment base's member table so calls resolve against WorkflowFragment.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// JNI class handle reported to the Fragment base.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type reported to the Fragment base.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java WorkflowFragment. It is internal, so outside code wraps instances
		/// only through the runtime.
		/// </summary>
		internal WorkflowFragment (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='WorkflowFragment']/constructor[@name='WorkflowFragment' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe WorkflowFragment () : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the runtime is activating this peer for a Java object that
			// already exists.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// The finally block is empty because the no-argument constructor has nothing to keep
			// alive.
			try {
				// Uses the "()V" constructor with a null argument array.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// Takes ownership of the new Java object's local reference as this peer's handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor after the handle is bound.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Typed as a plain Java.Lang.Object because the Java getter returns java.lang.Object.
		/// Callers must cast or convert the result themselves.
		/// </summary>
		public unsafe global::Java.Lang.Object ApplicationContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='WorkflowFragment']/method[@name='getApplicationContext' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getApplicationContext", "()Ljava/lang/Object;", "")]
			get {
				// Virtual JNI call. The returned local reference is adopted, and a null result
				// gives null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getApplicationContext.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Also returned as Java.Lang.Object, matching the "()Ljava/lang/Object;" signature, and
		/// not as an Activity.
		/// </summary>
		public unsafe global::Java.Lang.Object ParentActivity {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='WorkflowFragment']/method[@name='getParentActivity' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getParentActivity", "()Ljava/lang/Object;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getParentActivity.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Exposes Java getState as IInteractiveState, wrapping the returned reference.
		/// </summary>
		public unsafe global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState State {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='WorkflowFragment']/method[@name='getState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getState", "()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getState.()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='WorkflowFragment']/method[@name='getFragment' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[global::Android.Runtime.Register ("getFragment", "(Landroid/os/Bundle;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object GetFragment (global::Android.OS.Bundle fragmentWrapper)
		{
			// The try/finally keeps the Bundle argument reachable during the call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Bundle is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((fragmentWrapper == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fragmentWrapper).Handle);
				// Calls getFragment with the Bundle and receives the result as a local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getFragment.(Landroid/os/Bundle;)Ljava/lang/Object;", this, __args);
				// Wraps the result as Java.Lang.Object and takes over its local reference. A null
				// result gives null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the Bundle wrapper alive until after the JNI call.
				global::System.GC.KeepAlive (fragmentWrapper);
			}
		}

		/// <summary>
		/// Holds the Java class's static TAG_ID constant. It reuses the outer WorkflowFragment
		/// _members table to reach it.
		/// </summary>
		public static class InterfaceConsts {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/class[@name='WorkflowFragment']/field[@name='TAG_ID' and count(parameter)=0]"
			[global::Android.Runtime.Register ("TAG_ID")]
			public static string TagId {
				get {
					// Reads the static String field on every access. JNIEnv.GetString converts it
					// to a .NET string and releases the local reference, and a null field yields
					// null.
					return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("TAG_ID.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

		}
	}
}

namespace Com.Amazon.Identity.Auth.Device.Authorization {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationActivity']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/AuthorizationActivity", DoNotGenerateAcw=true)]
	public class AuthorizationActivity : global::Android.App.Activity {
		/// <summary>
		/// Member table for the AuthorizationActivity Java class, a platform Activity subclass. The
		/// class is not sealed, so it can be subclassed.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/amazon/identity/auth/device/authorization/AuthorizationActivity", typeof(AuthorizationActivity));

		/// <summary>
		/// Global JNI class reference for AuthorizationActivity, hiding the Activity base's member.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Makes inherited Activity members resolve against this class's table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// JNI class handle used by the base type to choose virtual or non-virtual calls for
		/// managed subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type used to recognise subclass instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected handle constructor so that the runtime, and any subclass, can wrap an existing
		/// Java instance.
		/// </summary>
		protected AuthorizationActivity (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='AuthorizationActivity']/constructor[@name='AuthorizationActivity' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AuthorizationActivity () : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips allocation when this peer is being created for an existing Java activity
			// instance.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				// The runtime type is passed so that a managed subclass gets its own Java type.
				// The Java no-argument constructor then runs in FinishCreateInstance, after
				// SetHandle binds the handle.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
