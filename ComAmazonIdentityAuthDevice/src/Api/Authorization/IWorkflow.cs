using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/interface[@name='Workflow']"
	[Register ("com/amazon/identity/auth/device/api/authorization/Workflow", "", "Com.Amazon.Identity.Auth.Device.Api.Authorization.IWorkflowInvoker")]
	public partial interface IWorkflow : IJavaObject, IJavaPeerable {
	}
}
