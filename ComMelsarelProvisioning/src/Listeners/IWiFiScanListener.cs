using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melsarel.Provisioning.Listeners {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='WiFiScanListener']"
	[Register ("com/melsarel/provisioning/listeners/WiFiScanListener", "", "Com.Melsarel.Provisioning.Listeners.IWiFiScanListenerInvoker")]
	public partial interface IWiFiScanListener : IJavaObject, IJavaPeerable {
	}
}
