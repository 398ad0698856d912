/*
 * Wraps a Java View subclass that keeps a list of Graphic objects, camera preview information and
 * width and height scale factors, so managed code can call it and Java can call managed overrides.
 * Each Java method has a public virtual member that calls the Java method through JNI, using the
 * shared _members table and a "name.signature" key. It also has a static Get…Handler that builds
 * and caches a delegate on first use, and an n_… callback that finds the managed peer of the Java
 * object and calls the virtual member, so a managed subclass's override runs when Java calls that
 * method. The nested abstract Graphic follows the same pattern for draw, postInvalidate and the
 * scale and translate helpers. Both constructors create a Java object only when no handle has
 * already been set.
 */
using System;
using System.Collections;

using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace  Com.Melsarel.Provisioning {
	[global::Android.Runtime.Register ("com/melsarel/provisioning/GraphicOverlay", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.melsarel.provisioning.GraphicOverlay.Graphic"})]
	public partial class GraphicOverlay : global::Android.Views.View {
		// Returns the JNI class handle held in _members, and the new modifier hides the class_ref
		// inherited from View.
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the runtime this type's own member table instead of View's, so lookups by
			// "name.signature" are made against the Java GraphicOverlay class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The Java class and managed type reported here let the runtime tell this exact type
			// apart from a managed subclass when it chooses how to dispatch.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Wraps a Java object that already exists, and transfer decides whether this wrapper owns
		// the incoming reference.
		protected GraphicOverlay (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Shared by every instance and keyed by Java class name; it caches the method and
		// constructor IDs looked up through the __id strings below.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melsarel/provisioning/GraphicOverlay", typeof (GraphicOverlay));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay']/constructor[@name='GraphicOverlay' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe GraphicOverlay (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java side is already building this object and a handle
			// was attached before this body ran, so creating a second Java instance would orphan
			// one of them.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null context or attrs becomes a null JNI reference, leaving the Java
				// constructor to decide how to handle it.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				// The runtime type of this is passed so that, for a managed subclass, the
				// subclass's Java counterpart is allocated instead of plain GraphicOverlay.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", ((object) this).GetType (), __args);
				// The handle is attached between allocation and the constructor call, so callbacks
				// made while the Java constructor runs can already find this managed peer; the
				// local reference is taken over here.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
				// Keeps both argument wrappers alive until the Java constructor has returned,
				// because only their raw handles were placed in __args.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

		// Cached across all instances, so the delegate is built only once.
		static Delegate cb_getGraphics;
#pragma warning disable 0169
		// This is the handler named in the Register attribute on Graphics, and the runtime asks
		// for it when it binds the Java getGraphics method of a managed subclass to n_GetGraphics.
		static Delegate GetGetGraphicsHandler ()
		{
			if (cb_getGraphics == null)
				cb_getGraphics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetGraphics);
			return cb_getGraphics;
		}

		// Java calls this method. It looks up the peer without taking ownership of the borrowed
		// reference, reads Graphics, which may be a managed override, and hands the list back to
		// Java as a local JNI handle.
		static IntPtr n_GetGraphics (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.GraphicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList.ToLocalJniHandle (__this.Graphics);
		}
#pragma warning restore 0169

		public virtual unsafe global::System.Collections.IList Graphics {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay']/method[@name='getGraphics' and count(parameter)=0]"
			[Register ("getGraphics", "()Ljava/util/List;", "GetGetGraphicsHandler")]
			get {
				// The key is the method name plus its JNI signature: no arguments, returning
				// java.util.List.
				const string __id = "getGraphics.()Ljava/util/List;";

				// If this is a managed subclass, the invoke calls the Java method non-virtually,
				// so an override that calls base.Graphics does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes the returned JavaList own the local reference, so the
				// caller must not delete it separately.
				return global::Android.Runtime.JavaList.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getHeightScaleFactor;
#pragma warning disable 0169
		static Delegate GetGetHeightScaleFactorHandler ()
		{
			if (cb_getHeightScaleFactor == null)
				cb_getHeightScaleFactor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetHeightScaleFactor);
			return cb_getHeightScaleFactor;
		}

		// Called from Java and returns whatever the managed HeightScaleFactor getter gives, which
		// may be an override.
		static float n_GetHeightScaleFactor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.GraphicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HeightScaleFactor;
		}
#pragma warning restore 0169

		public virtual unsafe float HeightScaleFactor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay']/method[@name='getHeightScaleFactor' and count(parameter)=0]"
			[Register ("getHeightScaleFactor", "()F", "GetGetHeightScaleFactorHandler")]
			get {
				// The signature "()F" means the method takes no arguments and returns a Java
				// float, which maps directly to a C# float.
				const string __id = "getHeightScaleFactor.()F";

				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
		}

		static Delegate cb_getWidthScaleFactor;
#pragma warning disable 0169
		static Delegate GetGetWidthScaleFactorHandler ()
		{
			if (cb_getWidthScaleFactor == null)
				cb_getWidthScaleFactor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetWidthScaleFactor);
			return cb_getWidthScaleFactor;
		}

		// Mirrors n_GetHeightScaleFactor for the width factor.
		static float n_GetWidthScaleFactor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.GraphicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.WidthScaleFactor;
		}
#pragma warning restore 0169

		public virtual unsafe float WidthScaleFactor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay']/method[@name='getWidthScaleFactor' and count(parameter)=0]"
			[Register ("getWidthScaleFactor", "()F", "GetGetWidthScaleFactorHandler")]
			get {
				// Same shape as HeightScaleFactor: no arguments and a float result, read with
				// InvokeVirtualSingleMethod.
				const string __id = "getWidthScaleFactor.()F";

				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
		}

		// Built on the first request and then reused for every later registration of add.
		static Delegate cb_add_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_;
#pragma warning disable 0169
		static Delegate GetAdd_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_Handler ()
		{
			if (cb_add_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_ == null)
				cb_add_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Add_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_);
			return cb_add_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_;
		}

		// Java calls this with a raw Graphic reference. The reference is wrapped as a plain
		// Java.Lang.Object because the managed Add parameter has that type, not Graphic.
		static void n_Add_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_ (IntPtr jnienv, IntPtr native__this, IntPtr native_graphic)
		{
			global::Com.Melsarel.Provisioning.GraphicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Unlike the line above, this lookup does not take jnienv, and the graphic reference
			// stays owned by the Java caller.
			global::Java.Lang.Object graphic = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_graphic, JniHandleOwnership.DoNotTransfer);
			__this.Add (graphic);
		}
