/*
 * Wraps a Java exception object through JNI that carries an option string and a collection of
 * matching option names. A constructor builds it from .NET values, and the MatchingOptions
 * property reads the collection back. The constructor converts both arguments into Java local
 * references, creates the Java instance and then deletes those references. The
 * n_GetMatchingOptions callback, reached through a cached delegate, lets Java call a managed
 * subclass's override of MatchingOptions.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;


namespace Org.Apache.Commons.Cli
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='AmbiguousOptionException']"
    [global::Android.Runtime.Register("org/apache/commons/cli/AmbiguousOptionException", DoNotGenerateAcw=true)]
    public partial class AmbiguousOptionException : global::Org.Apache.Commons.Cli.UnrecognizedOptionException
    {
        /// <summary>
        /// Per-class cache for the JNI class handle that class_ref looks up.
        /// </summary>
        internal new static IntPtr java_class_handle;
        internal new static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/apache/commons/cli/AmbiguousOptionException", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (AmbiguousOptionException); }
        }

        protected AmbiguousOptionException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
                {}

        static IntPtr id_ctor_Ljava_lang_String_Ljava_util_Collection_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='AmbiguousOptionException']/constructor[@name='AmbiguousOptionException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Collection&lt;java.lang.String&gt;']]"
        [Register (".ctor", "(Ljava/lang/String;Ljava/util/Collection;)V", "")]
        public unsafe AmbiguousOptionException (string option, global::System.Collections.Generic.ICollection<string> matchingOptions) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when the wrapper already holds a Java object.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_option = JNIEnv.NewString (option);
            // The .NET collection becomes a Java collection local reference. Both references are
            // made before the try and deleted in finally, whether the constructor returns or
            // throws.
            IntPtr native_matchingOptions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (matchingOptions);
                try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_option);
                __args [1] = new JValue (native_matchingOptions);
                // A managed subclass is created from its own Java type by signature instead of
                // through the cached constructor ID.
                if (GetType () != typeof (AmbiguousOptionException)) {
                    SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/util/Collection;)V", __args), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/util/Collection;)V", __args);
                    return;
                }

                // The constructor ID is looked up once and reused.
                if (id_ctor_Ljava_lang_String_Ljava_util_Collection_ == IntPtr.Zero)
                id_ctor_Ljava_lang_String_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/util/Collection;)V");
                SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_util_Collection_, __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_util_Collection_, __args);
            } finally {
                    JNIEnv.DeleteLocalRef (native_option);
                    JNIEnv.DeleteLocalRef (native_matchingOptions);
                     }
        }

        static Delegate cb_getMatchingOptions;
#pragma warning disable 0169
        static Delegate GetGetMatchingOptionsHandler ()
        {
            if (cb_getMatchingOptions == null)
                cb_getMatchingOptions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMatchingOptions);
            return cb_getMatchingOptions;
        }

        static IntPtr n_GetMatchingOptions (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Apache.Commons.Cli.AmbiguousOptionException __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.AmbiguousOptionException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the managed property value, which may come from an override, into a Java
            // collection local reference handed back to the Java caller.
            return global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (__this.MatchingOptions);
        }
#pragma warning restore 0169

        static IntPtr id_getMatchingOptions;
        public virtual unsafe global::System.Collections.Generic.ICollection<string> MatchingOptions {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='AmbiguousOptionException']/method[@name='getMatchingOptions' and count(parameter)=0]"
            [Register ("getMatchingOptions", "()Ljava/util/Collection;", "GetGetMatchingOptionsHandler")]
            get {
                if (id_getMatchingOptions == IntPtr.Zero)
                    id_getMatchingOptions = JNIEnv.GetMethodID (class_ref, "getMatchingOptions", "()Ljava/util/Collection;");

                // FromJniHandle turns the returned local reference into a managed ICollection and
                // takes ownership of it. The else branch calls nonvirtually, so a subclass
                // override that calls base does not loop back into itself.
                if (GetType () == ThresholdType)
                    return global::Android.Runtime.JavaCollection<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getMatchingOptions), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Android.Runtime.JavaCollection<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMatchingOptions", "()Ljava/util/Collection;")), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
