/*
 * Exposes a Java resource-holder class and its nested attr and string classes to managed code.
 * Each of the three types owns a JniPeerMembers table bound to its own Java class name, and every
 * property, constructor and field accessor goes through that table. The only data member, Dummy,
 * is read and written as a Java static int on each access, and nothing is kept on the managed
 * side. An instance either wraps an existing Java reference or is created in Java by the public
 * constructor.
 */
using System;
using Android.Runtime;

namespace Com.Amazon.Identity.Auth.Device.Authorization
{
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/R", DoNotGenerateAcw=true)]
	public sealed class R : global::Java.Lang.Object {
		/// <summary>
		/// Resolves members of the Java R class by "name.signature" keys and is shared by all its
		/// instances. The nested types keep separate tables bound to their own Java classes.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/R", typeof (R));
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

		/// <summary>
		/// Reported together with ThresholdType to the Java.Lang.Object base, which compares them
		/// with the object's actual type when deciding how to dispatch calls.
		/// </summary>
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

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether the wrapper takes over
		/// the given reference.
		/// </summary>
		internal R (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe R () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base may already have attached a handle, in which case no second Java object is
			// made.
			if (Handle != IntPtr.Zero)
				return;

			// Uses the runtime type, so a managed subclass gets a Java object of its own matching
			// class.
			global::Java.Interop.JniObjectReference r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// The handle is bound before FinishCreateInstance runs the "()V" constructor, so the
			// managed peer is already attached while Java constructs the object.
			SetHandle (r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='R$attr']"
		[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/R$attr", DoNotGenerateAcw=true)]
		public sealed class Attr : global::Java.Lang.Object {
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/R$attr", typeof (Attr));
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

			internal Attr (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Attr () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				global::Java.Interop.JniObjectReference r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='R$string']"
		[global::Android.Runtime.Register ("com/amazon/identity/auth/device/authorization/R$string", DoNotGenerateAcw=true)]
		public sealed class String : global::Java.Lang.Object {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.authorization']/class[@name='R$string']/field[@name='dummy']"
			[global::Android.Runtime.Register ("dummy")]
			public static int Dummy {
				get {
					// The ".I" suffix is the JNI descriptor for int. Each read fetches the Java
					// static field, so a value set from Java shows up at once.
					return _members.StaticFields.GetInt32Value ("dummy.I");
				}
				set {
					_members.StaticFields.SetValue ("dummy.I", value);
				}
			}

			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/authorization/R$string", typeof (String));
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

			internal String (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe String () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				global::Java.Interop.JniObjectReference r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}
		}
	}
}
