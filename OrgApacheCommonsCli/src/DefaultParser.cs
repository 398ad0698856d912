/*
 * Wraps the Java class org/apache/commons/cli/DefaultParser for .NET over JNI, so its field
 * properties and methods act on the Java object behind Handle. Field and method IDs are looked up
 * on first use and cached in static fields, all resolved against class_ref. Each Parse overload
 * packs its arguments into a JValue block, calls the Java method and wraps the returned
 * CommandLine. The handler getters named in the Register attributes hand the runtime delegates to
 * the n_ methods, which turn Java arguments into managed ones and call the virtual managed method,
 * so a managed subclass can override it. The protected properties read and write the Java object's
 * own fields, so parse state is held on the Java side.
 */
using System;
using System.Collections;
using System.Text;
using Android.Runtime;
using Java.Lang;
using Java.Util;
namespace Org.Apache.Commons.Cli
{
    /// <summary>
    /// Binds this type to the Java class path, and DoNotGenerateAcw keeps a Java wrapper class from
    /// being emitted for it. The Java class already exists and is located through class_ref.
    /// </summary>
    [Register("org/apache/commons/cli/DefaultParser", DoNotGenerateAcw = true)]
    public class DefaultParser : global::Java.Lang.Object, ICommandLineParser
    {
        /** native field cmd */
        static IntPtr cmd_jfieldId;
        /// <summary>
        /// Reads or writes the Java object's "cmd" field directly, so a value set here is what the
        /// Java parse code sees in that field.
        /// </summary>
        [Register ("cmd")]
        protected CommandLine Cmd {
            get {
                // Lazy lookup: the first access pays for GetFieldID, and later accesses reuse the
                // cached ID. The signature string must match the Java field's declared type, or
                // the lookup fails.
                if (cmd_jfieldId == IntPtr.Zero)
                    cmd_jfieldId = JNIEnv.GetFieldID (class_ref, "cmd", "Lorg/apache/commons/cli/CommandLine;");
                // Returns a new local reference to the field's current value, or a null handle if
                // the field is null.
                IntPtr __ret = JNIEnv.GetObjectField (Handle, cmd_jfieldId);
                // TransferLocalRef gives the local reference to the wrapper, which then releases
                // it, so this getter does not delete it itself.
                return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (cmd_jfieldId == IntPtr.Zero)
                    cmd_jfieldId = JNIEnv.GetFieldID (class_ref, "cmd", "Lorg/apache/commons/cli/CommandLine;");
                // A local reference is made only to pass the value across JNI. SetField stores the
                // object in the Java field on its own terms, so this temporary reference can be
                // dropped afterwards.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, cmd_jfieldId, native_value);
                } finally {
                    // Runs even if SetField throws, so each set releases its local reference and
                    // repeated sets do not use up the local reference table.
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /** native field currentOption */
        static IntPtr currentOption_jfieldId;
        /// <summary>
        /// Reads or writes the Java "currentOption" field as an Option wrapper, using the same
        /// cached-ID and reference-release pattern as Cmd.
        /// </summary>
        [Register ("currentOption")]
        protected Option CurrentOption {
            get {
                if (currentOption_jfieldId == IntPtr.Zero)
                    currentOption_jfieldId = JNIEnv.GetFieldID (class_ref, "currentOption", "Lorg/apache/commons/cli/Option;");
                IntPtr __ret = JNIEnv.GetObjectField (Handle, currentOption_jfieldId);
                // The wrapper takes ownership of the returned local reference, as in the Cmd
                // getter.
                return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (currentOption_jfieldId == IntPtr.Zero)
                    currentOption_jfieldId = JNIEnv.GetFieldID (class_ref, "currentOption", "Lorg/apache/commons/cli/Option;");
                // Converts the Option wrapper to a temporary local handle that is deleted in the
                // finally block below.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, currentOption_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /** native field currentToken */
        static IntPtr currentToken_jfieldId;
        /// <summary>
        /// Reads or writes the Java "currentToken" field, a java.lang.String, converting between
        /// .NET and Java strings on each access.
        /// </summary>
        [Register ("currentToken")]
        protected string CurrentToken {
            get {
                if (currentToken_jfieldId == IntPtr.Zero)
                    currentToken_jfieldId = JNIEnv.GetFieldID (class_ref, "currentToken", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetObjectField (Handle, currentToken_jfieldId);
                // Converts the Java string to a .NET string and takes over the local reference, so
                // repeated reads each make a new .NET string.
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (currentToken_jfieldId == IntPtr.Zero)
                    currentToken_jfieldId = JNIEnv.GetFieldID (class_ref, "currentToken", "Ljava/lang/String;");
                // NewString makes a fresh Java string from the .NET value on every set, and the
                // finally block releases the local reference to it.
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    JNIEnv.SetField (Handle, currentToken_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /** native field expectedOpts */
        static IntPtr expectedOpts_jfieldId;
        /// <summary>
        /// Reads or writes the Java "expectedOpts" field, declared as java.util.List, through the
        /// non-generic .NET IList interface.
        /// </summary>
        [Register ("expectedOpts")]
        protected IList ExpectedOpts {
            get {
                if (expectedOpts_jfieldId == IntPtr.Zero)
                    expectedOpts_jfieldId = JNIEnv.GetFieldID (class_ref, "expectedOpts", "Ljava/util/List;");
                IntPtr __ret = JNIEnv.GetObjectField (Handle, expectedOpts_jfieldId);
                // FromJniHandle wraps the Java list so that reads and writes through the returned
                // IList act on the Java list.
                return global::Android.Runtime.JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (expectedOpts_jfieldId == IntPtr.Zero)
                    expectedOpts_jfieldId = JNIEnv.GetFieldID (class_ref, "expectedOpts", "Ljava/util/List;");
                // JavaList.ToLocalJniHandle is used here instead of JNIEnv.ToLocalJniHandle
                // because the value is a plain IList, not a Java object wrapper.
                IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, expectedOpts_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /** native field options */
        static IntPtr options_jfieldId;
        /// <summary>
        /// Reads or writes the Java "options" field, which holds an Options instance.
        /// </summary>
        [Register ("options")]
        protected Options Options {
            get {
                if (options_jfieldId == IntPtr.Zero)
                    options_jfieldId = JNIEnv.GetFieldID (class_ref, "options", "Lorg/apache/commons/cli/Options;");
                IntPtr __ret = JNIEnv.GetObjectField (Handle, options_jfieldId);
                return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (options_jfieldId == IntPtr.Zero)
                    options_jfieldId = JNIEnv.GetFieldID (class_ref, "options", "Lorg/apache/commons/cli/Options;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    JNIEnv.SetField (Handle, options_jfieldId, native_value);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /** native field skipParsing */
        static IntPtr skipParsing_jfieldId;
        /// <summary>
        /// Reads or writes the Java boolean field "skipParsing". Its signature is "Z", the JNI code
        /// for boolean.
        /// </summary>
        [Register ("skipParsing")]
        protected bool SkipParsing {
            get {
                if (skipParsing_jfieldId == IntPtr.Zero)
                    skipParsing_jfieldId = JNIEnv.GetFieldID (class_ref, "skipParsing", "Z");
                // Primitive fields need no reference handling: the bool is read by value, with
                // nothing to release.
                return JNIEnv.GetBooleanField (Handle, skipParsing_jfieldId);
            }
            set {
                if (skipParsing_jfieldId == IntPtr.Zero)
                    skipParsing_jfieldId = JNIEnv.GetFieldID (class_ref, "skipParsing", "Z");
                // Primitive value passed straight to SetField, so there is no local reference and
                // no try/finally as the object setters have.
                JNIEnv.SetField (Handle, skipParsing_jfieldId, value);
            }
        }

        /** native field stopAtNonOption */
        static IntPtr stopAtNonOption_jfieldId;
        /// <summary>
        /// Reads or writes the Java boolean field "stopAtNonOption" with the same uncached-value,
        /// cached-ID pattern as SkipParsing.
        /// </summary>
        [Register ("stopAtNonOption")]
        protected bool StopAtNonOption {
            get {
                if (stopAtNonOption_jfieldId == IntPtr.Zero)
                    stopAtNonOption_jfieldId = JNIEnv.GetFieldID (class_ref, "stopAtNonOption", "Z");
                return JNIEnv.GetBooleanField (Handle, stopAtNonOption_jfieldId);
            }
            set {
                if (stopAtNonOption_jfieldId == IntPtr.Zero)
                    stopAtNonOption_jfieldId = JNIEnv.GetFieldID (class_ref, "stopAtNonOption", "Z");
                JNIEnv.SetField (Handle, stopAtNonOption_jfieldId, value);
            }
        }

        /// <summary>
        /// Cached handle for the Java class, filled by FindClass through the ref argument on first
        /// use.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Every field and method ID lookup in this type goes through this property. FindClass
        /// reuses java_class_handle once it is set instead of searching again.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/apache/commons/cli/DefaultParser", ref java_class_handle);
            }
        }

        /// <summary>
        /// Used by the methods below: when the runtime type is a subclass, calls go nonvirtually to
        /// this Java class's implementation.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Compared with GetType() in each method to choose between a virtual and a nonvirtual Java
        /// call.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (DefaultParser); }
        }

        /// <summary>
        /// Wraps an existing Java object, and transfer says whether this wrapper takes over the
        /// given reference or leaves it to the caller.
        /// </summary>
        protected DefaultParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static IntPtr id_ctor;
        /// <summary>
        /// Binds the Java no-argument constructor "()V".
        /// </summary>
        [Register (".ctor", "()V", "")]
        public DefaultParser () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle here means the Java object already exists and this wrapper is being
            // attached to it, so no second Java object may be created.
            if (Handle != IntPtr.Zero)
                return;

            // For a managed subclass, the Java peer must be made from the subclass's own Java type
            // so that Java calls can reach its overrides. Using class_ref would create a plain
            // DefaultParser.
            if (GetType () != typeof (DefaultParser)) {
                SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "()V"),
                        JniHandleOwnership.TransferLocalRef);
                // Finishes construction in two steps, so Handle is already set while the Java
                // constructor runs.
                JNIEnv.FinishCreateInstance (Handle, "()V");
                return;
            }

            // Exact DefaultParser: build the Java object from the cached constructor ID of
            // class_ref.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
        }

        /// <summary>
        /// Cached delegate for the Java-to-.NET callback of handleConcatenatedOptions, built once
        /// and then reused.
        /// </summary>
        static Delegate cb_handleConcatenatedOptions_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute of HandleConcatenatedOptions. The runtime calls it to
        /// get the delegate it binds as the native implementation when a managed subclass overrides
        /// the method.
        /// </summary>
        static Delegate GetHandleConcatenatedOptions_Ljava_lang_String_Handler ()
        {
            if (cb_handleConcatenatedOptions_Ljava_lang_String_ == null)
                cb_handleConcatenatedOptions_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_HandleConcatenatedOptions_Ljava_lang_String_);
            return cb_handleConcatenatedOptions_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point when Java calls handleConcatenatedOptions on an object whose managed type
        /// overrides it.
        /// </summary>
        static void n_HandleConcatenatedOptions_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_token)
        {
            // DoNotTransfer: the JNI caller owns the this and token references, so the wrappers
            // must not release them.
            global::Org.Apache.Commons.Cli.DefaultParser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.DefaultParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string token = JNIEnv.GetString (native_token, JniHandleOwnership.DoNotTransfer);
            // Virtual call, so an override runs. An override that calls base reaches the
            // nonvirtual branch below instead of coming back here.
            __this.HandleConcatenatedOptions (token);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for the virtual path, cached after the first call.
        /// </summary>
        static IntPtr id_handleConcatenatedOptions_Ljava_lang_String_;
        /// <summary>
        /// Protected and virtual so a subclass can replace how a token is handled. The third
        /// Register argument links it to the handler getter above.
        /// </summary>
        [Register ("handleConcatenatedOptions", "(Ljava/lang/String;)V", "GetHandleConcatenatedOptions_Ljava_lang_String_Handler")]
        protected virtual unsafe void HandleConcatenatedOptions (string token)
        {
            if (id_handleConcatenatedOptions_Ljava_lang_String_ == IntPtr.Zero)
                id_handleConcatenatedOptions_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "handleConcatenatedOptions", "(Ljava/lang/String;)V");
            // Makes a Java copy of the token, and the finally block deletes the local reference
            // even if the call throws.
            IntPtr native_token = JNIEnv.NewString (token);
            try {
                // One JValue for the single String argument, placed on the stack so nothing needs
                // freeing.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_token);
                // Exact type: a normal virtual call into Java. Subclass: a nonvirtual call to the
                // Java DefaultParser implementation, so base calls from an override do not loop
                // back through the callback. That branch looks up its method ID on every call.
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_handleConcatenatedOptions_Ljava_lang_String_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "handleConcatenatedOptions", "(Ljava/lang/String;)V"), __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_token);
            }
        }

        /// <summary>
        /// Cached callback delegate for parse(Options, String[]), created on first request.
        /// </summary>
        static Delegate cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_;
#pragma warning disable 0169
        static Delegate GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Handler ()
        {
            if (cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ == null)
                cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_);
            return cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_;
        }

        /// <summary>
        /// Java-to-.NET entry for parse(Options, String[]) when a managed subclass overrides Parse.
        /// </summary>
        static IntPtr n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments)
        {
            global::Org.Apache.Commons.Cli.DefaultParser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.DefaultParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options> (native_options, JniHandleOwnership.DoNotTransfer);
            // Copies the Java String[] into a new .NET array, so changes made by the managed Parse
            // do not reach Java until the copy-back below.
            string[] arguments = (string[]) JNIEnv.GetArray (native_arguments, JniHandleOwnership.DoNotTransfer, typeof (string));
            // Virtual call, so a subclass override gets the call.
            global::Org.Apache.Commons.Cli.CommandLine __ret = __this.Parse (options, arguments);
            // Writes elements the managed code may have changed back into the caller's Java array.
            // A null array is skipped.
            if (arguments != null)
                JNIEnv.CopyArray (arguments, native_arguments);
            // Returns a new local reference to the result's Java object. JNI hands that reference
            // to the Java caller.
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        static IntPtr id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_;
        /// <summary>
        /// Parses arguments against options and returns the CommandLine built by the Java parser.
        /// </summary>
        [Register ("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Handler")]
        public virtual unsafe global::Org.Apache.Commons.Cli.CommandLine Parse (global::Org.Apache.Commons.Cli.Options options, string[] arguments)
        {
            if (id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ == IntPtr.Zero)
                id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine;");
            // Copies the .NET strings into a new Java String[]. For example, {"-a", "b"} becomes a
            // Java array of length 2 holding the same two strings.
            IntPtr native_arguments = JNIEnv.NewArray (arguments);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (options);
                __args [1] = new JValue (native_arguments);
                global::Org.Apache.Commons.Cli.CommandLine __ret;
                // Same dispatch choice as HandleConcatenatedOptions. The returned local reference
                // is given to the CommandLine wrapper.
                if (GetType () == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallObjectMethod  (Handle, id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine;"), __args), JniHandleOwnership.TransferLocalRef);
                // Keeps the managed wrappers reachable until the Java call returns, so a
                // collection cannot release their Java objects while Java is still using them.
                GC.KeepAlive (options);
                GC.KeepAlive (arguments);
                return __ret;
            } finally {
                // Only for a non-null array: copies the Java array's elements back into arguments,
                // so any changes Java made to elements show up in the caller's array, then drops
                // the local reference.
                if (arguments != null) {
                    JNIEnv.CopyArray (native_arguments, arguments);
                    JNIEnv.DeleteLocalRef (native_arguments);
                }
            }
        }

        /// <summary>
        /// Cached callback delegate for parse(Options, String[], boolean).
        /// </summary>
        static Delegate cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
#pragma warning disable 0169
        static Delegate GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler ()
        {
            if (cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z == null)
                cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z);
            return cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        }

        /// <summary>
        /// The boolean arrives as a plain value and needs no conversion, unlike the reference
        /// arguments.
        /// </summary>
        static IntPtr n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments, bool stopAtNonOption)
        {
            global::Org.Apache.Commons.Cli.DefaultParser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.DefaultParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options> (native_options, JniHandleOwnership.DoNotTransfer);
            string[] arguments = (string[]) JNIEnv.GetArray (native_arguments, JniHandleOwnership.DoNotTransfer, typeof (string));
            // Forwards all three arguments to the virtual managed overload.
            global::Org.Apache.Commons.Cli.CommandLine __ret = __this.Parse (options, arguments, stopAtNonOption);
            if (arguments != null)
                JNIEnv.CopyArray (arguments, native_arguments);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        static IntPtr id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        /// <summary>
        /// Like Parse(options, arguments), with stopAtNonOption passed as the Java boolean
        /// argument.
        /// </summary>
        [Register ("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler")]
        public virtual unsafe global::Org.Apache.Commons.Cli.CommandLine Parse (global::Org.Apache.Commons.Cli.Options options, string[] arguments, bool stopAtNonOption)
        {
            if (id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z == IntPtr.Zero)
                id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)Lorg/apache/commons/cli/CommandLine;");
            IntPtr native_arguments = JNIEnv.NewArray (arguments);
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (options);
                __args [1] = new JValue (native_arguments);
                // Third JValue slot carries the flag by value, so only options and arguments need
                // keep-alive calls.
                __args [2] = new JValue (stopAtNonOption);
                global::Org.Apache.Commons.Cli.CommandLine __ret;
                if (GetType () == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallObjectMethod  (Handle, id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)Lorg/apache/commons/cli/CommandLine;"), __args), JniHandleOwnership.TransferLocalRef);
                GC.KeepAlive (options);
                GC.KeepAlive (arguments);
                return __ret;
            } finally {
                // Array copy-back and release, as in the two-argument overload.
                if (arguments != null) {
                    JNIEnv.CopyArray (native_arguments, arguments);
                    JNIEnv.DeleteLocalRef (native_arguments);
                }
            }
        }

        /// <summary>
        /// Cached callback delegate for parse(Options, String[], Properties).
        /// </summary>
        static Delegate cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_;
#pragma warning disable 0169
        static Delegate GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Handler ()
        {
            if (cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ == null)
                cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_);
            return cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_;
        }

        static IntPtr n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ (IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments, IntPtr native_properties)
        {
            global::Org.Apache.Commons.Cli.DefaultParser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.DefaultParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options> (native_options, JniHandleOwnership.DoNotTransfer);
            string[] arguments = (string[]) JNIEnv.GetArray (native_arguments, JniHandleOwnership.DoNotTransfer, typeof (string));
            // The Java Properties object is wrapped without taking over its reference, because the
            // Java caller still owns it.
            global::Java.Util.Properties properties = global::Java.Lang.Object.GetObject<global::Java.Util.Properties> (native_properties, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.CommandLine __ret = __this.Parse (options, arguments, properties);
            if (arguments != null)
                JNIEnv.CopyArray (arguments, native_arguments);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        static IntPtr id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_;
        /// <summary>
        /// Like Parse(options, arguments), with a java.util.Properties passed as the third Java
        /// argument.
        /// </summary>
        [Register ("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Handler")]
        public virtual unsafe global::Org.Apache.Commons.Cli.CommandLine Parse (global::Org.Apache.Commons.Cli.Options options, string[] arguments, global::Java.Util.Properties properties)
        {
            if (id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ == IntPtr.Zero)
                id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ = JNIEnv.GetMethodID (class_ref, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;)Lorg/apache/commons/cli/CommandLine;");
            IntPtr native_arguments = JNIEnv.NewArray (arguments);
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (options);
                __args [1] = new JValue (native_arguments);
                // Properties passed by its wrapper's handle, so that wrapper must stay alive until
                // the call returns.
                __args [2] = new JValue (properties);
                global::Org.Apache.Commons.Cli.CommandLine __ret;
                if (GetType () == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallObjectMethod  (Handle, id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;)Lorg/apache/commons/cli/CommandLine;"), __args), JniHandleOwnership.TransferLocalRef);
                GC.KeepAlive (options);
                GC.KeepAlive (arguments);
                // Added because this overload passes a third object reference.
                GC.KeepAlive (properties);
                return __ret;
            } finally {
                if (arguments != null) {
                    JNIEnv.CopyArray (native_arguments, arguments);
                    JNIEnv.DeleteLocalRef (native_arguments);
                }
            }
        }

        /// <summary>
        /// Cached callback delegate for the four-argument parse with Properties and a boolean.
        /// </summary>
        static Delegate cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z;
#pragma warning disable 0169
        static Delegate GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ZHandler ()
        {
            if (cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z == null)
                cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z);
            return cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z;
        }

        static IntPtr n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments, IntPtr native_properties, bool stopAtNonOption)
        {
            global::Org.Apache.Commons.Cli.DefaultParser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.DefaultParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options> (native_options, JniHandleOwnership.DoNotTransfer);
            string[] arguments = (string[]) JNIEnv.GetArray (native_arguments, JniHandleOwnership.DoNotTransfer, typeof (string));
            global::Java.Util.Properties properties = global::Java.Lang.Object.GetObject<global::Java.Util.Properties> (native_properties, JniHandleOwnership.DoNotTransfer);
            // Virtual dispatch to the managed four-argument Parse, keeping the Java argument
            // order.
            global::Org.Apache.Commons.Cli.CommandLine __ret = __this.Parse (options, arguments, properties, stopAtNonOption);
            if (arguments != null)
                JNIEnv.CopyArray (arguments, native_arguments);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        static IntPtr id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z;
        /// <summary>
        /// Takes all options: option set, arguments, Properties and the stopAtNonOption flag, in
        /// the Java signature's order.
        /// </summary>
        [Register ("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;Z)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ZHandler")]
        public virtual unsafe global::Org.Apache.Commons.Cli.CommandLine Parse (global::Org.Apache.Commons.Cli.Options options, string[] arguments, global::Java.Util.Properties properties, bool stopAtNonOption)
        {
            if (id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z == IntPtr.Zero)
                id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z = JNIEnv.GetMethodID (class_ref, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;Z)Lorg/apache/commons/cli/CommandLine;");
            IntPtr native_arguments = JNIEnv.NewArray (arguments);
            try {
                // Four JValue slots, matching the four parameters of the Java signature.
                JValue* __args = stackalloc JValue [4];
                __args [0] = new JValue (options);
                __args [1] = new JValue (native_arguments);
                __args [2] = new JValue (properties);
                __args [3] = new JValue (stopAtNonOption);
                global::Org.Apache.Commons.Cli.CommandLine __ret;
                // Exact type calls Java virtually with the cached ID. A subclass calls the
                // DefaultParser implementation nonvirtually.
                if (GetType () == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallObjectMethod  (Handle, id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;Z)Lorg/apache/commons/cli/CommandLine;"), __args), JniHandleOwnership.TransferLocalRef);
                GC.KeepAlive (options);
                GC.KeepAlive (arguments);
                GC.KeepAlive (properties);
                return __ret;
            } finally {
                // Array copy-back and local-reference release, as in the other Parse overloads.
                if (arguments != null) {
                    JNIEnv.CopyArray (native_arguments, arguments);
                    JNIEnv.DeleteLocalRef (native_arguments);
                }
            }
        }

    }
}
