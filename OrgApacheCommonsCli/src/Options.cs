/*
 * Exposes the Java class org.apache.commons.cli.Options to C# through JNI, so managed code can
 * build a set of command-line options and query it. Each Java method appears twice. A public
 * virtual member marshals the arguments, calls into Java and wraps the result. A static n_
 * callback, reached through a lazily created delegate, lets Java invoke a managed override. The
 * class handle, method IDs and delegates are static fields that are filled on first use and then
 * shared by all instances. Each bound member compares the instance's runtime type with Options to
 * choose between a virtual and a non-virtual Java call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;

namespace Org.Apache.Commons.Cli {
    // Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Options']"
    [global::Android.Runtime.Register("org/apache/commons/cli/Options", DoNotGenerateAcw=true)]
    public class Options : global::Java.Lang.Object, global::Java.IO.ISerializable {

        /// <summary>
        /// Cached JNI handle to the Java Options class. It stays zero until class_ref first
        /// resolves it.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Resolves the Java class on each read and passes java_class_handle by reference, so
        /// FindClass can store the handle there and return it later. Every constructor and method
        /// ID lookup below is made against this class.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass("org/apache/commons/cli/Options", ref java_class_handle);
            }
        }

        /// <summary>
        /// The Java class whose own implementation is called when the instance is a managed
        /// subclass. The non-virtual calls below use it so that they run the Options code itself
        /// and not the subclass's Java override, which would lead back into the managed override.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Compared with GetType() in every bound member. Equality means the instance is exactly
        /// Options, and an ordinary virtual JNI call is enough.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof(Options); }
        }

        /// <summary>
        /// Wraps an existing Java object. transfer tells the base class whether this wrapper takes
        /// ownership of javaReference or leaves it with the caller.
        /// </summary>
        protected Options(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        /// <summary>
        /// Cached method ID of the Java no-argument constructor. It is looked up only the first
        /// time a plain Options is constructed.
        /// </summary>
        static IntPtr id_ctor;
        /// <summary>
        /// Creates a new Java Options object and binds it to this wrapper. The base call starts
        /// with no handle, so one of the paths below must set it.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public Options() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
            // A handle is already present when the Java side created this object first and the
            // runtime is now building its managed peer. Creating a second Java instance here would
            // detach the wrapper from that object.
            if (Handle != IntPtr.Zero)
                return;

            // A managed subclass has its own Java peer type, so the object is created from
            // GetType() rather than from the Options class. This keeps Java calls on the object
            // routed to the subclass's type.
            if (GetType() != typeof(Options)) {
                // TransferLocalRef hands the new local reference to this wrapper, which then owns
                // it.
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
                // Start and Finish are a pair and must run in this order. Start allocates the Java
                // object, and Finish runs its constructor with the same "()V" signature.
                JNIEnv.FinishCreateInstance(Handle, "()V");
                return;
            }

            // On the plain Options path, the constructor ID is fetched once and kept in id_ctor
            // for later instances.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
            // This is the same two-step creation as the subclass path, but it uses the cached
            // class and constructor ID instead of a type lookup.
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
        }

        /// <summary>
        /// Delegate for the Java-to-managed getRequiredOptions callback. It is kept in a static
        /// field, so every request returns the same delegate and it stays reachable.
        /// </summary>
        static Delegate cb_getRequiredOptions;
        /// <summary>
        /// This method is named in the Register attribute on RequiredOptions. The runtime calls it
        /// to obtain the function Java invokes when a Java override of getRequiredOptions
        /// dispatches to managed code.
        /// </summary>
        static Delegate GetGetRequiredOptionsHandler() {
            if (cb_getRequiredOptions == null)
                cb_getRequiredOptions = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetRequiredOptions));
            return cb_getRequiredOptions;
        }

        /// <summary>
        /// Entry point from Java. native__this is read with DoNotTransfer because that reference
        /// still belongs to the Java caller. The managed property's list is then converted to a new
        /// local JNI handle, which is returned to Java.
        /// </summary>
        static IntPtr n_GetRequiredOptions(IntPtr jnienv, IntPtr native__this) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JavaList.ToLocalJniHandle(__this.RequiredOptions);
        }

        /// <summary>
        /// Method ID for getRequiredOptions. It stays zero until the getter first runs.
        /// </summary>
        static IntPtr id_getRequiredOptions;
        /// <summary>
        /// Gets the required options as a non-generic IList backed by the list returned by Java
        /// getRequiredOptions.
        /// </summary>
        public virtual global::System.Collections.IList RequiredOptions {
            [Register("getRequiredOptions", "()Ljava/util/List;", "GetGetRequiredOptionsHandler")]
            get {
                if (id_getRequiredOptions == IntPtr.Zero)
                    id_getRequiredOptions = JNIEnv.GetMethodID(class_ref, "getRequiredOptions", "()Ljava/util/List;");
                // A plain Options instance uses the cached ID with a virtual call. In both
                // branches, the returned local reference is handed to the list wrapper through
                // TransferLocalRef.
                if (GetType() == ThresholdType)
                    return JavaList.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getRequiredOptions), JniHandleOwnership.TransferLocalRef);
                // For subclasses, the method ID is looked up on ThresholdClass on every call
                // rather than taken from id_getRequiredOptions.
                return JavaList.FromJniHandle(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getRequiredOptions", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Callback delegate for addOption(String, boolean, String). Its Func type lists the JNI
        /// env, this, opt, hasArg and description, followed by the returned handle.
        /// </summary>
        static Delegate cb_addOption_Ljava_lang_String_ZLjava_lang_String_;
        static Delegate GetAddOption_Ljava_lang_String_ZLjava_lang_String_Handler() {
            if (cb_addOption_Ljava_lang_String_ZLjava_lang_String_ == null)
                cb_addOption_Ljava_lang_String_ZLjava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr>(n_AddOption_Ljava_lang_String_ZLjava_lang_String_));
            return cb_addOption_Ljava_lang_String_ZLjava_lang_String_;
        }

        /// <summary>
        /// Converts both Java strings to managed strings without taking their references, then
        /// calls the managed three-argument AddOption. The resulting Options is returned to Java as
        /// a new local reference.
        /// </summary>
        static IntPtr n_AddOption_Ljava_lang_String_ZLjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt, bool hasArg, IntPtr native_description) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            string description = JNIEnv.GetString(native_description, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.AddOption(opt, hasArg, description));
            return __ret;
        }

        /// <summary>
        /// ID of addOption(String, boolean, String), resolved on the first call.
        /// </summary>
        static IntPtr id_addOption_Ljava_lang_String_ZLjava_lang_String_;
        /// <summary>
        /// Adds an option from a short name, an argument flag and a description through Java
        /// addOption. It returns the Options that Java returns, wrapped as a managed object.
        /// </summary>
        [Register("addOption", "(Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;", "GetAddOption_Ljava_lang_String_ZLjava_lang_String_Handler")]
        public virtual unsafe Options AddOption(string opt, bool hasArg, string description) {
            if (id_addOption_Ljava_lang_String_ZLjava_lang_String_ == IntPtr.Zero)
                id_addOption_Ljava_lang_String_ZLjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "addOption", "(Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;");
            // Each string becomes a new JNI local reference. The finally block deletes both of
            // them, whether the Java call returns or throws.
            IntPtr native_opt = JNIEnv.NewString(opt);
            IntPtr native_description = JNIEnv.NewString(description);
            try {
                // Arguments are laid out on the stack in the order of the JNI signature (String,
                // boolean, String). For example, AddOption("v", false, "verbose") fills slot 0
                // with the "v" reference, slot 1 with false and slot 2 with the "verbose"
                // reference.
                JValue* __args = stackalloc JValue[3];
                __args[0] = new JValue(native_opt);
                __args[1] = new JValue(hasArg);
                __args[2] = new JValue(native_description);

                Options __ret;
                // Virtual call for a plain Options, or non-virtual on ThresholdClass for a
                // subclass. The returned local reference goes to the wrapper through
                // TransferLocalRef.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallObjectMethod(Handle, id_addOption_Ljava_lang_String_ZLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addOption", "(Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            } finally {
                // These references are freed here because this method created them, and a JNI
                // frame can hold only a limited number of local references.
                JNIEnv.DeleteLocalRef(native_opt);
                JNIEnv.DeleteLocalRef(native_description);
            }
        }

        /// <summary>
        /// Callback delegate for the two-string addOption overload. It has one argument fewer than
        /// the flagged form because no boolean is passed.
        /// </summary>
        static Delegate cb_addOption_Ljava_lang_String_Ljava_lang_String_;
        static Delegate GetAddOption_Ljava_lang_String_Ljava_lang_String_Handler() {
            if (cb_addOption_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_addOption_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_AddOption_Ljava_lang_String_Ljava_lang_String_));
            return cb_addOption_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-side entry for addOption(String, String). It uses the same marshalling as the
        /// three-argument form, without the flag.
        /// </summary>
        static IntPtr n_AddOption_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt, IntPtr native_description) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            string description = JNIEnv.GetString(native_description, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.AddOption(opt, description));
            return __ret;
        }

        /// <summary>
        /// ID for addOption(String, String), kept separately from the other overloads because each
        /// signature has its own method ID.
        /// </summary>
        static IntPtr id_addOption_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Adds an option from a short name and a description only. No argument flag crosses to
        /// Java in this overload.
        /// </summary>
        [Register("addOption", "(Ljava/lang/String;Ljava/lang/String;)Lorg/apache/commons/cli/Options;", "GetAddOption_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe Options AddOption(string opt, string description) {
            if (id_addOption_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_addOption_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "addOption", "(Ljava/lang/String;Ljava/lang/String;)Lorg/apache/commons/cli/Options;");
            IntPtr native_opt = JNIEnv.NewString(opt);
            IntPtr native_description = JNIEnv.NewString(description);
            try {
                // Two slots in signature order: opt first, description second.
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_opt);
                __args[1] = new JValue(native_description);

                Options __ret;
                // Same dispatch rule as in the other members: virtual for a plain Options,
                // non-virtual on ThresholdClass for a subclass.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallObjectMethod(Handle, id_addOption_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addOption", "(Ljava/lang/String;Ljava/lang/String;)Lorg/apache/commons/cli/Options;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            } finally {
                // Both local references are freed on every exit path, including a Java exception
                // raised by the call.
                JNIEnv.DeleteLocalRef(native_opt);
                JNIEnv.DeleteLocalRef(native_description);
            }
        }

        /// <summary>
        /// Callback delegate for the four-argument addOption that also takes a long name.
        /// </summary>
        static Delegate cb_addOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_;
        static Delegate GetAddOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_Handler() {
            if (cb_addOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ == null)
                cb_addOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr>(n_AddOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_));
            return cb_addOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_;
        }

        /// <summary>
        /// Unpacks the three Java strings and the flag in JNI order, then calls the managed
        /// four-argument AddOption.
        /// </summary>
        static IntPtr n_AddOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt, IntPtr native_longOpt, bool hasArg, IntPtr native_description) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            string longOpt = JNIEnv.GetString(native_longOpt, JniHandleOwnership.DoNotTransfer);
            string description = JNIEnv.GetString(native_description, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.AddOption(opt, longOpt, hasArg, description));
            return __ret;
        }

        /// <summary>
        /// ID for addOption(String, String, boolean, String).
        /// </summary>
        static IntPtr id_addOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_;
        /// <summary>
        /// Adds an option with both a short and a long name, an argument flag and a description.
        /// </summary>
        [Register("addOption", "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;", "GetAddOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_Handler")]
        public virtual unsafe Options AddOption(string opt, string longOpt, bool hasArg, string description) {
            if (id_addOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ == IntPtr.Zero)
                id_addOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "addOption", "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;");
            // Three local references are created before the try block. All three are released in
            // finally.
            IntPtr native_opt = JNIEnv.NewString(opt);
            IntPtr native_longOpt = JNIEnv.NewString(longOpt);
            IntPtr native_description = JNIEnv.NewString(description);
            try {
                // Slot order follows the signature (String, String, boolean, String): opt,
                // longOpt, hasArg, description. Swapping the first two slots would pass the long
                // name as the short one.
                JValue* __args = stackalloc JValue[4];
                __args[0] = new JValue(native_opt);
                __args[1] = new JValue(native_longOpt);
                __args[2] = new JValue(hasArg);
                __args[3] = new JValue(native_description);

                Options __ret;
                // Same virtual or non-virtual choice as the other overloads. The result is wrapped
                // with TransferLocalRef.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallObjectMethod(Handle, id_addOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addOption", "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            } finally {
                // All three references created above are released here.
                JNIEnv.DeleteLocalRef(native_opt);
                JNIEnv.DeleteLocalRef(native_longOpt);
                JNIEnv.DeleteLocalRef(native_description);
            }
        }

        /// <summary>
        /// Callback delegate for addOption(Option).
        /// </summary>
        static Delegate cb_addOption_Lorg_apache_commons_cli_Option_;
        static Delegate GetAddOption_Lorg_apache_commons_cli_Option_Handler() {
            if (cb_addOption_Lorg_apache_commons_cli_Option_ == null)
                cb_addOption_Lorg_apache_commons_cli_Option_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_AddOption_Lorg_apache_commons_cli_Option_));
            return cb_addOption_Lorg_apache_commons_cli_Option_;
        }

        /// <summary>
        /// Wraps the incoming Java Option as its managed peer without taking its reference, then
        /// passes it to the managed AddOption.
        /// </summary>
        static IntPtr n_AddOption_Lorg_apache_commons_cli_Option_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Option opt = global::Java.Lang.Object.GetObject<Option>(native_opt, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.AddOption(opt));
            return __ret;
        }

        /// <summary>
        /// ID for addOption(Option).
        /// </summary>
        static IntPtr id_addOption_Lorg_apache_commons_cli_Option_;
        /// <summary>
        /// Adds an Option object that has already been built. Its existing Java handle is passed
        /// directly, so this method creates no local reference and needs no finally block.
        /// </summary>
        [Register("addOption", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/Options;", "GetAddOption_Lorg_apache_commons_cli_Option_Handler")]
        public virtual unsafe Options AddOption(Option opt) {
            if (id_addOption_Lorg_apache_commons_cli_Option_ == IntPtr.Zero)
                id_addOption_Lorg_apache_commons_cli_Option_ = JNIEnv.GetMethodID(class_ref, "addOption", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/Options;");
            JValue* __args = stackalloc JValue[1];
            // The argument slot is built from the Option wrapper's Java handle.
            __args[0] = new JValue(opt);

            Options __ret;
            // Virtual call for a plain Options, non-virtual on ThresholdClass otherwise.
            if (GetType() == ThresholdType)
                __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallObjectMethod(Handle, id_addOption_Lorg_apache_commons_cli_Option_, __args), JniHandleOwnership.TransferLocalRef);
            else
                __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addOption", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/Options;"), __args), JniHandleOwnership.TransferLocalRef);
            // Keeps the managed Option reachable until the Java call has returned, so its handle
            // cannot be released while it is still in use as an argument.
            GC.KeepAlive(opt);
            return __ret;
        }

        /// <summary>
        /// Callback delegate for addOptionGroup.
        /// </summary>
        static Delegate cb_addOptionGroup_Lorg_apache_commons_cli_OptionGroup_;
        static Delegate GetAddOptionGroup_Lorg_apache_commons_cli_OptionGroup_Handler() {
            if (cb_addOptionGroup_Lorg_apache_commons_cli_OptionGroup_ == null)
                cb_addOptionGroup_Lorg_apache_commons_cli_OptionGroup_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_AddOptionGroup_Lorg_apache_commons_cli_OptionGroup_));
            return cb_addOptionGroup_Lorg_apache_commons_cli_OptionGroup_;
        }

        /// <summary>
        /// Wraps the Java OptionGroup as its managed peer and calls the managed AddOptionGroup. The
        /// result is returned to Java as a local JNI reference.
        /// </summary>
        static IntPtr n_AddOptionGroup_Lorg_apache_commons_cli_OptionGroup_(IntPtr jnienv, IntPtr native__this, IntPtr native_group) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            OptionGroup group = global::Java.Lang.Object.GetObject<OptionGroup>(native_group, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.AddOptionGroup(group));
            return __ret;
        }

        /// <summary>
        /// ID for addOptionGroup, resolved on the first call.
        /// </summary>
        static IntPtr id_addOptionGroup_Lorg_apache_commons_cli_OptionGroup_;
        /// <summary>
        /// Adds an OptionGroup through Java addOptionGroup, passing the group's existing handle.
        /// </summary>
        [Register("addOptionGroup", "(Lorg/apache/commons/cli/OptionGroup;)Lorg/apache/commons/cli/Options;", "GetAddOptionGroup_Lorg_apache_commons_cli_OptionGroup_Handler")]
        public virtual unsafe Options AddOptionGroup(OptionGroup group) {
            if (id_addOptionGroup_Lorg_apache_commons_cli_OptionGroup_ == IntPtr.Zero)
                id_addOptionGroup_Lorg_apache_commons_cli_OptionGroup_ = JNIEnv.GetMethodID(class_ref, "addOptionGroup", "(Lorg/apache/commons/cli/OptionGroup;)Lorg/apache/commons/cli/Options;");
            JValue* __args = stackalloc JValue[1];
            // The single slot holds the group's handle. As in AddOption(Option), there is no local
            // reference to free.
            __args[0] = new JValue(group);

            Options __ret;
            // Same two-way dispatch. The returned Options reference is owned by the new wrapper.
            if (GetType() == ThresholdType)
                __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallObjectMethod(Handle, id_addOptionGroup_Lorg_apache_commons_cli_OptionGroup_, __args), JniHandleOwnership.TransferLocalRef);
            else
                __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addOptionGroup", "(Lorg/apache/commons/cli/OptionGroup;)Lorg/apache/commons/cli/Options;"), __args), JniHandleOwnership.TransferLocalRef);
            // Keeps the group reachable for the same reason as the keep-alive in
            // AddOption(Option).
            GC.KeepAlive(group);
            return __ret;
        }

        /// <summary>
        /// Callback delegate for addRequiredOption. Its Func type matches the four-argument
        /// addOption callback.
        /// </summary>
        static Delegate cb_addRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_;
        static Delegate GetAddRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_Handler() {
            if (cb_addRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ == null)
                cb_addRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr>(n_AddRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_));
            return cb_addRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_;
        }

        /// <summary>
        /// Marshals the same four arguments as the long-name AddOption, but calls the managed
        /// AddRequiredOption.
        /// </summary>
        static IntPtr n_AddRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt, IntPtr native_longOpt, bool hasArg, IntPtr native_description) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            string longOpt = JNIEnv.GetString(native_longOpt, JniHandleOwnership.DoNotTransfer);
            string description = JNIEnv.GetString(native_description, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.AddRequiredOption(opt, longOpt, hasArg, description));
            return __ret;
        }

        /// <summary>
        /// ID for addRequiredOption, kept separate from the addOption IDs even though the
        /// signatures match.
        /// </summary>
        static IntPtr id_addRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_;
        /// <summary>
        /// Takes the same arguments as AddOption(string, string, bool, string) but calls Java
        /// addRequiredOption instead.
        /// </summary>
        [Register("addRequiredOption", "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;", "GetAddRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_Handler")]
        public virtual unsafe Options AddRequiredOption(string opt, string longOpt, bool hasArg, string description) {
            if (id_addRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ == IntPtr.Zero)
                id_addRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "addRequiredOption", "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;");
            IntPtr native_opt = JNIEnv.NewString(opt);
            IntPtr native_longOpt = JNIEnv.NewString(longOpt);
            IntPtr native_description = JNIEnv.NewString(description);
            try {
                // Slots are filled in signature order: opt, longOpt, hasArg, description.
                JValue* __args = stackalloc JValue[4];
                __args[0] = new JValue(native_opt);
                __args[1] = new JValue(native_longOpt);
                __args[2] = new JValue(hasArg);
                __args[3] = new JValue(native_description);

                Options __ret;
                // Virtual call for a plain Options, non-virtual on ThresholdClass for a subclass.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallObjectMethod(Handle, id_addRequiredOption_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<Options>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addRequiredOption", "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)Lorg/apache/commons/cli/Options;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            } finally {
                // The three string references are released whether or not the call throws.
                JNIEnv.DeleteLocalRef(native_opt);
                JNIEnv.DeleteLocalRef(native_longOpt);
                JNIEnv.DeleteLocalRef(native_description);
            }
        }

        /// <summary>
        /// Callback delegate for getMatchingOptions.
        /// </summary>
        static Delegate cb_getMatchingOptions_Ljava_lang_String_;
        static Delegate GetGetMatchingOptions_Ljava_lang_String_Handler() {
            if (cb_getMatchingOptions_Ljava_lang_String_ == null)
                cb_getMatchingOptions_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_GetMatchingOptions_Ljava_lang_String_));
            return cb_getMatchingOptions_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the managed IList&lt;string&gt; result into a local JNI handle through
        /// JavaList&lt;string&gt;, so Java receives a list object.
        /// </summary>
        static IntPtr n_GetMatchingOptions_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JavaList<string>.ToLocalJniHandle(__this.GetMatchingOptions(opt));
            return __ret;
        }

        /// <summary>
        /// ID for getMatchingOptions.
        /// </summary>
        static IntPtr id_getMatchingOptions_Ljava_lang_String_;
        /// <summary>
        /// Passes opt to Java getMatchingOptions and returns the Java list, typed as
        /// IList&lt;string&gt;.
        /// </summary>
        [Register("getMatchingOptions", "(Ljava/lang/String;)Ljava/util/List;", "GetGetMatchingOptions_Ljava_lang_String_Handler")]
        public virtual unsafe IList<string> GetMatchingOptions(string opt) {
            if (id_getMatchingOptions_Ljava_lang_String_ == IntPtr.Zero)
                id_getMatchingOptions_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getMatchingOptions", "(Ljava/lang/String;)Ljava/util/List;");
            // A local reference for opt, freed in the finally block.
            IntPtr native_opt = JNIEnv.NewString(opt);
            try {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_opt);

                IList<string> __ret;
                // JavaList<string> wraps the returned local reference and takes ownership of it.
                // The subclass branch looks up the method ID on ThresholdClass again.
                if (GetType() == ThresholdType)
                    __ret = JavaList<string>.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getMatchingOptions_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = JavaList<string>.FromJniHandle(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getMatchingOptions", "(Ljava/lang/String;)Ljava/util/List;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            } finally {
                // The returned list is not affected when this argument reference is deleted.
                JNIEnv.DeleteLocalRef(native_opt);
            }
        }

        /// <summary>
        /// Callback delegate for getOption.
        /// </summary>
        static Delegate cb_getOption_Ljava_lang_String_;
        static Delegate GetGetOption_Ljava_lang_String_Handler() {
            if (cb_getOption_Ljava_lang_String_ == null)
                cb_getOption_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_GetOption_Ljava_lang_String_));
            return cb_getOption_Ljava_lang_String_;
        }

        /// <summary>
        /// Calls the managed GetOption and hands the resulting Option back to Java as a local
        /// reference.
        /// </summary>
        static IntPtr n_GetOption_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetOption(opt));
            return __ret;
        }

        /// <summary>
        /// ID for getOption.
        /// </summary>
        static IntPtr id_getOption_Ljava_lang_String_;
        /// <summary>
        /// Looks up an Option by the given string through Java getOption and returns it as a
        /// managed wrapper.
        /// </summary>
        [Register("getOption", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option;", "GetGetOption_Ljava_lang_String_Handler")]
        public virtual unsafe Option GetOption(string opt) {
            if (id_getOption_Ljava_lang_String_ == IntPtr.Zero)
                id_getOption_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getOption", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option;");
            IntPtr native_opt = JNIEnv.NewString(opt);
            try {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_opt);

                Option __ret;
                // The returned reference is wrapped with TransferLocalRef. The dispatch is the
                // same as in the other members.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<Option>(JNIEnv.CallObjectMethod(Handle, id_getOption_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<Option>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getOption", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            } finally {
                // Only the argument string needs freeing here; the returned Option reference
                // belongs to the wrapper.
                JNIEnv.DeleteLocalRef(native_opt);
            }
        }

        /// <summary>
        /// Callback delegate for getOptionGroup.
        /// </summary>
        static Delegate cb_getOptionGroup_Lorg_apache_commons_cli_Option_;
        static Delegate GetGetOptionGroup_Lorg_apache_commons_cli_Option_Handler() {
            if (cb_getOptionGroup_Lorg_apache_commons_cli_Option_ == null)
                cb_getOptionGroup_Lorg_apache_commons_cli_Option_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_GetOptionGroup_Lorg_apache_commons_cli_Option_));
            return cb_getOptionGroup_Lorg_apache_commons_cli_Option_;
        }

        /// <summary>
        /// Wraps the Java Option argument without taking its reference, asks the managed
        /// GetOptionGroup, and returns the result as a local reference.
        /// </summary>
        static IntPtr n_GetOptionGroup_Lorg_apache_commons_cli_Option_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Option opt = global::Java.Lang.Object.GetObject<Option>(native_opt, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetOptionGroup(opt));
            return __ret;
        }

        /// <summary>
        /// ID for getOptionGroup.
        /// </summary>
        static IntPtr id_getOptionGroup_Lorg_apache_commons_cli_Option_;
        /// <summary>
        /// Returns the OptionGroup that Java getOptionGroup gives for opt, wrapped as a managed
        /// OptionGroup.
        /// </summary>
        [Register("getOptionGroup", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/OptionGroup;", "GetGetOptionGroup_Lorg_apache_commons_cli_Option_Handler")]
        public virtual unsafe OptionGroup GetOptionGroup(Option opt) {
            if (id_getOptionGroup_Lorg_apache_commons_cli_Option_ == IntPtr.Zero)
                id_getOptionGroup_Lorg_apache_commons_cli_Option_ = JNIEnv.GetMethodID(class_ref, "getOptionGroup", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/OptionGroup;");
            JValue* __args = stackalloc JValue[1];
            // The Option's handle is passed directly, so there is no local reference to delete and
            // no try/finally.
            __args[0] = new JValue(opt);

            OptionGroup __ret;
            if (GetType() == ThresholdType)
                __ret = global::Java.Lang.Object.GetObject<OptionGroup>(JNIEnv.CallObjectMethod(Handle, id_getOptionGroup_Lorg_apache_commons_cli_Option_, __args), JniHandleOwnership.TransferLocalRef);
            else
                __ret = global::Java.Lang.Object.GetObject<OptionGroup>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getOptionGroup", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/OptionGroup;"), __args), JniHandleOwnership.TransferLocalRef);
            // Keeps opt alive until the Java call has finished with its handle.
            GC.KeepAlive(opt);
            return __ret;
        }

        /// <summary>
        /// Callback delegate for getOptions.
        /// </summary>
        static Delegate cb_getOptions;
        static Delegate GetGetOptionsHandler() {
            if (cb_getOptions == null)
                cb_getOptions = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetOptions));
            return cb_getOptions;
        }

        /// <summary>
        /// Converts the managed collection to a Java collection handle with
        /// JavaCollection&lt;Option&gt;.
        /// </summary>
        static IntPtr n_GetOptions(IntPtr jnienv, IntPtr native__this) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JavaCollection<Option>.ToLocalJniHandle(__this.GetOptions());
        }

        /// <summary>
        /// ID for getOptions.
        /// </summary>
        static IntPtr id_getOptions;
        /// <summary>
        /// Returns the Java collection from getOptions, typed as ICollection&lt;Option&gt;.
        /// </summary>
        [Register("getOptions", "()Ljava/util/Collection;", "GetGetOptionsHandler")]
        public virtual ICollection<Option> GetOptions() {
            if (id_getOptions == IntPtr.Zero)
                id_getOptions = JNIEnv.GetMethodID(class_ref, "getOptions", "()Ljava/util/Collection;");
            // In both branches, the collection wrapper takes over the returned local reference.
            if (GetType() == ThresholdType)
                return JavaCollection<Option>.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getOptions), JniHandleOwnership.TransferLocalRef);
            return JavaCollection<Option>.FromJniHandle(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getOptions", "()Ljava/util/Collection;")), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Callback delegate for hasLongOption. Its Func returns bool, because a boolean crosses
        /// JNI as a primitive with no reference.
        /// </summary>
        static Delegate cb_hasLongOption_Ljava_lang_String_;
        static Delegate GetHasLongOption_Ljava_lang_String_Handler() {
            if (cb_hasLongOption_Ljava_lang_String_ == null)
                cb_hasLongOption_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool>(n_HasLongOption_Ljava_lang_String_));
            return cb_hasLongOption_Ljava_lang_String_;
        }

        /// <summary>
        /// Returns the managed result directly, since a boolean needs no handle conversion.
        /// </summary>
        static bool n_HasLongOption_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.HasLongOption(opt);
            return __ret;
        }

        /// <summary>
        /// ID for hasLongOption.
        /// </summary>
        static IntPtr id_hasLongOption_Ljava_lang_String_;
        /// <summary>
        /// Returns the answer of Java hasLongOption for opt.
        /// </summary>
        [Register("hasLongOption", "(Ljava/lang/String;)Z", "GetHasLongOption_Ljava_lang_String_Handler")]
        public virtual unsafe bool HasLongOption(string opt) {
            if (id_hasLongOption_Ljava_lang_String_ == IntPtr.Zero)
                id_hasLongOption_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "hasLongOption", "(Ljava/lang/String;)Z");
            // The only reference this method creates; it is freed in finally.
            IntPtr native_opt = JNIEnv.NewString(opt);
            try {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_opt);

                bool __ret;
                // CallBooleanMethod yields the bool directly, so there is no result wrapper and no
                // ownership transfer.
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallBooleanMethod(Handle, id_hasLongOption_Ljava_lang_String_, __args);
                else
                    __ret = JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "hasLongOption", "(Ljava/lang/String;)Z"), __args);
                return __ret;
            } finally {
                // Releases the opt reference on both normal return and exception.
                JNIEnv.DeleteLocalRef(native_opt);
            }
        }

        /// <summary>
        /// Callback delegate for hasOption, with the same bool-returning shape as hasLongOption.
        /// </summary>
        static Delegate cb_hasOption_Ljava_lang_String_;
        static Delegate GetHasOption_Ljava_lang_String_Handler() {
            if (cb_hasOption_Ljava_lang_String_ == null)
                cb_hasOption_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool>(n_HasOption_Ljava_lang_String_));
            return cb_hasOption_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts opt and returns the managed HasOption result to Java as a primitive.
        /// </summary>
        static bool n_HasOption_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.HasOption(opt);
            return __ret;
        }

        /// <summary>
        /// ID for hasOption.
        /// </summary>
        static IntPtr id_hasOption_Ljava_lang_String_;
        /// <summary>
        /// Returns the answer of Java hasOption for opt.
        /// </summary>
        [Register("hasOption", "(Ljava/lang/String;)Z", "GetHasOption_Ljava_lang_String_Handler")]
        public virtual unsafe bool HasOption(string opt) {
            if (id_hasOption_Ljava_lang_String_ == IntPtr.Zero)
                id_hasOption_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "hasOption", "(Ljava/lang/String;)Z");
            // A local reference for opt, freed in finally.
            IntPtr native_opt = JNIEnv.NewString(opt);
            try {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_opt);

                bool __ret;
                // Virtual boolean call for a plain Options, non-virtual on ThresholdClass for a
                // subclass.
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallBooleanMethod(Handle, id_hasOption_Ljava_lang_String_, __args);
                else
                    __ret = JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "hasOption", "(Ljava/lang/String;)Z"), __args);
                return __ret;
            } finally {
                // Releases the opt reference whatever the call's outcome.
                JNIEnv.DeleteLocalRef(native_opt);
            }
        }

        /// <summary>
        /// Callback delegate for hasShortOption, again bool-returning.
        /// </summary>
        static Delegate cb_hasShortOption_Ljava_lang_String_;
        static Delegate GetHasShortOption_Ljava_lang_String_Handler() {
            if (cb_hasShortOption_Ljava_lang_String_ == null)
                cb_hasShortOption_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool>(n_HasShortOption_Ljava_lang_String_));
            return cb_hasShortOption_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts opt and returns the managed HasShortOption result directly to Java.
        /// </summary>
        static bool n_HasShortOption_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt) {
            Options __this = global::Java.Lang.Object.GetObject<Options>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string opt = JNIEnv.GetString(native_opt, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.HasShortOption(opt);
            return __ret;
        }

        /// <summary>
        /// ID for hasShortOption.
        /// </summary>
        static IntPtr id_hasShortOption_Ljava_lang_String_;
        /// <summary>
        /// Returns the answer of Java hasShortOption for opt.
        /// </summary>
        [Register("hasShortOption", "(Ljava/lang/String;)Z", "GetHasShortOption_Ljava_lang_String_Handler")]
        public virtual unsafe bool HasShortOption(string opt) {
            if (id_hasShortOption_Ljava_lang_String_ == IntPtr.Zero)
                id_hasShortOption_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "hasShortOption", "(Ljava/lang/String;)Z");
            // A local reference for opt, freed in finally.
            IntPtr native_opt = JNIEnv.NewString(opt);
            try {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_opt);

                bool __ret;
                // Same boolean dispatch as HasOption and HasLongOption.
                if (GetType() == ThresholdType)
                    __ret = JNIEnv.CallBooleanMethod(Handle, id_hasShortOption_Ljava_lang_String_, __args);
                else
                    __ret = JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "hasShortOption", "(Ljava/lang/String;)Z"), __args);
                return __ret;
            } finally {
                // Releases the opt reference on every exit path.
                JNIEnv.DeleteLocalRef(native_opt);
            }
        }
    }
}