#pragma warning restore 0169

		static Delegate cb_clear;
#pragma warning disable 0169
		static Delegate GetClearHandler ()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Clear);
			return cb_clear;
		}

		// Forwards Java's clear() call to the managed Clear, which may be overridden.
		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melsarel.Provisioning.GraphicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear ();
		}
#pragma warning restore 0169

		static Delegate cb_remove_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_;
#pragma warning disable 0169
		static Delegate GetRemove_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_Handler ()
		{
			if (cb_remove_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_ == null)
				cb_remove_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Remove_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_);
			return cb_remove_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_;
		}

		// Same as the add callback: the graphic stays a borrowed reference and is passed on as
		// Java.Lang.Object.
		static void n_Remove_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_ (IntPtr jnienv, IntPtr native__this, IntPtr native_graphic)
		{
			global::Com.Melsarel.Provisioning.GraphicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object graphic = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_graphic, JniHandleOwnership.DoNotTransfer);
			__this.Remove (graphic);
		}
#pragma warning restore 0169

		static Delegate cb_setCameraInfo_III;
#pragma warning disable 0169
		static Delegate GetSetCameraInfo_IIIHandler ()
		{
			if (cb_setCameraInfo_III == null)
				cb_setCameraInfo_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_V) n_SetCameraInfo_III);
			return cb_setCameraInfo_III;
		}

		// The three ints come straight from Java and are passed through unchanged, with no range
		// checks.
		static void n_SetCameraInfo_III (IntPtr jnienv, IntPtr native__this, int previewWidth, int previewHeight, int facing)
		{
			global::Com.Melsarel.Provisioning.GraphicOverlay __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetCameraInfo (previewWidth, previewHeight, facing);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay']/method[@name='add' and count(parameter)=1 and parameter[1][@type='com.melsarel.provisioning.GraphicOverlay.Graphic']]"
		[Register ("add", "(Lcom/melsarel/provisioning/GraphicOverlay$Graphic;)V", "GetAdd_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_Handler")]
		public virtual unsafe void Add (global::Java.Lang.Object graphic)
		{
			// Makes a new local reference for the argument, and a null graphic gives IntPtr.Zero.
			// It is deleted in finally because it belongs to this method, not to the wrapper.
			IntPtr native_graphic = JNIEnv.ToLocalJniHandle (graphic);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_graphic);
				// Java requires a GraphicOverlay$Graphic here, even though the managed parameter
				// type accepts any Java object.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("add.(Lcom/melsarel/provisioning/GraphicOverlay$Graphic;)V", this, __args);
			} finally {
				// The delete runs even when the Java call throws, so repeated calls do not pile up
				// local references in the current JNI frame.
				JNIEnv.DeleteLocalRef (native_graphic);
				global::System.GC.KeepAlive (graphic);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay']/method[@name='clear' and count(parameter)=0]"
		[Register ("clear", "()V", "GetClearHandler")]
		public virtual unsafe void Clear ()
		{
			const string __id = "clear.()V";

			// Passes null arguments because "()V" takes no parameters.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='com.melsarel.provisioning.GraphicOverlay.Graphic']]"
		[Register ("remove", "(Lcom/melsarel/provisioning/GraphicOverlay$Graphic;)V", "GetRemove_Lcom_melsarel_provisioning_GraphicOverlay_Graphic_Handler")]
		public virtual unsafe void Remove (global::Java.Lang.Object graphic)
		{
			// Follows the same reference steps as Add: make a local reference, call, then delete
			// it and keep the wrapper alive.
			IntPtr native_graphic = JNIEnv.ToLocalJniHandle (graphic);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_graphic);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("remove.(Lcom/melsarel/provisioning/GraphicOverlay$Graphic;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_graphic);
				global::System.GC.KeepAlive (graphic);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay']/method[@name='setCameraInfo' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("setCameraInfo", "(III)V", "GetSetCameraInfo_IIIHandler")]
		public virtual unsafe void SetCameraInfo (int previewWidth, int previewHeight, int facing)
		{
			const string __id = "setCameraInfo.(III)V";

			// The three values are packed in the order the "(III)V" signature expects, so swapping
			// previewWidth and previewHeight here would silently transpose them on the Java side.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (previewWidth);
			__args [1] = new JniArgumentValue (previewHeight);
			__args [2] = new JniArgumentValue (facing);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']"
		[global::Android.Runtime.Register ("com/melsarel/provisioning/GraphicOverlay$Graphic", DoNotGenerateAcw=true)]
		public abstract class Graphic : global::Java.Lang.Object {
			/// <summary>
			/// A separate table keyed by the nested Java class name, where $ marks the inner class,
			/// so draw, scaleX and the rest are looked up on Graphic and not on the overlay.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/melsarel/provisioning/GraphicOverlay$Graphic", typeof (global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic));

			/// <summary>
			/// Exposes Graphic's own JNI class handle and hides the one inherited from
			/// Java.Lang.Object.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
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
			/// Wraps an existing Java Graphic handle, with transfer deciding ownership.
			/// </summary>
			protected Graphic (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']/constructor[@name='GraphicOverlay.Graphic' and count(parameter)=1 and parameter[1][@type='com.melsarel.provisioning.GraphicOverlay']]"
			[Register (".ctor", "(Lcom/melsarel/provisioning/GraphicOverlay;)V", "")]
			public unsafe Graphic (global::Com.Melsarel.Provisioning.GraphicOverlay overlay) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creating a Java object when the Java side has already supplied this
				// instance's handle.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The overlay is passed as its raw handle, or as a null reference when overlay
					// is null.
					__args [0] = new JniArgumentValue ((overlay == null) ? IntPtr.Zero : ((global::Java.Lang.Object) overlay).Handle);
					// The runtime type of this is allocated, so a managed Draw override is
					// reachable once Java calls draw.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/melsarel/provisioning/GraphicOverlay;)V", ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// The Java constructor runs only after SetHandle, so callbacks made during
					// construction resolve to this peer.
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/melsarel/provisioning/GraphicOverlay;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (overlay);
				}
			}

			/// <summary>
			/// Caches the delegate that routes Java draw calls into managed Draw overrides.
			/// </summary>
			static Delegate cb_draw_Landroid_graphics_Canvas_;
#pragma warning disable 0169
			static Delegate GetDraw_Landroid_graphics_Canvas_Handler ()
			{
				if (cb_draw_Landroid_graphics_Canvas_ == null)
					cb_draw_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Draw_Landroid_graphics_Canvas_);
				return cb_draw_Landroid_graphics_Canvas_;
			}

			/// <summary>
			/// Java calls this when drawing. Both the Graphic and the Canvas are looked up as
			/// borrowed references, and because Draw is abstract the call always lands in a
			/// subclass implementation.
			/// </summary>
			static void n_Draw_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Draw (p0);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']/method[@name='draw' and count(parameter)=1 and parameter[1][@type='android.graphics.Canvas']]"
			[Register ("draw", "(Landroid/graphics/Canvas;)V", "GetDraw_Landroid_graphics_Canvas_Handler")]
			public abstract void Draw (global::Android.Graphics.Canvas p0);

			/// <summary>
			/// Holds the delegate for postInvalidate, built on first use.
			/// </summary>
			static Delegate cb_postInvalidate;
#pragma warning disable 0169
			static Delegate GetPostInvalidateHandler ()
			{
				if (cb_postInvalidate == null)
					cb_postInvalidate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PostInvalidate);
				return cb_postInvalidate;
			}

			/// <summary>
			/// Forwards Java's postInvalidate call to the managed PostInvalidate, which may be
			/// overridden.
			/// </summary>
			static void n_PostInvalidate (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.PostInvalidate ();
			}
#pragma warning restore 0169

			static Delegate cb_scaleX_F;
#pragma warning disable 0169
			static Delegate GetScaleX_FHandler ()
			{
				if (cb_scaleX_F == null)
					cb_scaleX_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_F) n_ScaleX_F);
				return cb_scaleX_F;
			}

			/// <summary>
			/// Passes the float straight to ScaleX and returns its result to Java unchanged.
			/// </summary>
			static float n_ScaleX_F (IntPtr jnienv, IntPtr native__this, float horizontal)
			{
				global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.ScaleX (horizontal);
			}
