using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='CancellableListener']"
	[Register ("com/amazon/identity/auth/device/api/authorization/CancellableListener", "", "Com.Amazon.Identity.Auth.Device.Api.Authorization.ICancellableListenerInvoker")]
	public partial interface ICancellableListener : IJavaObject, IJavaPeerable {
	}
}
