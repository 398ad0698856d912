/*
 * Binds a Java response object with two members. StatusCode reads an integer through
 * getStatusCode, and Parse calls the Java parse method. Both are routed through handlers on
 * IResponseInvoker. Parse has signature ()V, so it takes no arguments and hands nothing back to
 * the caller.
 */
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Endpoint {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/interface[@name='Response']"
	[Register ("com/amazon/identity/auth/device/endpoint/Response", "", "Com.Amazon.Identity.Auth.Device.Endpoint.IResponseInvoker")]
	public partial interface IResponse : IJavaObject, IJavaPeerable {
		int StatusCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/interface[@name='Response']/method[@name='getStatusCode' and count(parameter)=0]"
			[Register ("getStatusCode", "()I", "GetGetStatusCodeHandler:Com.Amazon.Identity.Auth.Device.Endpoint.IResponseInvoker, LoginWithAmazon.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/interface[@name='Response']/method[@name='parse' and count(parameter)=0]"
		[Register ("parse", "()V", "GetParseHandler:Com.Amazon.Identity.Auth.Device.Endpoint.IResponseInvoker, LoginWithAmazon.Android")]
		void Parse ();
	}
}
