/*
 * Wraps the Java enum Stage, whose three constants DEVO, PRE_PROD and PROD are reached through
 * static properties, plus ValueOf and Values for lookup by name and listing. Every member goes
 * through the _members table bound to the Java class. Each call or property read crosses JNI again
 * rather than reading a managed copy. A further constant would need its own property keyed by its
 * Java name and descriptor, in the same form as the three here.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Authorization
{
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/Stage", DoNotGenerateAcw=true)]
	public sealed class Stage : global::Java.Lang.Enum {

		/// <summary>
		/// Bound to the Java Stage class. The same table serves the static methods and the static
		/// field reads below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/Stage", typeof (Stage));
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
		/// Only way instances come into being: Java enum constants cannot be created from managed
		/// code, so wrappers are made only around references Java returns.
		/// </summary>
		internal Stage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Stage']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/identity/auth/device/authorization/Stage;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Authorization.Stage ValueOf (string name)
		{
			// ValueOf("PRE_PROD") finds the Java constant by its Java name, not by the managed
			// property name PreProd. A name like "PreProd" matches nothing, and Java throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/amazon/identity/auth/device/authorization/Stage;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.Stage> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Freed even when the Java call throws, so repeated failed lookups do not use up
				// local references.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Stage']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/amazon/identity/auth/device/authorization/Stage;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Authorization.Stage[] Values ()
		{
			const string __id = "values.()[Lcom/amazon/identity/auth/device/authorization/Stage;";
			// Values returns one element per Java constant, in Java declaration order, copied into
			// a new managed array on each call.
			return (global::Com.Amazon.Identity.Auth.Device.Authorization.Stage[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Authorization.Stage));
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Stage']/field[@name='DEVO']"
		[global::Android.Runtime.Register ("DEVO")]
		public static global::Com.Amazon.Identity.Auth.Device.Authorization.Stage Devo {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.Stage> (_members.StaticFields.GetObjectValue ("DEVO.Lcom/amazon/identity/auth/device/authorization/Stage;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Stage']/field[@name='PRE_PROD']"
		[global::Android.Runtime.Register ("PRE_PROD")]
		public static global::Com.Amazon.Identity.Auth.Device.Authorization.Stage PreProd {
			get {
				// The managed name PreProd maps to the Java field PRE_PROD. The descriptor after
				// the dot gives the field's type as Stage.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.Stage> (_members.StaticFields.GetObjectValue ("PRE_PROD.Lcom/amazon/identity/auth/device/authorization/Stage;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='Stage']/field[@name='PROD']"
		[global::Android.Runtime.Register ("PROD")]
		public static global::Com.Amazon.Identity.Auth.Device.Authorization.Stage Prod {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Authorization.Stage> (_members.StaticFields.GetObjectValue ("PROD.Lcom/amazon/identity/auth/device/authorization/Stage;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
