using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Interactive {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InternalInteractiveListener']"
	[Register ("com/amazon/identity/auth/device/interactive/InternalInteractiveListener", "", "Com.Amazon.Identity.Auth.Device.Interactive.IInternalInteractiveListenerInvoker")]
	public partial interface IInternalInteractiveListener : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InternalInteractiveListener']/method[@name='onRequestCancel' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='com.amazon.identity.auth.device.workflow.WorkflowCancellation']]"
		[Register ("onRequestCancel", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lcom/amazon/identity/auth/device/workflow/WorkflowCancellation;)V", "GetOnRequestCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IInternalInteractiveListenerInvoker, LoginWithAmazon.Android")]
		void OnRequestCancel (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Com.Amazon.Identity.Auth.Device.Workflow.WorkflowCancellation p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InternalInteractiveListener']/method[@name='onRequestCompletion' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='android.net.Uri']]"
		[Register ("onRequestCompletion", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Landroid/net/Uri;)V", "GetOnRequestCompletion_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Landroid_net_Uri_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IInternalInteractiveListenerInvoker, LoginWithAmazon.Android")]
		void OnRequestCompletion (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Android.Net.Uri p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InternalInteractiveListener']/method[@name='onRequestError' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='java.lang.Exception']]"
		[Register ("onRequestError", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Ljava/lang/Exception;)V", "GetOnRequestError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IInternalInteractiveListenerInvoker, LoginWithAmazon.Android")]
		void OnRequestError (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Java.Lang.Exception p2);
	}
}
