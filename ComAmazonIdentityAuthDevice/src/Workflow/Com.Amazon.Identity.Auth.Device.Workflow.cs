/*
 * Exposes the static Java method AmazonWorkflow.openWorkflow to managed code. It converts the
 * workflow URL and token into temporary Java strings, passes them along with the request and
 * options handles, invokes the static method, and then releases the temporary strings. The class
 * can only wrap existing Java references and offers no public constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Android.Content;

namespace Com.Amazon.Identity.Auth.Device.Workflow
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='AmazonWorkflow']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/workflow/AmazonWorkflow", DoNotGenerateAcw=true)]
	public  sealed class AmazonWorkflow : global::Java.Lang.Object {
		/// <summary>
		/// Peer-member table for the Java AmazonWorkflow class, used here only for the static
		/// method lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/workflow/AmazonWorkflow", typeof (AmazonWorkflow));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapping constructor; outside code cannot create instances, and the class's one
		/// member is static.
		/// </summary>
		internal AmazonWorkflow (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='AmazonWorkflow']/method[@name='openWorkflow' and count(parameter)=4 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequest'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='android.os.Bundle']]"
		[Register ("openWorkflow", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;Ljava/lang/String;Ljava/lang/String;Landroid/os/Bundle;)V", "")]
		public static unsafe void OpenWorkflow (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequest request, string workflowUrl, string workflowToken, global::Android.OS.Bundle options)
		{
			const string __id = "openWorkflow.(Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;Ljava/lang/String;Ljava/lang/String;Landroid/os/Bundle;)V";
			// Both strings become Java local references that this method owns; the finally block
			// deletes them.
			IntPtr native_workflowUrl = JNIEnv.NewString (workflowUrl);
			IntPtr native_workflowToken = JNIEnv.NewString (workflowToken);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				__args [1] = new JniArgumentValue (native_workflowUrl);
				__args [2] = new JniArgumentValue (native_workflowToken);
				// A null options Bundle reaches Java as a null reference.
				__args [3] = new JniArgumentValue (options == null ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				// Static call: no instance handle is needed, only the lookup key and the four
				// arguments.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Frees the temporary Java strings even when the call throws, so repeated calls do
				// not accumulate local references.
				JNIEnv.DeleteLocalRef (native_workflowUrl);
				JNIEnv.DeleteLocalRef (native_workflowToken);
				// Keeps the request and Bundle wrappers alive until the Java call has returned.
				GC.KeepAlive (request);
				GC.KeepAlive (options);
			}
		}
	}
}
