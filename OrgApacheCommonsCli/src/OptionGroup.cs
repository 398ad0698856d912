/*
 * Exposes a Java OptionGroup object to managed code through JNI and lets Java call back into
 * managed overrides. Each Java method has two paths: a managed property or method that resolves
 * and caches a JNI method ID, then invokes the Java method on Handle; and a static n_ callback,
 * reached through a lazily created delegate, that looks up the managed wrapper for the Java object
 * and forwards to the virtual member. Static fields hold the class handle, method IDs and
 * delegates once per process, shared by all instances. A managed subclass is always routed through
 * nonvirtual calls so that Java does not dispatch straight back into its override.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Org.Apache.Commons.Cli
{
    /// <summary>
    /// The Register attribute ties this type to the named Java class, and DoNotGenerateAcw means no
    /// separate Java wrapper class is produced for this type itself.
    /// </summary>
    [Register ("org/apache/commons/cli/OptionGroup", DoNotGenerateAcw = true)]
    public class OptionGroup : Java.Lang.Object, Java.IO.ISerializable
    {
        /// <summary>
        /// Holds the Java class reference after the first lookup; class_ref passes it by ref, so
        /// FindClass fills it once and reuses it on later reads.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("org/apache/commons/cli/OptionGroup", ref java_class_handle);
            }
        }

        /// <summary>
        /// The Java class whose own implementations are called when the runtime type is a managed
        /// subclass; it is the same class_ref used for the method IDs.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Compared with GetType() in every member: equal means a plain OptionGroup, so an ordinary
        /// virtual JNI call is enough.
        /// </summary>
        protected override Type ThresholdType {
            get { return typeof (OptionGroup); }
        }

        /// <summary>
        /// Wraps an existing Java object instead of creating one; transfer says whether this
        /// wrapper takes over the given reference.
        /// </summary>
        protected OptionGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static IntPtr id_ctor;
        [Register(".ctor", "()V", "")]
        public OptionGroup() : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java object is already attached, for example when Java
            // created the object and the wrapper is built around it, so creating another would
            // duplicate it.
            if (Handle != IntPtr.Zero)
                return;

            const string __id   = "()V";
            try {

                // A managed subclass must be created as its own generated Java class, found from
                // GetType(), so that Java calls reach its overrides; the bound class's constructor
                // ID would create the base class instead.
                if (GetType () != typeof (OptionGroup)) {
                    SetHandle (
                            JNIEnv.StartCreateInstance (GetType (), __id),
                            JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, __id);
                    return;
                }

                // The constructor ID is looked up only once; later constructions reuse it from the
                // static field.
                if (id_ctor == IntPtr.Zero)
                    id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", __id);
                // TransferLocalRef hands the new local reference to SetHandle, which takes
                // ownership, so no separate release is needed here.
                SetHandle (
                        JNIEnv.StartCreateInstance (class_ref, id_ctor),
                        JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
            } finally {
            }
        }

        static Delegate cb_getNames;
        /// <summary>
        /// Creates the callback delegate on first request and reuses it; the Register attribute on
        /// Names names this method so the runtime can bind Java's getNames to n_GetNames.
        /// </summary>
        static Delegate GetGetNamesHandler ()
        {
            if (cb_getNames == null)
                cb_getNames = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNames);
            return cb_getNames;
        }

        /// <summary>
        /// Entry point when Java calls getNames on an object whose managed type overrides Names;
        /// the result must be returned as a JNI handle, not a managed collection.
        /// </summary>
        static IntPtr n_GetNames (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because the reference belongs to the Java caller; the wrapper must not
            // release it.
            OptionGroup __this = Java.Lang.Object.GetObject<OptionGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JavaCollection<string>.ToLocalJniHandle (__this.Names);
        }

        static IntPtr id_getNames;
        public virtual ICollection<string> Names {
            [Register ("getNames", "()Ljava/util/Collection;", "GetGetNamesHandler")]
            get {
                if (id_getNames == IntPtr.Zero)
                    id_getNames = JNIEnv.GetMethodID (class_ref, "getNames", "()Ljava/util/Collection;");

                // For a plain OptionGroup a virtual call is safe; for a subclass it would reach
                // n_GetNames and the override again, so the else path calls the Java class's own
                // getNames nonvirtually.
                if (GetType () == ThresholdType)
                    return JavaCollection<string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getNames), JniHandleOwnership.TransferLocalRef);
                // The method ID here is looked up on every call rather than cached, because it is
                // resolved against ThresholdClass at call time.
                return JavaCollection<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNames", "()Ljava/util/Collection;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getOptions;
        static Delegate GetGetOptionsHandler ()
        {
            if (cb_getOptions == null)
                cb_getOptions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOptions);
            return cb_getOptions;
        }

        static IntPtr n_GetOptions (IntPtr jnienv, IntPtr native__this)
        {
            OptionGroup __this = Java.Lang.Object.GetObject<OptionGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JavaCollection<Option>.ToLocalJniHandle (__this.Options);
        }

        static IntPtr id_getOptions;
        /// <summary>
        /// Follows the same lookup and call pattern as Names, but the returned Java collection is
        /// wrapped as a collection of Option wrappers.
        /// </summary>
        public virtual ICollection<Option> Options {
            [Register ("getOptions", "()Ljava/util/Collection;", "GetGetOptionsHandler")]
            get {
                if (id_getOptions == IntPtr.Zero)
                    id_getOptions = JNIEnv.GetMethodID (class_ref, "getOptions", "()Ljava/util/Collection;");

                if (GetType () == ThresholdType)
                    return JavaCollection<Option>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getOptions), JniHandleOwnership.TransferLocalRef);
                return JavaCollection<Option>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptions", "()Ljava/util/Collection;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_isRequired;
        static Delegate GetIsRequiredHandler ()
        {
            if (cb_isRequired == null)
                cb_isRequired = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsRequired);
            return cb_isRequired;
        }

        /// <summary>
        /// The Java boolean arrives and returns as a plain bool; no handle conversion is needed.
        /// </summary>
        static bool n_IsRequired (IntPtr jnienv, IntPtr native__this)
        {
            OptionGroup __this = Java.Lang.Object.GetObject<OptionGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Required;
        }

        static Delegate cb_setRequired_Z;
        static Delegate GetSetRequired_ZHandler ()
        {
            if (cb_setRequired_Z == null)
                cb_setRequired_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetRequired_Z);
            return cb_setRequired_Z;
        }

        /// <summary>
        /// Forwards Java's setRequired to the managed setter, so a subclass that overrides Required
        /// sees writes made from Java.
        /// </summary>
        static void n_SetRequired_Z (IntPtr jnienv, IntPtr native__this, bool required)
        {
            OptionGroup __this = Java.Lang.Object.GetObject<OptionGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Required = required;
        }

        static IntPtr id_isRequired;
        static IntPtr id_setRequired_Z;
        /// <summary>
        /// One property covers two Java methods, isRequired and setRequired, each with its own
        /// cached method ID and callback.
        /// </summary>
        public virtual unsafe bool Required {
            [Register ("isRequired", "()Z", "GetIsRequiredHandler")]
            get {
                if (id_isRequired == IntPtr.Zero)
                    id_isRequired = JNIEnv.GetMethodID (class_ref, "isRequired", "()Z");

                if (GetType () == ThresholdType)
                    return JNIEnv.CallBooleanMethod (Handle, id_isRequired);
                return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isRequired", "()Z"));
            }
            [Register ("setRequired", "(Z)V", "GetSetRequired_ZHandler")]
            set {
                if (id_setRequired_Z == IntPtr.Zero)
                    id_setRequired_Z = JNIEnv.GetMethodID (class_ref, "setRequired", "(Z)V");

                // A single JValue slot on the stack holds the one argument; it lives only until
                // this setter returns, which is after the JNI call completes.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (value);

                if (GetType () == ThresholdType) {
                    JNIEnv.CallVoidMethod (Handle, id_setRequired_Z, __args);
                    return;
                }
                // The nonvirtual path for subclasses, so Java's setRequired does not call back
                // into an overriding setter.
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRequired", "(Z)V"), __args);
            }
        }

        static Delegate cb_getSelected;
        static Delegate GetGetSelectedHandler ()
        {
            if (cb_getSelected == null)
                cb_getSelected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelected);
            return cb_getSelected;
        }

        static IntPtr n_GetSelected (IntPtr jnienv, IntPtr native__this)
        {
            OptionGroup __this = Java.Lang.Object.GetObject<OptionGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // NewString turns the managed string into a Java string reference for the Java caller.
            return JNIEnv.NewString (__this.Selected);
        }

        static IntPtr id_getSelected;
        public virtual string Selected {
            [Register ("getSelected", "()Ljava/lang/String;", "GetGetSelectedHandler")]
            get {
                if (id_getSelected == IntPtr.Zero)
                    id_getSelected = JNIEnv.GetMethodID (class_ref, "getSelected", "()Ljava/lang/String;");

                // GetString with TransferLocalRef converts the returned Java string and releases
                // the local reference afterwards.
                if (GetType () == ThresholdType)
                    return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSelected), JniHandleOwnership.TransferLocalRef);
                return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSelected", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_addOption_Lorg_apache_commons_cli_Option_;
        static Delegate GetAddOption_Lorg_apache_commons_cli_Option_Handler ()
        {
            if (cb_addOption_Lorg_apache_commons_cli_Option_ == null)
                cb_addOption_Lorg_apache_commons_cli_Option_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddOption_Lorg_apache_commons_cli_Option_);
            return cb_addOption_Lorg_apache_commons_cli_Option_;
        }

        /// <summary>
        /// Converts both the receiver and the Option argument to their managed wrappers before
        /// calling the virtual AddOption.
        /// </summary>
        static IntPtr n_AddOption_Lorg_apache_commons_cli_Option_ (IntPtr jnienv, IntPtr native__this, IntPtr native_option)
        {
            OptionGroup __this = Java.Lang.Object.GetObject<OptionGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Option option = Java.Lang.Object.GetObject<Option> (native_option, JniHandleOwnership.DoNotTransfer);
            // The OptionGroup returned by the managed call goes back to Java as a new local
            // reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddOption (option));
            return __ret;
        }

        static IntPtr id_addOption_Lorg_apache_commons_cli_Option_;
        [Register ("addOption", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/OptionGroup;", "GetAddOption_Lorg_apache_commons_cli_Option_Handler")]
        public virtual unsafe OptionGroup AddOption (Option option)
        {
            // The JNI signature takes an Option and returns an OptionGroup; the same string is
            // used again in the nonvirtual branch and must stay identical.
            if (id_addOption_Lorg_apache_commons_cli_Option_ == IntPtr.Zero)
                id_addOption_Lorg_apache_commons_cli_Option_ = JNIEnv.GetMethodID (class_ref, "addOption", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/OptionGroup;");

            JValue* __args = stackalloc JValue [1];
            // JValue is built from the wrapper's Java handle, so the Java method receives the Java
            // Option object.
            __args [0] = new JValue (option);

            OptionGroup __ret;
            // The returned Java object is wrapped through GetObject, which may return an existing
            // wrapper for that Java object rather than a new one.
            if (GetType () == ThresholdType)
                __ret = Java.Lang.Object.GetObject<OptionGroup> (JNIEnv.CallObjectMethod (Handle, id_addOption_Lorg_apache_commons_cli_Option_, __args), JniHandleOwnership.TransferLocalRef);
            else
                __ret = Java.Lang.Object.GetObject<OptionGroup> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addOption", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/OptionGroup;"), __args), JniHandleOwnership.TransferLocalRef);
            // Keeps the Option wrapper reachable until the Java call has returned, so its Java
            // reference cannot be released by collection while the call runs.
            GC.KeepAlive (option);
            return __ret;
        }

        static Delegate cb_setSelected_Lorg_apache_commons_cli_Option_;
        static Delegate GetSetSelected_Lorg_apache_commons_cli_Option_Handler ()
        {
            if (cb_setSelected_Lorg_apache_commons_cli_Option_ == null)
                cb_setSelected_Lorg_apache_commons_cli_Option_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelected_Lorg_apache_commons_cli_Option_);
            return cb_setSelected_Lorg_apache_commons_cli_Option_;
        }

        /// <summary>
        /// Lets Java's setSelected reach a managed override of SetSelected with the Option
        /// converted to its wrapper.
        /// </summary>
        static void n_SetSelected_Lorg_apache_commons_cli_Option_ (IntPtr jnienv, IntPtr native__this, IntPtr native_option)
        {
            OptionGroup __this = Java.Lang.Object.GetObject<OptionGroup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Option option = Java.Lang.Object.GetObject<Option> (native_option, JniHandleOwnership.DoNotTransfer);
            __this.SetSelected (option);
        }

        static IntPtr id_setSelected_Lorg_apache_commons_cli_Option_;
        [Register ("setSelected", "(Lorg/apache/commons/cli/Option;)V", "GetSetSelected_Lorg_apache_commons_cli_Option_Handler")]
        public virtual unsafe void SetSelected (Option option)
        {
            if (id_setSelected_Lorg_apache_commons_cli_Option_ == IntPtr.Zero)
                id_setSelected_Lorg_apache_commons_cli_Option_ = JNIEnv.GetMethodID (class_ref, "setSelected", "(Lorg/apache/commons/cli/Option;)V");

            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (option);

            // Plain OptionGroup: a virtual call on the Java object, with the single Option
            // argument.
            if (GetType () == ThresholdType) {
                JNIEnv.CallVoidMethod (Handle, id_setSelected_Lorg_apache_commons_cli_Option_, __args);
                return;
            }
            // A subclass instance calls the Java class's own setSelected directly, with a method
            // ID resolved at call time.
            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelected", "(Lorg/apache/commons/cli/Option;)V"), __args);
            GC.KeepAlive (option);
        }
    }
}
