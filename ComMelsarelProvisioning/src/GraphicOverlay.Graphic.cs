/*
 * Lets managed code hold a Java GraphicOverlay$Graphic object whose exact managed subclass is not
 * known, by giving the abstract Graphic a concrete subclass to wrap it with. Its only real work is
 * Draw, which passes the canvas to the Java draw method through JNI and does not run managed
 * drawing code.
 */
using System;

using Android.Runtime;
using Android.Graphics;
using Java.Interop;

namespace  Com.Melsarel.Provisioning
{
	public partial class GraphicOverlay
	{
		// Metadata.xml XPath class reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']"
		[global::Android.Runtime.Register ("com/melsarel/provisioning/GraphicOverlay$Graphic", DoNotGenerateAcw=true)]
		internal class GraphicInvoker : Graphic {

			/// <summary>
			/// Keyed by the same Java class name as Graphic, so method lookups here resolve against
			/// the Java Graphic class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/melsarel/provisioning/GraphicOverlay$Graphic", typeof (GraphicInvoker));

			/// <summary>
			/// Wraps an existing Java handle, and transfer decides whether the wrapper takes over
			/// that reference.
			/// </summary>
			public GraphicInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.melsarel.provisioning']/class[@name='GraphicOverlay.Graphic']/method[@name='draw' and count(parameter)=1 and parameter[1][@type='android.graphics.Canvas']]"
			[Register ("draw", "(Landroid/graphics/Canvas;)V", "GetDraw_Landroid_graphics_Canvas_Handler")]
			public override unsafe void Draw (global::Android.Graphics.Canvas p0)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null canvas is sent as a null JNI reference.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// Uses the abstract-method invoke form because Draw is abstract on the managed
					// side, so the call dispatches on the Java object's own class.
					_members.InstanceMethods.InvokeAbstractVoidMethod ("draw.(Landroid/graphics/Canvas;)V", this, __args);
				} finally {
					// Keeps the canvas wrapper reachable until the Java call returns, so its
					// handle cannot be collected while draw is still running.
					global::System.GC.KeepAlive (p0);
				}
			}
		}
	}
}
