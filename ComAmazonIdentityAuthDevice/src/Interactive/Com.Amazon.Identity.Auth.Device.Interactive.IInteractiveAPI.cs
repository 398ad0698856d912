/*
 * Declares one read-only property that reads the Java getRequestType result. IInteractiveListener
 * extends this interface, so every interactive listener also exposes RequestType.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Interactive {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveAPI']"
	[Register ("com/amazon/identity/auth/device/interactive/InteractiveAPI", "", "Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveAPIInvoker")]
	public partial interface IInteractiveAPI : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Read through getRequestType with signature ()Ljava/lang/String;. The Register attribute
		/// points at a handler on IInteractiveAPIInvoker, which forwards the call when the object
		/// is a Java instance.
		/// </summary>
		string RequestType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='InteractiveAPI']/method[@name='getRequestType' and count(parameter)=0]"
			[Register ("getRequestType", "()Ljava/lang/String;", "GetGetRequestTypeHandler:Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveAPIInvoker, LoginWithAmazon.Android")]
			get;
		}

	}
}
