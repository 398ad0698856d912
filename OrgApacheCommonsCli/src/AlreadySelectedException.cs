/*
 * Wraps a Java exception object through JNI so .NET code can create it from a message or from an
 * option group and an option, and can read that group and option back. Each constructor either
 * adopts a handle that is already set or builds a new Java instance, caching the JNI constructor
 * ID in a static field on first use. The Option and OptionGroup getters call the Java getters. The
 * n_ callbacks, reached through cached delegates, let Java call into a managed subclass that
 * overrides those properties. ThresholdClass and ThresholdType tell the getters whether the object
 * is exactly this type or a managed subclass.
 */
using Android.Runtime;
using System;


namespace Org.Apache.Commons.Cli
{
    // Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='AlreadySelectedException']"
    [global::Android.Runtime.Register("org/apache/commons/cli/AlreadySelectedException", DoNotGenerateAcw=true)]
    public partial class AlreadySelectedException : global::Org.Apache.Commons.Cli.ParseException
    {
        /// <summary>
        /// Cached JNI class handle, filled on the first class_ref lookup; 'new' hides the base
        /// type's field so this binding keeps its own class.
        /// </summary>
        internal new static IntPtr java_class_handle;
        internal new static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/apache/commons/cli/AlreadySelectedException", ref java_class_handle);
            }
        }

        /// <summary>
        /// Used by the getters below to make nonvirtual calls into this Java class when the managed
        /// object is a subclass.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (AlreadySelectedException); }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer says whether this wrapper takes over the given
        /// reference.
        /// </summary>
        protected AlreadySelectedException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
                {}

        static IntPtr id_ctor_Ljava_lang_String_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='AlreadySelectedException']/constructor[@name='AlreadySelectedException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register (".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe AlreadySelectedException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already set when the wrapper was built for an existing Java object, so
            // no second Java instance is created.
            if (Handle != IntPtr.Zero)
                return;

            // Converts the message to a Java string local reference; the finally block deletes it
            // once the constructor call returns or throws.
            IntPtr native_message = JNIEnv.NewString (message);
                try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_message);
                // For a managed subclass, the Java instance is created from the subclass's own
                // Java type by signature, so the cached ID for this class is not used.
                if (GetType () != typeof (AlreadySelectedException)) {
                    SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", __args), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", __args);
                    return;
                }

                // The constructor ID is looked up once and reused by every later instance.
                if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
                id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
                SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, __args);
            } finally {
                    JNIEnv.DeleteLocalRef (native_message);
             }
        }

        static IntPtr id_ctor_Lorg_apache_commons_cli_OptionGroup_Lorg_apache_commons_cli_Option_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='AlreadySelectedException']/constructor[@name='AlreadySelectedException' and count(parameter)=2 and parameter[1][@type='org.apache.commons.cli.OptionGroup'] and parameter[2][@type='org.apache.commons.cli.Option']]"
        [Register (".ctor", "(Lorg/apache/commons/cli/OptionGroup;Lorg/apache/commons/cli/Option;)V", "")]
        public unsafe AlreadySelectedException (global::Org.Apache.Commons.Cli.OptionGroup group, global::Org.Apache.Commons.Cli.Option option) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // The group and option go in as their existing Java references, so, unlike the string
            // constructor, there is no local reference to delete afterwards.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (group);
            __args [1] = new JValue (option);
            if (GetType () != typeof (AlreadySelectedException)) {
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lorg/apache/commons/cli/OptionGroup;Lorg/apache/commons/cli/Option;)V", __args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "(Lorg/apache/commons/cli/OptionGroup;Lorg/apache/commons/cli/Option;)V", __args);
                return;
            }

            if (id_ctor_Lorg_apache_commons_cli_OptionGroup_Lorg_apache_commons_cli_Option_ == IntPtr.Zero)
                id_ctor_Lorg_apache_commons_cli_OptionGroup_Lorg_apache_commons_cli_Option_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lorg/apache/commons/cli/OptionGroup;Lorg/apache/commons/cli/Option;)V");
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lorg_apache_commons_cli_OptionGroup_Lorg_apache_commons_cli_Option_, __args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lorg_apache_commons_cli_OptionGroup_Lorg_apache_commons_cli_Option_, __args);
        }

        /// <summary>
        /// Delegate created once by GetGetOptionHandler; the Register attribute on Option names
        /// that handler so Java can reach a managed override.
        /// </summary>
        static Delegate cb_getOption;
#pragma warning disable 0169
        static Delegate GetGetOptionHandler ()
        {
            if (cb_getOption == null)
                cb_getOption = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOption);
            return cb_getOption;
        }

        /// <summary>
        /// Called from Java: finds the managed wrapper for the Java this without taking ownership,
        /// reads Option (possibly overridden) and returns it as a new local reference.
        /// </summary>
        static IntPtr n_GetOption (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Apache.Commons.Cli.AlreadySelectedException __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.AlreadySelectedException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Option);
        }
#pragma warning restore 0169

        static IntPtr id_getOption;
        public virtual unsafe global::Org.Apache.Commons.Cli.Option Option {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='AlreadySelectedException']/method[@name='getOption' and count(parameter)=0]"
            [Register ("getOption", "()Lorg/apache/commons/cli/Option;", "GetGetOptionHandler")]
            get {
                if (id_getOption == IntPtr.Zero)
                    id_getOption = JNIEnv.GetMethodID (class_ref, "getOption", "()Lorg/apache/commons/cli/Option;");

                // Exact type gives an ordinary virtual Java call. A subclass gets a nonvirtual
                // call to this class's getOption, so an override that calls base.Option reaches
                // the Java code instead of being dispatched back to itself. The method ID in that
                // branch is looked up on every call.
                if (GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (JNIEnv.CallObjectMethod  (Handle, id_getOption), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOption", "()Lorg/apache/commons/cli/Option;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same pattern as cb_getOption, for the OptionGroup getter.
        /// </summary>
        static Delegate cb_getOptionGroup;
#pragma warning disable 0169
        static Delegate GetGetOptionGroupHandler ()
        {
            if (cb_getOptionGroup == null)
                cb_getOptionGroup = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOptionGroup);
            return cb_getOptionGroup;
        }

        static IntPtr n_GetOptionGroup (IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Apache.Commons.Cli.AlreadySelectedException __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.AlreadySelectedException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.OptionGroup);
        }
#pragma warning restore 0169

        static IntPtr id_getOptionGroup;
        public virtual unsafe global::Org.Apache.Commons.Cli.OptionGroup OptionGroup {
            // Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='AlreadySelectedException']/method[@name='getOptionGroup' and count(parameter)=0]"
            [Register ("getOptionGroup", "()Lorg/apache/commons/cli/OptionGroup;", "GetGetOptionGroupHandler")]
            get {
                if (id_getOptionGroup == IntPtr.Zero)
                    id_getOptionGroup = JNIEnv.GetMethodID (class_ref, "getOptionGroup", "()Lorg/apache/commons/cli/OptionGroup;");

                // Same dispatch as Option: virtual for this exact type, nonvirtual on
                // ThresholdClass for a managed subclass.
                if (GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.OptionGroup> (JNIEnv.CallObjectMethod  (Handle, id_getOptionGroup), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.OptionGroup> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionGroup", "()Lorg/apache/commons/cli/OptionGroup;")), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
