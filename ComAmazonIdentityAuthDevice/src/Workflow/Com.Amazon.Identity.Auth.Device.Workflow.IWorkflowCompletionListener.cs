using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Workflow {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/interface[@name='WorkflowCompletionListener']"
	[Register ("com/amazon/identity/auth/device/workflow/WorkflowCompletionListener", "", "Com.Amazon.Identity.Auth.Device.Workflow.IWorkflowCompletionListenerInvoker")]
	public partial interface IWorkflowCompletionListener : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/interface[@name='WorkflowCompletionListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.AuthError']]"
		[Register ("onError", "(Lcom/amazon/identity/auth/device/AuthError;)V", "GetOnError_Lcom_amazon_identity_auth_device_AuthError_Handler:Com.Amazon.Identity.Auth.Device.Workflow.IWorkflowCompletionListenerInvoker, LoginWithAmazon.Android")]
		void OnError (global::Com.Amazon.Identity.Auth.Device.AuthError p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/interface[@name='WorkflowCompletionListener']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("onSuccess", "(Lorg/json/JSONObject;)V", "GetOnSuccess_Lorg_json_JSONObject_Handler:Com.Amazon.Identity.Auth.Device.Workflow.IWorkflowCompletionListenerInvoker, LoginWithAmazon.Android")]
		void OnSuccess (global::Org.Json.JSONObject p0);
	}
}
