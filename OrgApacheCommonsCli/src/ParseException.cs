using Android.Runtime;
using System;


namespace Org.Apache.Commons.Cli
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='ParseException']"
    [global::Android.Runtime.Register("org/apache/commons/cli/ParseException", DoNotGenerateAcw=true)]
    public partial class ParseException : global::Java.Lang.Exception
    {
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/apache/commons/cli/ParseException", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (ParseException); }
        }

        protected ParseException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
                {}
    }
}
