/*
 * Wraps a Java provisioning-manager class so .NET code can call it through JNI, and so Java can
 * call back into managed subclasses that override its members. A managed call packs its arguments
 * into a stack array of JNI values and asks the shared `_members` table to run the Java method
 * named by a "name.signature" key. It then wraps any returned local reference as a managed object.
 * In the other direction, each overridable member has a handler getter that lazily builds and
 * caches a delegate to a static `n_` method. That method turns raw handles back into wrappers and
 * calls the virtual member. Instances come from `GetInstance` or from the runtime through the
 * handle constructor.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Melsarel.Provisioning {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']"
	[global::Android.Runtime.Register ("com/melsarel/provisioning/ESPProvisionManager", DoNotGenerateAcw=true)]
	public class ESPProvisionManager : global::Java.Lang.Object {
		/// <summary>
		/// Holds the Java class binding for this type and caches its method IDs, keyed by strings
		/// such as "stopBleScan.()V". Every bound call below goes through this one static table, so
		/// each key must exactly match a Java name and JNI signature.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/melsarel/provisioning/ESPProvisionManager", typeof (ESPProvisionManager));

		/// <summary>
		/// Exposes the raw JNI class handle, taken from the same peer table as the calls use. `new`
		/// hides the base class member of the same name, so code that uses this type sees this
		/// class rather than java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Returns the handle held by `_members` without creating a new reference, so
				// callers must not delete it.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and editor, because this override is plumbing for the interop
		/// layer rather than part of the provisioning API.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this class's table makes base `Java.Lang.Object` operations resolve
			// members against this Java class, not against java.lang.Object.
			get { return _members; }
		}

		/// <summary>
		/// Hidden from normal use. The interop layer reads it together with `ThresholdType` to
		/// compare an instance against this exact bound class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Gives the same JNI class handle as `class_ref`, so both views of the class stay
			// consistent.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hidden from tooling like the other threshold member.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type tied to the peer table. This lets the runtime tell a plain
			// `ESPProvisionManager` apart from a managed subclass of it.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object. `transfer` says whether this
		/// wrapper takes ownership of `javaReference` or only borrows it, which decides who
		/// releases the JNI reference.
		/// </summary>
		protected ESPProvisionManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached callback for the `EspDevice` getter. It starts null and is built on first
		/// request, then reused for every later registration.
		/// </summary>
		static Delegate cb_getEspDevice;
		/// <summary>
		/// The `Register` attribute on `EspDevice` names this getter as its connector. The runtime
		/// calls it when a managed subclass overrides the property, so that Java calls to
		/// getEspDevice reach managed code.
		/// </summary>
		static Delegate GetGetEspDeviceHandler ()
		{
			// The delegate is built only the first time; later calls return the cached instance,
			// so repeated registration does not allocate new wrappers.
			if (cb_getEspDevice == null)
				cb_getEspDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEspDevice);
			// Returns the shared delegate that Java invokes through `n_GetEspDevice`.
			return cb_getEspDevice;
		}

		/// <summary>
		/// Entry point for Java calling getEspDevice on an object whose managed type overrides
		/// `EspDevice`. `jnienv` and `native__this` come from the JNI call.
		/// </summary>
		static IntPtr n_GetEspDevice (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the managed wrapper for the Java `this` without taking ownership, reads the
			// (possibly overridden) property, and converts the result into a new local reference
			// that Java owns after return. A null device becomes a null handle.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).EspDevice);
		}

		/// <summary>
		/// Read-only bridge to the Java getter. There is no setter, so the device can only be
		/// produced on the Java side, for example by `CreateESPDevice`.
		/// </summary>
		public unsafe virtual global::Com.Melsarel.Provisioning.ESPDevice EspDevice {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='getEspDevice' and count(parameter)=0]"
			[Register ("getEspDevice", "()Lcom/melsarel/provisioning/ESPDevice;", "GetGetEspDeviceHandler")]
			get {
				// The key is the Java method name, then a dot, then its JNI signature: no
				// parameters, and a return of the device class.
				const string __id = "getEspDevice.()Lcom/melsarel/provisioning/ESPDevice;";

				// Passing null for the arguments is valid because the method takes none. The call
				// is virtual, so a Java subclass override still runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// `TransferLocalRef` hands the returned local reference to the wrapper, which
				// releases it. A null reference from Java yields a null managed result.
				return global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback for `CreateESPDevice`. The long name encodes the parameter types, so
		/// each overload has its own field.
		/// </summary>
		static Delegate cb_createESPDevice_Lcom_melsarel_provisioning_ESPConstants_TransportType_Lcom_melsarel_provisioning_ESPConstants_SecurityType_;
		/// <summary>
		/// Connector named in the `Register` attribute of `CreateESPDevice`, used only when a
		/// managed subclass overrides that method.
		/// </summary>
		static Delegate GetCreateESPDevice_Lcom_melsarel_provisioning_ESPConstants_TransportType_Lcom_melsarel_provisioning_ESPConstants_SecurityType_Handler ()
		{
			// The marshaller type `_JniMarshal_PPLL_L` matches the callback's shape: environment
			// and `this` pointers, two object arguments, and an object return.
			if (cb_createESPDevice_Lcom_melsarel_provisioning_ESPConstants_TransportType_Lcom_melsarel_provisioning_ESPConstants_SecurityType_ == null)
				cb_createESPDevice_Lcom_melsarel_provisioning_ESPConstants_TransportType_Lcom_melsarel_provisioning_ESPConstants_SecurityType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_CreateESPDevice_Lcom_melsarel_provisioning_ESPConstants_TransportType_Lcom_melsarel_provisioning_ESPConstants_SecurityType_);
			// Returns the cached delegate, building it on first call.
			return cb_createESPDevice_Lcom_melsarel_provisioning_ESPConstants_TransportType_Lcom_melsarel_provisioning_ESPConstants_SecurityType_;
		}

		/// <summary>
		/// Java-to-managed path for createESPDevice. The two enum arguments arrive as raw handles
		/// borrowed from the Java caller.
		/// </summary>
		static IntPtr n_CreateESPDevice_Lcom_melsarel_provisioning_ESPConstants_TransportType_Lcom_melsarel_provisioning_ESPConstants_SecurityType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_transportType, IntPtr native_securityType)
		{
			// `DoNotTransfer` keeps ownership with Java; the wrapper must not free the caller's
			// references.
			global::Com.Melsarel.Provisioning.ESPProvisionManager __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each enum handle is mapped to its managed wrapper type. A null handle maps to null.
			global::Com.Melsarel.Provisioning.ESPConstants.TransportType transportType = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPConstants.TransportType> (native_transportType, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.ESPConstants.SecurityType securityType = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPConstants.SecurityType> (native_securityType, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual managed method, so a subclass override runs. The returned
			// device is turned into a fresh local reference for Java.
			return JNIEnv.ToLocalJniHandle (__this.CreateESPDevice (transportType, securityType));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='createESPDevice' and count(parameter)=2 and parameter[1][@type='com.melsarel.provisioning.ESPConstants.TransportType'] and parameter[2][@type='com.melsarel.provisioning.ESPConstants.SecurityType']]"
		[Register ("createESPDevice", "(Lcom/melsarel/provisioning/ESPConstants$TransportType;Lcom/melsarel/provisioning/ESPConstants$SecurityType;)Lcom/melsarel/provisioning/ESPDevice;", "GetCreateESPDevice_Lcom_melsarel_provisioning_ESPConstants_TransportType_Lcom_melsarel_provisioning_ESPConstants_SecurityType_Handler")]
		public unsafe virtual global::Com.Melsarel.Provisioning.ESPDevice CreateESPDevice (global::Com.Melsarel.Provisioning.ESPConstants.TransportType transportType, global::Com.Melsarel.Provisioning.ESPConstants.SecurityType securityType)
		{
			// Calls Java createESPDevice with the given transport and security types and returns
			// the device it builds. The try/finally keeps both argument wrappers reachable until
			// Java has returned.
			try {
				// Two slots, one per parameter. The order must match the signature: slot 0 is
				// transport, slot 1 is security.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null managed argument is sent as a zero handle, which Java sees as null. The
				// Java method decides how to handle that.
				__args [0] = new global::Java.Interop.JniArgumentValue (transportType == null ? IntPtr.Zero : ((global::Java.Lang.Object) transportType).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (securityType == null ? IntPtr.Zero : ((global::Java.Lang.Object) securityType).Handle);
				// Invokes the two-argument overload by its full signature, so it cannot be
				// confused with any other method of the same name.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createESPDevice.(Lcom/melsarel/provisioning/ESPConstants$TransportType;Lcom/melsarel/provisioning/ESPConstants$SecurityType;)Lcom/melsarel/provisioning/ESPDevice;", this, __args);
				// Takes ownership of the returned local reference. Null comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Without these calls the wrappers could be collected during the Java call, and
				// the handles read in the try block could then be released while Java still uses
				// them.
				GC.KeepAlive (transportType);
				GC.KeepAlive (securityType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getInstance", "(Landroid/content/Context;)Lcom/melsarel/provisioning/ESPProvisionManager;", "")]
		public unsafe static global::Com.Melsarel.Provisioning.ESPProvisionManager GetInstance (global::Android.Content.Context context)
		{
			// Static factory that asks the Java side for a manager bound to `context`. Its
			// `Register` attribute gives an empty connector, so it has no callback path and cannot
			// be overridden from managed code.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// `context` is passed by its existing handle. Null is sent as a null Java
				// reference.
				__args [0] = new global::Java.Interop.JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Uses the static-method table rather than an instance, so no manager object needs
				// to exist before this call.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;)Lcom/melsarel/provisioning/ESPProvisionManager;", __args);
				// Wraps the returned Java object. If Java hands back an object that already has a
				// managed wrapper, `GetObject` can reuse it instead of creating a new one.
				return global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context wrapper alive until Java has finished reading its handle.
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached callback for `ScanQRCode`, built lazily like the others.
		/// </summary>
		static Delegate cb_scanQRCode_Landroid_app_Activity_Lcom_melsarel_provisioning_CameraSourcePreview_Lcom_melsarel_provisioning_listeners_QRCodeScanListener_;
		/// <summary>
		/// Connector used when a managed subclass overrides `ScanQRCode`.
		/// </summary>
		static Delegate GetScanQRCode_Landroid_app_Activity_Lcom_melsarel_provisioning_CameraSourcePreview_Lcom_melsarel_provisioning_listeners_QRCodeScanListener_Handler ()
		{
			// `_JniMarshal_PPLLL_V` fits a void callback with three object arguments after the
			// environment and `this` pointers.
			if (cb_scanQRCode_Landroid_app_Activity_Lcom_melsarel_provisioning_CameraSourcePreview_Lcom_melsarel_provisioning_listeners_QRCodeScanListener_ == null)
				cb_scanQRCode_Landroid_app_Activity_Lcom_melsarel_provisioning_CameraSourcePreview_Lcom_melsarel_provisioning_listeners_QRCodeScanListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_ScanQRCode_Landroid_app_Activity_Lcom_melsarel_provisioning_CameraSourcePreview_Lcom_melsarel_provisioning_listeners_QRCodeScanListener_);
			return cb_scanQRCode_Landroid_app_Activity_Lcom_melsarel_provisioning_CameraSourcePreview_Lcom_melsarel_provisioning_listeners_QRCodeScanListener_;
		}

		/// <summary>
		/// Java-to-managed path for scanQRCode. The activity, preview and listener handles are all
		/// borrowed from the Java caller.
		/// </summary>
		static void n_ScanQRCode_Landroid_app_Activity_Lcom_melsarel_provisioning_CameraSourcePreview_Lcom_melsarel_provisioning_listeners_QRCodeScanListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activityContext, IntPtr native_cameraSourcePreview, IntPtr native_qrCodeScanListener)
		{
			global::Com.Melsarel.Provisioning.ESPProvisionManager __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity activityContext = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activityContext, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.CameraSourcePreview cameraSourcePreview = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.CameraSourcePreview> (native_cameraSourcePreview, JniHandleOwnership.DoNotTransfer);
			// The listener is resolved as the managed interface type, so a Java or a managed
			// implementation both arrive as `IQRCodeScanListener`.
			global::Com.Melsarel.Provisioning.Listeners.IQRCodeScanListener qrCodeScanListener = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IQRCodeScanListener> (native_qrCodeScanListener, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method. Any result reaches the caller only through the
			// listener, since the method returns nothing.
			__this.ScanQRCode (activityContext, cameraSourcePreview, qrCodeScanListener);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='scanQRCode' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='com.melsarel.provisioning.CameraSourcePreview'] and parameter[3][@type='com.melsarel.provisioning.listeners.QRCodeScanListener']]"
		[Register ("scanQRCode", "(Landroid/app/Activity;Lcom/melsarel/provisioning/CameraSourcePreview;Lcom/melsarel/provisioning/listeners/QRCodeScanListener;)V", "GetScanQRCode_Landroid_app_Activity_Lcom_melsarel_provisioning_CameraSourcePreview_Lcom_melsarel_provisioning_listeners_QRCodeScanListener_Handler")]
		public unsafe virtual void ScanQRCode (global::Android.App.Activity activityContext, global::Com.Melsarel.Provisioning.CameraSourcePreview cameraSourcePreview, global::Com.Melsarel.Provisioning.Listeners.IQRCodeScanListener qrCodeScanListener)
		{
			// Starts Java QR scanning with an activity, a preview surface and a listener. Results
			// are reported through the listener rather than returned, and all three wrappers are
			// kept alive across the call.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (activityContext == null ? IntPtr.Zero : ((global::Java.Lang.Object) activityContext).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (cameraSourcePreview == null ? IntPtr.Zero : ((global::Java.Lang.Object) cameraSourcePreview).Handle);
				// The interface-typed listener is cast to `Java.Lang.Object` to reach its handle,
				// so it must be a Java-backed object.
				__args [2] = new global::Java.Interop.JniArgumentValue (qrCodeScanListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) qrCodeScanListener).Handle);
				// Void call, so nothing needs to be unwrapped afterwards.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("scanQRCode.(Landroid/app/Activity;Lcom/melsarel/provisioning/CameraSourcePreview;Lcom/melsarel/provisioning/listeners/QRCodeScanListener;)V", this, __args);
			} finally {
				GC.KeepAlive (activityContext);
				GC.KeepAlive (cameraSourcePreview);
				GC.KeepAlive (qrCodeScanListener);
			}
		}

		/// <summary>
		/// Cached callback for the listener-only BLE search overload.
		/// </summary>
		static Delegate cb_searchBleEspDevices_Lcom_melsarel_provisioning_listeners_BleScanListener_;
		/// <summary>
		/// Connector for overrides of `SearchBleEspDevices(IBleScanListener)`. The prefix overload
		/// has a separate connector.
		/// </summary>
		static Delegate GetSearchBleEspDevices_Lcom_melsarel_provisioning_listeners_BleScanListener_Handler ()
		{
			if (cb_searchBleEspDevices_Lcom_melsarel_provisioning_listeners_BleScanListener_ == null)
				cb_searchBleEspDevices_Lcom_melsarel_provisioning_listeners_BleScanListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SearchBleEspDevices_Lcom_melsarel_provisioning_listeners_BleScanListener_);
			return cb_searchBleEspDevices_Lcom_melsarel_provisioning_listeners_BleScanListener_;
		}

		/// <summary>
		/// Java-to-managed path for the one-argument BLE search.
		/// </summary>
		static void n_SearchBleEspDevices_Lcom_melsarel_provisioning_listeners_BleScanListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bleScannerListener)
		{
			global::Com.Melsarel.Provisioning.ESPProvisionManager __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.Listeners.IBleScanListener bleScannerListener = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IBleScanListener> (native_bleScannerListener, JniHandleOwnership.DoNotTransfer);
			// Calls the one-argument virtual overload, so an override of the prefix overload is
			// not reached from here.
			__this.SearchBleEspDevices (bleScannerListener);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='searchBleEspDevices' and count(parameter)=1 and parameter[1][@type='com.melsarel.provisioning.listeners.BleScanListener']]"
		[Register ("searchBleEspDevices", "(Lcom/melsarel/provisioning/listeners/BleScanListener;)V", "GetSearchBleEspDevices_Lcom_melsarel_provisioning_listeners_BleScanListener_Handler")]
		public unsafe virtual void SearchBleEspDevices (global::Com.Melsarel.Provisioning.Listeners.IBleScanListener bleScannerListener)
		{
			// Starts a Java BLE device search that reports through `bleScannerListener`.
			// `StopBleScan` is the bound way to end it.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (bleScannerListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) bleScannerListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("searchBleEspDevices.(Lcom/melsarel/provisioning/listeners/BleScanListener;)V", this, __args);
			} finally {
				GC.KeepAlive (bleScannerListener);
			}
		}

		/// <summary>
		/// Cached callback for the BLE search overload that takes a name prefix.
		/// </summary>
		static Delegate cb_searchBleEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_BleScanListener_;
		static Delegate GetSearchBleEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_BleScanListener_Handler ()
		{
			if (cb_searchBleEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_BleScanListener_ == null)
				cb_searchBleEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_BleScanListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SearchBleEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_BleScanListener_);
			return cb_searchBleEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_BleScanListener_;
		}

		/// <summary>
		/// Java-to-managed path for the prefix BLE search. The prefix arrives as a Java string
		/// handle.
		/// </summary>
		static void n_SearchBleEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_BleScanListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_prefix, IntPtr native_bleScannerListener)
		{
			global::Com.Melsarel.Provisioning.ESPProvisionManager __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking ownership of the
			// caller's reference. A null handle gives a null string.
			string prefix = JNIEnv.GetString (native_prefix, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.Listeners.IBleScanListener bleScannerListener = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IBleScanListener> (native_bleScannerListener, JniHandleOwnership.DoNotTransfer);
			__this.SearchBleEspDevices (prefix, bleScannerListener);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='searchBleEspDevices' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.melsarel.provisioning.listeners.BleScanListener']]"
		[Register ("searchBleEspDevices", "(Ljava/lang/String;Lcom/melsarel/provisioning/listeners/BleScanListener;)V", "GetSearchBleEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_BleScanListener_Handler")]
		public unsafe virtual void SearchBleEspDevices (string prefix, global::Com.Melsarel.Provisioning.Listeners.IBleScanListener bleScannerListener)
		{
			// Creates a new Java string local reference from `prefix`. It is created before the
			// try so that the finally block can always delete it.
			IntPtr native_prefix = JNIEnv.NewString (prefix);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// The string handle is passed directly, unlike object arguments, which use their
				// existing wrapper handles.
				__args [0] = new global::Java.Interop.JniArgumentValue (native_prefix);
				__args [1] = new global::Java.Interop.JniArgumentValue (bleScannerListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) bleScannerListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("searchBleEspDevices.(Ljava/lang/String;Lcom/melsarel/provisioning/listeners/BleScanListener;)V", this, __args);
			} finally {
				// Deletes the local string reference right after the call so the thread's local
				// reference table does not grow with each search.
				JNIEnv.DeleteLocalRef (native_prefix);
				GC.KeepAlive (bleScannerListener);
			}
		}

		/// <summary>
		/// Cached callback for the listener-only Wi-Fi search overload.
		/// </summary>
		static Delegate cb_searchWiFiEspDevices_Lcom_melsarel_provisioning_listeners_WiFiScanListener_;
		/// <summary>
		/// Connector for overrides of `SearchWiFiEspDevices(IWiFiScanListener)`.
		/// </summary>
		static Delegate GetSearchWiFiEspDevices_Lcom_melsarel_provisioning_listeners_WiFiScanListener_Handler ()
		{
			if (cb_searchWiFiEspDevices_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ == null)
				cb_searchWiFiEspDevices_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SearchWiFiEspDevices_Lcom_melsarel_provisioning_listeners_WiFiScanListener_);
			return cb_searchWiFiEspDevices_Lcom_melsarel_provisioning_listeners_WiFiScanListener_;
		}

		/// <summary>
		/// Java-to-managed path for the one-argument Wi-Fi search.
		/// </summary>
		static void n_SearchWiFiEspDevices_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_wiFiDeviceScanListener)
		{
			global::Com.Melsarel.Provisioning.ESPProvisionManager __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener wiFiDeviceScanListener = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener> (native_wiFiDeviceScanListener, JniHandleOwnership.DoNotTransfer);
			__this.SearchWiFiEspDevices (wiFiDeviceScanListener);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='searchWiFiEspDevices' and count(parameter)=1 and parameter[1][@type='com.melsarel.provisioning.listeners.WiFiScanListener']]"
		[Register ("searchWiFiEspDevices", "(Lcom/melsarel/provisioning/listeners/WiFiScanListener;)V", "GetSearchWiFiEspDevices_Lcom_melsarel_provisioning_listeners_WiFiScanListener_Handler")]
		public unsafe virtual void SearchWiFiEspDevices (global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener wiFiDeviceScanListener)
		{
			// Starts a Java Wi-Fi device search that reports through the listener, keeping the
			// listener wrapper alive for the call.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (wiFiDeviceScanListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) wiFiDeviceScanListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("searchWiFiEspDevices.(Lcom/melsarel/provisioning/listeners/WiFiScanListener;)V", this, __args);
			} finally {
				GC.KeepAlive (wiFiDeviceScanListener);
			}
		}

		/// <summary>
		/// Cached callback for the Wi-Fi search overload that takes a prefix.
		/// </summary>
		static Delegate cb_searchWiFiEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_WiFiScanListener_;
		static Delegate GetSearchWiFiEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_WiFiScanListener_Handler ()
		{
			if (cb_searchWiFiEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ == null)
				cb_searchWiFiEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SearchWiFiEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_WiFiScanListener_);
			return cb_searchWiFiEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_WiFiScanListener_;
		}

		/// <summary>
		/// Java-to-managed path for the prefix Wi-Fi search. It mirrors the BLE prefix version with
		/// the Wi-Fi listener type.
		/// </summary>
		static void n_SearchWiFiEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_prefix, IntPtr native_wiFiDeviceScanListener)
		{
			global::Com.Melsarel.Provisioning.ESPProvisionManager __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string prefix = JNIEnv.GetString (native_prefix, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener wiFiDeviceScanListener = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener> (native_wiFiDeviceScanListener, JniHandleOwnership.DoNotTransfer);
			__this.SearchWiFiEspDevices (prefix, wiFiDeviceScanListener);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='searchWiFiEspDevices' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.melsarel.provisioning.listeners.WiFiScanListener']]"
		[Register ("searchWiFiEspDevices", "(Ljava/lang/String;Lcom/melsarel/provisioning/listeners/WiFiScanListener;)V", "GetSearchWiFiEspDevices_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_WiFiScanListener_Handler")]
		public unsafe virtual void SearchWiFiEspDevices (string prefix, global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener wiFiDeviceScanListener)
		{
			// Same string handling as the BLE prefix overload: create a local Java string here and
			// delete it in finally.
			IntPtr native_prefix = JNIEnv.NewString (prefix);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_prefix);
				__args [1] = new global::Java.Interop.JniArgumentValue (wiFiDeviceScanListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) wiFiDeviceScanListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("searchWiFiEspDevices.(Ljava/lang/String;Lcom/melsarel/provisioning/listeners/WiFiScanListener;)V", this, __args);
			} finally {
				// The string reference is freed before the listener is kept alive. Both run even
				// if the Java call throws.
				JNIEnv.DeleteLocalRef (native_prefix);
				GC.KeepAlive (wiFiDeviceScanListener);
			}
		}

		/// <summary>
		/// Cached callback for `StopBleScan`.
		/// </summary>
		static Delegate cb_stopBleScan;
		static Delegate GetStopBleScanHandler ()
		{
			// `_JniMarshal_PP_V` fits a callback with no arguments and no result.
			if (cb_stopBleScan == null)
				cb_stopBleScan = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopBleScan);
			return cb_stopBleScan;
		}

		/// <summary>
		/// Java-to-managed path for stopBleScan on an object whose managed type overrides
		/// `StopBleScan`.
		/// </summary>
		static void n_StopBleScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPProvisionManager __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPProvisionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopBleScan ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPProvisionManager']/method[@name='stopBleScan' and count(parameter)=0]"
		[Register ("stopBleScan", "()V", "GetStopBleScanHandler")]
		public unsafe virtual void StopBleScan ()
		{
			// Key for a method with no parameters and a void return.
			const string __id = "stopBleScan.()V";

			// No argument array is needed. The call is virtual, so an override on the Java side
			// runs.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

	}
}
