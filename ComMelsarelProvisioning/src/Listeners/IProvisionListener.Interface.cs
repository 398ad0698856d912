using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melsarel.Provisioning.Listeners {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']"
	[Register ("com/melsarel/provisioning/listeners/ProvisionListener", "", "Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker")]
	public partial interface IProvisionListener : IJavaObject, IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']/method[@name='createSessionFailed']"
		[Register ("createSessionFailed", "(Ljava/lang/Exception;)V", "GetCreateSessionFailed_Ljava_lang_Exception_Handler:Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker, ComMelsarelProvisioning")]
		void CreateSessionFailed (global::Java.Lang.Exception p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']/method[@name='deviceProvisioningSuccess']"
		[Register ("deviceProvisioningSuccess", "()V", "GetDeviceProvisioningSuccessHandler:Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker, ComMelsarelProvisioning")]
		void DeviceProvisioningSuccess ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']/method[@name='onProvisioningFailed']"
		[Register ("onProvisioningFailed", "(Ljava/lang/Exception;)V", "GetOnProvisioningFailed_Ljava_lang_Exception_Handler:Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker, ComMelsarelProvisioning")]
		void OnProvisioningFailed (global::Java.Lang.Exception p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']/method[@name='provisioningFailedFromDevice']"
		[Register ("provisioningFailedFromDevice", "(Lcom/melsarel/provisioning/ESPConstants$ProvisionFailureReason;)V", "GetProvisioningFailedFromDevice_Lcom_melsarel_provisioning_ESPConstants_ProvisionFailureReason_Handler:Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker, ComMelsarelProvisioning")]
		void ProvisioningFailedFromDevice (global::Com.Melsarel.Provisioning.ESPConstants.ProvisionFailureReason p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']/method[@name='wifiConfigApplied']"
		[Register ("wifiConfigApplied", "()V", "GetWifiConfigAppliedHandler:Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker, ComMelsarelProvisioning")]
		void WifiConfigApplied ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']/method[@name='wifiConfigApplyFailed']"
		[Register ("wifiConfigApplyFailed", "(Ljava/lang/Exception;)V", "GetWifiConfigApplyFailed_Ljava_lang_Exception_Handler:Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker, ComMelsarelProvisioning")]
		void WifiConfigApplyFailed (global::Java.Lang.Exception p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']/method[@name='wifiConfigFailed']"
		[Register ("wifiConfigFailed", "(Ljava/lang/Exception;)V", "GetWifiConfigFailed_Ljava_lang_Exception_Handler:Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker, ComMelsarelProvisioning")]
		void WifiConfigFailed (global::Java.Lang.Exception p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning.listeners']/interface[@name='ProvisionListener']/method[@name='wifiConfigSent']"
		[Register ("wifiConfigSent", "()V", "GetWifiConfigSentHandler:Com.Melsarel.Provisioning.Listeners.IProvisionListenerInvoker, ComMelsarelProvisioning")]
		void WifiConfigSent ();
	}
}
