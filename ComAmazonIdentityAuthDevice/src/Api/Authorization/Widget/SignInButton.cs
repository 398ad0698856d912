/*
 * Wraps a Java image-button widget class so .NET code on Android can create it and set its color
 * and style through JNI. Calls to SetColor and SetStyle go out to the Java methods, and Java calls
 * to those methods come back through registered callbacks that dispatch to the managed virtual
 * methods. The outer class and the nested Color and Style classes each keep their own static
 * _members object, which resolves the Java class and the method and field IDs that every member
 * uses. Color and Style mirror Java enums: their constants are read from Java static fields on
 * each access, and ValueOf and Values call the enum's static Java methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget
{
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/widget/SignInButton", DoNotGenerateAcw=true)]
	public class SignInButton : global::Android.Widget.ImageButton {

		/// <summary>
		/// Cached delegate for the Java-to-managed setColor callback; it is created on first
		/// request by the handler getter and then reused, and the static field keeps it reachable.
		/// </summary>
		static Delegate cb_setColor_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Color_;
		static Delegate cb_setStyle_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Style_;

		/// <summary>
		/// JNI handle of the Java class, read from _members; 'new' hides the inherited member of
		/// the same name so this class reports its own Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's _members, so the base object machinery looks up methods against
		/// this Java class and not against the image-button base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this tells the runtime which Java class and managed type
		/// this binding level stands for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the JNI reference it is given.
		/// </summary>
		protected SignInButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe SignInButton (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Arguments are packed in the order of the JNI signature: context, attrs,
				// defStyle; a null context or attrs becomes IntPtr.Zero, which Java receives as
				// null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				__args [2] = new JniArgumentValue (defStyle);
				// GetType() is passed rather than a fixed type, so a managed subclass gets a Java
				// object matching its own runtime type. SetHandle binds the new Java object to
				// this managed instance and takes over the local reference before
				// FinishCreateInstance completes the creation.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
			} finally {
				// Only the raw handles of context and attrs went into the argument array, so both
				// objects are kept reachable until the JNI calls have returned.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

		/// <summary>
		/// Named in the Register attribute on SetColor; the runtime calls it when it binds Java's
		/// setColor to managed code, and it returns the one cached delegate, creating it only when
		/// the field is still null.
		/// </summary>
		static Delegate GetSetColor_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Color_Handler ()
		{
			if (cb_setColor_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Color_ == null)
				cb_setColor_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Color_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetColor_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Color_);
			return cb_setColor_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Color_;
		}

		/// <summary>
		/// Entry point for calls from Java: both incoming handles are turned into managed objects
		/// with DoNotTransfer, because the references belong to the JNI call, and the call then
		/// goes to the virtual SetColor so a managed override runs.
		/// </summary>
		static void n_SetColor_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Color_ (IntPtr jnienv, IntPtr native__this, IntPtr native_color)
		{
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color color = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color> (native_color, JniHandleOwnership.DoNotTransfer);
			__this.SetColor (color);
		}

		/// <summary>
		/// __id joins the Java method name and its JNI signature; _members uses it to find the Java
		/// method. The call is virtual, so an override of setColor in Java is the one that runs.
		/// </summary>
		[global::Android.Runtime.Register ("setColor", "(Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;)V", "GetSetColor_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Color_Handler")]
		public virtual unsafe void SetColor (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color color)
		{
			const string __id = "setColor.(Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null color is sent to Java as a null reference; what Java does with it depends
				// on the Java method.
				__args [0] = new JniArgumentValue ((color == null) ? IntPtr.Zero : ((global::Java.Lang.Object) color).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the color wrapper reachable until the Java call has finished, since only
				// its handle was passed.
				global::System.GC.KeepAlive (color);
			}
		}

		/// <summary>
		/// Same lazy, cached scheme as the setColor handler, here for the setStyle callback.
		/// </summary>
		static Delegate GetSetStyle_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Style_Handler ()
		{
			if (cb_setStyle_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Style_ == null)
				cb_setStyle_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Style_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetStyle_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Style_);
			return cb_setStyle_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Style_;
		}

		/// <summary>
		/// Java-to-managed entry for setStyle: converts the handles without taking ownership and
		/// dispatches to the virtual SetStyle.
		/// </summary>
		static void n_SetStyle_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Style_ (IntPtr jnienv, IntPtr native__this, IntPtr native_style)
		{
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style style = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style> (native_style, JniHandleOwnership.DoNotTransfer);
			__this.SetStyle (style);
		}

		/// <summary>
		/// Calls Java's setStyle virtually; as with SetColor, a null style is sent as a Java null
		/// and the wrapper is kept alive until the call returns.
		/// </summary>
		[global::Android.Runtime.Register ("setStyle", "(Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;)V", "GetSetStyle_Lcom_amazon_identity_auth_device_api_authorization_widget_SignInButton_Style_Handler")]
		public virtual unsafe void SetStyle (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style style)
		{
			const string __id = "setStyle.(Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((style == null) ? IntPtr.Zero : ((global::Java.Lang.Object) style).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (style);
			}
		}

		/// <summary>
		/// Binding state for this class, built during type initialization from the Java class name
		/// and the managed type; class_ref, the Threshold properties, the constructor and both
		/// setters all look up through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/widget/SignInButton", typeof (SignInButton));
		/// <summary>
		/// Managed mirror of the nested Java enum Color. Its constructor is internal, so outside
		/// code gets instances only from the static properties, ValueOf or Values.
		/// </summary>
		[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color", DoNotGenerateAcw=true)]
		public sealed class Color : global::Java.Lang.Enum {

			/// <summary>
			/// Reads the Java static field DARK_GRAY each time the property is accessed; GetObject
			/// takes over the local reference returned by GetObjectValue, so that reference is not
			/// leaked.
			/// </summary>
			[global::Android.Runtime.Register ("DARK_GRAY")]
			public static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color DarkGray {
				get {
					var __id = "DARK_GRAY.Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same lookup as DarkGray, for the GOLD constant.
			/// </summary>
			[global::Android.Runtime.Register ("GOLD")]
			public static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color Gold {
				get {
					var __id = "GOLD.Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same lookup as DarkGray, for the GRAY constant.
			/// </summary>
			[global::Android.Runtime.Register ("GRAY")]
			public static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color Gray {
				get {
					var __id = "GRAY.Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI handle of the nested Java enum class, taken from this class's own _members and
			/// not from the outer one.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the base machinery at the Color enum class, so its lookups do not go to
			/// java.lang.Enum.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used only by the runtime to wrap enum objects handed over from Java.
			/// </summary>
			internal Color (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;", "")]
			public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;";
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[global::Android.Runtime.Register ("values", "()[Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;", "")]
			public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color[] Values ()
			{
				const string __id = "values.()[Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Color));
				} finally {
				}
			}

			/// <summary>
			/// Declared inside Color, so every _members used in Color means this field and not the
			/// outer SignInButton field of the same name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/widget/SignInButton$Color", typeof (SignInButton.Color));
		}
		/// <summary>
		/// Managed mirror of the nested Java enum Style; its members follow the same pattern as
		/// Color, with Style types and signatures.
		/// </summary>
		[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style", DoNotGenerateAcw=true)]
		public sealed class Style : global::Java.Lang.Enum {

			/// <summary>
			/// Reads the Java static field A_WITH_SMILE on every access and takes over the returned
			/// local reference.
			/// </summary>
			[global::Android.Runtime.Register ("A_WITH_SMILE")]
			public static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style AWithSmile {
				get {
					var __id = "A_WITH_SMILE.Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same static-field lookup, for the LOGIN constant.
			/// </summary>
			[global::Android.Runtime.Register ("LOGIN")]
			public static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style Login {
				get {
					var __id = "LOGIN.Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same static-field lookup, for the LOGIN_WITH_AMAZON constant.
			/// </summary>
			[global::Android.Runtime.Register ("LOGIN_WITH_AMAZON")]
			public static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style LoginWithAmazon {
				get {
					var __id = "LOGIN_WITH_AMAZON.Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI handle of the Style enum class, from Style's own _members.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the base machinery at the Style enum class for member lookups.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used only by the runtime to wrap Style objects handed over from Java.
			/// </summary>
			internal Style (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;", "")]
			public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;";
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[global::Android.Runtime.Register ("values", "()[Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;", "")]
			public static unsafe global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style[] Values ()
			{
				const string __id = "values.()[Lcom/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Widget.SignInButton.Style));
				} finally {
				}
			}

			/// <summary>
			/// Style's own binding state; inside Style it hides both the outer field and the field
			/// in Color.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/widget/SignInButton$Style", typeof (SignInButton.Style));
		}
	}
}
