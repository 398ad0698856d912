using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='Scope']"
	[Register ("com/amazon/identity/auth/device/api/authorization/Scope", "", "Com.Amazon.Identity.Auth.Device.Api.Authorization.IScopeInvoker")]
	public partial interface IScope : IJavaObject, IJavaPeerable {
	}
}
