/*
 * Wraps a Java authorization-request class, its nested builder and its grant-type enum so that
 * .NET code on Android can call them through JNI. Every member follows one path. Managed arguments
 * are turned into JNI values in a stack-allocated buffer, the Java member is looked up by name and
 * signature through a per-class static member table, and any returned Java reference is turned
 * back into a managed string, list or peer object. Local references made for arguments are deleted
 * in finally blocks, and GC.KeepAlive keeps managed arguments reachable until each Java call ends.
 * The builder is the construction path: its constructor creates the Java builder, each chained
 * method returns a builder, and Build or BuildDotNet yields an AuthorizeRequest wrapper whose own
 * setters can then change the request.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {

	/// <summary>
	/// Managed peer of the Java AuthorizeRequest class. DoNotGenerateAcw=true means no Java
	/// callable wrapper is produced for this type, so it only wraps Java instances. Because it is
	/// also sealed, managed code cannot derive from it either.
	/// </summary>
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/AuthorizeRequest", DoNotGenerateAcw=true)]
	public sealed class AuthorizeRequest : global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequest {
		/// <summary>
		/// Ties this wrapper to the Java class named here. Every getter, setter and method below
		/// resolves its Java member through this table by a key that joins the name and JNI
		/// signature, such as "getScopes.()Ljava/util/List;". That key text must match the Java
		/// declaration exactly, or the lookup fails when the member is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/AuthorizeRequest", typeof (AuthorizeRequest));

		/// <summary>
		/// JNI handle of the Java class. The 'new' modifier hides the base type's class_ref, so
		/// code in this assembly that asks AuthorizeRequest for its class gets this class rather
		/// than InteractiveRequest's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The runtime uses this constructor when a returned handle,
		/// such as the one from Builder.BuildDotNet, must become an AuthorizeRequest. transfer
		/// states whether the wrapper takes over the given reference.
		/// </summary>
		internal AuthorizeRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each get and set of the code-challenge string crosses JNI to the Java request. No
		/// managed field holds the value, so a read always reflects the Java side's current state.
		/// </summary>
		public unsafe string CodeChallenge {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='getCodeChallenge' and count(parameter)=0]"
			[Register ("getCodeChallenge", "()Ljava/lang/String;", "")]
			get {
				// The Java string comes back as a local reference. GetString with TransferLocalRef
				// copies its characters into a .NET string and releases that reference, so the
				// getter needs no finally block.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getCodeChallenge.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='setCodeChallenge' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCodeChallenge", "(Ljava/lang/String;)V", "")]
			set {
				// The .NET value becomes a new Java string local reference that this setter owns
				// and must free after the call.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// A one-slot argument buffer on the stack, valid only for this call, which is
					// why the accessor is unsafe. The JNI call reads it before the setter returns.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setCodeChallenge.(Ljava/lang/String;)V", this, __args);
				} finally {
					// Freed in finally so the reference is released even when the Java setter
					// throws. JNI local reference tables are bounded, and setters called many
					// times within one native frame could otherwise fill them.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same get and set round trip as CodeChallenge, bound to the Java getCodeChallengeMethod
		/// and setCodeChallengeMethod members.
		/// </summary>
		public unsafe string CodeChallengeMethod {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='getCodeChallengeMethod' and count(parameter)=0]"
			[Register ("getCodeChallengeMethod", "()Ljava/lang/String;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getCodeChallengeMethod.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='setCodeChallengeMethod' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCodeChallengeMethod", "(Ljava/lang/String;)V", "")]
			set {
				// As in the CodeChallenge setter, the Java string made here is owned by this
				// setter and freed in the finally block below.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setCodeChallengeMethod.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Overrides the InteractiveRequest member. Unlike the abstract-dispatch calls used by the
		/// settable properties, it goes through the non-virtual invoke path of this class's member
		/// table, tied to the AuthorizeRequest Java class.
		/// </summary>
		public override unsafe global::Java.Lang.Class ListenerClass {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='getListenerClass' and count(parameter)=0]"
			[Register ("getListenerClass", "()Ljava/lang/Class;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getListenerClass.()Ljava/lang/Class;", this, null);
				// GetObject wraps the returned java.lang.Class handle as a Java.Lang.Class peer
				// and takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Base-class override that returns the Java request's extras, wrapped as an Android Bundle
		/// peer through the same non-virtual path as ListenerClass.
		/// </summary>
		public override unsafe global::Android.OS.Bundle RequestExtras {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='getRequestExtras' and count(parameter)=0]"
			[Register ("getRequestExtras", "()Landroid/os/Bundle;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getRequestExtras.()Landroid/os/Bundle;", this, null);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Base-class override that returns the request-type string read from Java, converted and
		/// released the same way as the CodeChallenge getter.
		/// </summary>
		public override unsafe string RequestType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='getRequestType' and count(parameter)=0]"
			[Register ("getRequestType", "()Ljava/lang/String;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getRequestType.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Scopes as a list of IScope peers. The getter wraps the returned java.util.List handle in
		/// a JavaList&lt;IScope&gt;. The setter first turns the managed list into a Java list local
		/// reference, then hands that to setScopes.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<IScope> Scopes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='getScopes' and count(parameter)=0]"
			[Register ("getScopes", "()Ljava/util/List;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getScopes.()Ljava/util/List;", this, null);
				return global::Android.Runtime.JavaList<IScope>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='setScopes' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.amazon.identity.auth.device.api.authorization.Scope&gt;']]"
			[Register ("setScopes", "(Ljava/util/List;)V", "")]
			set {
				// ToLocalJniHandle yields a local reference to a Java list that holds the items of
				// value. That reference is freed in the finally block.
				IntPtr native_value = global::Android.Runtime.JavaList<IScope>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setScopes.(Ljava/util/List;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
					// Keeps value reachable until the Java call has finished, so the managed list
					// and any Java peers it holds cannot be collected and finalized while Java
					// still uses them.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Same get and set round trip as Scopes, for IWorkflow items, bound to the Java
		/// getWorkflows and setWorkflows members.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<IWorkflow> Workflows {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='getWorkflows' and count(parameter)=0]"
			[Register ("getWorkflows", "()Ljava/util/List;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getWorkflows.()Ljava/util/List;", this, null);
				return global::Android.Runtime.JavaList<IWorkflow>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='setWorkflows' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.amazon.identity.auth.device.api.authorization.Workflow&gt;']]"
			[Register ("setWorkflows", "(Ljava/util/List;)V", "")]
			set {
				// As with Scopes, the Java list made here is a local reference owned by this
				// setter. It is deleted in finally, followed by a KeepAlive on the managed list.
				IntPtr native_value = global::Android.Runtime.JavaList<IWorkflow>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setWorkflows.(Ljava/util/List;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='addScope' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Scope']]"
		[Register ("addScope", "(Lcom/amazon/identity/auth/device/api/authorization/Scope;)V", "")]
		public unsafe void AddScope (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope scope)
		{
			// No new reference is made. The scope's existing handle goes straight into the buffer,
			// or IntPtr.Zero, a Java null, when scope is null. The cast to Java.Lang.Object throws
			// InvalidCastException for an IScope implementation that is not a Java peer.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((scope == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scope).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("addScope.(Lcom/amazon/identity/auth/device/api/authorization/Scope;)V", this, __args);
			} finally {
				// Only scope's raw handle was passed, so scope is kept alive here to stop its Java
				// object from being released while addScope runs.
				global::System.GC.KeepAlive (scope);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='addScopes' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Scope...']]"
		[Register ("addScopes", "([Lcom/amazon/identity/auth/device/api/authorization/Scope;)V", "")]
		public unsafe void AddScopes (params global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope[] scopesToAdd)
		{
			// Builds a Java Scope[] from the managed array. params lets callers write AddScopes(a,
			// b), which yields a two-element array.
			IntPtr native_scopesToAdd = JNIEnv.NewArray (scopesToAdd);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_scopesToAdd);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("addScopes.([Lcom/amazon/identity/auth/device/api/authorization/Scope;)V", this, __args);
			} finally {
				if (scopesToAdd != null) {
					// Copies the Java array's elements back into the managed array, so any slot
					// Java replaced during addScopes shows up in scopesToAdd. For AddScopes(a, b),
					// both slots are read back. The copy-back and the deletion happen only for a
					// non-null array.
					JNIEnv.CopyArray (native_scopesToAdd, scopesToAdd);
					JNIEnv.DeleteLocalRef (native_scopesToAdd);
				}
				global::System.GC.KeepAlive (scopesToAdd);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='addWorkflow' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Workflow']]"
		[Register ("addWorkflow", "(Lcom/amazon/identity/auth/device/api/authorization/Workflow;)V", "")]
		public unsafe void AddWorkflow (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IWorkflow workflow)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same handle-passing pattern as AddScope: a null workflow reaches Java as a null
				// reference, and a non-peer implementation fails the cast.
				__args [0] = new JniArgumentValue ((workflow == null) ? IntPtr.Zero : ((global::Java.Lang.Object) workflow).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("addWorkflow.(Lcom/amazon/identity/auth/device/api/authorization/Workflow;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (workflow);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='addWorkflows' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Workflow...']]"
		[Register ("addWorkflows", "([Lcom/amazon/identity/auth/device/api/authorization/Workflow;)V", "")]
		public unsafe void AddWorkflows (params global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IWorkflow[] workflowsToAdd)
		{
			// Builds a Java Workflow[] from the params array for addWorkflows. For
			// AddWorkflows(w), this is a one-element array.
			IntPtr native_workflowsToAdd = JNIEnv.NewArray (workflowsToAdd);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_workflowsToAdd);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("addWorkflows.([Lcom/amazon/identity/auth/device/api/authorization/Workflow;)V", this, __args);
			} finally {
				if (workflowsToAdd != null) {
					// As in AddScopes, elements are copied back from the Java array before the
					// array is deleted, and only for a non-null argument.
					JNIEnv.CopyArray (native_workflowsToAdd, workflowsToAdd);
					JNIEnv.DeleteLocalRef (native_workflowsToAdd);
				}
				global::System.GC.KeepAlive (workflowsToAdd);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='getGrantType' and count(parameter)=0]"
		[Register ("getGrantType", "()Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;", "")]
		public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType GetGrantType ()
		{
			// Reads the grant type from the Java request on each call and wraps the returned enum
			// handle as a GrantType peer, taking over the local reference.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getGrantType.()Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;", this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='setGrantType' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.AuthorizeRequest.GrantType']]"
		[Register ("setGrantType", "(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;)V", "")]
		public unsafe void SetGrantType (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType grantType)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null grantType is sent to Java as a null reference. Any other value passes its
				// existing handle, so there is no local reference to free, only a KeepAlive.
				__args [0] = new JniArgumentValue ((grantType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) grantType).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setGrantType.(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (grantType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='setProofKeyParameters' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setProofKeyParameters", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void SetProofKeyParameters (string codeChallenge, string codeChallengeMethod)
		{
			// Both strings become Java local references before the call. The finally block frees
			// both in the same order, whether setProofKeyParameters returns or throws.
			IntPtr native_codeChallenge = JNIEnv.NewString (codeChallenge);
			IntPtr native_codeChallengeMethod = JNIEnv.NewString (codeChallengeMethod);
			try {
				// Two-slot buffer. Slot 0 holds codeChallenge and slot 1 holds
				// codeChallengeMethod, matching the (String, String) order of the Java signature.
				// Swapping them would send each value to the other parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_codeChallenge);
				__args [1] = new JniArgumentValue (native_codeChallengeMethod);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setProofKeyParameters.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_codeChallenge);
				JNIEnv.DeleteLocalRef (native_codeChallengeMethod);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='setShouldReturnUserData' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setShouldReturnUserData", "(Z)V", "")]
		public unsafe void SetShouldReturnUserData (bool shouldReturnUserData)
		{
			// A bool maps straight to a JNI boolean, so no reference is created and no try/finally
			// block is needed.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (shouldReturnUserData);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("setShouldReturnUserData.(Z)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='shouldReturnUserData' and count(parameter)=0]"
		[Register ("shouldReturnUserData", "()Z", "")]
		public unsafe bool ShouldReturnUserData ()
		{
			// Reads the flag back from Java through a boolean-returning call with no arguments. It
			// is the query paired with SetShouldReturnUserData.
			return _members.InstanceMethods.InvokeAbstractBooleanMethod ("shouldReturnUserData.()Z", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='shouldShowProgress' and count(parameter)=0]"
		[Register ("shouldShowProgress", "()Z", "")]
		public unsafe bool ShouldShowProgress ()
		{
			// Queries the Java request's progress flag with a no-argument boolean call.
			return _members.InstanceMethods.InvokeAbstractBooleanMethod ("shouldShowProgress.()Z", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest']/method[@name='showProgress' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("showProgress", "(Z)V", "")]
		public unsafe void ShowProgress (bool showProgress)
		{
			// Passes the flag to Java's showProgress and returns nothing. ShouldShowProgress is
			// the matching query.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (showProgress);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("showProgress.(Z)V", this, __args);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']"
		[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder", DoNotGenerateAcw=true)]
		public new sealed class Builder : global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequest.Builder {
			/// <summary>
			/// The builder has its own member table, keyed by the nested Java class name, so its
			/// calls resolve against the builder's Java class and not the outer request's.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder", typeof (Builder));

			/// <summary>
			/// Satisfies the base builder's Build, which must return Java.Lang.Object, by
			/// delegating to BuildDotNet. Callers who want the AuthorizeRequest type can call
			/// BuildDotNet directly.
			/// </summary>
			public override global::Java.Lang.Object Build ()
			{
				return BuildDotNet ();
			}

			/// <summary>
			/// JNI handle of the Java builder class. 'new' hides the base builder's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java builder handle, such as the one that each chained method
			/// below returns through GetObject.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/constructor[@name='AuthorizeRequest.Builder' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.workflow.RequestContext']]"
			[Register (".ctor", "(Lcom/amazon/identity/auth/device/api/workflow/RequestContext;)V", "")]
			public unsafe Builder (global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The JNI constructor signature, which takes a RequestContext. It keys both
				// creation steps below.
				const string __id = "(Lcom/amazon/identity/auth/device/api/workflow/RequestContext;)V";

				// The base call leaves the handle at zero. A non-zero handle means a Java object
				// is already attached to this peer, so the constructor returns without creating a
				// second Java builder.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null context is passed as a Java null reference. Otherwise the context's
					// existing handle is used.
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// StartCreateInstance creates the Java builder with context as its argument.
					// SetHandle then attaches that reference to this peer and takes ownership of
					// it. Only after that does FinishCreateInstance complete creation, so the peer
					// is already bound when the Java side finishes.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Only context's raw handle went into the buffer, so context is kept reachable
					// until creation is done.
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='addScope' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Scope']]"
			[Register ("addScope", "(Lcom/amazon/identity/auth/device/api/authorization/Scope;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder AddScope (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope scope)
			{
				// Each chained call wraps the builder that Java hands back through GetObject. When
				// that handle refers to a Java object that already has a peer, GetObject returns
				// that peer, so builder.AddScope(s).ShowProgress(true) can keep chaining.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((scope == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scope).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("addScope.(Lcom/amazon/identity/auth/device/api/authorization/Scope;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (scope);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='addScopes' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Scope...']]"
			[Register ("addScopes", "([Lcom/amazon/identity/auth/device/api/authorization/Scope;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder AddScopes (params global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IScope[] scopes)
			{
				// Same array round trip as the request's AddScopes. The returned builder is
				// wrapped before the finally block copies the Java array back and frees it.
				IntPtr native_scopes = JNIEnv.NewArray (scopes);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_scopes);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("addScopes.([Lcom/amazon/identity/auth/device/api/authorization/Scope;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (scopes != null) {
						JNIEnv.CopyArray (native_scopes, scopes);
						JNIEnv.DeleteLocalRef (native_scopes);
					}
					global::System.GC.KeepAlive (scopes);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='addWorkflow' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Workflow']]"
			[Register ("addWorkflow", "(Lcom/amazon/identity/auth/device/api/authorization/Workflow;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder AddWorkflow (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IWorkflow workflow)
			{
				// Builder form of AddWorkflow. The handle-passing rules match, and the returned
				// builder is wrapped for chaining.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((workflow == null) ? IntPtr.Zero : ((global::Java.Lang.Object) workflow).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("addWorkflow.(Lcom/amazon/identity/auth/device/api/authorization/Workflow;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (workflow);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='addWorkflows' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.Workflow...']]"
			[Register ("addWorkflows", "([Lcom/amazon/identity/auth/device/api/authorization/Workflow;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder AddWorkflows (params global::Com.Amazon.Identity.Auth.Device.Api.Authorization.IWorkflow[] workflows)
			{
				// Builder form of AddWorkflows. For a non-null array, the copy-back and deletion
				// run after the result has been wrapped.
				IntPtr native_workflows = JNIEnv.NewArray (workflows);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_workflows);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("addWorkflows.([Lcom/amazon/identity/auth/device/api/authorization/Workflow;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (workflows != null) {
						JNIEnv.CopyArray (native_workflows, workflows);
						JNIEnv.DeleteLocalRef (native_workflows);
					}
					global::System.GC.KeepAlive (workflows);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest BuildDotNet ()
			{
				// Calls Java's build with no arguments and wraps the result as an AuthorizeRequest
				// through its internal constructor. The name differs from Build because that
				// override must keep the base return type.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("build.()Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='forGrantType' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.AuthorizeRequest.GrantType']]"
			[Register ("forGrantType", "(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder ForGrantType (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType grantType)
			{
				// Sends the chosen constant, such as GrantType.AuthorizationCode, by its existing
				// handle. A null grantType reaches Java as a null reference.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((grantType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) grantType).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("forGrantType.(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (grantType);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='shouldReturnUserData' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("shouldReturnUserData", "(Z)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder ShouldReturnUserData (bool shouldReturnUserData)
			{
				// Builder form of SetShouldReturnUserData: the same flag goes in as a JNI boolean,
				// but a builder comes back for chaining.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (shouldReturnUserData);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("shouldReturnUserData.(Z)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='showProgress' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("showProgress", "(Z)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder ShowProgress (bool showProgress)
			{
				// Builder form of ShowProgress. It sends the flag and returns a builder instead of
				// void.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showProgress);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("showProgress.(Z)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.Builder']/method[@name='withProofKeyParameters' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register ("withProofKeyParameters", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", "")]
			public unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder WithProofKeyParameters (string codeChallenge, string codeChallengeMethod)
			{
				// Builder form of SetProofKeyParameters, with the same two-slot buffer order and
				// the same cleanup. The returned builder is wrapped before the finally block frees
				// the two strings.
				IntPtr native_codeChallenge = JNIEnv.NewString (codeChallenge);
				IntPtr native_codeChallengeMethod = JNIEnv.NewString (codeChallengeMethod);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_codeChallenge);
					__args [1] = new JniArgumentValue (native_codeChallengeMethod);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("withProofKeyParameters.(Ljava/lang/String;Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_codeChallenge);
					JNIEnv.DeleteLocalRef (native_codeChallengeMethod);
				}
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.GrantType']"
		[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType", DoNotGenerateAcw=true)]
		public sealed class GrantType : global::Java.Lang.Enum {
			/// <summary>
			/// GrantType wraps a Java enum. This table resolves its static fields and static
			/// methods by the name-and-signature keys used below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType", typeof (GrantType));

			// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.GrantType']/field[@name='ACCESS_TOKEN']"
			[Register ("ACCESS_TOKEN")]
			public static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType AccessToken {
				get {
					// Reads the ACCESS_TOKEN static field from Java on every access rather than
					// caching it. The key joins the field name and the enum's type signature.
					var __v = _members.StaticFields.GetObjectValue ("ACCESS_TOKEN.Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;");
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.GrantType']/field[@name='AUTHORIZATION_CODE']"
			[Register ("AUTHORIZATION_CODE")]
			public static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType AuthorizationCode {
				get {
					// Same uncached static-field read for AUTHORIZATION_CODE. Either constant can
					// be passed to ForGrantType or SetGrantType.
					var __v = _members.StaticFields.GetObjectValue ("AUTHORIZATION_CODE.Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;");
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI handle of the enum's Java class. Unlike the outer types, this property has no
			/// 'new' modifier because Java.Lang.Enum exposes no class_ref for it to hide.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when GetObject turns a returned enum handle, such as one from the static
			/// fields, ValueOf or Values, into a managed GrantType.
			/// </summary>
			internal GrantType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.GrantType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;", "")]
			public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType ValueOf (string name)
			{
				// Looks a constant up by its Java name; for example, ValueOf("ACCESS_TOKEN") names
				// the same constant that AccessToken reads. Java's enum valueOf is case-sensitive
				// and throws IllegalArgumentException for a name that has no matching constant.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// A static call, so no instance is passed, only the one-slot buffer that holds
					// the name.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The Java name string is freed whether valueOf succeeds or throws.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeRequest.GrantType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;", "")]
			public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType[] Values ()
			{
				// Java's values() returns a new array of all the enum's constants in declaration
				// order. GetArray converts it to a managed GrantType[] and releases the local
				// reference, and the cast is needed because GetArray returns a plain Array.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest$GrantType;", null);
				return (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest.GrantType));
			}
		}
	}
}
