using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Interactive {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveState']"
	[Register ("com/amazon/identity/auth/device/interactive/InteractiveState", "", "Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveStateInvoker")]
	public partial interface IInteractiveState : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveState']/method[@name='onRequestStart' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord']]"
		[Register ("onRequestStart", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", "GetOnRequestStart_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveStateInvoker, LoginWithAmazon.Android")]
		void OnRequestStart (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveState']/method[@name='processPendingResponses' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.workflow.RequestContext']]"
		[Register ("processPendingResponses", "(Lcom/amazon/identity/auth/device/api/workflow/RequestContext;)V", "GetProcessPendingResponses_Lcom_amazon_identity_auth_device_api_workflow_RequestContext_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveStateInvoker, LoginWithAmazon.Android")]
		void ProcessPendingResponses (global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext p0);
	}
}
