using Android.Runtime;
using System;


namespace Org.Apache.Commons.Cli
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='UnrecognizedOptionException']"
    [global::Android.Runtime.Register("org/apache/commons/cli/UnrecognizedOptionException", DoNotGenerateAcw=true)]
    public partial class UnrecognizedOptionException : global::Org.Apache.Commons.Cli.ParseException
    {
        internal new static IntPtr java_class_handle;
        internal new static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/apache/commons/cli/UnrecognizedOptionException", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (UnrecognizedOptionException); }
        }

        protected UnrecognizedOptionException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
                {}
    }
}
