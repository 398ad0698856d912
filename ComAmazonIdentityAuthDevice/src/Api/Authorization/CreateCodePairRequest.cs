/*
 * Wraps a Java code-pair request object and its nested Builder so managed code can read the
 * request's app info, context, listener and scopes, and can add listeners or scopes, with every
 * member forwarding to Java through JNI. The expected flow is to construct a Builder from a
 * request context, chain AddListener, AddScope or AddScopes calls, then call Build to get a
 * CreateCodePairRequest wrapper. Each class resolves Java methods through its own static _members
 * table, keyed by "name.signature" strings. Returned Java objects are wrapped with
 * TransferLocalRef, so each wrapper takes over the local reference it was handed. Arguments are
 * held with GC.KeepAlive until the Java call has returned.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/CreateCodePairRequest", DoNotGenerateAcw=true)]
	public sealed class CreateCodePairRequest : global::Java.Lang.Object {
		/// <summary>
		/// Exposes the JNI class handle resolved by _members, so other code can refer to this Java
		/// class without looking it up again.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the same member table this class uses, so base-class
		/// calls resolve against this Java class rather than a parent's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and managed type
		/// this wrapper stands for when it decides how to dispatch calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Binds this wrapper to an existing Java reference; transfer decides whether the wrapper
		/// takes ownership of that handle. Being internal, managed callers obtain instances from
		/// Builder.Build or from getters that wrap returned Java objects.
		/// </summary>
		internal CreateCodePairRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo AppInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest']/method[@name='getAppInfo' and count(parameter)=0]"
			[Register ("getAppInfo", "()Lcom/amazon/identity/auth/device/dataobject/AppInfo;", "")]
			get {
				// __id is the "name.signature" key _members uses to find the Java method; the null
				// argument pointer means getAppInfo takes no parameters.
				const string __id = "getAppInfo.()Lcom/amazon/identity/auth/device/dataobject/AppInfo;";
				// InvokeAbstractObjectMethod makes a virtual Java call and returns a local
				// reference, which GetObject wraps as AppInfo while taking over that reference.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo>(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Android.Content.Context Context {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest']/method[@name='getContext' and count(parameter)=0]"
			[Register ("getContext", "()Landroid/content/Context;", "")]
			get {
				const string __id = "getContext.()Landroid/content/Context;";
				// Same pattern as AppInfo: call the Java getter with no arguments and wrap the
				// returned local reference as a managed Context.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context>(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairListener Listener {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest']/method[@name='getListener' and count(parameter)=0]"
			[Register ("getListener", "()Lcom/amazon/identity/auth/device/api/authorization/CodePairListener;", "")]
			get {
				const string __id = "getListener.()Lcom/amazon/identity/auth/device/api/authorization/CodePairListener;";
				// Wraps the listener the Java request currently holds; the result is the Java
				// object as seen from managed code, not a managed-side cache.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairListener>(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::System.Collections.Generic.IList<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope> Scopes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest']/method[@name='getScopes' and count(parameter)=0]"
			[Register ("getScopes", "()Ljava/util/List;", "")]
			get {
				const string __id = "getScopes.()Ljava/util/List;";
				// The Java method returns a java.util.List, so JavaList.FromJniHandle wraps that
				// list handle as an IList<IScope> instead of going through GetObject.
				return global::Android.Runtime.JavaList<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.CodePairListener']]"
		[Register ("addListener", "(Lcom/amazon/identity/auth/device/api/authorization/CodePairListener;)V", "")]
		public unsafe void AddListener (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairListener listener)
		{
			// AddListener forwards one argument to the Java addListener method and returns
			// nothing.
			const string __id = "addListener.(Lcom/amazon/identity/auth/device/api/authorization/CodePairListener;)V";
			try {
				// A single JniArgumentValue is allocated on the stack, since the call needs
				// exactly one argument slot and it is released when the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is passed as IntPtr.Zero, which Java receives as null; otherwise
				// the wrapper's handle is read through Java.Lang.Object.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Runs even if the Java call throws and keeps the listener wrapper reachable until
				// the call is over, so its handle cannot be released while Java still uses it.
				GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest']/method[@name='addScope' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Scope']]"
		[Register ("addScope", "(Lcom/amazon/identity/auth/device/api/authorization/Scope;)V", "")]
		public unsafe void AddScope (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope scope)
		{
			const string __id = "addScope.(Lcom/amazon/identity/auth/device/api/authorization/Scope;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The IScope argument is cast to Java.Lang.Object to reach its handle, so any
				// non-null scope must be an object that derives from Java.Lang.Object or the cast
				// throws.
				__args [0] = new JniArgumentValue ((scope == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scope).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (scope);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest']/method[@name='addScopes' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Scope[]']]"
		[Register ("addScopes", "([Lcom/amazon/identity/auth/device/api/authorization/Scope;)V", "")]
		public unsafe void AddScopes (params global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope[] scopesToAdd)
		{
			// AddScopes takes a params array; for example AddScopes(a, b) builds a two-element
			// managed array, which becomes a two-element Java Scope[] passed as one argument.
			const string __id = "addScopes.([Lcom/amazon/identity/auth/device/api/authorization/Scope;)V";
			// The Java array is created before the try, so the finally block always has a handle
			// to copy back from and release.
			IntPtr native_scopesToAdd = global::Android.Runtime.JNIEnv.NewArray (scopesToAdd);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_scopesToAdd);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// The copy-back and release are skipped when scopesToAdd is null.
				if (scopesToAdd != null) {
					// CopyArray writes the Java array's elements back into the managed array, so
					// any changes Java made to the array are visible to the caller; DeleteLocalRef
					// then frees the array's local reference.
					global::Android.Runtime.JNIEnv.CopyArray (native_scopesToAdd, scopesToAdd);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_scopesToAdd);
				}
				GC.KeepAlive (scopesToAdd);
			}
		}

		/// <summary>
		/// Static member table for the Java request class, shared by every instance and used by
		/// every JNI call in this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/CreateCodePairRequest", typeof (CreateCodePairRequest));

		/// <summary>
		/// Managed peer of the nested Java Builder class; it has its own _members table, keyed by
		/// the "$Builder" class name.
		/// </summary>
		[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/CreateCodePairRequest$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java builder, for example the object a chained Add call returns.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest.Builder']/constructor[@name='CreateCodePairRequest.Builder' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.workflow.RequestContext']]"
			[Register (".ctor", "(Lcom/amazon/identity/auth/device/api/workflow/RequestContext;)V", "")]
			public unsafe Builder (global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext requestContext) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when this peer already has a Java object, so a second Java builder
				// is not created for it.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((requestContext == null) ? IntPtr.Zero : ((global::Java.Lang.Object) requestContext).Handle);
					// StartCreateInstance allocates the Java object for this constructor
					// signature, passing GetType() so the runtime creates the Java object for this
					// managed type.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/amazon/identity/auth/device/api/workflow/RequestContext;)V", GetType (), __args);
					// The handle must be set before FinishCreateInstance, because that step runs
					// the Java constructor on this peer's object.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/amazon/identity/auth/device/api/workflow/RequestContext;)V", this, __args);
				} finally {
					GC.KeepAlive (requestContext);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest.Builder']/method[@name='addListener' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.CodePairListener']]"
			[Register ("addListener", "(Lcom/amazon/identity/auth/device/api/authorization/CodePairListener;)Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest.Builder AddListener (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairListener listener)
			{
				const string __id = "addListener.(Lcom/amazon/identity/auth/device/api/authorization/CodePairListener;)Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					// The Java addListener returns a builder, which is wrapped below so that calls
					// can be chained.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// The returned wrapper is whatever builder Java returned; callers should keep
					// using the result instead of assuming it is this instance.
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (listener);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest.Builder']/method[@name='addScope' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Scope']]"
			[Register ("addScope", "(Lcom/amazon/identity/auth/device/api/authorization/Scope;)Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest.Builder AddScope (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope scope)
			{
				const string __id = "addScope.(Lcom/amazon/identity/auth/device/api/authorization/Scope;)Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((scope == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scope).Handle);
					// Same as AddListener: the scope's handle, or IntPtr.Zero for null, is passed
					// and the returned Java builder is wrapped.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (scope);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest.Builder']/method[@name='addScopes' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Scope[]']]"
			[Register ("addScopes", "([Lcom/amazon/identity/auth/device/api/authorization/Scope;)Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest.Builder AddScopes (params global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope[] scopes)
			{
				const string __id = "addScopes.([Lcom/amazon/identity/auth/device/api/authorization/Scope;)Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest$Builder;";
				// Converts the params array to a Java array before the call; as in the request's
				// AddScopes, elements are copied back and the local reference freed only when
				// scopes is not null.
				IntPtr native_scopes = global::Android.Runtime.JNIEnv.NewArray (scopes);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_scopes);
					// The result is fetched inside the try so the array is copied back and
					// released after the call, whether it returns or throws.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (scopes != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_scopes, scopes);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_scopes);
					}
					GC.KeepAlive (scopes);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='CreateCodePairRequest.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest Build ()
			{
				const string __id = "build.()Lcom/amazon/identity/auth/device/api/authorization/CreateCodePairRequest;";
				// Calls Java build with no arguments and wraps the resulting request; later
				// Builder calls do not change a request that was already returned unless Java
				// shares state between them.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CreateCodePairRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Builder's own member table; its method IDs are resolved against the nested Java
			/// class, not the outer request class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/CreateCodePairRequest$Builder", typeof (Builder));
		}

	}
}
