/*
 * Exposes a Java listener to .NET that receives a download helper's errors as a string and its
 * progress as two ints. Each method is bound through Register to a Java method with the same
 * capitalized name.
 */
using Android.Runtime;

namespace Org.Drataza.Core.Tools {
	[Register ("org/drataza/core/tools/OpenH264DownloadHelperListener", "", "Org.Drataza.Core.Tools.IOpenH264DownloadHelperListenerInvoker")]
	public interface IOpenH264DownloadHelperListener : IJavaObject, global::Java.Interop.IJavaPeerable {
		[Register ("OnError", "(Ljava/lang/String;)V", "GetOnError_Ljava_lang_String_Handler:Org.Drataza.Core.Tools.IOpenH264DownloadHelperListenerInvoker, Drataza.Android.Bindings")]
		void OnError (string? p0);

		/// <summary>
		/// The JNI signature (II)V passes two Java ints and returns nothing.
		/// </summary>
		[Register ("OnProgress", "(II)V", "GetOnProgress_IIHandler:Org.Drataza.Core.Tools.IOpenH264DownloadHelperListenerInvoker, Drataza.Android.Bindings")]
		void OnProgress (int p0, int p1);
	}
}