#pragma warning restore 0169

			static Delegate cb_scaleY_F;
#pragma warning disable 0169
			static Delegate GetScaleY_FHandler ()
			{
				if (cb_scaleY_F == null)
					cb_scaleY_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_F) n_ScaleY_F);
				return cb_scaleY_F;
			}

			/// <summary>
			/// Does the same for the vertical scale.
			/// </summary>
			static float n_ScaleY_F (IntPtr jnienv, IntPtr native__this, float vertical)
			{
				global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.ScaleY (vertical);
			}
#pragma warning restore 0169

			static Delegate cb_translateX_F;
#pragma warning disable 0169
			static Delegate GetTranslateX_FHandler ()
			{
				if (cb_translateX_F == null)
					cb_translateX_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_F) n_TranslateX_F);
				return cb_translateX_F;
			}

			/// <summary>
			/// Does the same for TranslateX, with one float argument and a float result.
			/// </summary>
			static float n_TranslateX_F (IntPtr jnienv, IntPtr native__this, float x)
			{
				global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TranslateX (x);
			}
#pragma warning restore 0169

			static Delegate cb_translateY_F;
#pragma warning disable 0169
			static Delegate GetTranslateY_FHandler ()
			{
				if (cb_translateY_F == null)
					cb_translateY_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_F) n_TranslateY_F);
				return cb_translateY_F;
			}

			/// <summary>
			/// Does the same for TranslateY.
			/// </summary>
			static float n_TranslateY_F (IntPtr jnienv, IntPtr native__this, float y)
			{
				global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic __this = global::Java.Lang.Object.GetObject<global::Com.Melsarel.Provisioning.GraphicOverlay.Graphic> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TranslateY (y);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']/method[@name='postInvalidate' and count(parameter)=0]"
			[Register ("postInvalidate", "()V", "GetPostInvalidateHandler")]
			public virtual unsafe void PostInvalidate ()
			{
				const string __id = "postInvalidate.()V";

				// No arguments are passed, and the effect depends entirely on the Java
				// implementation of postInvalidate.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']/method[@name='scaleX' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("scaleX", "(F)F", "GetScaleX_FHandler")]
			public virtual unsafe float ScaleX (float horizontal)
			{
				// In "scaleX.(F)F", scaleX is the method name and "(F)F" means one float argument
				// and a float result. A call such as ScaleX(10f) therefore sends 10 and returns
				// whatever Java computes.
				const string __id = "scaleX.(F)F";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (horizontal);
				// When a managed subclass overrides ScaleX and calls base, this goes to the Java
				// method non-virtually, which avoids calling back into the override.
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
				return __rm;
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']/method[@name='scaleY' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("scaleY", "(F)F", "GetScaleY_FHandler")]
			public virtual unsafe float ScaleY (float vertical)
			{
				// Same pattern as ScaleX: the vertical value is the only argument and a float
				// comes back.
				const string __id = "scaleY.(F)F";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (vertical);
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
				return __rm;
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']/method[@name='translateX' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("translateX", "(F)F", "GetTranslateX_FHandler")]
			public virtual unsafe float TranslateX (float x)
			{
				// The signature "(F)F" matches the scale methods: one float in, one float out.
				const string __id = "translateX.(F)F";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (x);
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
				return __rm;
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']/method[@name='translateY' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("translateY", "(F)F", "GetTranslateY_FHandler")]
			public virtual unsafe float TranslateY (float y)
			{
				// The "translateY.(F)F" key must match the Java method exactly, because the method
				// ID is looked up from this string.
				const string __id = "translateY.(F)F";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (y);
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
				return __rm;
			}

		}
	}
}
