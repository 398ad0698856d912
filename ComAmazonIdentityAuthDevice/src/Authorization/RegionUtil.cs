/*
 * Gives managed code four region name constants and one static call that turns a region string
 * into a Region object by invoking the Java method regionForString. The constants live only in
 * managed code. The conversion crosses into Java on every call and hands back a wrapper that owns
 * the returned reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Authorization
{
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/RegionUtil", DoNotGenerateAcw=true)]
	public sealed class RegionUtil : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='RegionUtil']/field[@name='REGION_STRING_AUTO']"
		[global::Android.Runtime.Register ("REGION_STRING_AUTO")]
		public const string RegionStringAuto = "AUTO";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='RegionUtil']/field[@name='REGION_STRING_EU']"
		[global::Android.Runtime.Register ("REGION_STRING_EU")]
		public const string RegionStringEu = "EU";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='RegionUtil']/field[@name='REGION_STRING_FE']"
		[global::Android.Runtime.Register ("REGION_STRING_FE")]
		public const string RegionStringFe = "FE";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='RegionUtil']/field[@name='REGION_STRING_NA']"
		[global::Android.Runtime.Register ("REGION_STRING_NA")]
		public const string RegionStringNa = "NA";

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/RegionUtil", typeof (RegionUtil));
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

		internal RegionUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RegionUtil () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='RegionUtil']/method[@name='regionForString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("regionForString", "(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/Region;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Region RegionForString (string regionString)
		{
			// Makes a Java string as a local reference. It must be freed in the finally block
			// because the JNI local reference table is limited and this method may run without
			// returning to Java.
			IntPtr native_regionString = JNIEnv.NewString (regionString);
			try {
				// One slot for the single String parameter, placed on the stack so the call makes
				// no heap allocation for its arguments.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_regionString);
				// The key joins the Java method name and its JNI signature, which selects the
				// overload that takes one String and returns a Region.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("regionForString.(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/Region;", __args);
				// TransferLocalRef makes the wrapper take over the returned local reference, so
				// that reference needs no separate delete here.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Region> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_regionString);
			}
		}
	}
}
