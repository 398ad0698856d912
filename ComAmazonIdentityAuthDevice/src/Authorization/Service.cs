/*
 * Wraps the Java enum Service so managed code can get its constants AUTHORIZATION and PANDA, look
 * one up by name with ValueOf, or list them with Values. Each operation is a fresh JNI call
 * through the shared _members table, and no enum value is cached in managed code. Instances come
 * only from the internal wrapping constructor, since there is no public constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Authorization
{
	/// <java-name>
    /// com/amazon/identity/auth/device/authorization/Service
    /// </java-name>
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/Service", DoNotGenerateAcw=true)]
	public sealed class Service : global::Java.Lang.Enum {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/Service", typeof (Service));
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Called by the runtime when GetObject or GetArray must wrap a Java Service reference;
		/// transfer tells whether this wrapper takes over that reference.
		/// </summary>
		internal Service (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Service']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/identity/auth/device/authorization/Service;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Authorization.Service ValueOf (string name)
		{
			// Local reference to the Java copy of name, released in the finally block whether or
			// not the Java call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java enum valueOf matches the exact constant name, such as "PANDA", and throws
				// for any name that matches no constant. That exception comes back through this
				// call.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/amazon/identity/auth/device/authorization/Service;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.Service> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Service']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/amazon/identity/auth/device/authorization/Service;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Authorization.Service[] Values ()
		{
			const string __id = "values.()[Lcom/amazon/identity/auth/device/authorization/Service;";
			// With no arguments the argument pointer is null. GetArray copies the returned Java
			// array into a managed Service[] and, through TransferLocalRef, releases the array
			// reference.
			return (global::Com.Amazon.Identity.Auth.Device.Authorization.Service[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Authorization.Service));
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Service']/field[@name='AUTHORIZATION']"
		[global::Android.Runtime.Register ("AUTHORIZATION")]
		public static global::Com.Amazon.Identity.Auth.Device.Authorization.Service Authorization {
			get {
				// The key pairs the field name with its JNI object descriptor. Every read fetches
				// the field anew and wraps the returned reference.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.Service> (_members.StaticFields.GetObjectValue ("AUTHORIZATION.Lcom/amazon/identity/auth/device/authorization/Service;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Service']/field[@name='PANDA']"
		[global::Android.Runtime.Register ("PANDA")]
		public static global::Com.Amazon.Identity.Auth.Device.Authorization.Service Panda {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.Service> (_members.StaticFields.GetObjectValue ("PANDA.Lcom/amazon/identity/auth/device/authorization/Service;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
