/*
 * Connects a Java provisioning-listener interface to .NET. IProvisionListenerInvoker wraps a Java
 * object implementing it. For each of its eight managed methods, it looks up the Java method by
 * name and signature once on the object's class, packs any argument into a JValue and calls it
 * through JNI. The static n_ methods carry calls the other way: they wrap the JNI handles Java
 * passes in as managed objects and invoke the managed implementation. Five EventArgs classes each
 * hold the single argument of a one-argument callback, either an exception or a device failure
 * reason.
 */
using Android.Runtime;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using System;
using Java.Lang;
using Com.Melsarel.Provisioning;
using Android.Media;
using Com.Melsarel.Provisioning.Listeners;

using System;
using Java.Interop;

namespace Com.Melsarel.Provisioning.Listeners {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']"
	[Register ("com/melsarel/provisioning/listeners/ProvisionListener", DoNotGenerateAcw=true)]
	internal partial class IProvisionListenerInvoker : global::Java.Lang.Object, IProvisionListener {

		/// <summary>
		/// Global reference to the concrete Java class of the wrapped object. Every method ID
		/// lookup below reads it, and Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed IProvisionListener for a raw handle, creating one if needed.
		/// transfer decides what happens to the caller's reference.
		/// </summary>
		public static new IProvisionListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IProvisionListener> (handle, transfer);
		}

