/*
 * Exposes the static logging methods of a Java class to managed code. Every call puts its one
 * argument into a single-slot JNI argument buffer and invokes the Java static method by name and
 * signature through the shared _members lookup. The five variadic methods turn the managed object
 * array into a temporary Java Object[] and release it afterwards. SetLogDomain does the same with
 * a temporary Java string. No instance methods are bound, and the only constructor wraps an
 * existing Java reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Drataza.Core.Tools
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='Log']"
	[global::Android.Runtime.Register ("org/drataza/core/tools/Log", DoNotGenerateAcw=true)]
	public sealed class Log : global::Java.Lang.Object {
		/// <summary>
		/// One shared lookup of the Java class org/drataza/core/tools/Log; every static call below
		/// resolves its method through it by name and JNI signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/drataza/core/tools/Log", typeof (Log));

		/// <summary>
		/// Raw JNI handle of the Java class, hiding the inherited member of the same name; it reads
		/// the same peer type that ThresholdClass returns.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members and give the base
		/// Java.Lang.Object code the Java class and managed type this binding stands for.
		/// </summary>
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
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over that
		/// reference or only borrows it.
		/// </summary>
		internal Log (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='Log']/method[@name='d' and count(parameter)=1 and parameter[1][@type='java.lang.Object[]']]"
		[Register ("d", "([Ljava/lang/Object;)V", "")]
		public static unsafe void D (params global::Java.Lang.Object[]? objects)
		{
			// Builds a Java Object[] local reference holding the Java peers of the elements of
			// objects; an empty managed array gives an empty Java array.
			IntPtr native_objects = JNIEnv.NewArray<global::Java.Lang.Object> (objects);
			try {
				// A single JNI argument slot on the stack, filled with the array reference and
				// passed to the Java static method d.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_objects);
				_members.StaticMethods.InvokeVoidMethod ("d.([Ljava/lang/Object;)V", __args);
			} finally {
				// Only a non-null array has a Java copy to sync back and release. Elements the
				// Java method replaced are copied into objects before the local reference is
				// deleted.
				if (objects != null) {
					JNIEnv.CopyArray<global::Java.Lang.Object> (native_objects, objects);
					JNIEnv.DeleteLocalRef (native_objects);
				}
				// Keeps the managed array and the wrappers it holds reachable until the Java call
				// has returned.
				global::System.GC.KeepAlive (objects);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='Log']/method[@name='e' and count(parameter)=1 and parameter[1][@type='java.lang.Object[]']]"
		[Register ("e", "([Ljava/lang/Object;)V", "")]
		public static unsafe void E (params global::Java.Lang.Object[]? objects)
		{
			// Same conversion, call and cleanup as D, routed to the Java static method e.
			IntPtr native_objects = JNIEnv.NewArray<global::Java.Lang.Object> (objects);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_objects);
				_members.StaticMethods.InvokeVoidMethod ("e.([Ljava/lang/Object;)V", __args);
			} finally {
				if (objects != null) {
					JNIEnv.CopyArray<global::Java.Lang.Object> (native_objects, objects);
					JNIEnv.DeleteLocalRef (native_objects);
				}
				global::System.GC.KeepAlive (objects);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='Log']/method[@name='f' and count(parameter)=1 and parameter[1][@type='java.lang.Object[]']]"
		[Register ("f", "([Ljava/lang/Object;)V", "")]
		public static unsafe void F (params global::Java.Lang.Object[]? objects)
		{
			// Same conversion, call and cleanup as D, routed to the Java static method f.
			IntPtr native_objects = JNIEnv.NewArray<global::Java.Lang.Object> (objects);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_objects);
				_members.StaticMethods.InvokeVoidMethod ("f.([Ljava/lang/Object;)V", __args);
			} finally {
				if (objects != null) {
					JNIEnv.CopyArray<global::Java.Lang.Object> (native_objects, objects);
					JNIEnv.DeleteLocalRef (native_objects);
				}
				global::System.GC.KeepAlive (objects);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='Log']/method[@name='i' and count(parameter)=1 and parameter[1][@type='java.lang.Object[]']]"
		[Register ("i", "([Ljava/lang/Object;)V", "")]
		public static unsafe void I (params global::Java.Lang.Object[]? objects)
		{
			// Same conversion, call and cleanup as D, routed to the Java static method i.
			IntPtr native_objects = JNIEnv.NewArray<global::Java.Lang.Object> (objects);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_objects);
				_members.StaticMethods.InvokeVoidMethod ("i.([Ljava/lang/Object;)V", __args);
			} finally {
				if (objects != null) {
					JNIEnv.CopyArray<global::Java.Lang.Object> (native_objects, objects);
					JNIEnv.DeleteLocalRef (native_objects);
				}
				global::System.GC.KeepAlive (objects);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='Log']/method[@name='setLogDomain' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setLogDomain", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetLogDomain (string logDomain)
		{
			// Converts the managed string to a Java string local reference, which finally releases
			// whether or not the call throws.
			IntPtr native_logDomain = JNIEnv.NewString (logDomain);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_logDomain);
				_members.StaticMethods.InvokeVoidMethod ("setLogDomain.(Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_logDomain);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.drataza.core.tools']/class[@name='Log']/method[@name='w' and count(parameter)=1 and parameter[1][@type='java.lang.Object[]']]"
		[Register ("w", "([Ljava/lang/Object;)V", "")]
		public static unsafe void W (params global::Java.Lang.Object[]? objects)
		{
			// Same conversion, call and cleanup as D, routed to the Java static method w.
			IntPtr native_objects = JNIEnv.NewArray<global::Java.Lang.Object> (objects);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_objects);
				_members.StaticMethods.InvokeVoidMethod ("w.([Ljava/lang/Object;)V", __args);
			} finally {
				if (objects != null) {
					JNIEnv.CopyArray<global::Java.Lang.Object> (native_objects, objects);
					JNIEnv.DeleteLocalRef (native_objects);
				}
				global::System.GC.KeepAlive (objects);
			}
		}

	}
}
