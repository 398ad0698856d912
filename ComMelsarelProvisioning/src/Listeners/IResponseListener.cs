using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melsarel.Provisioning.Listeners {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ResponseListener']"
	[Register ("com/melsarel/provisioning/listeners/ResponseListener", "", "Com.Melsarel.Provisioning.Listeners.IResponseListenerInvoker")]
	public partial interface IResponseListener : IJavaObject, IJavaPeerable {
	}
}
