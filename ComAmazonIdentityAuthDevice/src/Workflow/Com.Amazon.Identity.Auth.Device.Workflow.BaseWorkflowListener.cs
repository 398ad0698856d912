/*
 * Lets managed code subclass a Java listener that receives the outcome of an interactive workflow,
 * and lets Java call those subclasses back. Calls from Java arrive in the static n_ methods, which
 * find the managed peer for the Java object, wrap each JNI argument and dispatch to the abstract
 * OnWorkflowCancel, OnWorkflowError, OnWorkflowSuccess or RequestType. The Get...Handler methods
 * named in each Register attribute build and cache the delegates for those entry points. Calls in
 * the other direction, through the OnRequest methods, pass managed arguments as JNI handles to the
 * Java class's own implementation. BaseWorkflowListenerInvoker is a concrete wrapper whose
 * abstract members forward to whatever Java object it wraps, and each type keeps one static
 * peer-member table that all its instances share.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Android.Content;
using Android.Net;
using Com.Amazon.Identity.Auth.Device.Api;
using Com.Amazon.Identity.Auth.Device.Interactive;

namespace Com.Amazon.Identity.Auth.Device.Workflow
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/workflow/BaseWorkflowListener", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T","U","V"})]
	public abstract partial class BaseWorkflowListener : global::Java.Lang.Object, global::Com.Amazon.Identity.Auth.Device.Interactive.IInteractiveListener, global::Com.Amazon.Identity.Auth.Device.Interactive.IInternalInteractiveListener {
		// Peer-member table keyed by the Java class name; every JNI lookup in this class goes
		// through it, including the constructor, the nonvirtual invocations and the class handle.
		// Because it is static, one table serves all instances.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/workflow/BaseWorkflowListener", typeof (BaseWorkflowListener));

		// Exposes the JNI class handle for this Java class; `new` hides the base class's member of
		// the same name.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Points the Java.Lang.Object base at this type's table rather than an inherited one, so
		// member lookups resolve against this Java class.
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// The threshold class and type give the runtime base the Java class and managed type that
		// this binding level stands for.
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Wraps an already existing Java reference without creating a new Java object; transfer
		// says whether this wrapper takes ownership of that reference.
		protected BaseWorkflowListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/constructor[@name='BaseWorkflowListener' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BaseWorkflowListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a Java peer is already attached, the constructor returns early, so a second
			// Java object is never created for the same managed instance.
			if (Handle != IntPtr.Zero)
				return;
			// JNI signature of the Java no-argument constructor, used as the lookup key in the
			// peer-member table.
			const string __id = "()V";
			try {
				// Passes the actual runtime type, so a managed subclass gets its own Java
				// counterpart allocated rather than the abstract base class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// Takes ownership of the returned local reference. This must happen before
				// FinishCreateInstance, so the constructor runs against the handle this object now
				// holds.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object allocated above, completing the two-step
				// creation.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Cached delegate for the Java-to-managed onWorkflowCancel entry point; it stays null
		// until the handler getter first runs.
		static Delegate cb_onWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onWorkflowCancel' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='com.amazon.identity.auth.device.workflow.WorkflowCancellation']]"
		[Register ("onWorkflowCancel", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lcom/amazon/identity/auth/device/workflow/WorkflowCancellation;)V", "GetOnWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_Handler")]
		protected abstract void OnWorkflowCancel (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Com.Amazon.Identity.Auth.Device.Workflow.WorkflowCancellation p2);

		// Named in the Register attribute of OnWorkflowCancel, so the runtime calls it when it
		// binds the Java method for a managed subclass. It wraps the n_ method in a delegate of
		// the matching marshal shape: env, this, three object references, void.
		static Delegate GetOnWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_Handler ()
		{
			// The delegate is built on first request and cached, so later calls return the same
			// instance.
			if (cb_onWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_ == null)
				cb_onWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_);
			return cb_onWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_;
		}

		// Entry point reached from Java. Each IntPtr is a JNI reference that Java still owns,
		// which is why every conversion below uses DoNotTransfer.
		static void n_OnWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// Resolves the managed subclass instance that backs the Java object. The `!` performs
			// no run-time check, so a null Java argument would reach the override as null.
			global::Com.Amazon.Identity.Auth.Device.Workflow.BaseWorkflowListener __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Workflow.BaseWorkflowListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Amazon.Identity.Auth.Device.Workflow.WorkflowCancellation p2 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Workflow.WorkflowCancellation> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch: the subclass's override of OnWorkflowCancel receives the three
			// converted arguments.
			__this.OnWorkflowCancel (p0, p1, p2);
		}

		// Cached delegate for onWorkflowError, built lazily by the getter below in the same way as
		// the cancel callback.
		static Delegate cb_onWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onWorkflowError' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='java.lang.Exception']]"
		[Register ("onWorkflowError", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Ljava/lang/Exception;)V", "GetOnWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_Handler")]
		protected abstract void OnWorkflowError (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Java.Lang.Exception p2);

		// The runtime looks up this handler by the name given in the Register attribute of
		// OnWorkflowError.
		static Delegate GetOnWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_Handler ()
		{
			if (cb_onWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_ == null)
				cb_onWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_);
			return cb_onWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_;
		}

		// Same conversion path as the cancel entry point, except the third argument is wrapped as
		// a Java exception.
		static void n_OnWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Amazon.Identity.Auth.Device.Workflow.BaseWorkflowListener __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Workflow.BaseWorkflowListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			// The Java exception reference is wrapped as a managed Java.Lang.Exception peer,
			// without taking ownership of the reference.
			global::Java.Lang.Exception p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// Passes control to the subclass's OnWorkflowError override.
			__this.OnWorkflowError (p0, p1, p2);
		}

		// Cached delegate for onWorkflowSuccess, created on first use.
		static Delegate cb_onWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onWorkflowSuccess' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='org.json.JSONObject']]"
		[Register ("onWorkflowSuccess", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lorg/json/JSONObject;)V", "GetOnWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_Handler")]
		protected abstract void OnWorkflowSuccess (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Org.Json.JSONObject p2);

		// The runtime finds this handler by the name given in the Register attribute of
		// OnWorkflowSuccess.
		static Delegate GetOnWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_Handler ()
		{
			if (cb_onWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_ == null)
				cb_onWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_);
			return cb_onWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_;
		}

		// Entry point for the success callback; the third JNI reference carries the org.json
		// result object.
		static void n_OnWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Amazon.Identity.Auth.Device.Workflow.BaseWorkflowListener __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Workflow.BaseWorkflowListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			// The result object is wrapped as a managed JSONObject peer, and Java keeps ownership
			// of the reference.
			global::Org.Json.JSONObject p2 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// Passes the converted context, record and JSON object to the subclass's override.
			__this.OnWorkflowSuccess (p0, p1, p2);
		}

		// Read by Java through getRequestType; each managed subclass supplies the value.
		public abstract string RequestType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='getRequestType' and count(parameter)=0]"
			[Register ("getRequestType", "()Ljava/lang/String;", "GetGetRequestTypeHandler")] get;
		}

		// Cached delegate for the getRequestType entry point.
		static Delegate cb_getRequestType;
#pragma warning disable 0169
		// The Register attribute on the RequestType getter names this method; the delegate of
		// shape (env, this) returning a reference is built once.
		static Delegate GetGetRequestTypeHandler ()
		{
			if (cb_getRequestType == null)
				cb_getRequestType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRequestType);
			return cb_getRequestType;
		}

		// Java-to-managed getter: it reads the override's string and returns it to Java as a JNI
		// reference.
		static IntPtr n_GetRequestType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Workflow.BaseWorkflowListener __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Workflow.BaseWorkflowListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString creates a new Java string whose reference goes back to Java as the
			// method's return value.
			return JNIEnv.NewString (__this.RequestType);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onRequestError' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='java.lang.Exception']]"
		[Register ("onRequestError", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Ljava/lang/Exception;)V", "")]
		public unsafe void OnRequestError (global::Android.Content.Context context, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request, global::Java.Lang.Exception e)
		{
			// Method name and JNI signature joined by a dot; the peer-member table uses this key
			// to find and cache the Java method ID.
			const string __id = "onRequestError.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Ljava/lang/Exception;)V";
			try {
				// Argument buffer for exactly three parameters, allocated on the stack and used
				// only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null managed argument becomes IntPtr.Zero, so Java receives null. Otherwise
				// the wrapper's handle is passed, and the wrapper keeps ownership.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// The exception is read through Throwable, its Java base type, to get its handle.
				__args [2] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) e).Handle);
				// The nonvirtual call runs BaseWorkflowListener's own Java onRequestError, even
				// when the Java object is a subclass that overrides it.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed wrappers reachable until the Java call returns, so their
				// handles cannot be released while Java is still using them.
				GC.KeepAlive (context);
				GC.KeepAlive (request);
				GC.KeepAlive (e);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onRequestCancel' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='com.amazon.identity.auth.device.workflow.WorkflowCancellation']]"
		[Register ("onRequestCancel", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lcom/amazon/identity/auth/device/workflow/WorkflowCancellation;)V", "")]
		public unsafe void OnRequestCancel (global::Android.Content.Context context, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request, global::Com.Amazon.Identity.Auth.Device.Workflow.WorkflowCancellation cancellation)
		{
			// Lookup key for onRequestCancel; the cancellation argument has its own Java type, so
			// this signature differs from the error variant.
			const string __id = "onRequestCancel.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lcom/amazon/identity/auth/device/workflow/WorkflowCancellation;)V";
			try {
				// The three handles are laid out in the Java parameter order: context, request,
				// cancellation.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// A null cancellation is passed to Java as a null reference.
				__args [2] = new JniArgumentValue (cancellation == null ? IntPtr.Zero : ((global::Java.Lang.Object) cancellation).Handle);
				// Calls the Java class's own onRequestCancel nonvirtually, bypassing any Java-side
				// override.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// These wrappers must outlive the call for their handles to stay valid, and the
				// finally block holds them even if the Java call throws.
				GC.KeepAlive (context);
				GC.KeepAlive (request);
				GC.KeepAlive (cancellation);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onRequestCompletion' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='android.net.Uri']]"
		[Register ("onRequestCompletion", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Landroid/net/Uri;)V", "")]
		public unsafe void OnRequestCompletion (global::Android.Content.Context context, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord request, global::Android.Net.Uri uri)
		{
			// Lookup key for onRequestCompletion, whose third parameter is an android.net.Uri.
			const string __id = "onRequestCompletion.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Landroid/net/Uri;)V";
			try {
				// Same argument layout as the other OnRequest methods: context, request, then the
				// completion Uri.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// The Uri is passed as its Java handle, or as a null reference when it is absent.
				__args [2] = new JniArgumentValue (uri == null ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				// The nonvirtual call reaches the base Java implementation of onRequestCompletion.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps all three arguments alive across the JNI call, including when it throws.
				GC.KeepAlive (context);
				GC.KeepAlive (request);
				GC.KeepAlive (uri);
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.api']/interface[@name='Listener']/method[@name='onCancel' and count(parameter)=1 and parameter[1][@type='Response']]"
		public void OnCancel (global::Java.Lang.Object p0)
		{
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.api']/interface[@name='Listener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='Response']]"
		public void OnError (global::Java.Lang.Object p0)
		{
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.identity.auth.device.api']/interface[@name='Listener']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='Response']]"
		public void OnSuccess (global::Java.Lang.Object p0)
		{
		}

	}

	/// <summary>
	/// Registered under the same Java class name as the abstract type, so it can stand in when a
	/// Java instance of that class needs a concrete managed wrapper.
	/// </summary>
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/workflow/BaseWorkflowListener", DoNotGenerateAcw=true)]
	internal class BaseWorkflowListenerInvoker : BaseWorkflowListener {

		/// <summary>
		/// Only wraps existing Java references; this type never creates a Java object itself.
		/// </summary>
		public BaseWorkflowListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Separate table for the same Java class, tied to the invoker type so that its method
		/// lookups resolve against the wrapped object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/workflow/BaseWorkflowListener", typeof (BaseWorkflowListenerInvoker));

		/// <summary>
		/// Points the base class at the invoker's own table instead of the abstract type's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the invoker as the managed type for this binding level.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onWorkflowCancel' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='com.amazon.identity.auth.device.workflow.WorkflowCancellation']]"
		[Register ("onWorkflowCancel", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lcom/amazon/identity/auth/device/workflow/WorkflowCancellation;)V", "GetOnWorkflowCancel_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lcom_amazon_identity_auth_device_workflow_WorkflowCancellation_Handler")]
		protected override unsafe void OnWorkflowCancel (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Com.Amazon.Identity.Auth.Device.Workflow.WorkflowCancellation p2)
		{
			// Key for the Java onWorkflowCancel method; the wrapped Java object supplies the
			// implementation.
			const string __id = "onWorkflowCancel.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lcom/amazon/identity/auth/device/workflow/WorkflowCancellation;)V";
			try {
				// Marshals the three arguments in Java parameter order, passing null as
				// IntPtr.Zero.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// A virtual call on the Java object, so it reaches whatever implementation the
				// object's actual Java class provides.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the argument wrappers alive until the Java call completes.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onWorkflowError' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='java.lang.Exception']]"
		[Register ("onWorkflowError", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Ljava/lang/Exception;)V", "GetOnWorkflowError_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Ljava_lang_Exception_Handler")]
		protected override unsafe void OnWorkflowError (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Java.Lang.Exception p2)
		{
			// Key for the Java onWorkflowError method with an Exception as its third parameter.
			const string __id = "onWorkflowError.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Ljava/lang/Exception;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The exception's handle is read through its Throwable base, as in OnRequestError.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p2).Handle);
				// Dispatches virtually to the wrapped Java object's onWorkflowError.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// The wrappers stay reachable through the call, whether it returns or throws.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='onWorkflowSuccess' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.interactive.InteractiveRequestRecord'] and parameter[3][@type='org.json.JSONObject']]"
		[Register ("onWorkflowSuccess", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lorg/json/JSONObject;)V", "GetOnWorkflowSuccess_Landroid_content_Context_Lcom_amazon_identity_auth_device_interactive_InteractiveRequestRecord_Lorg_json_JSONObject_Handler")]
		protected override unsafe void OnWorkflowSuccess (global::Android.Content.Context p0, global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord p1, global::Org.Json.JSONObject p2)
		{
			// Key for the Java onWorkflowSuccess method with an org.json result as its third
			// parameter.
			const string __id = "onWorkflowSuccess.(Landroid/content/Context;Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;Lorg/json/JSONObject;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The JSON object's handle is passed directly; the managed wrapper keeps
				// ownership.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// Virtual call into the wrapped object's Java onWorkflowSuccess.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Prevents collection of the argument wrappers while Java holds their handles.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Reads the request type from the wrapped Java object instead of a managed override.
		/// </summary>
		public override unsafe string RequestType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.workflow']/class[@name='BaseWorkflowListener']/method[@name='getRequestType' and count(parameter)=0]"
			[Register ("getRequestType", "()Ljava/lang/String;", "GetGetRequestTypeHandler")]
			get {
				const string __id = "getRequestType.()Ljava/lang/String;";
				try {
					// Virtual call on the Java object, which returns a local reference to the
					// string result.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Copies the Java string into a managed string and takes the local reference,
					// so that reference is released here.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}
	}
}
