/*
 * Exposes the static methods of the Java CodePairManager class to managed code. Each method places
 * its single argument in one stack-allocated JNI slot, sending null as a Java null. It then
 * invokes the Java static method through the shared _members lookup and keeps the argument alive
 * until the call returns. Apart from that lookup, no state is held on the managed side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/CodePairManager", DoNotGenerateAcw=true)]
	public class CodePairManager : global::Java.Lang.Object {

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType identify this binding's Java class and managed type for
		/// the runtime's call dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected CodePairManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe CodePairManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// With a handle already attached nothing is created. Otherwise the Java no-argument
			// constructor runs for this runtime type, and its local reference is taken over by
			// SetHandle.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Starts a code pair request on the Java side. This wrapper returns nothing and adds no
		/// handling of its own, so every effect comes from the Java method.
		/// </summary>
		[Register ("createCodePair", "(Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest;)V", "")]
		public static unsafe void CreateCodePair (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest? request)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// The string is the Java method name plus its JNI signature, looked up among the
				// class's static methods.
				_members.StaticMethods.InvokeVoidMethod ("createCodePair.(Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest;)V", __args);
			} finally {
				GC.KeepAlive (request);
			}
		}

		/// <summary>
		/// Same pattern as CreateCodePair, passing a GetTokenRequest to the Java static getToken.
		/// </summary>
		[Register ("getToken", "(Lcom/amazon/identity/auth/device/api/authorization/GetTokenRequest;)V", "")]
		public static unsafe void GetToken (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.GetTokenRequest? request)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				_members.StaticMethods.InvokeVoidMethod ("getToken.(Lcom/amazon/identity/auth/device/api/authorization/GetTokenRequest;)V", __args);
			} finally {
				GC.KeepAlive (request);
			}
		}

		/// <summary>
		/// Asks Java whether the given expiration time has passed and returns Java's boolean
		/// unchanged. A null expirationTime reaches Java as null.
		/// </summary>
		[Register ("hasCodePairExpired", "(Ljava/util/Date;)Z", "")]
		public static unsafe bool HasCodePairExpired (global::Java.Util.Date? expirationTime)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((expirationTime == null) ? IntPtr.Zero : ((global::Java.Lang.Object) expirationTime).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("hasCodePairExpired.(Ljava/util/Date;)Z", __args);
				return __rm;
			} finally {
				GC.KeepAlive (expirationTime);
			}
		}

		/// <summary>
		/// Hands a ServerCommunication object to the Java static setServerCommunication. Because
		/// the method is static, the call is not tied to any CodePairManager instance.
		/// </summary>
		[Register ("setServerCommunication", "(Lcom/amazon/identity/auth/device/endpoint/ServerCommunication;)V", "")]
		public static unsafe void SetServerCommunication (global::Com.Amazon.Identity.Auth.Device.Endpoint.ServerCommunication? serverCommunication)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((serverCommunication == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serverCommunication).Handle);
				_members.StaticMethods.InvokeVoidMethod ("setServerCommunication.(Lcom/amazon/identity/auth/device/endpoint/ServerCommunication;)V", __args);
			} finally {
				// KeepAlive keeps the managed wrapper, and with it the handle, alive until after
				// the Java call.
				GC.KeepAlive (serverCommunication);
			}
		}

		/// <summary>
		/// Member lookup for the Java CodePairManager class, shared by every call in this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/CodePairManager", typeof (CodePairManager));
	}
}
