using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melsarel.Provisioning.Listeners {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='QRCodeScanListener']"
	[Register ("com/melsarel/provisioning/listeners/QRCodeScanListener", "", "Com.Melsarel.Provisioning.Listeners.IQRCodeScanListenerInvoker")]
	public partial interface IQRCodeScanListener : IJavaObject, IJavaPeerable {
	}
}
