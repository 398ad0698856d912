using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melsarel.Provisioning.Listeners {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='BleScanListener']"
	[Register ("com/melsarel/provisioning/listeners/BleScanListener", "", "Com.Melsarel.Provisioning.Listeners.IBleScanListenerInvoker")]
	public partial interface IBleScanListener : IJavaObject, IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='BleScanListener']/method[@name='onFailure']"
		[Register ("onFailure", "(Ljava/lang/Exception;)V", "GetOnFailure_Ljava_lang_Exception_Handler:Com.Melsarel.Provisioning.Listeners.IBleScanListenerInvoker, ComMelsarelProvisioning")]
		void OnFailure (global::Java.Lang.Exception p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='BleScanListener']/method[@name='onPeripheralFound']"
		[Register ("onPeripheralFound", "(Landroid/bluetooth/BluetoothDevice;Landroid/bluetooth/le/ScanResult;)V", "GetOnPeripheralFound_Landroid_bluetooth_BluetoothDevice_Landroid_bluetooth_le_ScanResult_Handler:Com.Melsarel.Provisioning.Listeners.IBleScanListenerInvoker, ComMelsarelProvisioning")]
		void OnPeripheralFound (global::Android.Bluetooth.BluetoothDevice p0, global::Android.Bluetooth.LE.ScanResult p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='BleScanListener']/method[@name='scanCompleted']"
		[Register ("scanCompleted", "()V", "GetScanCompletedHandler:Com.Melsarel.Provisioning.Listeners.IBleScanListenerInvoker, ComMelsarelProvisioning")]
		void ScanCompleted ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='BleScanListener']/method[@name='scanStartFailed']"
		[Register ("scanStartFailed", "()V", "GetScanStartFailedHandler:Com.Melsarel.Provisioning.Listeners.IBleScanListenerInvoker, ComMelsarelProvisioning")]
		void ScanStartFailed ();
	}
}
