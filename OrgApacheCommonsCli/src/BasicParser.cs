/*
 * Binds a Java parser class, marked obsolete, whose only own member here is Flatten. Flatten
 * overrides the base parser method: it takes options, an argument array and a stop flag, and
 * returns a new argument array. Managed calls go to Java through JNI, and the n_Flatten callback
 * goes the other way so Java can reach a managed override. Arrays cross the boundary as new arrays
 * in each direction. After the call, changes made to the argument array on one side are copied
 * back to the other.
 */
using Android.Runtime;
using System;


namespace Org.Apache.Commons.Cli
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='BasicParser']"
    [global::System.Obsolete(@"This class is obsoleted in this android platform")]
    [global::Android.Runtime.Register("org/apache/commons/cli/BasicParser", DoNotGenerateAcw=true)]
    public partial class BasicParser : global::Org.Apache.Commons.Cli.Parser
    {
        /// <summary>
        /// Per-class cache for the JNI class handle that class_ref looks up.
        /// </summary>
        internal new static IntPtr java_class_handle;
        internal new static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/apache/commons/cli/BasicParser", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (BasicParser); }
        }

        protected BasicParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
                {}

        static IntPtr id_ctor;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='BasicParser']/constructor[@name='BasicParser' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public BasicParser () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when the wrapper already holds a Java object.
            if (Handle != IntPtr.Zero)
                return;

            // A managed subclass is created from its own Java type by signature, with no
            // arguments.
            if (GetType () != typeof (BasicParser)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "()V");
                return;
            }

            // The no-argument constructor ID is looked up once and reused.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
        }

        /// <summary>
        /// Delegate created once by the handler below; the Register attribute on Flatten names that
        /// handler so Java can call a managed override.
        /// </summary>
        static Delegate cb_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
#pragma warning disable 0169
        static Delegate GetFlatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler ()
        {
            if (cb_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z == null)
                cb_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_Flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z);
            return cb_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        }

        /// <summary>
        /// Called from Java with the Java this, the options and the argument array. It wraps them
        /// for .NET, calls Flatten, which dispatches to any managed override, and returns the
        /// result as a new Java array.
        /// </summary>
        static IntPtr n_Flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments, bool stopAtNonOption)
        {
            global::Org.Apache.Commons.Cli.BasicParser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.BasicParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options p0 = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options> (native_options, JniHandleOwnership.DoNotTransfer);
            // Copies the Java array elements into a managed string array that the managed Flatten
            // may modify.
            string[] p1 = (string[]) JNIEnv.GetArray (native_arguments, JniHandleOwnership.DoNotTransfer, typeof (string));
            IntPtr __ret = JNIEnv.NewArray (__this.Flatten (p0, p1, stopAtNonOption));
            // Writes any changes the managed Flatten made to the argument array back into the
            // caller's Java array.
            if (p1 != null)
                JNIEnv.CopyArray (p1, native_arguments);
            return __ret;
        }
#pragma warning restore 0169

        static IntPtr id_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='BasicParser']/method[@name='flatten' and count(parameter)=3 and parameter[1][@type='org.apache.commons.cli.Options'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='boolean']]"
        [Register ("flatten", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)[Ljava/lang/String;", "GetFlatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler")]
        protected override unsafe string[] Flatten (global::Org.Apache.Commons.Cli.Options options, string[] arguments, bool stopAtNonOption)
        {
            if (id_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z == IntPtr.Zero)
                id_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "flatten", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)[Ljava/lang/String;");
            // The managed arguments are copied into a new Java array that is passed as the second
            // JNI argument.
            IntPtr native_arguments = JNIEnv.NewArray (arguments);
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (options);
                __args [1] = new JValue (native_arguments);
                __args [2] = new JValue (stopAtNonOption);
                string[] __ret;
                // Exact type gives a virtual Java call. A subclass gets a nonvirtual call to this
                // class's flatten, so a managed override calling base does not recurse into
                // itself.
                if (GetType () == ThresholdType)
                    __ret = (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef, typeof (string));
                else
                    __ret = (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "flatten", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)[Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef, typeof (string));
                return __ret;
            } finally {
                // Runs even if the call throws: the Java array's contents are copied back, so
                // changes Java made show up in the caller's array, and then its local reference is
                // deleted.
                if (arguments != null) {
                    JNIEnv.CopyArray (native_arguments, arguments);
                    JNIEnv.DeleteLocalRef (native_arguments);
                }
                // Keeps options and arguments from being collected while the JNI call still uses
                // their Java references.
                GC.KeepAlive (options);
                GC.KeepAlive (arguments);
            }
        }

    }
}
