using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Workflow {
	/// <summary>
	///  An abstraction around various Context types provided by Android.
	///  RequestContext public API allows the consumer to look up the InteractiveListener for a given request.
	/// </summary>
	/// <java-name>
	/// com/amazon/identity/auth/device/api/workflow/RequestContext
	/// </java-name>
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/workflow/RequestContext", DoNotGenerateAcw=true)]
	public sealed class RequestContext : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle for the Java RequestContext type. It is read from the shared peer
		/// members, so every lookup resolves against the class named in the Register attribute.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the type's own peer members makes base-class calls resolve and cache
			// method IDs against RequestContext rather than java.lang.Object.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this tells Java.Lang.Object which class the binding
			// itself maps. That lets calls on instances of other types be told apart from calls on
			// exact RequestContext peers.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed type paired with ThresholdClass. Both must describe RequestContext, or
			// dispatch decisions compare against the wrong type.
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Wraps a Java object that already exists. The transfer value says whether this wrapper
		/// takes over the JNI reference and releases it. The constructor is internal, so callers
		/// get instances only from Create or from values the SDK returns.
		/// </summary>
		internal RequestContext (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
				/// <summary>
				/// The JNI name must match the Register attribute exactly. A mismatch makes every
				/// member lookup below fail at call time, not at build time.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/workflow/RequestContext", typeof (RequestContext));
		
		/// <summary>
		///  Gets the Android Context from the RequestContext.
		/// </summary>
		/// <returns>
		///  The android context.
		/// </returns>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='getContext' and count(parameter)=0]"
		public unsafe global::Android.Content.Context Context {
			[global::Android.Runtime.Register ("getContext", "()Landroid/content/Context;", "")]
			get {
				// The lookup key is the Java method name, a dot, then the JNI signature. It must
				// match the Java declaration character for character, or the method is not found
				// at run time.
				const string __id = "getContext.()Landroid/content/Context;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
					// The call returns a JNI local reference. TransferLocalRef hands it to the
					// wrapper, which frees it, so repeated reads do not fill the local reference
					// table. A null Java result yields null.
					return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		///  Returns whether this RequestContext requires any hooks in onAttach/onResume.
		/// </summary>
		/// <returns>
		///  True, if is hook needed on UI resume.
		/// </returns>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='isHookNeededOnUIResume' and count(parameter)=0]"
		public unsafe bool IsHookNeededOnUIResume {
			[global::Android.Runtime.Register ("isHookNeededOnUIResume", "()Z", "")]
			get {
				const string __id = "isHookNeededOnUIResume.()Z";
				try {
					// JNI "Z" is a Java boolean, returned directly with no wrapper object to free.
					return _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		///  Asserts that a listener has been registered for the given api in this context.
		/// </summary>
		/// <param name="api">
		///  The api.
		/// </param>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='assertListenerPresent' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveAPI']]"
		[global::Android.Runtime.Register ("assertListenerPresent", "(Lcom/amazon/identity/auth/device/interactive/InteractiveAPI;)V", "")]
		public unsafe void AssertListenerPresent (global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveAPI api)
		{
			const string __id = "assertListenerPresent.(Lcom/amazon/identity/auth/device/interactive/InteractiveAPI;)V";
			try {
				// The argument buffer lives on the stack only for this call. Nothing that holds it
				// may outlive the method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null is sent to Java as a null reference instead of throwing here. What null
				// means is then up to the Java method.
				__args [0] = new JniArgumentValue ((api == null) ? IntPtr.Zero : ((global::Java.Lang.Object) api).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed wrapper reachable until the Java call has returned. Without
				// it, the collector could finalize the wrapper and release the handle copied into
				// the buffer while Java is still using it.
				global::System.GC.KeepAlive (api);
			}
		}

		/// <summary>
		///  Creates the RequestContext from an Activity.
		/// </summary>
		/// <param name="activity">
		///  The Activity.
		/// </param>
		/// <returns>
		///  The RequestContext.
		/// </returns>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='create' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[global::Android.Runtime.Register ("create", "(Landroid/app/Activity;)Lcom/amazon/identity/auth/device/api/workflow/RequestContext;", "")]
		[global::System.Obsolete ("deprecated")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext Create (global::Android.App.Activity activity)
		{
			// Activity derives from Context, so an Activity argument binds to this obsolete
			// overload, not to Create(Context). Cast to Context to reach the other overload.
			const string __id = "create.(Landroid/app/Activity;)Lcom/amazon/identity/auth/device/api/workflow/RequestContext;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				// A static Java method, so it is called through StaticMethods with no receiver.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		/// <summary>
		///  Creates the RequestContext from a Fragment.
		/// </summary>
		/// <param name="fragment">
		///  The Fragment.
		/// </param>
		/// <returns>
		///  The RequestContext.
		/// </returns>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='create' and count(parameter)=1 and parameter[1][@type='android.app.Fragment']]"
		[global::Android.Runtime.Register ("create", "(Landroid/app/Fragment;)Lcom/amazon/identity/auth/device/api/workflow/RequestContext;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext Create (global::Android.App.Fragment fragment)
		{
			// A literal null is ambiguous between this overload and Create(Activity), because
			// Fragment and Activity are unrelated types. Callers must cast null to the type they
			// mean.
			const string __id = "create.(Landroid/app/Fragment;)Lcom/amazon/identity/auth/device/api/workflow/RequestContext;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((fragment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fragment).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (fragment);
			}
		}

		/// <summary>
		///  Creates the RequestContext from a generic Context.
		/// </summary>
		/// <param name="context">
		///  The Context.
		/// </param>
		/// <returns>
		///  The RequestContext.
		/// </returns>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='create' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("create", "(Landroid/content/Context;)Lcom/amazon/identity/auth/device/api/workflow/RequestContext;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext Create (global::Android.Content.Context context)
		{
			const string __id = "create.(Landroid/content/Context;)Lcom/amazon/identity/auth/device/api/workflow/RequestContext;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// A new wrapper is made from the returned local reference, which it then owns and
				// frees.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Workflow.RequestContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		///  Returns the aggregate listener that should be registered to handle this request, or null if no such listener is registered.
		/// </summary>
		/// <param name="request">
		///  The request.
		/// </param>
		/// <typeparam name="T">
		///  The type of the listener.
		/// </typeparam>
		/// <returns>
		///  The aggregate listener        registered with this RequestContext to handle this request, or null if none is registered.
		/// </returns>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='getAggregateListener' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequest']]"
		[global::Android.Runtime.Register ("getAggregateListener", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;)Lcom/amazon/identity/auth/device/interactive/InteractiveListener;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.amazon.identity.auth.device.interactive.InteractiveListener<S, U, V>", "S", "U", "V"})]
		public unsafe global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener GetAggregateListener (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequest request)
		{
			const string __id = "getAggregateListener.(Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;)Lcom/amazon/identity/auth/device/interactive/InteractiveListener;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// InteractiveRequest is a bound class, so its Handle is read directly.
				// Interface-typed arguments elsewhere need a cast to Java.Lang.Object first.
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Java's generic T is erased, so the result is typed only as IInteractiveListener.
				// Callers cast it to the listener type they registered. Null means no listener is
				// registered for the request.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (request);
			}
		}

		/// <summary>
		///  Gets the listeners.
		/// </summary>
		/// <param name="api">
		///  The InteractiveAPI.
		/// </param>
		/// <param name="listenerClass">
		///  The listener class.
		/// </param>
		/// <returns>
		///  The set of listeners for this API.
		/// </returns>
		/// <typeparam name="T">
		///  The listener type.
		/// </typeparam>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='getListeners' and count(parameter)=2 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveAPI'] and parameter[2][@type='java.lang.Class&lt;T&gt;']]"
		[global::Android.Runtime.Register ("getListeners", "(Lcom/amazon/identity/auth/device/interactive/InteractiveAPI;Ljava/lang/Class;)Ljava/util/Set;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public unsafe global::System.Collections.ICollection GetListeners (global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveAPI api, global::Java.Lang.Class listenerClass)
		{
			const string __id = "getListeners.(Lcom/amazon/identity/auth/device/interactive/InteractiveAPI;Ljava/lang/Class;)Ljava/util/Set;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((api == null) ? IntPtr.Zero : ((global::Java.Lang.Object) api).Handle);
				// The second argument is a java.lang.Class object naming the listener type, not a
				// managed System.Type.
				__args [1] = new JniArgumentValue ((listenerClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listenerClass).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The Java Set comes back as a non-generic ICollection. Elements arrive as Java
				// objects and must be cast by the caller.
				return global::Android.Runtime.JavaSet.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (api);
				global::System.GC.KeepAlive (listenerClass);
			}
		}

		/// <summary>
		///  Called when the UI should be considered resumed again.
		/// </summary>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='onResume' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onResume", "()V", "")]
		public unsafe void OnResume ()
		{
			const string __id = "onResume.()V";
			try {
				// Takes no arguments, so null is passed instead of an argument buffer.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		///  Called before a request starts.
		/// </summary>
		/// <param name="request">
		///  The request.
		/// </param>
		[global::Android.Runtime.Register ("onStartRequest", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V", "")]
		public unsafe void OnStartRequest (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request)
		{
			const string __id = "onStartRequest.(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				// Called on the Java RequestContext before the request runs. The request record is
				// passed as a null reference when request is null.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (request);
			}
		}

		/// <summary>
		///  Processes the response Uri that has come in for the given request.
		/// </summary>
		/// <param name="request">
		///  The request.
		/// </param>
		/// <param name="uri">
		///  The uri.
		/// </param>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='processResponse' and count(parameter)=2 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[2][@type='android.net.Uri']]"
		[global::Android.Runtime.Register ("processResponse", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Landroid/net/Uri;)V", "")]
		public unsafe void ProcessResponse (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request, global::Android.Net.Uri uri)
		{
			const string __id = "processResponse.(Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Landroid/net/Uri;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
				__args [1] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				// Both handles are read before the call, and both objects stay alive until it
				// returns.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (request);
				global::System.GC.KeepAlive (uri);
			}
		}

		/// <summary>
		///  Registers the listener with this RequestContext.
		/// </summary>
		/// <param name="listener">
		///  The listener.
		/// </param>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='registerListener' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveListener']]"
		[global::Android.Runtime.Register ("registerListener", "(Lcom/amazon/identity/auth/device/interactive/InteractiveListener;)V", "")]
		public unsafe void RegisterListener (global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener listener)
		{
			const string __id = "registerListener.(Lcom/amazon/identity/auth/device/interactive/InteractiveListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		///  Unregisters the listener from this RequestContext.
		/// </summary>
		/// <param name="listener">
		///  The listener.
		/// </param>
		/// <returns>
		///  True if the listener was registered.
		/// </returns>
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.workflow']/class[@name='RequestContext']/method[@name='unregisterListener' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.interactive.InteractiveListener']]"
		[global::Android.Runtime.Register ("unregisterListener", "(Lcom/amazon/identity/auth/device/interactive/InteractiveListener;)Z", "")]
		public unsafe bool UnregisterListener (global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener listener)
		{
			const string __id = "unregisterListener.(Lcom/amazon/identity/auth/device/interactive/InteractiveListener;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// False when the listener was not registered with this context.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
			}
		}

	}
}
