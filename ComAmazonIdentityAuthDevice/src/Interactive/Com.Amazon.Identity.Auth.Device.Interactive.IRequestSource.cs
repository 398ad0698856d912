/*
 * Binds a Java request source that C# code can query for its Android Context, a backing object, an
 * IInteractiveState and a flag tied to UI resume. OnStartRequest notifies the source that a
 * request is starting. It takes the same InteractiveRequestRecord type that
 * IInteractiveState.OnRequestStart and the IInternalInteractiveListener callbacks receive. Each
 * member reaches Java through a handler on IRequestSourceInvoker.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Interactive {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='RequestSource']"
	[Register ("com/amazon/identity/auth/device/interactive/RequestSource", "", "Com.Amazon.Identity.Auth.Device.Interactive.IRequestSourceInvoker")]
	public partial interface IRequestSource : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Typed as plain Java.Lang.Object because getBackingObject returns java.lang.Object. To
		/// reach a concrete type, callers need a cast such as JavaCast.
		/// </summary>
		Java.Lang.Object BackingObject {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='RequestSource']/method[@name='getBackingObject' and count(parameter)=0]"
			[Register ("getBackingObject", "()Ljava/lang/Object;", "GetGetBackingObjectHandler:Com.Amazon.Identity.Auth.Device.Interactive.IRequestSourceInvoker, LoginWithAmazon.Android")]
			get;
		}

		/// <summary>
		/// Comes from getContext. IInternalInteractiveListener receives the same Android Context
		/// type as the first argument of its request cancel, completion and error callbacks.
		/// </summary>
		Android.Content.Context Context {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='RequestSource']/method[@name='getContext' and count(parameter)=0]"
			[Register ("getContext", "()Landroid/content/Context;", "GetGetContextHandler:Com.Amazon.Identity.Auth.Device.Interactive.IRequestSourceInvoker, LoginWithAmazon.Android")]
			get;
		}

		/// <summary>
		/// The JNI return type is the InteractiveState interface, bound here as IInteractiveState.
		/// A caller holding a request source can therefore call that state's OnRequestStart or
		/// ProcessPendingResponses.
		/// </summary>
		global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveState InteractiveState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='RequestSource']/method[@name='getInteractiveState' and count(parameter)=0]"
			[Register ("getInteractiveState", "()Lcom/amazon/identity/auth/device/interactive/InteractiveState;", "GetGetInteractiveStateHandler:Com.Amazon.Identity.Auth.Device.Interactive.IRequestSourceInvoker, LoginWithAmazon.Android")]
			get;
		}

		/// <summary>
		/// Maps the Java getter isHookNeededOnUIResume, whose signature ()Z returns a Java boolean.
		/// The binding keeps the Is prefix in the property name, so no Get form exists.
		/// </summary>
		bool IsHookNeededOnUIResume {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='RequestSource']/method[@name='isHookNeededOnUIResume' and count(parameter)=0]"
			[Register ("isHookNeededOnUIResume", "()Z", "GetIsHookNeededOnUIResumeHandler:Com.Amazon.Identity.Auth.Device.Interactive.IRequestSourceInvoker, LoginWithAmazon.Android")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.interactive']/interface[@name='RequestSource']/method[@name='onStartRequest' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord']]"
		[Register ("onStartRequest", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", "GetOnStartRequest_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Handler:Com.Amazon.Identity.Auth.Device.Interactive.IRequestSourceInvoker, LoginWithAmazon.Android")]
		void OnStartRequest (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p0);
	}
}
