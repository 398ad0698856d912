using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.api']/interface[@name='Listener']"
	[Register ("com/amazon/identity/auth/device/api/Listener", "", "Com.Amazon.Identity.Auth.Device.Api.IListenerInvoker")]
	public partial interface IListener : IJavaObject, IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api']/interface[@name='Listener']/method[@name='onError' and count(parameter)=1]"
		[Register ("onError", "(Ljava/lang/Object;)V", "GetOnError_Ljava_lang_Object_Handler:Com.Amazon.Identity.Auth.Device.Api.IListenerInvoker, ComAmazonIdentityAuthDevice")]
		void OnError (global::Java.Lang.Object p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api']/interface[@name='Listener']/method[@name='onSuccess' and count(parameter)=1]"
		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler:Com.Amazon.Identity.Auth.Device.Api.IListenerInvoker, ComAmazonIdentityAuthDevice")]
		void OnSuccess (global::Java.Lang.Object p0);
	}
}
