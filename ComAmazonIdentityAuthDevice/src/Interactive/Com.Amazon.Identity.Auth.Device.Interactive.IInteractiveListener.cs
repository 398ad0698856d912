using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Interactive {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveListener']"
	[Register ("com/amazon/identity/auth/device/interactive/InteractiveListener", "", "Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListenerInvoker")]
	[JavaTypeParameters (new string [] {"T","U","V"})]
	public partial interface IInteractiveListener : global::Com.Amazon.Identity.Auth.Device.Api.ICancellableListener, global::Com.Amazon.Identity.Auth.Device.Api.IListener, IInteractiveAPI, IInternalInteractiveListener {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveListener']/method[@name='onCancel' and count(parameter)=1]"
		[Register ("onCancel", "(Ljava/lang/Object;)V", "GetOnCancel_Ljava_lang_Object_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListenerInvoker, LoginWithAmazon.Android")]
		void OnCancel (Java.Lang.Object p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveListener']/method[@name='onError' and count(parameter)=1]"
		[Register ("onError", "(Ljava/lang/Object;)V", "GetOnError_Ljava_lang_Object_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListenerInvoker, LoginWithAmazon.Android")]
		void OnError (Java.Lang.Object p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveListener']/method[@name='onSuccess' and count(parameter)=1]"
		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListenerInvoker, LoginWithAmazon.Android")]
		void OnSuccess (Java.Lang.Object p0);
	}
}
