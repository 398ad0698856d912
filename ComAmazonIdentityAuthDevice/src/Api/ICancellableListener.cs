using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.api']/interface[@name='CancellableListener']"
	[Register ("com/amazon/identity/auth/device/api/CancellableListener", "", "Com.Amazon.Identity.Auth.Device.Api.ICancellableListenerInvoker")]
	public partial interface ICancellableListener : IJavaObject, IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api']/interface[@name='CancellableListener']/method[@name='onCancel' and count(parameter)=1]"
		[Register ("onCancel", "(Ljava/lang/Object;)V", "GetOnCancel_Ljava_lang_Object_Handler:Com.Amazon.Identity.Auth.Device.Api.ICancellableListenerInvoker, ComAmazonIdentityAuthDevice")]
		void OnCancel (global::Java.Lang.Object p0);
	}
}
