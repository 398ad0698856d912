/*
 * Wraps a Java provisioning-device class for .NET code. Each property and method turns its
 * arguments into JNI values, calls the matching Java member by name and signature through the
 * shared _members table, and converts the result back into managed objects. Calls also run the
 * other way: for each overridable member, a static n_ callback lets Java reach a managed subclass
 * override, and Java gets that callback from a delegate that a Get...Handler method builds lazily.
 * Every call needs the Java peer handle that the constructor binds first. Local JNI references
 * made for strings and arrays are released in finally blocks, and GC.KeepAlive keeps wrapper
 * arguments alive until each Java call returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Melsarel.Provisioning {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']"
	[global::Android.Runtime.Register ("com/melsarel/provisioning/ESPDevice", DoNotGenerateAcw=true)]
	public class ESPDevice : global::Java.Lang.Object {
		/// <summary>
		/// Binds this wrapper to the Java class by its JNI name. The constructor, properties and
		/// methods below all look up their Java members through this one table, so the class name
		/// must match the Java class exactly or every lookup fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melsarel/provisioning/ESPDevice", typeof (ESPDevice));

		/// <summary>
		/// Raw handle of the Java class reference held by _members. It is internal, so other code
		/// in this assembly can reach the class without its own lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared member table to the Java.Lang.Object base, so the base's own calls
		/// resolve against this class; the attributes hide it from the debugger and editor
		/// listings.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base class the Java class handle and the
		/// managed type of this binding. Both come from _members, so they always agree with the
		/// member lookups below.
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
		/// Wraps a Java object that already exists, for example when GetObject in the callbacks
		/// below meets an ESPDevice reference. transfer says whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		protected ESPDevice (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/constructor[@name='ESPDevice' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.melsarel.provisioning.ESPConstants.TransportType'] and parameter[3][@type='com.melsarel.provisioning.ESPConstants.SecurityType']]"
		[Register (".ctor", "(Landroid/content/Context;Lcom/melsarel/provisioning/ESPConstants$TransportType;Lcom/melsarel/provisioning/ESPConstants$SecurityType;)V", "")]
		public unsafe ESPDevice (global::Android.Content.Context context, global::Com.Melsarel.Provisioning.ESPConstants.TransportType transportType, global::Com.Melsarel.Provisioning.ESPConstants.SecurityType securityType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this instance is already bound to a Java object, so creating
			// a second one here would leave an extra Java instance with no managed owner.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Stack buffer sized for the three constructor parameters. A null object argument
				// becomes IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((transportType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) transportType).Handle);
				__args [2] = new JniArgumentValue ((securityType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) securityType).Handle);
				// The Java object is allocated for GetType() rather than for ESPDevice, so a
				// managed subclass gets its own Java counterpart class. The signature string must
				// match the Java constructor character for character.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/melsarel/provisioning/ESPConstants$TransportType;Lcom/melsarel/provisioning/ESPConstants$SecurityType;)V", GetType (), __args);
				// The handle is bound before FinishCreateInstance runs the Java constructor, so if
				// that constructor calls back into a managed override, the callback finds this
				// object already attached. TransferLocalRef lets the wrapper take over the local
				// reference and release it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/melsarel/provisioning/ESPConstants$TransportType;Lcom/melsarel/provisioning/ESPConstants$SecurityType;)V", this, __args);
			} finally {
				// Keeps the three argument wrappers reachable until the Java constructor has
				// returned, so finalization cannot release Java references whose raw handles are
				// still sitting in __args.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (transportType);
				global::System.GC.KeepAlive (securityType);
			}
		}

		/// <summary>
		/// Cached callback delegate for Java calls to getBluetoothDevice; it stays null until the
		/// handler below is first asked for it.
		/// </summary>
		static Delegate cb_getBluetoothDevice;
#pragma warning disable 0169
		/// <summary>
		/// Reached only by its name in the Register attribute on the BluetoothDevice getter, which
		/// is why the unused-member warning is silenced around it. The null check builds the
		/// wrapping delegate on the first request and returns the same one afterwards.
		/// </summary>
		static Delegate GetGetBluetoothDeviceHandler ()
		{
			if (cb_getBluetoothDevice == null)
				cb_getBluetoothDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBluetoothDevice);
			return cb_getBluetoothDevice;
		}

		/// <summary>
		/// Runs when Java calls getBluetoothDevice on an object backed by a managed subclass. It
		/// finds the managed peer without taking over Java's reference, reads the possibly
		/// overridden property, and returns a new local reference for Java to own.
		/// </summary>
		static IntPtr n_GetBluetoothDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.BluetoothDevice);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setBluetoothDevice callback; it is separate from the getter's
		/// because each Java method needs its own connector.
		/// </summary>
		static Delegate cb_setBluetoothDevice_Landroid_bluetooth_BluetoothDevice_;
#pragma warning disable 0169
		/// <summary>
		/// Built once on first request, using the signature shape that takes the object pointer
		/// plus one reference argument and returns nothing.
		/// </summary>
		static Delegate GetSetBluetoothDevice_Landroid_bluetooth_BluetoothDevice_Handler ()
		{
			if (cb_setBluetoothDevice_Landroid_bluetooth_BluetoothDevice_ == null)
				cb_setBluetoothDevice_Landroid_bluetooth_BluetoothDevice_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBluetoothDevice_Landroid_bluetooth_BluetoothDevice_);
			return cb_setBluetoothDevice_Landroid_bluetooth_BluetoothDevice_;
		}

		/// <summary>
		/// Both incoming references stay owned by Java, hence DoNotTransfer. The converted device
		/// is then passed through the virtual setter, so a managed override receives it.
		/// </summary>
		static void n_SetBluetoothDevice_Landroid_bluetooth_BluetoothDevice_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bluetoothDevice)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.BluetoothDevice bluetoothDevice = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_bluetoothDevice, JniHandleOwnership.DoNotTransfer);
			__this.BluetoothDevice = bluetoothDevice;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='bluetoothDevice']"
		public unsafe virtual global::Android.Bluetooth.BluetoothDevice BluetoothDevice {
			// The third Register argument names the handler that supplies the override callback.
			// The encoded member string below is the Java method name, a dot, and its JNI
			// signature.
			[Register ("getBluetoothDevice", "()Landroid/bluetooth/BluetoothDevice;", "GetGetBluetoothDeviceHandler")]
			get {
				// Java returns a local reference. TransferLocalRef makes GetObject take ownership
				// of it and release it, handing back either an existing wrapper for that device or
				// a new one.
				return global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice>(_members.InstanceMethods.InvokeVirtualObjectMethod ("getBluetoothDevice.()Landroid/bluetooth/BluetoothDevice;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Registered separately from the getter, so a subclass can override reading and
			// writing independently.
			[Register ("setBluetoothDevice", "(Landroid/bluetooth/BluetoothDevice;)V", "GetSetBluetoothDevice_Landroid_bluetooth_BluetoothDevice_Handler")]
			set {
				// A null value is passed to Java as IntPtr.Zero. KeepAlive in finally stops the
				// device wrapper from being finalized while Java is still using its handle.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setBluetoothDevice.(Landroid/bluetooth/BluetoothDevice;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getDeviceCapabilities on managed subclasses.
		/// </summary>
		static Delegate cb_getDeviceCapabilities;
#pragma warning disable 0169
		/// <summary>
		/// Created on the first request and reused after that, like every other handler in this
		/// class.
		/// </summary>
		static Delegate GetGetDeviceCapabilitiesHandler ()
		{
			if (cb_getDeviceCapabilities == null)
				cb_getDeviceCapabilities = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceCapabilities);
			return cb_getDeviceCapabilities;
		}

		/// <summary>
		/// Returns the managed override's capability list to Java by converting it into a Java list
		/// reference that Java owns.
		/// </summary>
		static IntPtr n_GetDeviceCapabilities (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaList<string>.ToLocalJniHandle (__this.DeviceCapabilities);
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='deviceCapabilities']"
		public unsafe virtual global::System.Collections.Generic.IList<string> DeviceCapabilities {
			// Java declares the return type as ArrayList, so the signature must say
			// java/util/ArrayList, not List, or the lookup fails. Only a getter is bound for this
			// field.
			[Register ("getDeviceCapabilities", "()Ljava/util/ArrayList;", "GetGetDeviceCapabilitiesHandler")]
			get {
				// FromJniHandle takes ownership of the returned local reference and exposes the
				// Java list as an IList of strings.
				return JavaList<string>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDeviceCapabilities.()Ljava/util/ArrayList;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getDeviceName.
		/// </summary>
		static Delegate cb_getDeviceName;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the DeviceName getter names this method, and it is called only
		/// through that name.
		/// </summary>
		static Delegate GetGetDeviceNameHandler ()
		{
			if (cb_getDeviceName == null)
				cb_getDeviceName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceName);
			return cb_getDeviceName;
		}

		/// <summary>
		/// NewString makes a Java string from the managed value. That local reference is the return
		/// value and passes to Java, so nothing here deletes it.
		/// </summary>
		static IntPtr n_GetDeviceName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DeviceName);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setDeviceName callback.
		/// </summary>
		static Delegate cb_setDeviceName_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built from the shape for one reference argument with no return value, the same shape the
		/// other single-argument setters use.
		/// </summary>
		static Delegate GetSetDeviceName_Ljava_lang_String_Handler ()
		{
			if (cb_setDeviceName_Ljava_lang_String_ == null)
				cb_setDeviceName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDeviceName_Ljava_lang_String_);
			return cb_setDeviceName_Ljava_lang_String_;
		}

		/// <summary>
		/// GetString copies the Java text into a managed string and leaves the caller's reference
		/// alone, because Java still owns it.
		/// </summary>
		static void n_SetDeviceName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceName)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string deviceName = JNIEnv.GetString (native_deviceName, JniHandleOwnership.DoNotTransfer);
			__this.DeviceName = deviceName;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='deviceName']"
		public unsafe virtual string DeviceName {
			// Every read crosses into Java, so the name is fetched from the Java object each time
			// rather than stored in this wrapper.
			[Register ("getDeviceName", "()Ljava/lang/String;", "GetGetDeviceNameHandler")]
			get {
				// The string reference Java returns is taken over and released after conversion,
				// because the handle is passed with TransferLocalRef.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDeviceName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setDeviceName", "(Ljava/lang/String;)V", "GetSetDeviceName_Ljava_lang_String_Handler")]
			set {
				// The Java string is created before the try block and deleted in finally, so its
				// local reference is freed whether the Java setter returns or throws. The JNI
				// local reference table is bounded, so leaking one reference per call in a long
				// loop could fill it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setDeviceName.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getPrimaryServiceUuid.
		/// </summary>
		static Delegate cb_getPrimaryServiceUuid;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback that the getter's Register attribute points to.
		/// </summary>
		static Delegate GetGetPrimaryServiceUuidHandler ()
		{
			if (cb_getPrimaryServiceUuid == null)
				cb_getPrimaryServiceUuid = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPrimaryServiceUuid);
			return cb_getPrimaryServiceUuid;
		}

		/// <summary>
		/// Turns the managed, possibly overridden UUID string into a new Java string, whose
		/// reference becomes Java's.
		/// </summary>
		static IntPtr n_GetPrimaryServiceUuid (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PrimaryServiceUuid);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setPrimaryServiceUuid callback.
		/// </summary>
		static Delegate cb_setPrimaryServiceUuid_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Created once on the first request; after that the cached delegate is returned.
		/// </summary>
		static Delegate GetSetPrimaryServiceUuid_Ljava_lang_String_Handler ()
		{
			if (cb_setPrimaryServiceUuid_Ljava_lang_String_ == null)
				cb_setPrimaryServiceUuid_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPrimaryServiceUuid_Ljava_lang_String_);
			return cb_setPrimaryServiceUuid_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java argument without taking over its reference, then assigns it through
		/// the virtual property so an override runs.
		/// </summary>
		static void n_SetPrimaryServiceUuid_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_primaryServiceUuid)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string primaryServiceUuid = JNIEnv.GetString (native_primaryServiceUuid, JniHandleOwnership.DoNotTransfer);
			__this.PrimaryServiceUuid = primaryServiceUuid;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='primaryServiceUuid']"
		public unsafe virtual string PrimaryServiceUuid {
			// The UUID is a plain string on both sides; nothing here checks its format.
			[Register ("getPrimaryServiceUuid", "()Ljava/lang/String;", "GetGetPrimaryServiceUuidHandler")]
			get {
				// The returned Java string's local reference is released by GetString because of
				// TransferLocalRef.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getPrimaryServiceUuid.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setPrimaryServiceUuid", "(Ljava/lang/String;)V", "GetSetPrimaryServiceUuid_Ljava_lang_String_Handler")]
			set {
				// Same lifetime rule as the other string setters: create the Java string, pass it,
				// and delete it in finally.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setPrimaryServiceUuid.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getProofOfPossession.
		/// </summary>
		static Delegate cb_getProofOfPossession;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name from the Register attribute on the ProofOfPossession getter.
		/// </summary>
		static Delegate GetGetProofOfPossessionHandler ()
		{
			if (cb_getProofOfPossession == null)
				cb_getProofOfPossession = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetProofOfPossession);
			return cb_getProofOfPossession;
		}

		/// <summary>
		/// Hands the override's value back as a fresh Java string that Java then owns.
		/// </summary>
		static IntPtr n_GetProofOfPossession (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ProofOfPossession);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setProofOfPossession callback.
		/// </summary>
		static Delegate cb_setProofOfPossession_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The null check makes sure the delegate is created only on the first request.
		/// </summary>
		static Delegate GetSetProofOfPossession_Ljava_lang_String_Handler ()
		{
			if (cb_setProofOfPossession_Ljava_lang_String_ == null)
				cb_setProofOfPossession_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetProofOfPossession_Ljava_lang_String_);
			return cb_setProofOfPossession_Ljava_lang_String_;
		}

		/// <summary>
		/// Java's parameter is named pop; its value is converted and stored through the
		/// ProofOfPossession property.
		/// </summary>
		static void n_SetProofOfPossession_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pop)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string pop = JNIEnv.GetString (native_pop, JniHandleOwnership.DoNotTransfer);
			__this.ProofOfPossession = pop;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='proofOfPossession']"
		public unsafe virtual string ProofOfPossession {
			[Register ("getProofOfPossession", "()Ljava/lang/String;", "GetGetProofOfPossessionHandler")]
			get {
				// Reads the value from the Java object on every access and converts it, releasing
				// the returned reference.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getProofOfPossession.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setProofOfPossession", "(Ljava/lang/String;)V", "GetSetProofOfPossession_Ljava_lang_String_Handler")]
			set {
				// The local string reference is deleted in finally, whether the Java call returns
				// or throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setProofOfPossession.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getSecurityType.
		/// </summary>
		static Delegate cb_getSecurityType;
#pragma warning disable 0169
		/// <summary>
		/// Only a getter handler exists for this field, because Java exposes only getSecurityType.
		/// </summary>
		static Delegate GetGetSecurityTypeHandler ()
		{
			if (cb_getSecurityType == null)
				cb_getSecurityType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSecurityType);
			return cb_getSecurityType;
		}

		/// <summary>
		/// Returns the managed security type as a new local reference for Java.
		/// </summary>
		static IntPtr n_GetSecurityType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SecurityType);
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='securityType']"
		public unsafe virtual global::Com.Melsarel.Provisioning.ESPConstants.SecurityType SecurityType {
			// Read-only here. The constructor is the only member in this class that takes a
			// security type.
			[Register ("getSecurityType", "()Lcom/melsarel/provisioning/ESPConstants$SecurityType;", "GetGetSecurityTypeHandler")]
			get {
				// The returned value is a Java object, so GetObject wraps it as an
				// ESPConstants.SecurityType and takes ownership of its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPConstants.SecurityType>(_members.InstanceMethods.InvokeVirtualObjectMethod ("getSecurityType.()Lcom/melsarel/provisioning/ESPConstants$SecurityType;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getTransportType.
		/// </summary>
		static Delegate cb_getTransportType;
#pragma warning disable 0169
		/// <summary>
		/// Built lazily, like the SecurityType handler, with the same no-argument,
		/// reference-returning shape.
		/// </summary>
		static Delegate GetGetTransportTypeHandler ()
		{
			if (cb_getTransportType == null)
				cb_getTransportType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTransportType);
			return cb_getTransportType;
		}

		/// <summary>
		/// Passes the managed transport type back to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetTransportType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TransportType);
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='transportType']"
		public unsafe virtual global::Com.Melsarel.Provisioning.ESPConstants.TransportType TransportType {
			// Read-only, like SecurityType. The constructor is the only member in this class that
			// takes a transport type.
			[Register ("getTransportType", "()Lcom/melsarel/provisioning/ESPConstants$TransportType;", "GetGetTransportTypeHandler")]
			get {
				// GetObject wraps the returned Java value as ESPConstants.TransportType and
				// releases the local reference it was given.
				return global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPConstants.TransportType>(_members.InstanceMethods.InvokeVirtualObjectMethod ("getTransportType.()Lcom/melsarel/provisioning/ESPConstants$TransportType;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getVersionInfo.
		/// </summary>
		static Delegate cb_getVersionInfo;
#pragma warning disable 0169
		/// <summary>
		/// Connector named by the VersionInfo getter's Register attribute.
		/// </summary>
		static Delegate GetGetVersionInfoHandler ()
		{
			if (cb_getVersionInfo == null)
				cb_getVersionInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVersionInfo);
			return cb_getVersionInfo;
		}

		/// <summary>
		/// Converts the managed version string into a Java string reference for the caller.
		/// </summary>
		static IntPtr n_GetVersionInfo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.VersionInfo);
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='versionInfo']"
		public unsafe virtual string VersionInfo {
			// Only a getter is bound; this class has no member that writes the version text.
			[Register ("getVersionInfo", "()Ljava/lang/String;", "GetGetVersionInfoHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getVersionInfo.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getWifiDevice.
		/// </summary>
		static Delegate cb_getWifiDevice;
#pragma warning disable 0169
		/// <summary>
		/// Creates the getter callback once, on the first request.
		/// </summary>
		static Delegate GetGetWifiDeviceHandler ()
		{
			if (cb_getWifiDevice == null)
				cb_getWifiDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetWifiDevice);
			return cb_getWifiDevice;
		}

		/// <summary>
		/// Returns the override's WiFiAccessPoint as a new local reference that Java owns.
		/// </summary>
		static IntPtr n_GetWifiDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.WifiDevice);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setWifiDevice callback.
		/// </summary>
		static Delegate cb_setWifiDevice_Lcom_melsarel_provisioning_WiFiAccessPoint_;
#pragma warning disable 0169
		/// <summary>
		/// Built on first use and cached in the field above.
		/// </summary>
		static Delegate GetSetWifiDevice_Lcom_melsarel_provisioning_WiFiAccessPoint_Handler ()
		{
			if (cb_setWifiDevice_Lcom_melsarel_provisioning_WiFiAccessPoint_ == null)
				cb_setWifiDevice_Lcom_melsarel_provisioning_WiFiAccessPoint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetWifiDevice_Lcom_melsarel_provisioning_WiFiAccessPoint_);
			return cb_setWifiDevice_Lcom_melsarel_provisioning_WiFiAccessPoint_;
		}

		/// <summary>
		/// Wraps Java's WiFiAccessPoint argument without taking over its reference, then assigns it
		/// through the virtual setter.
		/// </summary>
		static void n_SetWifiDevice_Lcom_melsarel_provisioning_WiFiAccessPoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_wifiDevice)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.WiFiAccessPoint wifiDevice = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.WiFiAccessPoint> (native_wifiDevice, JniHandleOwnership.DoNotTransfer);
			__this.WifiDevice = wifiDevice;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/field[@name='wifiDevice']"
		public unsafe virtual global::Com.Melsarel.Provisioning.WiFiAccessPoint WifiDevice {
			[Register ("getWifiDevice", "()Lcom/melsarel/provisioning/WiFiAccessPoint;", "GetGetWifiDeviceHandler")]
			get {
				// GetObject takes over the returned reference and yields the managed
				// WiFiAccessPoint wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.WiFiAccessPoint>(_members.InstanceMethods.InvokeVirtualObjectMethod ("getWifiDevice.()Lcom/melsarel/provisioning/WiFiAccessPoint;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setWifiDevice", "(Lcom/melsarel/provisioning/WiFiAccessPoint;)V", "GetSetWifiDevice_Lcom_melsarel_provisioning_WiFiAccessPoint_Handler")]
			set {
				// Null becomes IntPtr.Zero. KeepAlive holds the access-point wrapper until
				// setWifiDevice returns.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setWifiDevice.(Lcom/melsarel/provisioning/WiFiAccessPoint;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to connectBLEDevice on managed subclasses.
		/// </summary>
		static Delegate cb_connectBLEDevice_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Built on the first request from the shape for two reference arguments with no return
		/// value.
		/// </summary>
		static Delegate GetConnectBLEDevice_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_Handler ()
		{
			if (cb_connectBLEDevice_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_ == null)
				cb_connectBLEDevice_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ConnectBLEDevice_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_);
			return cb_connectBLEDevice_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the device and the UUID string without taking over either Java reference, then
		/// calls the virtual method so a managed override runs.
		/// </summary>
		static void n_ConnectBLEDevice_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bluetoothDevice, IntPtr native_primaryServiceUuid)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.BluetoothDevice bluetoothDevice = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_bluetoothDevice, JniHandleOwnership.DoNotTransfer);
			string primaryServiceUuid = JNIEnv.GetString (native_primaryServiceUuid, JniHandleOwnership.DoNotTransfer);
			__this.ConnectBLEDevice (bluetoothDevice, primaryServiceUuid);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/method[@name='connectBLEDevice' and count(parameter)=2 and parameter[1][@type='android.bluetooth.BluetoothDevice'] and parameter[2][@type='java.lang.String']]"
		[Register ("connectBLEDevice", "(Landroid/bluetooth/BluetoothDevice;Ljava/lang/String;)V", "GetConnectBLEDevice_Landroid_bluetooth_BluetoothDevice_Ljava_lang_String_Handler")]
		public virtual unsafe void ConnectBLEDevice (global::Android.Bluetooth.BluetoothDevice bluetoothDevice, string primaryServiceUuid)
		{
			// The UUID string is created before the try block, and the device handle is read
			// inside it. That way the single finally both deletes the string reference and keeps
			// the device wrapper alive until connectBLEDevice returns.
			IntPtr native_primaryServiceUuid = JNIEnv.NewString (primaryServiceUuid);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((bluetoothDevice == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bluetoothDevice).Handle);
				__args [1] = new JniArgumentValue (native_primaryServiceUuid);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("connectBLEDevice.(Landroid/bluetooth/BluetoothDevice;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_primaryServiceUuid);
				global::System.GC.KeepAlive (bluetoothDevice);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to connectToDevice.
		/// </summary>
		static Delegate cb_connectToDevice;
#pragma warning disable 0169
		/// <summary>
		/// Created once, using the shape for no arguments and no return value.
		/// </summary>
		static Delegate GetConnectToDeviceHandler ()
		{
			if (cb_connectToDevice == null)
				cb_connectToDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ConnectToDevice);
			return cb_connectToDevice;
		}

		/// <summary>
		/// Finds the managed peer and forwards the call to the virtual ConnectToDevice.
		/// </summary>
		static void n_ConnectToDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ConnectToDevice ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/method[@name='connectToDevice' and count(parameter)=0]"
		[Register ("connectToDevice", "()V", "GetConnectToDeviceHandler")]
		public virtual unsafe void ConnectToDevice ()
		{
			// There are no arguments, so null is passed instead of an argument buffer and there is
			// nothing to release afterwards.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("connectToDevice.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the no-argument connectWiFiDevice overload. The two-argument
		/// overload has its own field, because each Java signature needs its own connector.
		/// </summary>
		static Delegate cb_connectWiFiDevice;
#pragma warning disable 0169
		/// <summary>
		/// Builds the callback for the parameterless overload only.
		/// </summary>
		static Delegate GetConnectWiFiDeviceHandler ()
		{
			if (cb_connectWiFiDevice == null)
				cb_connectWiFiDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ConnectWiFiDevice);
			return cb_connectWiFiDevice;
		}

		/// <summary>
		/// Forwards Java's call to the parameterless managed overload.
		/// </summary>
		static void n_ConnectWiFiDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ConnectWiFiDevice ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/method[@name='connectWiFiDevice' and count(parameter)=0]"
		[Register ("connectWiFiDevice", "()V", "GetConnectWiFiDeviceHandler")]
		public virtual unsafe void ConnectWiFiDevice ()
		{
			// Calls the Java overload chosen by the "()V" signature, not the one that takes
			// credentials.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("connectWiFiDevice.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the connectWiFiDevice overload that takes an ssid and a password.
		/// </summary>
		static Delegate cb_connectWiFiDevice_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Created lazily from the shape for two reference arguments with no return value.
		/// </summary>
		static Delegate GetConnectWiFiDevice_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_connectWiFiDevice_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_connectWiFiDevice_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ConnectWiFiDevice_Ljava_lang_String_Ljava_lang_String_);
			return cb_connectWiFiDevice_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies both Java strings into managed strings, leaves Java's references alone, and calls
		/// the two-argument managed overload.
		/// </summary>
		static void n_ConnectWiFiDevice_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ssid, IntPtr native_password)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string ssid = JNIEnv.GetString (native_ssid, JniHandleOwnership.DoNotTransfer);
			string password = JNIEnv.GetString (native_password, JniHandleOwnership.DoNotTransfer);
			__this.ConnectWiFiDevice (ssid, password);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/method[@name='connectWiFiDevice' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("connectWiFiDevice", "(Ljava/lang/String;Ljava/lang/String;)V", "GetConnectWiFiDevice_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void ConnectWiFiDevice (string ssid, string password)
		{
			// Both Java strings exist before the try block, so finally can delete both local
			// references after the call, whether it returns or throws.
			IntPtr native_ssid = JNIEnv.NewString (ssid);
			IntPtr native_password = JNIEnv.NewString (password);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_ssid);
				__args [1] = new JniArgumentValue (native_password);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("connectWiFiDevice.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_ssid);
				JNIEnv.DeleteLocalRef (native_password);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to disconnectDevice.
		/// </summary>
		static Delegate cb_disconnectDevice;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on DisconnectDevice and built once.
		/// </summary>
		static Delegate GetDisconnectDeviceHandler ()
		{
			if (cb_disconnectDevice == null)
				cb_disconnectDevice = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisconnectDevice);
			return cb_disconnectDevice;
		}

		/// <summary>
		/// Forwards the call to the virtual DisconnectDevice on the managed peer.
		/// </summary>
		static void n_DisconnectDevice (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisconnectDevice ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/method[@name='disconnectDevice' and count(parameter)=0]"
		[Register ("disconnectDevice", "()V", "GetDisconnectDeviceHandler")]
		public virtual unsafe void DisconnectDevice ()
		{
			// A plain Java call with no arguments; any result or failure comes back only as a Java
			// exception.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("disconnectDevice.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for Java calls to provision.
		/// </summary>
		static Delegate cb_provision_Ljava_lang_String_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_ProvisionListener_;
#pragma warning disable 0169
		/// <summary>
		/// Built on first request from the shape for three reference arguments with no return
		/// value.
		/// </summary>
		static Delegate GetProvision_Ljava_lang_String_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_ProvisionListener_Handler ()
		{
			if (cb_provision_Ljava_lang_String_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_ProvisionListener_ == null)
				cb_provision_Ljava_lang_String_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_ProvisionListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Provision_Ljava_lang_String_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_ProvisionListener_);
			return cb_provision_Ljava_lang_String_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_ProvisionListener_;
		}

		/// <summary>
		/// Converts the ssid, the passphrase and the listener without taking over Java's
		/// references, then calls the virtual Provision.
		/// </summary>
		static void n_Provision_Ljava_lang_String_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_ProvisionListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ssid, IntPtr native_passphrase, IntPtr native_provisionListener)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string ssid = JNIEnv.GetString (native_ssid, JniHandleOwnership.DoNotTransfer);
			string passphrase = JNIEnv.GetString (native_passphrase, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener provisionListener = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (native_provisionListener, JniHandleOwnership.DoNotTransfer);
			__this.Provision (ssid, passphrase, provisionListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/method[@name='provision' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.melsarel.provisioning.listeners.ProvisionListener']]"
		[Register ("provision", "(Ljava/lang/String;Ljava/lang/String;Lcom/melsarel/provisioning/listeners/ProvisionListener;)V", "GetProvision_Ljava_lang_String_Ljava_lang_String_Lcom_melsarel_provisioning_listeners_ProvisionListener_Handler")]
		public virtual unsafe void Provision (string ssid, string passphrase, global::Com.Melsarel.Provisioning.Listeners.IProvisionListener provisionListener)
		{
			// Two string references are created here and a listener handle is read inside the try
			// block. The finally deletes both strings and keeps the listener wrapper alive until
			// provision returns; results arrive later only through that listener.
			IntPtr native_ssid = JNIEnv.NewString (ssid);
			IntPtr native_passphrase = JNIEnv.NewString (passphrase);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_ssid);
				__args [1] = new JniArgumentValue (native_passphrase);
				__args [2] = new JniArgumentValue ((provisionListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) provisionListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("provision.(Ljava/lang/String;Ljava/lang/String;Lcom/melsarel/provisioning/listeners/ProvisionListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_ssid);
				JNIEnv.DeleteLocalRef (native_passphrase);
				global::System.GC.KeepAlive (provisionListener);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to scanNetworks.
		/// </summary>
		static Delegate cb_scanNetworks_Lcom_melsarel_provisioning_listeners_WiFiScanListener_;
#pragma warning disable 0169
		/// <summary>
		/// Created once, from the shape for one reference argument.
		/// </summary>
		static Delegate GetScanNetworks_Lcom_melsarel_provisioning_listeners_WiFiScanListener_Handler ()
		{
			if (cb_scanNetworks_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ == null)
				cb_scanNetworks_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ScanNetworks_Lcom_melsarel_provisioning_listeners_WiFiScanListener_);
			return cb_scanNetworks_Lcom_melsarel_provisioning_listeners_WiFiScanListener_;
		}

		/// <summary>
		/// Wraps Java's listener as the managed interface and forwards it to ScanNetworks.
		/// </summary>
		static void n_ScanNetworks_Lcom_melsarel_provisioning_listeners_WiFiScanListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_wifiScanListener)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener wifiScanListener = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener> (native_wifiScanListener, JniHandleOwnership.DoNotTransfer);
			__this.ScanNetworks (wifiScanListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/method[@name='scanNetworks' and count(parameter)=1 and parameter[1][@type='com.melsarel.provisioning.listeners.WiFiScanListener']]"
		[Register ("scanNetworks", "(Lcom/melsarel/provisioning/listeners/WiFiScanListener;)V", "GetScanNetworks_Lcom_melsarel_provisioning_listeners_WiFiScanListener_Handler")]
		public virtual unsafe void ScanNetworks (global::Com.Melsarel.Provisioning.Listeners.IWiFiScanListener wifiScanListener)
		{
			// Only an object handle is passed, so the finally just keeps the listener alive. No
			// local reference is created here, so none needs deleting.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((wifiScanListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) wifiScanListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("scanNetworks.(Lcom/melsarel/provisioning/listeners/WiFiScanListener;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (wifiScanListener);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to sendDataToCustomEndPoint.
		/// </summary>
		static Delegate cb_sendDataToCustomEndPoint_Ljava_lang_String_arrayBLcom_melsarel_provisioning_listeners_ResponseListener_;
#pragma warning disable 0169
		/// <summary>
		/// Built on the first request, for three reference arguments: a string, a byte array and a
		/// listener.
		/// </summary>
		static Delegate GetSendDataToCustomEndPoint_Ljava_lang_String_arrayBLcom_melsarel_provisioning_listeners_ResponseListener_Handler ()
		{
			if (cb_sendDataToCustomEndPoint_Ljava_lang_String_arrayBLcom_melsarel_provisioning_listeners_ResponseListener_ == null)
				cb_sendDataToCustomEndPoint_Ljava_lang_String_arrayBLcom_melsarel_provisioning_listeners_ResponseListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_SendDataToCustomEndPoint_Ljava_lang_String_arrayBLcom_melsarel_provisioning_listeners_ResponseListener_);
			return cb_sendDataToCustomEndPoint_Ljava_lang_String_arrayBLcom_melsarel_provisioning_listeners_ResponseListener_;
		}

		/// <summary>
		/// GetArray copies the Java bytes into a new managed array before the managed call. After
		/// the call, CopyArray writes that array back into the Java array, so changes a managed
		/// override makes reach the Java caller. A null array skips the copy-back.
		/// </summary>
		static void n_SendDataToCustomEndPoint_Ljava_lang_String_arrayBLcom_melsarel_provisioning_listeners_ResponseListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_path, IntPtr native_data, IntPtr native_listener)
		{
			global::Com.Melsarel.Provisioning.ESPDevice __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string path = JNIEnv.GetString (native_path, JniHandleOwnership.DoNotTransfer);
			byte[] data = (byte[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Com.Melsarel.Provisioning.Listeners.IResponseListener listener = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IResponseListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SendDataToCustomEndPoint (path, data, listener);
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='ESPDevice']/method[@name='sendDataToCustomEndPoint' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.melsarel.provisioning.listeners.ResponseListener']]"
		[Register ("sendDataToCustomEndPoint", "(Ljava/lang/String;[BLcom/melsarel/provisioning/listeners/ResponseListener;)V", "GetSendDataToCustomEndPoint_Ljava_lang_String_arrayBLcom_melsarel_provisioning_listeners_ResponseListener_Handler")]
		public virtual unsafe void SendDataToCustomEndPoint (string path, byte[] data, global::Com.Melsarel.Provisioning.Listeners.IResponseListener listener)
		{
			// NewArray copies the managed bytes into a new Java array. The "[B" in the signature
			// is that Java byte array type.
			IntPtr native_path = JNIEnv.NewString (path);
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_path);
				__args [1] = new JniArgumentValue (native_data);
				__args [2] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendDataToCustomEndPoint.(Ljava/lang/String;[BLcom/melsarel/provisioning/listeners/ResponseListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_path);
				// After the call, the Java array's contents are copied back into data, so changes
				// made on the Java side show up in the caller's array. Then the local reference is
				// deleted. For example, if Java overwrites byte 0 with 5, data[0] reads 5
				// afterwards.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (listener);
			}
		}

	}
}
