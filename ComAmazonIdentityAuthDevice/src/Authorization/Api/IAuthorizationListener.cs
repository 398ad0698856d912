using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Authorization.Api {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization.api']/interface[@name='AuthorizationListener']"
	[Register ("com/amazon/identity/auth/device/authorization/api/AuthorizationListener", "", "Com.Amazon.Identity.Auth.Device.Authorization.Api.IAuthorizationListenerInvoker")]
	public partial interface IAuthorizationListener : IJavaObject, IJavaPeerable {
	}
}
