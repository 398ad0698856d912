/*
 * Connects a Java scan-listener interface to .NET in both directions. IBleScanListenerInvoker
 * wraps a Java object that implements the interface. When .NET code calls OnFailure,
 * OnPeripheralFound, ScanCompleted or ScanStartFailed on it, the call goes through JNI to the Java
 * method with the matching name and signature. The static n_ methods carry calls the other way:
 * they turn raw JNI handles from Java into managed objects and call the managed implementation.
 * IBleScanListenerImplementor is a Java-visible object that turns those four callbacks into .NET
 * EventHandler calls, and the two EventArgs classes carry the callback arguments.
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
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='BleScanListener']"
	[Register ("com/melsarel/provisioning/listeners/BleScanListener", DoNotGenerateAcw=true)]
	internal partial class IBleScanListenerInvoker : global::Java.Lang.Object, IBleScanListener {

		/// <summary>
		/// Global reference to the wrapped object's own runtime class. It is set in the constructor
		/// and released in Dispose. Every method ID below is looked up against it, so it must stay
		/// valid for as long as any method of this wrapper is called.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Looks up or creates the managed IBleScanListener for a raw JNI handle. transfer tells
		/// the runtime what to do with the caller's reference.
		/// </summary>
		public static new IBleScanListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IBleScanListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor's base call, before the base class takes the handle. If the
		/// object's Java class does not implement the interface, it throws InvalidCastException
		/// naming the actual class, so no wrapper is built whose method lookups would fail later.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.melsarel.provisioning.listeners.BleScanListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the class reference once and then zeroes it, so a second Dispose skips the
		/// delete. The base Dispose then deals with the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IBleScanListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only good in the current JNI frame.
			// It is promoted to a global reference for class_ref, and the local one is deleted at
			// once so local reference slots do not pile up.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Created on the first request and kept in a static field. Every later request returns the
		/// same delegate, and the static field keeps it from being collected.
		/// </summary>
		static Delegate cb_onFailure_Ljava_lang_Exception_;
		static Delegate GetOnFailure_Ljava_lang_Exception_Handler ()
		{
			if (cb_onFailure_Ljava_lang_Exception_ == null)
				cb_onFailure_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnFailure_Ljava_lang_Exception_);
			return cb_onFailure_Ljava_lang_Exception_;
		}

		/// <summary>
		/// Entry point from Java. native__this and native_p0 are wrapped with DoNotTransfer because
		/// Java still owns those references. The call then goes to whichever managed object
		/// implements the interface.
		/// </summary>
		static void n_OnFailure_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Melsarel.Provisioning.Listeners.IBleScanListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IBleScanListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Exception p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnFailure (p0);
		}

		/// <summary>
		/// Method ID cached per instance. IntPtr.Zero means it has not been looked up yet, so only
		/// the first call pays for GetMethodID.
		/// </summary>
		IntPtr id_onFailure_Ljava_lang_Exception_;
		public unsafe void OnFailure (global::Java.Lang.Exception p0)
		{
			if (id_onFailure_Ljava_lang_Exception_ == IntPtr.Zero)
				id_onFailure_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onFailure", "(Ljava/lang/Exception;)V");
			// One stack slot for the single argument. A null exception is sent as a zero handle,
			// which Java receives as null.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onFailure_Ljava_lang_Exception_, __args);
		}

		static Delegate cb_onPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_;
		static Delegate GetOnPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_Handler ()
		{
			if (cb_onPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_ == null)
				cb_onPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_);
			return cb_onPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_;
		}

		/// <summary>
		/// Same path as the failure callback, but with two arguments: the device and the scan
		/// result are each wrapped without taking ownership and passed in order.
		/// </summary>
		static void n_OnPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Melsarel.Provisioning.Listeners.IBleScanListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IBleScanListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.BluetoothDevice p0 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.LE.ScanResult p1 = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.LE.ScanResult> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnPeripheralFound (p0, p1);
		}

		IntPtr id_onPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_;
		public unsafe void OnPeripheralFound (global::Android.Bluetooth.BluetoothDevice p0, global::Android.Bluetooth.LE.ScanResult p1)
		{
			if (id_onPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_ == IntPtr.Zero)
				id_onPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_ = JNIEnv.GetMethodID (class_ref, "onPeripheralFound", "(Landroid/bluetooth/BluetoothDevice;Landroid/bluetooth/le/ScanResult;)V");
			// The two slots follow the order of the Java signature, device first and scan result
			// second. Swapping them would hand Java arguments of the wrong types.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_, __args);
		}

		static Delegate cb_scanCompleted;
		static Delegate GetScanCompletedHandler ()
		{
			if (cb_scanCompleted == null)
				cb_scanCompleted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ScanCompleted);
			return cb_scanCompleted;
		}

		/// <summary>
		/// Only the receiver is converted, since the Java method takes no arguments.
		/// </summary>
		static void n_ScanCompleted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.Listeners.IBleScanListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IBleScanListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ScanCompleted ();
		}

		IntPtr id_scanCompleted;
		/// <summary>
		/// No argument array is built because the Java signature ()V takes none.
		/// </summary>
		public void ScanCompleted ()
		{
			if (id_scanCompleted == IntPtr.Zero)
				id_scanCompleted = JNIEnv.GetMethodID (class_ref, "scanCompleted", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_scanCompleted);
		}

		static Delegate cb_scanStartFailed;
		static Delegate GetScanStartFailedHandler ()
		{
			if (cb_scanStartFailed == null)
				cb_scanStartFailed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ScanStartFailed);
			return cb_scanStartFailed;
		}

		static void n_ScanStartFailed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.Listeners.IBleScanListener __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.Listeners.IBleScanListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ScanStartFailed ();
		}

		IntPtr id_scanStartFailed;
		public void ScanStartFailed ()
		{
			if (id_scanStartFailed == IntPtr.Zero)
				id_scanStartFailed = JNIEnv.GetMethodID (class_ref, "scanStartFailed", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_scanStartFailed);
		}

		/// <summary>
		/// Handle of the interface's own Java class, used by Validate. It is not class_ref, which
		/// is the concrete class of the wrapped object.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the wrapped object's concrete class, and the managed type recorded in _members,
		/// to the base Java.Lang.Object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Peer members tied to the interface's JNI name and to this invoker type. java_class_ref,
		/// JniPeerMembers and ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melsarel/provisioning/listeners/BleScanListener", typeof (IBleScanListenerInvoker));

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='BleScanListener']"
	public class BleScanListenerFailureEventArgs : global::System.EventArgs {
		public BleScanListenerFailureEventArgs (global::Java.Lang.Exception p0)
		{
			this.p0 = p0;
		}
		/// <summary>
		/// Exception handed to the failure callback. It is stored as given and exposed read-only
		/// through P0.
		/// </summary>
		private global::Java.Lang.Exception p0;
		public global::Java.Lang.Exception P0 {
			get {
				return p0;
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='BleScanListener']"
	public class PeripheralFoundEventArgs : global::System.EventArgs {
		public PeripheralFoundEventArgs (global::Android.Bluetooth.BluetoothDevice p0, global::Android.Bluetooth.LE.ScanResult p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}
		/// <summary>
		/// Device and scan result from a single OnPeripheralFound call, held read-only in the same
		/// order as the callback's parameters.
		/// </summary>
		private global::Android.Bluetooth.BluetoothDevice p0;
		public global::Android.Bluetooth.BluetoothDevice P0 {
			get {
				return p0;
			}
		}
		private global::Android.Bluetooth.LE.ScanResult p1;
		public global::Android.Bluetooth.LE.ScanResult P1 {
			get {
				return p1;
			}
		}
	}

	[global::Android.Runtime.Register ("mono/com/melsarel/provisioning/listeners/BleScanListenerImplementor")]
	internal sealed partial class IBleScanListenerImplementor : global::Java.Lang.Object, global::Com.Melsarel.Provisioning.Listeners.IBleScanListener {

		/// <summary>
		/// Object passed to every handler as its sender argument. It is fixed at construction.
		/// </summary>
		object sender;
		/// <summary>
		/// StartCreateInstance builds the Java-side instance through its no-argument constructor,
		/// and TransferLocalRef hands that local reference to the base class. FinishCreateInstance
		/// must run afterwards, once this managed object is tied to the handle, to complete the
		/// constructor call.
		/// </summary>
		public IBleScanListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/melsarel/provisioning/listeners/BleScanListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// The handler fields are public and can be reassigned at any time. Each callback reads its
		/// field into a local first, so a change between the null check and the call cannot turn
		/// into a call on null. With no handler set, the callback does nothing.
		/// </summary>
		public EventHandler<global::Com.Melsarel.Provisioning.Listeners.BleScanListenerFailureEventArgs> OnFailureHandler;
		public void OnFailure (global::Java.Lang.Exception p0)
		{
			EventHandler<global::Com.Melsarel.Provisioning.Listeners.BleScanListenerFailureEventArgs> handler = this.OnFailureHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Melsarel.Provisioning.Listeners.BleScanListenerFailureEventArgs (p0));
		}

		public EventHandler<global::Com.Melsarel.Provisioning.Listeners.PeripheralFoundEventArgs> OnPeripheralFoundHandler;
		public void OnPeripheralFound (global::Android.Bluetooth.BluetoothDevice p0, global::Android.Bluetooth.LE.ScanResult p1)
		{
			EventHandler<global::Com.Melsarel.Provisioning.Listeners.PeripheralFoundEventArgs> handler = this.OnPeripheralFoundHandler;
			if (handler != null)
				handler (this.sender, new global::Com.Melsarel.Provisioning.Listeners.PeripheralFoundEventArgs (p0, p1));
		}

		/// <summary>
		/// The two no-argument callbacks pass a fresh empty EventArgs, since there is nothing to
		/// carry.
		/// </summary>
		public EventHandler ScanCompletedHandler;
		public void ScanCompleted ()
		{
			EventHandler handler = this.ScanCompletedHandler;
			if (handler != null)
				handler (this.sender, new global::System.EventArgs ());
		}

		public EventHandler ScanStartFailedHandler;
		public void ScanStartFailed ()
		{
			EventHandler handler = this.ScanStartFailedHandler;
			if (handler != null)
				handler (this.sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// True only when all four handler fields are null, meaning no callback would reach managed
		/// code. value must not be null, or reading its fields throws NullReferenceException.
		/// </summary>
		internal static bool __IsEmpty (IBleScanListenerImplementor value)
		{
			return value.OnFailureHandler == null && value.OnPeripheralFoundHandler == null && value.ScanCompletedHandler == null && value.ScanStartFailedHandler == null;
		}
	}


}