		/// <summary>
		/// Evaluated as the base constructor's argument, so the instance-of check runs before the
		/// base class takes the handle. A handle whose class does not implement the listener
		/// interface throws InvalidCastException with both class names.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.melsarel.provisioning.listeners.ProvisionListener"));
			return handle;
		}

		/// <summary>
		/// class_ref is zeroed after deletion so that a repeated Dispose does not delete the same
		/// global reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IProvisionListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class lookup yields a short-lived local reference. A global copy is kept in
			// class_ref, and the local is deleted right away so it does not occupy a local
			// reference slot.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate built on the first request and cached in the static field. All later requests
		/// get the same instance, which the field keeps alive.
		/// </summary>
		static Delegate cb_createSessionFailed_Ljava_lang_Exception_;
		static Delegate GetCreateSessionFailed_Ljava_lang_Exception_Handler ()
		{
			if (cb_createSessionFailed_Ljava_lang_Exception_ == null)
				cb_createSessionFailed_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CreateSessionFailed_Ljava_lang_Exception_);
			return cb_createSessionFailed_Ljava_lang_Exception_;
		}

		/// <summary>
		/// Converts the receiver and exception handles without taking ownership, because Java keeps
		/// its references, then calls the managed CreateSessionFailed.
		/// </summary>
		static void n_CreateSessionFailed_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Exception p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CreateSessionFailed (p0);
		}

		/// <summary>
		/// Zero until the first call. After that, the ID found on class_ref for createSessionFailed
		/// with an Exception argument is reused.
		/// </summary>
		IntPtr id_createSessionFailed_Ljava_lang_Exception_;
		public unsafe void CreateSessionFailed (global::Java.Lang.Exception p0)
		{
			if (id_createSessionFailed_Ljava_lang_Exception_ == IntPtr.Zero)
				id_createSessionFailed_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "createSessionFailed", "(Ljava/lang/Exception;)V");
			// The exception goes in the one stack slot as its handle, or as zero when p0 is null,
			// so Java sees null.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_createSessionFailed_Ljava_lang_Exception_, __args);
		}

		static Delegate cb_deviceProvisioningSuccess;
		static Delegate GetDeviceProvisioningSuccessHandler ()
		{
			if (cb_deviceProvisioningSuccess == null)
				cb_deviceProvisioningSuccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DeviceProvisioningSuccess);
			return cb_deviceProvisioningSuccess;
		}

		/// <summary>
		/// Success carries no data, so only native__this is converted before the managed call.
		/// </summary>
		static void n_DeviceProvisioningSuccess (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DeviceProvisioningSuccess ();
		}

		IntPtr id_deviceProvisioningSuccess;
		/// <summary>
		/// Looks up deviceProvisioningSuccess with signature ()V once, then calls it with no
		/// argument array.
		/// </summary>
		public void DeviceProvisioningSuccess ()
		{
			if (id_deviceProvisioningSuccess == IntPtr.Zero)
				id_deviceProvisioningSuccess = JNIEnv.GetMethodID (class_ref, "deviceProvisioningSuccess", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_deviceProvisioningSuccess);
		}

		static Delegate cb_onProvisioningFailed_Ljava_lang_Exception_;
		static Delegate GetOnProvisioningFailed_Ljava_lang_Exception_Handler ()
		{
			if (cb_onProvisioningFailed_Ljava_lang_Exception_ == null)
				cb_onProvisioningFailed_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnProvisioningFailed_Ljava_lang_Exception_);
			return cb_onProvisioningFailed_Ljava_lang_Exception_;
		}

		/// <summary>
		/// Same conversion as the session-failure callback: the exception handle is wrapped with
		/// DoNotTransfer and passed to OnProvisioningFailed.
		/// </summary>
		static void n_OnProvisioningFailed_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Exception p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnProvisioningFailed (p0);
		}

		/// <summary>
		/// ID for onProvisioningFailed with an Exception argument, filled on the first call and
		/// reused afterwards.
		/// </summary>
		IntPtr id_onProvisioningFailed_Ljava_lang_Exception_;
		public unsafe void OnProvisioningFailed (global::Java.Lang.Exception p0)
		{
			if (id_onProvisioningFailed_Ljava_lang_Exception_ == IntPtr.Zero)
				id_onProvisioningFailed_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onProvisioningFailed", "(Ljava/lang/Exception;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onProvisioningFailed_Ljava_lang_Exception_, __args);
		}

		/// <summary>
		/// Cached delegate for the device-failure callback, whose single argument is a failure
		/// reason object rather than an exception.
		/// </summary>
		static Delegate cb_provisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_;
		static Delegate GetProvisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_Handler ()
		{
			if (cb_provisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_ == null)
				cb_provisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ProvisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_);
			return cb_provisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_;
		}

		static void n_ProvisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The failure reason is wrapped as the managed ESPConstants.ProvisionFailureReason
			// type without taking ownership of Java's reference.
			global::Com.Melsarel.Provisioning.ESPConstants.ProvisionFailureReason p0 = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.ESPConstants.ProvisionFailureReason> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ProvisioningFailedFromDevice (p0);
		}

		IntPtr id_provisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_;
		public unsafe void ProvisioningFailedFromDevice (global::Com.Melsarel.Provisioning.ESPConstants.ProvisionFailureReason p0)
		{
			// The JNI signature names the nested Java class as
			// ESPConstants$ProvisionFailureReason. The dollar sign is how JNI writes a nested
			// class, and with the wrong form GetMethodID would not find the method.
			if (id_provisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_ == IntPtr.Zero)
				id_provisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_ = JNIEnv.GetMethodID (class_ref, "provisioningFailedFromDevice", "(Lcom/melsarel/provisioning/ESPConstants$ProvisionFailureReason;)V");
			JValue* __args = stackalloc JValue [1];
			// The reason is cast to Java.Lang.Object, not Throwable, because it is not an
			// exception. A null reason is sent as a zero handle.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_provisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_, __args);
		}

		static Delegate cb_wifiConfigApplied;
		static Delegate GetWifiConfigAppliedHandler ()
		{
			if (cb_wifiConfigApplied == null)
				cb_wifiConfigApplied = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_WifiConfigApplied);
			return cb_wifiConfigApplied;
		}

		/// <summary>
		/// The applied notification carries no arguments, so the managed WifiConfigApplied is
		/// called on the converted receiver alone.
		/// </summary>
		static void n_WifiConfigApplied (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WifiConfigApplied ();
		}

		IntPtr id_wifiConfigApplied;
		/// <summary>
		/// Resolves wifiConfigApplied with signature ()V on the first call and calls it with no
		/// arguments.
		/// </summary>
		public void WifiConfigApplied ()
		{
			if (id_wifiConfigApplied == IntPtr.Zero)
				id_wifiConfigApplied = JNIEnv.GetMethodID (class_ref, "wifiConfigApplied", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_wifiConfigApplied);
		}

		static Delegate cb_wifiConfigApplyFailed_Ljava_lang_Exception_;
		static Delegate GetWifiConfigApplyFailed_Ljava_lang_Exception_Handler ()
		{
			if (cb_wifiConfigApplyFailed_Ljava_lang_Exception_ == null)
				cb_wifiConfigApplyFailed_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WifiConfigApplyFailed_Ljava_lang_Exception_);
			return cb_wifiConfigApplyFailed_Ljava_lang_Exception_;
		}

		/// <summary>
		/// The apply-failure exception is wrapped without ownership and handed to the managed
		/// WifiConfigApplyFailed.
		/// </summary>
		static void n_WifiConfigApplyFailed_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Exception p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.WifiConfigApplyFailed (p0);
		}

		/// <summary>
		/// Cached ID for wifiConfigApplyFailed taking an Exception. It is kept apart from the
		/// wifiConfigFailed ID because the two Java methods have different names.
		/// </summary>
		IntPtr id_wifiConfigApplyFailed_Ljava_lang_Exception_;
		public unsafe void WifiConfigApplyFailed (global::Java.Lang.Exception p0)
		{
			if (id_wifiConfigApplyFailed_Ljava_lang_Exception_ == IntPtr.Zero)
				id_wifiConfigApplyFailed_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "wifiConfigApplyFailed", "(Ljava/lang/Exception;)V");
			// Single slot holding the exception handle, or zero for null.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_wifiConfigApplyFailed_Ljava_lang_Exception_, __args);
		}

		static Delegate cb_wifiConfigFailed_Ljava_lang_Exception_;
		static Delegate GetWifiConfigFailed_Ljava_lang_Exception_Handler ()
		{
			if (cb_wifiConfigFailed_Ljava_lang_Exception_ == null)
				cb_wifiConfigFailed_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WifiConfigFailed_Ljava_lang_Exception_);
			return cb_wifiConfigFailed_Ljava_lang_Exception_;
		}

		/// <summary>
		/// Wraps the receiver and exception for the general Wi-Fi configuration failure, then calls
		/// the managed WifiConfigFailed.
		/// </summary>
		static void n_WifiConfigFailed_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Exception p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.WifiConfigFailed (p0);
		}

		/// <summary>
		/// Lazily filled ID for wifiConfigFailed with an Exception argument.
		/// </summary>
		IntPtr id_wifiConfigFailed_Ljava_lang_Exception_;
		public unsafe void WifiConfigFailed (global::Java.Lang.Exception p0)
		{
			if (id_wifiConfigFailed_Ljava_lang_Exception_ == IntPtr.Zero)
				id_wifiConfigFailed_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "wifiConfigFailed", "(Ljava/lang/Exception;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_wifiConfigFailed_Ljava_lang_Exception_, __args);
		}

		static Delegate cb_wifiConfigSent;
		static Delegate GetWifiConfigSentHandler ()
		{
			if (cb_wifiConfigSent == null)
				cb_wifiConfigSent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_WifiConfigSent);
			return cb_wifiConfigSent;
		}

		/// <summary>
		/// No arguments to convert beyond the receiver before calling WifiConfigSent.
		/// </summary>
		static void n_WifiConfigSent (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.Listeners.IProvisionListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IProvisionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WifiConfigSent ();
		}

		IntPtr id_wifiConfigSent;
		/// <summary>
		/// Looks up wifiConfigSent with signature ()V once and then calls it on this object's
		/// handle.
		/// </summary>
		public void WifiConfigSent ()
		{
			if (id_wifiConfigSent == IntPtr.Zero)
				id_wifiConfigSent = JNIEnv.GetMethodID (class_ref, "wifiConfigSent", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_wifiConfigSent);
		}

		/// <summary>
		/// Handle of the listener interface class itself, used only by Validate. It differs from
		/// class_ref, which is the wrapped object's concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the concrete class held in class_ref, and the managed
		/// type recorded in _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Peer members keyed by the interface's JNI name and this invoker type. java_class_ref,
		/// JniPeerMembers and ThresholdType all draw on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melsarel/provisioning/listeners/ProvisionListener", typeof (IProvisionListenerInvoker));

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']"
	public class CreateSessionFailedEventArgs : global::System.EventArgs {
		public CreateSessionFailedEventArgs (global::Java.Lang.Exception p0)
		{
			this.p0 = p0;
		}
		/// <summary>
		/// Exception given to the session-failure callback, stored as passed and exposed read-only
		/// through P0.
		/// </summary>
		private global::Java.Lang.Exception p0;
		public global::Java.Lang.Exception P0 {
			get {
				return p0;
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']"
	public class ProvisioningFailedEventArgs : global::System.EventArgs {
		public ProvisioningFailedEventArgs (global::Java.Lang.Exception p0)
		{
			this.p0 = p0;
		}
		/// <summary>
		/// Exception from the general provisioning-failure callback, held unchanged for handlers to
		/// read through P0.
		/// </summary>
		private global::Java.Lang.Exception p0;
		public global::Java.Lang.Exception P0 {
			get {
				return p0;
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']"
	public class ProvisioningFailedFromDeviceEventArgs : global::System.EventArgs {
		public ProvisioningFailedFromDeviceEventArgs (global::Com.Melsarel.Provisioning.ESPConstants.ProvisionFailureReason p0)
		{
			this.p0 = p0;
		}
		/// <summary>
		/// Failure reason reported for the device-failure callback, kept as given and exposed
		/// read-only through P0.
		/// </summary>
		private global::Com.Melsarel.Provisioning.ESPConstants.ProvisionFailureReason p0;
		public global::Com.Melsarel.Provisioning.ESPConstants.ProvisionFailureReason P0 {
			get {
				return p0;
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']"
	public class WifiConfigApplyFailedEventArgs : global::System.EventArgs {
		public WifiConfigApplyFailedEventArgs (global::Java.Lang.Exception p0)
		{
			this.p0 = p0;
		}
		/// <summary>
		/// Exception from the apply-failure callback, stored unchanged and read through P0.
		/// </summary>
		private global::Java.Lang.Exception p0;
		public global::Java.Lang.Exception P0 {
			get {
				return p0;
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']"
	public class WifiConfigFailedEventArgs : global::System.EventArgs {
		public WifiConfigFailedEventArgs (global::Java.Lang.Exception p0)
		{
			this.p0 = p0;
		}
		/// <summary>
		/// Exception from the Wi-Fi configuration failure callback, stored unchanged and read
		/// through P0.
		/// </summary>
		private global::Java.Lang.Exception p0;
		public global::Java.Lang.Exception P0 {
			get {
				return p0;
			}
		}
	}
}
