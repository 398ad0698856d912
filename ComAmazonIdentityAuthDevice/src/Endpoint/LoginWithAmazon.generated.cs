/*
 * Lets managed code call the abstract members of the Java class AbstractJsonPandaRequest on a Java
 * object whose concrete class has no managed binding. Each member builds a method id from the Java
 * name and JNI signature and dispatches it through the static _members table as a virtual call on
 * this instance. The returned local reference is then converted into a managed string, list or
 * object. Instances are only built around an existing JNI handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Endpoint
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractJsonPandaRequest']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/endpoint/AbstractJsonPandaRequest", DoNotGenerateAcw=true)]
	internal class AbstractJsonPandaRequestInvoker : global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractJsonPandaRequest {

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes ownership of the
		/// reference in handle.
		/// </summary>
		public AbstractJsonPandaRequestInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Static table keyed by the Java class name, through which every method lookup and call
		/// below goes.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/endpoint/AbstractJsonPandaRequest", typeof (AbstractJsonPandaRequestInvoker));

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractJsonPandaRequest']/method[@name='getEndPoint' and count(parameter)=0]"
		protected override unsafe string EndPoint {
			[Register ("getEndPoint", "()Ljava/lang/String;", "GetGetEndPointHandler")]
			get {
				const string __id = "getEndPoint.()Ljava/lang/String;";
				
				// A null argument pointer is passed because getEndPoint takes no parameters; the
				// abstract call dispatches virtually, so the Java subclass's implementation runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef passes ownership of the returned local reference, which is
				// released once the value is copied into a managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractJsonPandaRequest']/method[@name='getExtraParameters' and count(parameter)=0]"
		protected override unsafe global::System.Collections.Generic.IList<global::Android.Util.Pair> ExtraParameters {
			[Register ("getExtraParameters", "()Ljava/util/List;", "GetGetExtraParametersHandler")]
			get {
				const string __id = "getExtraParameters.()Ljava/util/List;";
				
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The returned java.util.List is wrapped as a JavaList of Pair elements.
				return global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractJsonPandaRequest']/method[@name='generateResponse' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.endpoint.HttpResponse']]"
		[Register ("generateResponse", "(Lcom/amazon/identity/auth/device/endpoint/HttpResponse;)Lcom/amazon/identity/auth/device/endpoint/Response;", "GetGenerateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_Handler")]
		protected override unsafe global::Java.Lang.Object GenerateResponse (global::Com.Amazon.Identity.Auth.Device.Endpoint.HttpResponse p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 is sent to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "generateResponse.(Lcom/amazon/identity/auth/device/endpoint/HttpResponse;)Lcom/amazon/identity/auth/device/endpoint/Response;";
				
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The result is typed as Java.Lang.Object even though the Java signature returns
				// Response, so callers must cast it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 from being collected, and its handle freed, until the JNI call that
				// reads that handle has returned.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractJsonPandaRequest']/method[@name='logRequest' and count(parameter)=0]"
		[Register ("logRequest", "()V", "GetLogRequestHandler")]
		protected override unsafe void LogRequest ()
		{
			const string __id = "logRequest.()V";
			
			// Void Java method, so there is no returned reference to convert or release.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

	}
}
