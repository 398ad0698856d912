/*
 * Wraps the Java class org/apache/commons/cli/HelpFormatter for .NET. Its properties and methods
 * forward through JNI to the Java object behind Handle, while the constants are plain C# values.
 * Field and method IDs are looked up on first use and kept in static fields that all instances
 * share. Managed strings become Java local references, which are deleted once each call returns.
 * When a managed subclass overrides a virtual member, Java reaches it through the connector named
 * in its Register attribute, which returns a cached delegate to a static n_ callback that finds
 * the managed object and calls the override.
 */
using System;
using Android.Runtime;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Org.Apache.Commons.Cli
{
    /// <summary>
    /// DoNotGenerateAcw stops the Android build from emitting a Java callable wrapper for this
    /// class, so the JNI name must resolve to an existing Java class at run time. Managed
    /// subclasses do get their own Java classes, which is what the subclass path of the constructor
    /// relies on when it creates an instance by GetType().
    /// </summary>
    [Register("org/apache/commons/cli/HelpFormatter", DoNotGenerateAcw = true)]
    public class HelpFormatter : Java.Lang.Object
    {
        /// <summary>
        /// Register names the Java static field this constant mirrors. A C# const is copied into
        /// each assembly that reads it at compile time. As a result no JNI access happens, and
        /// editing the value here changes neither the Java field nor callers that were not rebuilt.
        /// </summary>
        [Register("DEFAULT_ARG_NAME")]
        public const string DEFAULT_ARG_NAME = "arg";

        /// <summary>
        /// The same rules hold for this integer constant: the value 3 is inlined at each use and
        /// never read back from the Java class, so the two sides can differ if only one of them
        /// changes.
        /// </summary>
        [Register("DEFAULT_DESC_PAD")]
        public const int DEFAULT_DESC_PAD = 3;

        /// <summary>
        /// Inlined like the others, so reading it costs no JNI call and needs no Java object or
        /// loaded class.
        /// </summary>
        [Register("DEFAULT_LEFT_PAD")]
        public const int DEFAULT_LEFT_PAD = 1;

        /// <summary>
        /// String constants are inlined too. They carry only the literal shown here, not the
        /// per-instance values behind properties such as DefaultLongOptPrefix, which are read from
        /// the Java object on every access.
        /// </summary>
        [Register("DEFAULT_LONG_OPT_PREFIX")]
        public const string DEFAULT_LONG_OPT_PREFIX = "--";

        /// <summary>
        /// The C# name is DefaultLongOptSeparator rather than the upper-case style of its
        /// neighbours, while Register still records the Java field name. Callers must use the C#
        /// spelling, and renaming it breaks their source.
        /// </summary>
        [Register("DEFAULT_LONG_OPT_SEPARATOR")]
        public const string DefaultLongOptSeparator = " ";

        [Register("DEFAULT_OPT_PREFIX")]
        public const string DEFAULT_OPT_PREFIX = "-";

        [Register("DEFAULT_SYNTAX_PREFIX")]
        public const string DEFAULT_SYNTAX_PREFIX = "usage: ";

        /// <summary>
        /// The DefaultWidth property below is a separate per-instance Java field. Assigning it
        /// leaves this constant at 74, and this constant cannot tell what width a given instance
        /// currently holds.
        /// </summary>
        [Register("DEFAULT_WIDTH")]
        public const int DEFAULT_WIDTH = 74;

        /// <summary>
        /// Cached jfieldIDs for the instance fields that the Default properties read and write, one
        /// per field. IntPtr.Zero means the ID has not been looked up yet. On first access it is
        /// fetched from class_ref and then reused for every instance, because a field ID belongs to
        /// the class rather than to an object.
        /// </summary>
        static IntPtr defaultArgName_jfieldId;
        static IntPtr defaultDescPad_jfieldId;
        static IntPtr defaultLeftPad_jfieldId;
        static IntPtr defaultLongOptPrefix_jfieldId;
        static IntPtr defaultNewLine_jfieldId;
        static IntPtr defaultOptPrefix_jfieldId;
        static IntPtr defaultSyntaxPrefix_jfieldId;
        static IntPtr defaultWidth_jfieldId;
        /// <summary>
        /// Field ID for the protected optionComparator field. Its JNI type is java/util/Comparator
        /// rather than String or int, which is why its accessors wrap the value as IComparator.
        /// </summary>
        static IntPtr optionComparator_jfieldId;

        /// <summary>
        /// Global class reference that JNIEnv.FindClass fills in through class_ref. Because it is
        /// internal, other types in this assembly can see it as well.
        /// </summary>
        internal static IntPtr java_class_handle;

        /// <summary>
        /// Method ID of the Java no-argument constructor. It is cached only for the path that
        /// creates a plain HelpFormatter; construction of a subclass goes through the subclass's
        /// own Java class instead.
        /// </summary>
        static IntPtr id_ctor;

        /// <summary>
        /// Reads and writes the Java instance field defaultArgName directly, without calling
        /// getArgName or setArgName. Any managed override of ArgName therefore plays no part here,
        /// and the two properties can return different values if ArgName is overridden.
        /// </summary>
        [Register("defaultArgName")]
        public string DefaultArgName
        {
            get
            {
                // The descriptor Ljava/lang/String; must match the Java field's declared type
                // exactly. If it does not, the lookup fails and nothing is cached, so the next
                // access tries again.
                if (defaultArgName_jfieldId == IntPtr.Zero)
                    defaultArgName_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultArgName", "Ljava/lang/String;");
                // GetObjectField hands back a new local reference to the Java string, which has to
                // be released.
                IntPtr fieldValue = JNIEnv.GetObjectField(Handle, defaultArgName_jfieldId);
                // TransferLocalRef makes GetString delete that local reference after copying the
                // characters into a managed string, so reading this property in a loop does not
                // pile up references.
                return JNIEnv.GetString(fieldValue, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (defaultArgName_jfieldId == IntPtr.Zero)
                    defaultArgName_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultArgName", "Ljava/lang/String;");
                // NewString copies value into a new Java string and returns a local reference that
                // this setter owns.
                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    // Once the string is stored, the Java field keeps it reachable, so dropping
                    // the local reference afterwards does not lose the value.
                    JNIEnv.SetField(Handle, defaultArgName_jfieldId, native_value);
                }
                finally
                {
                    // This runs even if SetField throws. The JNI local reference table of a native
                    // frame is bounded, so leaking one reference per assignment could overflow it
                    // in a long loop.
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        [Register("defaultDescPad")]
        public int DefaultDescPad
        {
            get
            {
                if (defaultDescPad_jfieldId == IntPtr.Zero)
                    defaultDescPad_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultDescPad", "I");
                // GetIntField returns the primitive directly: a field holding 3 yields 3 with no
                // conversion step.
                return JNIEnv.GetIntField(Handle, defaultDescPad_jfieldId);
            }
            set
            {
                if (defaultDescPad_jfieldId == IntPtr.Zero)
                    defaultDescPad_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultDescPad", "I");
                // The int overload of SetField writes the value straight into the Java field.
                JNIEnv.SetField(Handle, defaultDescPad_jfieldId, value);
            }
        }

        /// <summary>
        /// Same direct int field access as DefaultDescPad, but on defaultLeftPad. The LeftPadding
        /// property further down goes through the Java getter and setter instead.
        /// </summary>
        [Register("defaultLeftPad")]
        public int DefaultLeftPad
        {
            get
            {
                if (defaultLeftPad_jfieldId == IntPtr.Zero)
                    defaultLeftPad_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultLeftPad", "I");
                return JNIEnv.GetIntField(Handle, defaultLeftPad_jfieldId);
            }
            set
            {
                if (defaultLeftPad_jfieldId == IntPtr.Zero)
                    defaultLeftPad_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultLeftPad", "I");
                JNIEnv.SetField(Handle, defaultLeftPad_jfieldId, value);
            }
        }

        /// <summary>
        /// Direct access to the defaultLongOptPrefix string field. Writes follow the same create,
        /// store and delete sequence as DefaultArgName.
        /// </summary>
        [Register("defaultLongOptPrefix")]
        public string DefaultLongOptPrefix
        {
            get
            {
                if (defaultLongOptPrefix_jfieldId == IntPtr.Zero)
                    defaultLongOptPrefix_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultLongOptPrefix", "Ljava/lang/String;");
                IntPtr fieldValue = JNIEnv.GetObjectField(Handle, defaultLongOptPrefix_jfieldId);
                // The returned value is a managed copy, so later changes to the Java field do not
                // show up in it.
                return JNIEnv.GetString(fieldValue, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (defaultLongOptPrefix_jfieldId == IntPtr.Zero)
                    defaultLongOptPrefix_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultLongOptPrefix", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JNIEnv.SetField(Handle, defaultLongOptPrefix_jfieldId, native_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Direct access to the defaultNewLine field. This property is not virtual, whereas the
        /// NewLine property further down calls getNewLine and setNewLine and can be overridden.
        /// </summary>
        [Register("defaultNewLine")]
        public string DefaultNewLine
        {
            get
            {
                if (defaultNewLine_jfieldId == IntPtr.Zero)
                    defaultNewLine_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultNewLine", "Ljava/lang/String;");
                IntPtr fieldValue = JNIEnv.GetObjectField(Handle, defaultNewLine_jfieldId);
                return JNIEnv.GetString(fieldValue, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (defaultNewLine_jfieldId == IntPtr.Zero)
                    defaultNewLine_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultNewLine", "Ljava/lang/String;");
                // A fresh Java string is created on every assignment; nothing is cached between
                // calls.
                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JNIEnv.SetField(Handle, defaultNewLine_jfieldId, native_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Direct access to defaultOptPrefix, with the same lazy field ID lookup and reference
        /// handling as the other string fields.
        /// </summary>
        [Register("defaultOptPrefix")]
        public string DefaultOptPrefix
        {
            get
            {
                if (defaultOptPrefix_jfieldId == IntPtr.Zero)
                    defaultOptPrefix_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultOptPrefix", "Ljava/lang/String;");
                IntPtr fieldValue = JNIEnv.GetObjectField(Handle, defaultOptPrefix_jfieldId);
                return JNIEnv.GetString(fieldValue, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (defaultOptPrefix_jfieldId == IntPtr.Zero)
                    defaultOptPrefix_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultOptPrefix", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JNIEnv.SetField(Handle, defaultOptPrefix_jfieldId, native_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Direct access to defaultSyntaxPrefix. Like the other Default properties it is not
        /// virtual, so subclasses cannot intercept it.
        /// </summary>
        [Register("defaultSyntaxPrefix")]
        public string DefaultSyntaxPrefix
        {
            get
            {
                if (defaultSyntaxPrefix_jfieldId == IntPtr.Zero)
                    defaultSyntaxPrefix_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultSyntaxPrefix", "Ljava/lang/String;");
                IntPtr fieldValue = JNIEnv.GetObjectField(Handle, defaultSyntaxPrefix_jfieldId);
                return JNIEnv.GetString(fieldValue, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (defaultSyntaxPrefix_jfieldId == IntPtr.Zero)
                    defaultSyntaxPrefix_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultSyntaxPrefix", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JNIEnv.SetField(Handle, defaultSyntaxPrefix_jfieldId, native_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Per-instance Java int field defaultWidth, distinct from the DEFAULT_WIDTH constant.
        /// Setting it to 80 on one formatter changes that object only and leaves the constant at
        /// 74.
        /// </summary>
        [Register("defaultWidth")]
        public int DefaultWidth
        {
            get
            {
                if (defaultWidth_jfieldId == IntPtr.Zero)
                    defaultWidth_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultWidth", "I");
                return JNIEnv.GetIntField(Handle, defaultWidth_jfieldId);
            }
            set
            {
                if (defaultWidth_jfieldId == IntPtr.Zero)
                    defaultWidth_jfieldId = JNIEnv.GetFieldID(class_ref, "defaultWidth", "I");
                JNIEnv.SetField(Handle, defaultWidth_jfieldId, value);
            }
        }

        /// <summary>
        /// Protected access to the Java field optionComparator, typed as the Java Comparator
        /// interface. Unlike OptionComparator further down, it skips the Java getter and setter, so
        /// subclasses can read or replace the field without going through an overridable method.
        /// </summary>
        [Register("optionComparator")]
        protected IComparator _optionComparator
        {
            get
            {
                if (optionComparator_jfieldId == IntPtr.Zero)
                    optionComparator_jfieldId = JNIEnv.GetFieldID(class_ref, "optionComparator", "Ljava/util/Comparator;");
                IntPtr fieldValue = JNIEnv.GetObjectField(Handle, optionComparator_jfieldId);
                // GetObject with TransferLocalRef takes ownership of the field's local reference
                // and returns an IComparator for it. The result may wrap a comparator that exists
                // only on the Java side.
                return Java.Lang.Object.GetObject<IComparator>(fieldValue, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (optionComparator_jfieldId == IntPtr.Zero)
                    optionComparator_jfieldId = JNIEnv.GetFieldID(class_ref, "optionComparator", "Ljava/util/Comparator;");
                // ToLocalJniHandle makes a separate local reference to value's Java object. That
                // reference can be deleted in finally without touching the handle that value
                // keeps.
                IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    JNIEnv.SetField(Handle, optionComparator_jfieldId, native_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Given java_class_handle by ref, FindClass resolves the Java class on first use, stores
        /// the reference there and returns the stored one on later calls, so repeated reads of
        /// class_ref stay cheap.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("org/apache/commons/cli/HelpFormatter", ref java_class_handle); }
        }

        /// <summary>
        /// The Java class whose implementations the nonvirtual JNI calls target when this object is
        /// a managed subclass.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        /// <summary>
        /// Each member that calls a Java method compares GetType() with this value. Equal means a
        /// plain HelpFormatter and a normal virtual JNI call; anything else means a subclass and a
        /// nonvirtual call.
        /// </summary>
        protected override Type ThresholdType
        {
            get { return typeof(HelpFormatter); }
        }

        /// <summary>
        /// Wraps a Java reference that already exists instead of creating a new Java object.
        /// transfer says whether this wrapper takes over that reference or leaves it with the
        /// caller, and no Java constructor is run.
        /// </summary>
        protected HelpFormatter(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java object through the no-argument constructor, descriptor ()V, and binds
        /// it to this wrapper.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public HelpFormatter() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle here means a Java object is already bound to this wrapper, as when
            // the Java side creates the object first and its managed peer is built afterwards.
            // Creating another Java object would leave two objects for one wrapper.
            if (Handle != IntPtr.Zero)
                return;

            // For a managed subclass, the Java object must be an instance of the subclass's own
            // Java class rather than HelpFormatter. Java virtual calls on it then reach the
            // managed overrides through their registered callbacks.
            if (GetType() != typeof(HelpFormatter))
            {
                // StartCreateInstance allocates the Java object for GetType(). SetHandle binds it
                // with TransferLocalRef, so the wrapper turns the local reference into its own
                // handle.
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
                // The constructor runs only after the handle is set, so any callback into managed
                // code during Java construction can already find this wrapper.
                JNIEnv.FinishCreateInstance(Handle, "()V");
                return;
            }

            // On the plain HelpFormatter path, the constructor ID is looked up once against
            // class_ref and reused for later instances.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
        }

        #region ArgName

        /// <summary>
        /// Caches for ArgName. The cb_ fields hold delegates handed to Java as native method
        /// implementations; keeping them in static fields stops the garbage collector from freeing
        /// a delegate that Java may still call. The id_ fields hold method IDs.
        /// </summary>
        static Delegate cb_getArgName;
        static Delegate cb_setArgName_Ljava_lang_String_;
        static IntPtr id_getArgName;
        static IntPtr id_setArgName_Ljava_lang_String_;

        /// <summary>
        /// Connector named in the Register attribute on the ArgName getter. The runtime calls it
        /// when registering natives for a managed subclass and binds the returned delegate to the
        /// Java getArgName method.
        /// </summary>
        static Delegate GetGetArgNameHandler()
        {
            // JNINativeWrapper.CreateDelegate wraps n_GetArgName so that a managed exception
            // raised inside it is passed on to Java instead of crossing the native boundary
            // unhandled. The wrapper is built once and then reused.
            if (cb_getArgName == null)
                cb_getArgName = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetArgName));
            return cb_getArgName;
        }

        /// <summary>
        /// Entry point that Java calls for getArgName on a subclass instance. It finds the managed
        /// wrapper for native__this and reads ArgName, which dispatches to the override. It then
        /// returns a new local Java string as the Java method's result.
        /// </summary>
        static IntPtr n_GetArgName(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because native__this belongs to the JNI call frame; taking
            // ownership would delete a reference this method does not own.
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(formatter.ArgName);
        }

        static Delegate GetSetArgName_Ljava_lang_String_Handler()
        {
            if (cb_setArgName_Ljava_lang_String_ == null)
                cb_setArgName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetArgName_Ljava_lang_String_));
            return cb_setArgName_Ljava_lang_String_;
        }

        /// <summary>
        /// Setter entry point. It converts the incoming Java string to managed without deleting its
        /// reference, because JNI frees arguments when the native method returns. It then assigns
        /// ArgName so that the override runs.
        /// </summary>
        static void n_SetArgName_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_name)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string name = JNIEnv.GetString(native_name, JniHandleOwnership.DoNotTransfer);
            formatter.ArgName = name;
        }

        /// <summary>
        /// Virtual property backed by the Java methods getArgName and setArgName. A subclass may
        /// override it, and Java code calling those methods on the subclass then reaches the
        /// override through the callbacks above.
        /// </summary>
        public virtual unsafe string ArgName
        {
            [Register("getArgName", "()Ljava/lang/String;", "GetGetArgNameHandler")]
            get
            {
                // Resolved against class_ref, the HelpFormatter class, and cached for the virtual
                // path only.
                if (id_getArgName == IntPtr.Zero)
                    id_getArgName = JNIEnv.GetMethodID(class_ref, "getArgName", "()Ljava/lang/String;");

                // On the exact type, a plain virtual JNI call is enough, since there is no managed
                // override that could loop back.
                if (GetType() == ThresholdType)
                    return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getArgName), JniHandleOwnership.TransferLocalRef);
                // This is the subclass path, reached for example when an override calls
                // base.ArgName. A virtual call would dispatch back into n_GetArgName and the
                // override and recurse without end, so the implementation on ThresholdClass is
                // called nonvirtually. Its method ID is looked up on every call here.
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getArgName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register("setArgName", "(Ljava/lang/String;)V", "GetSetArgName_Ljava_lang_String_Handler")]
            set
            {
                if (id_setArgName_Ljava_lang_String_ == IntPtr.Zero)
                    id_setArgName_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setArgName", "(Ljava/lang/String;)V");

                // The Java string is created before the try, so finally only ever deletes a
                // reference that exists.
                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    // One JValue slot holds the single String parameter of (Ljava/lang/String;)V.
                    // stackalloc places the buffer on the stack, so it needs no freeing and is
                    // gone once the setter returns.
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setArgName_Ljava_lang_String_, args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setArgName", "(Ljava/lang/String;)V"), args);
                }
                finally
                {
                    // Deleted after the call on both paths. By then the Java method has received
                    // the string and holds its own reference if it stores it.
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        #endregion

        #region DescPadding

        static Delegate cb_getDescPadding;
        static Delegate cb_setDescPadding_I;
        static IntPtr id_getDescPadding;
        static IntPtr id_setDescPadding_I;

        static Delegate GetGetDescPaddingHandler()
        {
            if (cb_getDescPadding == null)
                cb_getDescPadding = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetDescPadding));
            return cb_getDescPadding;
        }

        /// <summary>
        /// Returns the int by value, so no Java reference is created for the result, unlike the
        /// string getters.
        /// </summary>
        static int n_GetDescPadding(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return formatter.DescPadding;
        }

        static Delegate GetSetDescPadding_IHandler()
        {
            if (cb_setDescPadding_I == null)
                cb_setDescPadding_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetDescPadding_I));
            return cb_setDescPadding_I;
        }

        /// <summary>
        /// padding arrives as a plain int and goes straight to the managed DescPadding setter,
        /// which may be an override.
        /// </summary>
        static void n_SetDescPadding_I(IntPtr jnienv, IntPtr native__this, int padding)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            formatter.DescPadding = padding;
        }

        /// <summary>
        /// Virtual int property backed by getDescPadding and setDescPadding. Ints travel as JNI
        /// primitives, so neither accessor allocates or deletes references.
        /// </summary>
        public virtual unsafe int DescPadding
        {
            [Register("getDescPadding", "()I", "GetGetDescPaddingHandler")]
            get
            {
                if (id_getDescPadding == IntPtr.Zero)
                    id_getDescPadding = JNIEnv.GetMethodID(class_ref, "getDescPadding", "()I");

                // CallIntMethod returns the Java int directly. The same exact-type test as in
                // ArgName chooses between the virtual and the nonvirtual call.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getDescPadding);
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getDescPadding", "()I"));
            }
            [Register("setDescPadding", "(I)V", "GetSetDescPadding_IHandler")]
            set
            {
                if (id_setDescPadding_I == IntPtr.Zero)
                    id_setDescPadding_I = JNIEnv.GetMethodID(class_ref, "setDescPadding", "(I)V");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(value);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setDescPadding_I, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDescPadding", "(I)V"), args);
            }
        }

        #endregion

        #region LeftPadding

        /// <summary>
        /// Caches for the getLeftPadding and setLeftPadding pair.
        /// </summary>
        static Delegate cb_getLeftPadding;
        static Delegate cb_setLeftPadding_I;
        static IntPtr id_getLeftPadding;
        static IntPtr id_setLeftPadding_I;

        static Delegate GetGetLeftPaddingHandler()
        {
            if (cb_getLeftPadding == null)
                cb_getLeftPadding = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetLeftPadding));
            return cb_getLeftPadding;
        }

        /// <summary>
        /// Called from Java when a subclass overrides LeftPadding. It reads the managed property
        /// and returns its int to Java.
        /// </summary>
        static int n_GetLeftPadding(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return formatter.LeftPadding;
        }

        static Delegate GetSetLeftPadding_IHandler()
        {
            if (cb_setLeftPadding_I == null)
                cb_setLeftPadding_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetLeftPadding_I));
            return cb_setLeftPadding_I;
        }

        static void n_SetLeftPadding_I(IntPtr jnienv, IntPtr native__this, int padding)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            formatter.LeftPadding = padding;
        }

        /// <summary>
        /// Virtual int property backed by getLeftPadding and setLeftPadding. It is a separate
        /// member from DefaultLeftPad, which reads the Java field defaultLeftPad without calling
        /// any method.
        /// </summary>
        public virtual unsafe int LeftPadding
        {
            [Register("getLeftPadding", "()I", "GetGetLeftPaddingHandler")]
            get
            {
                if (id_getLeftPadding == IntPtr.Zero)
                    id_getLeftPadding = JNIEnv.GetMethodID(class_ref, "getLeftPadding", "()I");

                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getLeftPadding);
                // Nonvirtual path for subclasses, so that base.LeftPadding inside an override
                // reaches the Java getter instead of calling the override again.
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getLeftPadding", "()I"));
            }
            [Register("setLeftPadding", "(I)V", "GetSetLeftPadding_IHandler")]
            set
            {
                if (id_setLeftPadding_I == IntPtr.Zero)
                    id_setLeftPadding_I = JNIEnv.GetMethodID(class_ref, "setLeftPadding", "(I)V");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(value);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setLeftPadding_I, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setLeftPadding", "(I)V"), args);
            }
        }

        #endregion

        #region LongOptPrefix

        /// <summary>
        /// Caches for getLongOptPrefix and setLongOptPrefix, which carry Java strings in both
        /// directions.
        /// </summary>
        static Delegate cb_getLongOptPrefix;
        static Delegate cb_setLongOptPrefix_Ljava_lang_String_;
        static IntPtr id_getLongOptPrefix;
        static IntPtr id_setLongOptPrefix_Ljava_lang_String_;

        static Delegate GetGetLongOptPrefixHandler()
        {
            if (cb_getLongOptPrefix == null)
                cb_getLongOptPrefix = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetLongOptPrefix));
            return cb_getLongOptPrefix;
        }

        /// <summary>
        /// The local reference returned by NewString becomes the Java method's result. It is not
        /// deleted here, because JNI releases it when the native frame ends, after handing the
        /// string to the Java caller.
        /// </summary>
        static IntPtr n_GetLongOptPrefix(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(formatter.LongOptPrefix);
        }

        static Delegate GetSetLongOptPrefix_Ljava_lang_String_Handler()
        {
            if (cb_setLongOptPrefix_Ljava_lang_String_ == null)
                cb_setLongOptPrefix_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetLongOptPrefix_Ljava_lang_String_));
            return cb_setLongOptPrefix_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the prefix argument without taking ownership and passes it to the managed
        /// setter, which may be overridden.
        /// </summary>
        static void n_SetLongOptPrefix_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_prefix)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string prefix = JNIEnv.GetString(native_prefix, JniHandleOwnership.DoNotTransfer);
            formatter.LongOptPrefix = prefix;
        }

        /// <summary>
        /// Virtual string property backed by getLongOptPrefix and setLongOptPrefix. The getter
        /// takes ownership of the returned local reference; the setter creates one and deletes it
        /// in finally.
        /// </summary>
        public virtual unsafe string LongOptPrefix
        {
            [Register("getLongOptPrefix", "()Ljava/lang/String;", "GetGetLongOptPrefixHandler")]
            get
            {
                if (id_getLongOptPrefix == IntPtr.Zero)
                    id_getLongOptPrefix = JNIEnv.GetMethodID(class_ref, "getLongOptPrefix", "()Ljava/lang/String;");

                if (GetType() == ThresholdType)
                    return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getLongOptPrefix), JniHandleOwnership.TransferLocalRef);
                // The method ID for this nonvirtual call is fetched from ThresholdClass each time.
                // It is not stored in id_getLongOptPrefix, which serves only the virtual call.
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getLongOptPrefix", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register("setLongOptPrefix", "(Ljava/lang/String;)V", "GetSetLongOptPrefix_Ljava_lang_String_Handler")]
            set
            {
                if (id_setLongOptPrefix_Ljava_lang_String_ == IntPtr.Zero)
                    id_setLongOptPrefix_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setLongOptPrefix", "(Ljava/lang/String;)V");

                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setLongOptPrefix_Ljava_lang_String_, args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setLongOptPrefix", "(Ljava/lang/String;)V"), args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        #endregion

        #region LongOptSeparator

        /// <summary>
        /// Caches for getLongOptSeparator and setLongOptSeparator.
        /// </summary>
        static Delegate cb_getLongOptSeparator;
        static Delegate cb_setLongOptSeparator_Ljava_lang_String_;
        static IntPtr id_getLongOptSeparator;
        static IntPtr id_setLongOptSeparator_Ljava_lang_String_;

        static Delegate GetGetLongOptSeparatorHandler()
        {
            if (cb_getLongOptSeparator == null)
                cb_getLongOptSeparator = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetLongOptSeparator));
            return cb_getLongOptSeparator;
        }

        static IntPtr n_GetLongOptSeparator(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(formatter.LongOptSeparator);
        }

        static Delegate GetSetLongOptSeparator_Ljava_lang_String_Handler()
        {
            if (cb_setLongOptSeparator_Ljava_lang_String_ == null)
                cb_setLongOptSeparator_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetLongOptSeparator_Ljava_lang_String_));
            return cb_setLongOptSeparator_Ljava_lang_String_;
        }

        /// <summary>
        /// native_longOptSeparator is read without taking ownership. Its characters are copied, so
        /// the managed setter does not depend on the Java reference staying alive.
        /// </summary>
        static void n_SetLongOptSeparator_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_longOptSeparator)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string longOptSeparator = JNIEnv.GetString(native_longOptSeparator, JniHandleOwnership.DoNotTransfer);
            formatter.LongOptSeparator = longOptSeparator;
        }

        /// <summary>
        /// Virtual string property for getLongOptSeparator and setLongOptSeparator. It has no link
        /// in C# to the DefaultLongOptSeparator constant: that value is fixed at compile time,
        /// while this one is read from the Java object on every get.
        /// </summary>
        public virtual unsafe string LongOptSeparator
        {
            [Register("getLongOptSeparator", "()Ljava/lang/String;", "GetGetLongOptSeparatorHandler")]
            get
            {
                if (id_getLongOptSeparator == IntPtr.Zero)
                    id_getLongOptSeparator = JNIEnv.GetMethodID(class_ref, "getLongOptSeparator", "()Ljava/lang/String;");

                if (GetType() == ThresholdType)
                    return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getLongOptSeparator), JniHandleOwnership.TransferLocalRef);
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getLongOptSeparator", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register("setLongOptSeparator", "(Ljava/lang/String;)V", "GetSetLongOptSeparator_Ljava_lang_String_Handler")]
            set
            {
                if (id_setLongOptSeparator_Ljava_lang_String_ == IntPtr.Zero)
                    id_setLongOptSeparator_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setLongOptSeparator", "(Ljava/lang/String;)V");

                // If NewString throws, the try is never entered and there is nothing to delete.
                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setLongOptSeparator_Ljava_lang_String_, args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setLongOptSeparator", "(Ljava/lang/String;)V"), args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        #endregion

        #region NewLine

        /// <summary>
        /// Caches for getNewLine and setNewLine.
        /// </summary>
        static Delegate cb_getNewLine;
        static Delegate cb_setNewLine_Ljava_lang_String_;
        static IntPtr id_getNewLine;
        static IntPtr id_setNewLine_Ljava_lang_String_;

        static Delegate GetGetNewLineHandler()
        {
            if (cb_getNewLine == null)
                cb_getNewLine = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetNewLine));
            return cb_getNewLine;
        }

        /// <summary>
        /// Returns NewLine, possibly from an override, to Java as a new string reference.
        /// </summary>
        static IntPtr n_GetNewLine(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(formatter.NewLine);
        }

        static Delegate GetSetNewLine_Ljava_lang_String_Handler()
        {
            if (cb_setNewLine_Ljava_lang_String_ == null)
                cb_setNewLine_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetNewLine_Ljava_lang_String_));
            return cb_setNewLine_Ljava_lang_String_;
        }

        static void n_SetNewLine_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_newline)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string newline = JNIEnv.GetString(native_newline, JniHandleOwnership.DoNotTransfer);
            formatter.NewLine = newline;
        }

        /// <summary>
        /// Virtual string property for getNewLine and setNewLine. It is a different member from
        /// DefaultNewLine, which reads the defaultNewLine field directly and cannot be overridden.
        /// </summary>
        public virtual unsafe string NewLine
        {
            [Register("getNewLine", "()Ljava/lang/String;", "GetGetNewLineHandler")]
            get
            {
                if (id_getNewLine == IntPtr.Zero)
                    id_getNewLine = JNIEnv.GetMethodID(class_ref, "getNewLine", "()Ljava/lang/String;");

                if (GetType() == ThresholdType)
                    return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getNewLine), JniHandleOwnership.TransferLocalRef);
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNewLine", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register("setNewLine", "(Ljava/lang/String;)V", "GetSetNewLine_Ljava_lang_String_Handler")]
            set
            {
                if (id_setNewLine_Ljava_lang_String_ == IntPtr.Zero)
                    id_setNewLine_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setNewLine", "(Ljava/lang/String;)V");

                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setNewLine_Ljava_lang_String_, args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setNewLine", "(Ljava/lang/String;)V"), args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        #endregion

        #region OptPrefix

        /// <summary>
        /// Caches for getOptPrefix and setOptPrefix.
        /// </summary>
        static Delegate cb_getOptPrefix;
        static Delegate cb_setOptPrefix_Ljava_lang_String_;
        static IntPtr id_getOptPrefix;
        static IntPtr id_setOptPrefix_Ljava_lang_String_;

        static Delegate GetGetOptPrefixHandler()
        {
            if (cb_getOptPrefix == null)
                cb_getOptPrefix = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetOptPrefix));
            return cb_getOptPrefix;
        }

        static IntPtr n_GetOptPrefix(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(formatter.OptPrefix);
        }

        static Delegate GetSetOptPrefix_Ljava_lang_String_Handler()
        {
            if (cb_setOptPrefix_Ljava_lang_String_ == null)
                cb_setOptPrefix_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetOptPrefix_Ljava_lang_String_));
            return cb_setOptPrefix_Ljava_lang_String_;
        }

        static void n_SetOptPrefix_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_prefix)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string prefix = JNIEnv.GetString(native_prefix, JniHandleOwnership.DoNotTransfer);
            formatter.OptPrefix = prefix;
        }

        /// <summary>
        /// Virtual string property for getOptPrefix and setOptPrefix. It follows the same
        /// exact-type dispatch and reference cleanup as ArgName.
        /// </summary>
        public virtual unsafe string OptPrefix
        {
            [Register("getOptPrefix", "()Ljava/lang/String;", "GetGetOptPrefixHandler")]
            get
            {
                if (id_getOptPrefix == IntPtr.Zero)
                    id_getOptPrefix = JNIEnv.GetMethodID(class_ref, "getOptPrefix", "()Ljava/lang/String;");

                if (GetType() == ThresholdType)
                    return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getOptPrefix), JniHandleOwnership.TransferLocalRef);
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getOptPrefix", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register("setOptPrefix", "(Ljava/lang/String;)V", "GetSetOptPrefix_Ljava_lang_String_Handler")]
            set
            {
                if (id_setOptPrefix_Ljava_lang_String_ == IntPtr.Zero)
                    id_setOptPrefix_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setOptPrefix", "(Ljava/lang/String;)V");

                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setOptPrefix_Ljava_lang_String_, args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOptPrefix", "(Ljava/lang/String;)V"), args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        #endregion

        #region OptionComparator

        /// <summary>
        /// Caches for getOptionComparator and setOptionComparator, whose values are Java Comparator
        /// objects rather than strings.
        /// </summary>
        static Delegate cb_getOptionComparator;
        static Delegate cb_setOptionComparator_Ljava_util_Comparator_;
        static IntPtr id_getOptionComparator;
        static IntPtr id_setOptionComparator_Ljava_util_Comparator_;

        static Delegate GetGetOptionComparatorHandler()
        {
            if (cb_getOptionComparator == null)
                cb_getOptionComparator = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetOptionComparator));
            return cb_getOptionComparator;
        }

        /// <summary>
        /// ToLocalJniHandle creates a local reference to the comparator's Java object, which Java
        /// receives as the return value; the managed wrapper keeps its own handle.
        /// </summary>
        static IntPtr n_GetOptionComparator(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(formatter.OptionComparator);
        }

        static Delegate GetSetOptionComparator_Ljava_util_Comparator_Handler()
        {
            if (cb_setOptionComparator_Ljava_util_Comparator_ == null)
                cb_setOptionComparator_Ljava_util_Comparator_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetOptionComparator_Ljava_util_Comparator_));
            return cb_setOptionComparator_Ljava_util_Comparator_;
        }

        static void n_SetOptionComparator_Ljava_util_Comparator_(IntPtr jnienv, IntPtr native__this, IntPtr native_comparator)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The incoming Java comparator is wrapped as IComparator, or an existing wrapper is
            // found, without taking ownership of the incoming reference.
            IComparator comparator = Java.Lang.Object.GetObject<IComparator>(native_comparator, JniHandleOwnership.DoNotTransfer);
            formatter.OptionComparator = comparator;
        }

        /// <summary>
        /// Virtual property backed by getOptionComparator and setOptionComparator. Values move as
        /// Java object references, so no string conversion is needed.
        /// </summary>
        public virtual unsafe IComparator OptionComparator
        {
            [Register("getOptionComparator", "()Ljava/util/Comparator;", "GetGetOptionComparatorHandler")]
            get
            {
                if (id_getOptionComparator == IntPtr.Zero)
                    id_getOptionComparator = JNIEnv.GetMethodID(class_ref, "getOptionComparator", "()Ljava/util/Comparator;");

                if (GetType() == ThresholdType)
                    return Java.Lang.Object.GetObject<IComparator>(JNIEnv.CallObjectMethod(Handle, id_getOptionComparator), JniHandleOwnership.TransferLocalRef);
                return Java.Lang.Object.GetObject<IComparator>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getOptionComparator", "()Ljava/util/Comparator;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register("setOptionComparator", "(Ljava/util/Comparator;)V", "GetSetOptionComparator_Ljava_util_Comparator_Handler")]
            set
            {
                if (id_setOptionComparator_Ljava_util_Comparator_ == IntPtr.Zero)
                    id_setOptionComparator_Ljava_util_Comparator_ = JNIEnv.GetMethodID(class_ref, "setOptionComparator", "(Ljava/util/Comparator;)V");

                // A JValue built from value uses its existing handle, so no new local reference is
                // made and none has to be deleted. That is why this setter has no try and finally.
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(value);
                if (GetType() == ThresholdType)
                {
                    JNIEnv.CallVoidMethod(Handle, id_setOptionComparator_Ljava_util_Comparator_, args);
                    return;
                }
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOptionComparator", "(Ljava/util/Comparator;)V"), args);
                // Keeps value's wrapper from being collected until the JNI call has finished with
                // the raw handle copied into args.
                GC.KeepAlive(value);
            }
        }

        #endregion

        #region SyntaxPrefix

        /// <summary>
        /// Caches for getSyntaxPrefix and setSyntaxPrefix.
        /// </summary>
        static Delegate cb_getSyntaxPrefix;
        static Delegate cb_setSyntaxPrefix_Ljava_lang_String_;
        static IntPtr id_getSyntaxPrefix;
        static IntPtr id_setSyntaxPrefix_Ljava_lang_String_;

        static Delegate GetGetSyntaxPrefixHandler()
        {
            if (cb_getSyntaxPrefix == null)
                cb_getSyntaxPrefix = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetSyntaxPrefix));
            return cb_getSyntaxPrefix;
        }

        static IntPtr n_GetSyntaxPrefix(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(formatter.SyntaxPrefix);
        }

        static Delegate GetSetSyntaxPrefix_Ljava_lang_String_Handler()
        {
            if (cb_setSyntaxPrefix_Ljava_lang_String_ == null)
                cb_setSyntaxPrefix_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetSyntaxPrefix_Ljava_lang_String_));
            return cb_setSyntaxPrefix_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the prefix without taking ownership and routes it to the managed SyntaxPrefix
        /// setter.
        /// </summary>
        static void n_SetSyntaxPrefix_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_prefix)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string prefix = JNIEnv.GetString(native_prefix, JniHandleOwnership.DoNotTransfer);
            formatter.SyntaxPrefix = prefix;
        }

        /// <summary>
        /// Virtual string property for getSyntaxPrefix and setSyntaxPrefix. It is distinct from
        /// both the DefaultSyntaxPrefix field property and the DEFAULT_SYNTAX_PREFIX constant.
        /// </summary>
        public virtual unsafe string SyntaxPrefix
        {
            [Register("getSyntaxPrefix", "()Ljava/lang/String;", "GetGetSyntaxPrefixHandler")]
            get
            {
                if (id_getSyntaxPrefix == IntPtr.Zero)
                    id_getSyntaxPrefix = JNIEnv.GetMethodID(class_ref, "getSyntaxPrefix", "()Ljava/lang/String;");

                if (GetType() == ThresholdType)
                    return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getSyntaxPrefix), JniHandleOwnership.TransferLocalRef);
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getSyntaxPrefix", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            [Register("setSyntaxPrefix", "(Ljava/lang/String;)V", "GetSetSyntaxPrefix_Ljava_lang_String_Handler")]
            set
            {
                if (id_setSyntaxPrefix_Ljava_lang_String_ == IntPtr.Zero)
                    id_setSyntaxPrefix_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setSyntaxPrefix", "(Ljava/lang/String;)V");

                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_value);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setSyntaxPrefix_Ljava_lang_String_, args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setSyntaxPrefix", "(Ljava/lang/String;)V"), args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        #endregion

        #region Width

        /// <summary>
        /// Caches for getWidth and setWidth.
        /// </summary>
        static Delegate cb_getWidth;
        static Delegate cb_setWidth_I;
        static IntPtr id_getWidth;
        static IntPtr id_setWidth_I;

        static Delegate GetGetWidthHandler()
        {
            if (cb_getWidth == null)
                cb_getWidth = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetWidth));
            return cb_getWidth;
        }

        static int n_GetWidth(IntPtr jnienv, IntPtr native__this)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return formatter.Width;
        }

        static Delegate GetSetWidth_IHandler()
        {
            if (cb_setWidth_I == null)
                cb_setWidth_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetWidth_I));
            return cb_setWidth_I;
        }

        /// <summary>
        /// width arrives as an int and is assigned to the managed property, which may be an
        /// override.
        /// </summary>
        static void n_SetWidth_I(IntPtr jnienv, IntPtr native__this, int width)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            formatter.Width = width;
        }

        /// <summary>
        /// Virtual int property for getWidth and setWidth. It sits beside the DefaultWidth field
        /// property and the DEFAULT_WIDTH constant of 74; of the three, only this one goes through
        /// overridable Java methods.
        /// </summary>
        public virtual unsafe int Width
        {
            [Register("getWidth", "()I", "GetGetWidthHandler")]
            get
            {
                if (id_getWidth == IntPtr.Zero)
                    id_getWidth = JNIEnv.GetMethodID(class_ref, "getWidth", "()I");

                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_getWidth);
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getWidth", "()I"));
            }
            [Register("setWidth", "(I)V", "GetSetWidth_IHandler")]
            set
            {
                if (id_setWidth_I == IntPtr.Zero)
                    id_setWidth_I = JNIEnv.GetMethodID(class_ref, "setWidth", "(I)V");

                // A width such as 60 is packed into the single JValue for (I)V, and nothing is
                // allocated on the Java side.
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(value);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_setWidth_I, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setWidth", "(I)V"), args);
            }
        }

        #endregion

        #region CreatePadding

        /// <summary>
        /// Caches for the protected Java method createPadding, descriptor (I)Ljava/lang/String;,
        /// which takes one int and returns one String.
        /// </summary>
        static Delegate cb_createPadding_I;
        static IntPtr id_createPadding_I;

        static Delegate GetCreatePadding_IHandler()
        {
            // Func<IntPtr, IntPtr, int, IntPtr> stands for JNIEnv, this, the len argument and the
            // returned string reference.
            if (cb_createPadding_I == null)
                cb_createPadding_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_CreatePadding_I));
            return cb_createPadding_I;
        }

        /// <summary>
        /// Called from Java when a subclass overrides CreatePadding. The managed result is turned
        /// into a new Java string for the caller.
        /// </summary>
        static IntPtr n_CreatePadding_I(IntPtr jnienv, IntPtr native__this, int len)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(formatter.CreatePadding(len));
        }

        /// <summary>
        /// Protected virtual, so only subclasses call or override it. len is passed through
        /// unchanged, and the returned Java string is copied into a managed string whose local
        /// reference GetString then deletes.
        /// </summary>
        [Register("createPadding", "(I)Ljava/lang/String;", "GetCreatePadding_IHandler")]
        protected virtual unsafe string CreatePadding(int len)
        {
            if (id_createPadding_I == IntPtr.Zero)
                id_createPadding_I = JNIEnv.GetMethodID(class_ref, "createPadding", "(I)Ljava/lang/String;");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(len);
            if (GetType() == ThresholdType)
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_createPadding_I, args), JniHandleOwnership.TransferLocalRef);
            return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "createPadding", "(I)Ljava/lang/String;"), args), JniHandleOwnership.TransferLocalRef);
        }

        #endregion

        #region FindWrapPos

        /// <summary>
        /// Caches for findWrapPos, descriptor (Ljava/lang/String;II)I, which takes a String and two
        /// ints and returns an int.
        /// </summary>
        static Delegate cb_findWrapPos_Ljava_lang_String_II;
        static IntPtr id_findWrapPos_Ljava_lang_String_II;

        static Delegate GetFindWrapPos_Ljava_lang_String_IIHandler()
        {
            // Func<IntPtr, IntPtr, IntPtr, int, int, int> stands for JNIEnv, this, text, width,
            // startPos and the int result, in that order.
            if (cb_findWrapPos_Ljava_lang_String_II == null)
                cb_findWrapPos_Ljava_lang_String_II = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, int, int, int>(n_FindWrapPos_Ljava_lang_String_II));
            return cb_findWrapPos_Ljava_lang_String_II;
        }

        /// <summary>
        /// Converts text without taking ownership and returns the override's int straight to Java.
        /// </summary>
        static int n_FindWrapPos_Ljava_lang_String_II(IntPtr jnienv, IntPtr native__this, IntPtr native_text, int width, int startPos)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string text = JNIEnv.GetString(native_text, JniHandleOwnership.DoNotTransfer);
            return formatter.FindWrapPos(text, width, startPos);
        }

        /// <summary>
        /// Protected virtual forwarder to the Java findWrapPos. The int result needs no conversion;
        /// only the text argument becomes a local reference.
        /// </summary>
        [Register("findWrapPos", "(Ljava/lang/String;II)I", "GetFindWrapPos_Ljava_lang_String_IIHandler")]
        protected virtual unsafe int FindWrapPos(string text, int width, int startPos)
        {
            if (id_findWrapPos_Ljava_lang_String_II == IntPtr.Zero)
                id_findWrapPos_Ljava_lang_String_II = JNIEnv.GetMethodID(class_ref, "findWrapPos", "(Ljava/lang/String;II)I");

            // Created before the try, so finally always has a real reference to delete.
            IntPtr native_text = JNIEnv.NewString(text);
            try
            {
                // Three slots in descriptor order: text at 0, width at 1, startPos at 2. Since
                // width and startPos are both ints, JNI would not catch them being swapped; only
                // this ordering keeps them right.
                JValue* args = stackalloc JValue[3];
                args[0] = new JValue(native_text);
                args[1] = new JValue(width);
                args[2] = new JValue(startPos);
                // Returning from inside try still runs finally, so the text reference is deleted
                // after the result has been read.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallIntMethod(Handle, id_findWrapPos_Ljava_lang_String_II, args);
                return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "findWrapPos", "(Ljava/lang/String;II)I"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_text);
            }
        }

        #endregion

        #region PrintHelp

        /// <summary>
        /// Caches for the printHelp overload with descriptor
        /// (ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;)V,
        /// whose parameters are width, cmdLineSyntax, header, options and footer.
        /// </summary>
        static Delegate cb_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_;
        static IntPtr id_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_;

        static Delegate GetPrintHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Handler()
        {
            if (cb_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ == null)
                cb_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr, IntPtr>(n_PrintHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_));
            return cb_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_;
        }

        /// <summary>
        /// Unpacks the five Java arguments into managed values without taking ownership of any,
        /// then calls the managed PrintHelp overload so that a subclass override runs. options
        /// becomes a managed wrapper through GetObject.
        /// </summary>
        static void n_PrintHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, int width, IntPtr native_cmdLineSyntax, IntPtr native_header, IntPtr native_options, IntPtr native_footer)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            string header = JNIEnv.GetString(native_header, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string footer = JNIEnv.GetString(native_footer, JniHandleOwnership.DoNotTransfer);
            formatter.PrintHelp(width, cmdLineSyntax, header, options, footer);
        }

        /// <summary>
        /// Forwards to the Java printHelp with an explicit width. The three strings become local
        /// references, while options is passed by its existing handle.
        /// </summary>
        [Register("printHelp", "(ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;)V", "GetPrintHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Handler")]
        public virtual unsafe void PrintHelp(int width, string cmdLineSyntax, string header, Options options, string footer)
        {
            if (id_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ == IntPtr.Zero)
                id_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "printHelp", "(ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;)V");

            // Three local references are made here, and finally releases all of them together
            // after the call.
            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            IntPtr native_header = JNIEnv.NewString(header);
            IntPtr native_footer = JNIEnv.NewString(footer);
            try
            {
                // Five slots in descriptor order: width at 0, cmdLineSyntax at 1, header at 2,
                // options at 3, footer at 4.
                JValue* args = stackalloc JValue[5];
                args[0] = new JValue(width);
                args[1] = new JValue(native_cmdLineSyntax);
                args[2] = new JValue(native_header);
                args[3] = new JValue(options);
                args[4] = new JValue(native_footer);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printHelp", "(ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                JNIEnv.DeleteLocalRef(native_header);
                JNIEnv.DeleteLocalRef(native_footer);
                // options went into args as a raw handle, so its wrapper is kept alive until the
                // call has returned.
                GC.KeepAlive(options);
            }
        }

        /// <summary>
        /// Caches for the printHelp overload that adds a trailing boolean, marked by the Z at the
        /// end of its descriptor.
        /// </summary>
        static Delegate cb_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z;
        static IntPtr id_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z;

        static Delegate GetPrintHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ZHandler()
        {
            if (cb_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z == null)
                cb_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr, IntPtr, bool>(n_PrintHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z));
            return cb_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z;
        }

        /// <summary>
        /// Same unpacking as the five-argument callback, plus autoUsage, which JNI delivers as a
        /// bool and which is forwarded unchanged.
        /// </summary>
        static void n_PrintHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, int width, IntPtr native_cmdLineSyntax, IntPtr native_header, IntPtr native_options, IntPtr native_footer, bool autoUsage)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            string header = JNIEnv.GetString(native_header, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string footer = JNIEnv.GetString(native_footer, JniHandleOwnership.DoNotTransfer);
            formatter.PrintHelp(width, cmdLineSyntax, header, options, footer, autoUsage);
        }

        /// <summary>
        /// Six-argument forwarder that places autoUsage in slot 5 as a JNI boolean, after the same
        /// five values as the overload above.
        /// </summary>
        [Register("printHelp", "(ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;Z)V", "GetPrintHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ZHandler")]
        public virtual unsafe void PrintHelp(int width, string cmdLineSyntax, string header, Options options, string footer, bool autoUsage)
        {
            if (id_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z == IntPtr.Zero)
                id_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z = JNIEnv.GetMethodID(class_ref, "printHelp", "(ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;Z)V");

            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            IntPtr native_header = JNIEnv.NewString(header);
            IntPtr native_footer = JNIEnv.NewString(footer);
            try
            {
                JValue* args = stackalloc JValue[6];
                args[0] = new JValue(width);
                args[1] = new JValue(native_cmdLineSyntax);
                args[2] = new JValue(native_header);
                args[3] = new JValue(options);
                args[4] = new JValue(native_footer);
                args[5] = new JValue(autoUsage);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printHelp_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printHelp", "(ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;Z)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                JNIEnv.DeleteLocalRef(native_header);
                JNIEnv.DeleteLocalRef(native_footer);
                GC.KeepAlive(options);
            }
        }

        /// <summary>
        /// Caches for the printHelp overload that takes a PrintWriter plus explicit leftPad and
        /// descPad, eight parameters in all.
        /// </summary>
        static Delegate cb_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_;
        static IntPtr id_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_;

        static Delegate GetPrintHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Handler()
        {
            // The delegate type starts with JNIEnv and this, then lists the eight Java parameters:
            // PrintWriter, int, String, String, Options, int, int, String.
            if (cb_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_ == null)
                cb_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr, int, int, IntPtr>(n_PrintHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_));
            return cb_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_;
        }

        /// <summary>
        /// Wraps pw and options as managed objects and converts the three strings, none of them
        /// with ownership, then calls the managed eight-argument overload.
        /// </summary>
        static void n_PrintHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_pw, int width, IntPtr native_cmdLineSyntax, IntPtr native_header, IntPtr native_options, int leftPad, int descPad, IntPtr native_footer)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PrintWriter pw = Java.Lang.Object.GetObject<PrintWriter>(native_pw, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            string header = JNIEnv.GetString(native_header, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string footer = JNIEnv.GetString(native_footer, JniHandleOwnership.DoNotTransfer);
            formatter.PrintHelp(pw, width, cmdLineSyntax, header, options, leftPad, descPad, footer);
        }

        /// <summary>
        /// Eight-parameter forwarder. pw and options pass by their own handles; only cmdLineSyntax,
        /// header and footer need temporary local references.
        /// </summary>
        [Register("printHelp", "(Ljava/io/PrintWriter;ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;IILjava/lang/String;)V", "GetPrintHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Handler")]
        public virtual unsafe void PrintHelp(PrintWriter pw, int width, string cmdLineSyntax, string header, Options options, int leftPad, int descPad, string footer)
        {
            if (id_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_ == IntPtr.Zero)
                id_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "printHelp", "(Ljava/io/PrintWriter;ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;IILjava/lang/String;)V");

            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            IntPtr native_header = JNIEnv.NewString(header);
            IntPtr native_footer = JNIEnv.NewString(footer);
            try
            {
                // Slot order follows the descriptor: pw 0, width 1, cmdLineSyntax 2, header 3,
                // options 4, leftPad 5, descPad 6, footer 7. Because leftPad and descPad are
                // adjacent ints, JNI cannot detect them being swapped.
                JValue* args = stackalloc JValue[8];
                args[0] = new JValue(pw);
                args[1] = new JValue(width);
                args[2] = new JValue(native_cmdLineSyntax);
                args[3] = new JValue(native_header);
                args[4] = new JValue(options);
                args[5] = new JValue(leftPad);
                args[6] = new JValue(descPad);
                args[7] = new JValue(native_footer);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printHelp", "(Ljava/io/PrintWriter;ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;IILjava/lang/String;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                JNIEnv.DeleteLocalRef(native_header);
                JNIEnv.DeleteLocalRef(native_footer);
                // Both object arguments travelled as raw handles, so both wrappers are kept alive
                // until the call is over.
                GC.KeepAlive(pw);
                GC.KeepAlive(options);
            }
        }

        /// <summary>
        /// Caches for the nine-parameter printHelp that adds autoUsage after footer.
        /// </summary>
        static Delegate cb_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z;
        static IntPtr id_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z;

        static Delegate GetPrintHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_ZHandler()
        {
            if (cb_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z == null)
                cb_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr, int, int, IntPtr, bool>(n_PrintHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z));
            return cb_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z;
        }

        /// <summary>
        /// Callback for the nine-parameter form; the trailing bool autoUsage is forwarded as is
        /// alongside the other eight converted values.
        /// </summary>
        static void n_PrintHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_pw, int width, IntPtr native_cmdLineSyntax, IntPtr native_header, IntPtr native_options, int leftPad, int descPad, IntPtr native_footer, bool autoUsage)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PrintWriter pw = Java.Lang.Object.GetObject<PrintWriter>(native_pw, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            string header = JNIEnv.GetString(native_header, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string footer = JNIEnv.GetString(native_footer, JniHandleOwnership.DoNotTransfer);
            formatter.PrintHelp(pw, width, cmdLineSyntax, header, options, leftPad, descPad, footer, autoUsage);
        }

        /// <summary>
        /// Nine-parameter forwarder, the widest overload in this class.
        /// </summary>
        [Register("printHelp", "(Ljava/io/PrintWriter;ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;IILjava/lang/String;Z)V", "GetPrintHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_ZHandler")]
        public virtual unsafe void PrintHelp(PrintWriter pw, int width, string cmdLineSyntax, string header, Options options, int leftPad, int descPad, string footer, bool autoUsage)
        {
            if (id_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z == IntPtr.Zero)
                id_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z = JNIEnv.GetMethodID(class_ref, "printHelp", "(Ljava/io/PrintWriter;ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;IILjava/lang/String;Z)V");

            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            IntPtr native_header = JNIEnv.NewString(header);
            IntPtr native_footer = JNIEnv.NewString(footer);
            try
            {
                // Nine slots: pw 0, width 1, cmdLineSyntax 2, header 3, options 4, leftPad 5,
                // descPad 6, footer 7, autoUsage 8. The last one matches the Z at the end of the
                // descriptor.
                JValue* args = stackalloc JValue[9];
                args[0] = new JValue(pw);
                args[1] = new JValue(width);
                args[2] = new JValue(native_cmdLineSyntax);
                args[3] = new JValue(native_header);
                args[4] = new JValue(options);
                args[5] = new JValue(leftPad);
                args[6] = new JValue(descPad);
                args[7] = new JValue(native_footer);
                args[8] = new JValue(autoUsage);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printHelp_Ljava_io_PrintWriter_ILjava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_IILjava_lang_String_Z, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printHelp", "(Ljava/io/PrintWriter;ILjava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;IILjava/lang/String;Z)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                JNIEnv.DeleteLocalRef(native_header);
                JNIEnv.DeleteLocalRef(native_footer);
                GC.KeepAlive(pw);
                GC.KeepAlive(options);
            }
        }

        /// <summary>
        /// Caches for the printHelp overload that takes cmdLineSyntax, header, options and footer,
        /// with no width and no PrintWriter.
        /// </summary>
        static Delegate cb_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_;
        static IntPtr id_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_;

        static Delegate GetPrintHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Handler()
        {
            if (cb_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ == null)
                cb_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_PrintHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_));
            return cb_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_;
        }

        /// <summary>
        /// Callback for the four-argument form. It converts the strings and options without
        /// ownership and calls the managed overload.
        /// </summary>
        static void n_PrintHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_cmdLineSyntax, IntPtr native_header, IntPtr native_options, IntPtr native_footer)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            string header = JNIEnv.GetString(native_header, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string footer = JNIEnv.GetString(native_footer, JniHandleOwnership.DoNotTransfer);
            formatter.PrintHelp(cmdLineSyntax, header, options, footer);
        }

        /// <summary>
        /// Four-parameter forwarder with no width or PrintWriter argument. Which width and output
        /// the Java method then uses is decided on the Java side.
        /// </summary>
        [Register("printHelp", "(Ljava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;)V", "GetPrintHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Handler")]
        public virtual unsafe void PrintHelp(string cmdLineSyntax, string header, Options options, string footer)
        {
            if (id_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ == IntPtr.Zero)
                id_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "printHelp", "(Ljava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;)V");

            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            IntPtr native_header = JNIEnv.NewString(header);
            IntPtr native_footer = JNIEnv.NewString(footer);
            try
            {
                // Four slots: cmdLineSyntax 0, header 1, options 2, footer 3.
                JValue* args = stackalloc JValue[4];
                args[0] = new JValue(native_cmdLineSyntax);
                args[1] = new JValue(native_header);
                args[2] = new JValue(options);
                args[3] = new JValue(native_footer);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printHelp", "(Ljava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                JNIEnv.DeleteLocalRef(native_header);
                JNIEnv.DeleteLocalRef(native_footer);
                GC.KeepAlive(options);
            }
        }

        /// <summary>
        /// Caches for the five-argument form without width that adds autoUsage.
        /// </summary>
        static Delegate cb_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z;
        static IntPtr id_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z;

        static Delegate GetPrintHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ZHandler()
        {
            if (cb_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z == null)
                cb_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>(n_PrintHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z));
            return cb_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z;
        }

        static void n_PrintHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_cmdLineSyntax, IntPtr native_header, IntPtr native_options, IntPtr native_footer, bool autoUsage)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            string header = JNIEnv.GetString(native_header, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string footer = JNIEnv.GetString(native_footer, JniHandleOwnership.DoNotTransfer);
            formatter.PrintHelp(cmdLineSyntax, header, options, footer, autoUsage);
        }

        /// <summary>
        /// Same as the four-argument forwarder, with autoUsage appended in slot 4.
        /// </summary>
        [Register("printHelp", "(Ljava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;Z)V", "GetPrintHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_ZHandler")]
        public virtual unsafe void PrintHelp(string cmdLineSyntax, string header, Options options, string footer, bool autoUsage)
        {
            if (id_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z == IntPtr.Zero)
                id_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z = JNIEnv.GetMethodID(class_ref, "printHelp", "(Ljava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;Z)V");

            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            IntPtr native_header = JNIEnv.NewString(header);
            IntPtr native_footer = JNIEnv.NewString(footer);
            try
            {
                JValue* args = stackalloc JValue[5];
                args[0] = new JValue(native_cmdLineSyntax);
                args[1] = new JValue(native_header);
                args[2] = new JValue(options);
                args[3] = new JValue(native_footer);
                args[4] = new JValue(autoUsage);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printHelp_Ljava_lang_String_Ljava_lang_String_Lorg_apache_commons_cli_Options_Ljava_lang_String_Z, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printHelp", "(Ljava/lang/String;Ljava/lang/String;Lorg/apache/commons/cli/Options;Ljava/lang/String;Z)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                JNIEnv.DeleteLocalRef(native_header);
                JNIEnv.DeleteLocalRef(native_footer);
                GC.KeepAlive(options);
            }
        }

        /// <summary>
        /// Caches for the shortest printHelp, which takes only cmdLineSyntax and options.
        /// </summary>
        static Delegate cb_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_;
        static IntPtr id_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_;

        static Delegate GetPrintHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Handler()
        {
            if (cb_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_ == null)
                cb_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_PrintHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_));
            return cb_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_;
        }

        static void n_PrintHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_(IntPtr jnienv, IntPtr native__this, IntPtr native_cmdLineSyntax, IntPtr native_options)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            formatter.PrintHelp(cmdLineSyntax, options);
        }

        /// <summary>
        /// Two-parameter forwarder. Only cmdLineSyntax needs a local reference, so finally performs
        /// a single DeleteLocalRef.
        /// </summary>
        [Register("printHelp", "(Ljava/lang/String;Lorg/apache/commons/cli/Options;)V", "GetPrintHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Handler")]
        public virtual unsafe void PrintHelp(string cmdLineSyntax, Options options)
        {
            if (id_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_ == IntPtr.Zero)
                id_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_ = JNIEnv.GetMethodID(class_ref, "printHelp", "(Ljava/lang/String;Lorg/apache/commons/cli/Options;)V");

            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            try
            {
                // Two slots, the string at 0 and options at 1, matching
                // (Ljava/lang/String;Lorg/apache/commons/cli/Options;)V.
                JValue* args = stackalloc JValue[2];
                args[0] = new JValue(native_cmdLineSyntax);
                args[1] = new JValue(options);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printHelp", "(Ljava/lang/String;Lorg/apache/commons/cli/Options;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                GC.KeepAlive(options);
            }
        }

        /// <summary>
        /// Caches for the three-argument form that adds autoUsage.
        /// </summary>
        static Delegate cb_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z;
        static IntPtr id_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z;

        static Delegate GetPrintHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_ZHandler()
        {
            if (cb_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z == null)
                cb_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>(n_PrintHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z));
            return cb_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z;
        }

        static void n_PrintHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_cmdLineSyntax, IntPtr native_options, bool autoUsage)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            formatter.PrintHelp(cmdLineSyntax, options, autoUsage);
        }

        /// <summary>
        /// Adds autoUsage as slot 2, after cmdLineSyntax and options.
        /// </summary>
        [Register("printHelp", "(Ljava/lang/String;Lorg/apache/commons/cli/Options;Z)V", "GetPrintHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_ZHandler")]
        public virtual unsafe void PrintHelp(string cmdLineSyntax, Options options, bool autoUsage)
        {
            if (id_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z == IntPtr.Zero)
                id_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z = JNIEnv.GetMethodID(class_ref, "printHelp", "(Ljava/lang/String;Lorg/apache/commons/cli/Options;Z)V");

            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            try
            {
                JValue* args = stackalloc JValue[3];
                args[0] = new JValue(native_cmdLineSyntax);
                args[1] = new JValue(options);
                args[2] = new JValue(autoUsage);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printHelp_Ljava_lang_String_Lorg_apache_commons_cli_Options_Z, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printHelp", "(Ljava/lang/String;Lorg/apache/commons/cli/Options;Z)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                GC.KeepAlive(options);
            }
        }

        #endregion

        #region PrintOptions

        /// <summary>
        /// Caches for printOptions, descriptor
        /// (Ljava/io/PrintWriter;ILorg/apache/commons/cli/Options;II)V.
        /// </summary>
        static Delegate cb_printOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II;
        static IntPtr id_printOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II;

        static Delegate GetPrintOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_IIHandler()
        {
            if (cb_printOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II == null)
                cb_printOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, IntPtr, int, int>(n_PrintOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II));
            return cb_printOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II;
        }

        /// <summary>
        /// Wraps pw and options without ownership and calls the managed PrintOptions, which may be
        /// an override.
        /// </summary>
        static void n_PrintOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II(IntPtr jnienv, IntPtr native__this, IntPtr native_pw, int width, IntPtr native_options, int leftPad, int descPad)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PrintWriter pw = Java.Lang.Object.GetObject<PrintWriter>(native_pw, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            formatter.PrintOptions(pw, width, options, leftPad, descPad);
        }

        /// <summary>
        /// Forwarder with no string arguments, so it has no local references to free and needs no
        /// try and finally. Its arguments are pw, width, options, leftPad and descPad.
        /// </summary>
        [Register("printOptions", "(Ljava/io/PrintWriter;ILorg/apache/commons/cli/Options;II)V", "GetPrintOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_IIHandler")]
        public virtual unsafe void PrintOptions(PrintWriter pw, int width, Options options, int leftPad, int descPad)
        {
            if (id_printOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II == IntPtr.Zero)
                id_printOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II = JNIEnv.GetMethodID(class_ref, "printOptions", "(Ljava/io/PrintWriter;ILorg/apache/commons/cli/Options;II)V");

            // Five slots: pw 0, width 1, options 2, leftPad 3, descPad 4.
            JValue* args = stackalloc JValue[5];
            args[0] = new JValue(pw);
            args[1] = new JValue(width);
            args[2] = new JValue(options);
            args[3] = new JValue(leftPad);
            args[4] = new JValue(descPad);
            if (GetType() == ThresholdType)
            {
                JNIEnv.CallVoidMethod(Handle, id_printOptions_Ljava_io_PrintWriter_ILorg_apache_commons_cli_Options_II, args);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printOptions", "(Ljava/io/PrintWriter;ILorg/apache/commons/cli/Options;II)V"), args);
            // Keeps both wrappers alive until the nonvirtual call completes, since args holds only
            // their raw handles.
            GC.KeepAlive(pw);
            GC.KeepAlive(options);
        }

        #endregion

        #region PrintUsage

        /// <summary>
        /// Caches for the printUsage overload that takes a PrintWriter, a width and a syntax
        /// string.
        /// </summary>
        static Delegate cb_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_;
        static IntPtr id_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_;

        static Delegate GetPrintUsage_Ljava_io_PrintWriter_ILjava_lang_String_Handler()
        {
            if (cb_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_ == null)
                cb_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, IntPtr>(n_PrintUsage_Ljava_io_PrintWriter_ILjava_lang_String_));
            return cb_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_;
        }

        /// <summary>
        /// Converts pw and cmdLineSyntax without ownership and calls the managed three-argument
        /// PrintUsage.
        /// </summary>
        static void n_PrintUsage_Ljava_io_PrintWriter_ILjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_pw, int width, IntPtr native_cmdLineSyntax)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PrintWriter pw = Java.Lang.Object.GetObject<PrintWriter>(native_pw, JniHandleOwnership.DoNotTransfer);
            string cmdLineSyntax = JNIEnv.GetString(native_cmdLineSyntax, JniHandleOwnership.DoNotTransfer);
            formatter.PrintUsage(pw, width, cmdLineSyntax);
        }

        /// <summary>
        /// Three-parameter forwarder. pw passes by handle, and cmdLineSyntax becomes a temporary
        /// local reference released in finally.
        /// </summary>
        [Register("printUsage", "(Ljava/io/PrintWriter;ILjava/lang/String;)V", "GetPrintUsage_Ljava_io_PrintWriter_ILjava_lang_String_Handler")]
        public virtual unsafe void PrintUsage(PrintWriter pw, int width, string cmdLineSyntax)
        {
            if (id_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_ == IntPtr.Zero)
                id_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "printUsage", "(Ljava/io/PrintWriter;ILjava/lang/String;)V");

            IntPtr native_cmdLineSyntax = JNIEnv.NewString(cmdLineSyntax);
            try
            {
                JValue* args = stackalloc JValue[3];
                args[0] = new JValue(pw);
                args[1] = new JValue(width);
                args[2] = new JValue(native_cmdLineSyntax);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printUsage", "(Ljava/io/PrintWriter;ILjava/lang/String;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cmdLineSyntax);
                GC.KeepAlive(pw);
            }
        }

        /// <summary>
        /// Caches for the printUsage overload that also takes Options.
        /// </summary>
        static Delegate cb_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_;
        static IntPtr id_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_;

        static Delegate GetPrintUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_Handler()
        {
            if (cb_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_ == null)
                cb_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>(n_PrintUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_));
            return cb_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_;
        }

        /// <summary>
        /// Converts pw, app and options without ownership and calls the managed four-argument
        /// PrintUsage.
        /// </summary>
        static void n_PrintUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_(IntPtr jnienv, IntPtr native__this, IntPtr native_pw, int width, IntPtr native_app, IntPtr native_options)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PrintWriter pw = Java.Lang.Object.GetObject<PrintWriter>(native_pw, JniHandleOwnership.DoNotTransfer);
            string app = JNIEnv.GetString(native_app, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            formatter.PrintUsage(pw, width, app, options);
        }

        /// <summary>
        /// Four-parameter forwarder. Both printUsage overloads share the Java name and differ only
        /// in descriptor, which is why each has its own cached method ID.
        /// </summary>
        [Register("printUsage", "(Ljava/io/PrintWriter;ILjava/lang/String;Lorg/apache/commons/cli/Options;)V", "GetPrintUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_Handler")]
        public virtual unsafe void PrintUsage(PrintWriter pw, int width, string app, Options options)
        {
            if (id_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_ == IntPtr.Zero)
                id_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_ = JNIEnv.GetMethodID(class_ref, "printUsage", "(Ljava/io/PrintWriter;ILjava/lang/String;Lorg/apache/commons/cli/Options;)V");

            IntPtr native_app = JNIEnv.NewString(app);
            try
            {
                // Four slots: pw 0, width 1, app 2, options 3.
                JValue* args = stackalloc JValue[4];
                args[0] = new JValue(pw);
                args[1] = new JValue(width);
                args[2] = new JValue(native_app);
                args[3] = new JValue(options);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printUsage_Ljava_io_PrintWriter_ILjava_lang_String_Lorg_apache_commons_cli_Options_, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printUsage", "(Ljava/io/PrintWriter;ILjava/lang/String;Lorg/apache/commons/cli/Options;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_app);
                GC.KeepAlive(pw);
                GC.KeepAlive(options);
            }
        }

        #endregion

        #region PrintWrapped

        /// <summary>
        /// Caches for the printWrapped overload with two int arguments, width and nextLineTabStop.
        /// </summary>
        static Delegate cb_printWrapped_Ljava_io_PrintWriter_IILjava_lang_String_;
        static IntPtr id_printWrapped_Ljava_io_PrintWriter_IILjava_lang_String_;

        static Delegate GetPrintWrapped_Ljava_io_PrintWriter_IILjava_lang_String_Handler()
        {
            if (cb_printWrapped_Ljava_io_PrintWriter_IILjava_lang_String_ == null)
                cb_printWrapped_Ljava_io_PrintWriter_IILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, int, IntPtr>(n_PrintWrapped_Ljava_io_PrintWriter_IILjava_lang_String_));
            return cb_printWrapped_Ljava_io_PrintWriter_IILjava_lang_String_;
        }

        /// <summary>
        /// Callback for the four-argument printWrapped. The two ints arrive by value, while pw and
        /// text are converted without ownership.
        /// </summary>
        static void n_PrintWrapped_Ljava_io_PrintWriter_IILjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_pw, int width, int nextLineTabStop, IntPtr native_text)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PrintWriter pw = Java.Lang.Object.GetObject<PrintWriter>(native_pw, JniHandleOwnership.DoNotTransfer);
            string text = JNIEnv.GetString(native_text, JniHandleOwnership.DoNotTransfer);
            formatter.PrintWrapped(pw, width, nextLineTabStop, text);
        }

        /// <summary>
        /// Four-parameter forwarder taking pw, width, nextLineTabStop and text, with text as the
        /// only temporary local reference.
        /// </summary>
        [Register("printWrapped", "(Ljava/io/PrintWriter;IILjava/lang/String;)V", "GetPrintWrapped_Ljava_io_PrintWriter_IILjava_lang_String_Handler")]
        public virtual unsafe void PrintWrapped(PrintWriter pw, int width, int nextLineTabStop, string text)
        {
            if (id_printWrapped_Ljava_io_PrintWriter_IILjava_lang_String_ == IntPtr.Zero)
                id_printWrapped_Ljava_io_PrintWriter_IILjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "printWrapped", "(Ljava/io/PrintWriter;IILjava/lang/String;)V");

            IntPtr native_text = JNIEnv.NewString(text);
            try
            {
                // Slot order is pw 0, width 1, nextLineTabStop 2, text 3. The two ints are
                // adjacent, so only this code keeps them in the right order.
                JValue* args = stackalloc JValue[4];
                args[0] = new JValue(pw);
                args[1] = new JValue(width);
                args[2] = new JValue(nextLineTabStop);
                args[3] = new JValue(native_text);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printWrapped_Ljava_io_PrintWriter_IILjava_lang_String_, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printWrapped", "(Ljava/io/PrintWriter;IILjava/lang/String;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_text);
                GC.KeepAlive(pw);
            }
        }

        /// <summary>
        /// Caches for the three-argument printWrapped, which has no nextLineTabStop.
        /// </summary>
        static Delegate cb_printWrapped_Ljava_io_PrintWriter_ILjava_lang_String_;
        static IntPtr id_printWrapped_Ljava_io_PrintWriter_ILjava_lang_String_;

        static Delegate GetPrintWrapped_Ljava_io_PrintWriter_ILjava_lang_String_Handler()
        {
            if (cb_printWrapped_Ljava_io_PrintWriter_ILjava_lang_String_ == null)
                cb_printWrapped_Ljava_io_PrintWriter_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, IntPtr>(n_PrintWrapped_Ljava_io_PrintWriter_ILjava_lang_String_));
            return cb_printWrapped_Ljava_io_PrintWriter_ILjava_lang_String_;
        }

        static void n_PrintWrapped_Ljava_io_PrintWriter_ILjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_pw, int width, IntPtr native_text)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            PrintWriter pw = Java.Lang.Object.GetObject<PrintWriter>(native_pw, JniHandleOwnership.DoNotTransfer);
            string text = JNIEnv.GetString(native_text, JniHandleOwnership.DoNotTransfer);
            formatter.PrintWrapped(pw, width, text);
        }

        /// <summary>
        /// Three-parameter forwarder. It shares its Java name with the overload above but has
        /// descriptor (Ljava/io/PrintWriter;ILjava/lang/String;)V, so it resolves to a different
        /// method ID.
        /// </summary>
        [Register("printWrapped", "(Ljava/io/PrintWriter;ILjava/lang/String;)V", "GetPrintWrapped_Ljava_io_PrintWriter_ILjava_lang_String_Handler")]
        public virtual unsafe void PrintWrapped(PrintWriter pw, int width, string text)
        {
            if (id_printWrapped_Ljava_io_PrintWriter_ILjava_lang_String_ == IntPtr.Zero)
                id_printWrapped_Ljava_io_PrintWriter_ILjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "printWrapped", "(Ljava/io/PrintWriter;ILjava/lang/String;)V");

            IntPtr native_text = JNIEnv.NewString(text);
            try
            {
                JValue* args = stackalloc JValue[3];
                args[0] = new JValue(pw);
                args[1] = new JValue(width);
                args[2] = new JValue(native_text);
                if (GetType() == ThresholdType)
                    JNIEnv.CallVoidMethod(Handle, id_printWrapped_Ljava_io_PrintWriter_ILjava_lang_String_, args);
                else
                    JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "printWrapped", "(Ljava/io/PrintWriter;ILjava/lang/String;)V"), args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_text);
                GC.KeepAlive(pw);
            }
        }

        #endregion

        #region RenderOptions

        /// <summary>
        /// Caches for the protected renderOptions, which takes a StringBuffer and returns one.
        /// </summary>
        static Delegate cb_renderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II;
        static IntPtr id_renderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II;

        static Delegate GetRenderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_IIHandler()
        {
            if (cb_renderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II == null)
                cb_renderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, int, IntPtr, int, int, IntPtr>(n_RenderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II));
            return cb_renderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II;
        }

        /// <summary>
        /// Returns the override's StringBuffer to Java as a new local reference made by
        /// ToLocalJniHandle.
        /// </summary>
        static IntPtr n_RenderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II(IntPtr jnienv, IntPtr native__this, IntPtr native_sb, int width, IntPtr native_options, int leftPad, int descPad)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            StringBuffer sb = Java.Lang.Object.GetObject<StringBuffer>(native_sb, JniHandleOwnership.DoNotTransfer);
            Options options = Java.Lang.Object.GetObject<Options>(native_options, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(formatter.RenderOptions(sb, width, options, leftPad, descPad));
        }

        /// <summary>
        /// Protected virtual forwarder. The returned Java StringBuffer is wrapped with
        /// TransferLocalRef, so the resulting wrapper owns that reference.
        /// </summary>
        [Register("renderOptions", "(Ljava/lang/StringBuffer;ILorg/apache/commons/cli/Options;II)Ljava/lang/StringBuffer;", "GetRenderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_IIHandler")]
        protected virtual unsafe StringBuffer RenderOptions(StringBuffer sb, int width, Options options, int leftPad, int descPad)
        {
            if (id_renderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II == IntPtr.Zero)
                id_renderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II = JNIEnv.GetMethodID(class_ref, "renderOptions", "(Ljava/lang/StringBuffer;ILorg/apache/commons/cli/Options;II)Ljava/lang/StringBuffer;");

            // Five slots: sb 0, width 1, options 2, leftPad 3, descPad 4.
            JValue* args = stackalloc JValue[5];
            args[0] = new JValue(sb);
            args[1] = new JValue(width);
            args[2] = new JValue(options);
            args[3] = new JValue(leftPad);
            args[4] = new JValue(descPad);
            // Declared before the branch, so the KeepAlive calls below run on both paths before
            // the result is returned.
            StringBuffer result;
            if (GetType() == ThresholdType)
                result = Java.Lang.Object.GetObject<StringBuffer>(JNIEnv.CallObjectMethod(Handle, id_renderOptions_Ljava_lang_StringBuffer_ILorg_apache_commons_cli_Options_II, args), JniHandleOwnership.TransferLocalRef);
            else
                result = Java.Lang.Object.GetObject<StringBuffer>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "renderOptions", "(Ljava/lang/StringBuffer;ILorg/apache/commons/cli/Options;II)Ljava/lang/StringBuffer;"), args), JniHandleOwnership.TransferLocalRef);
            // sb and options went into args as raw handles; keeping them alive until here covers
            // both the virtual and the nonvirtual call.
            GC.KeepAlive(sb);
            GC.KeepAlive(options);
            return result;
        }

        #endregion

        #region RenderWrappedText

        /// <summary>
        /// Caches for the protected renderWrappedText, descriptor
        /// (Ljava/lang/StringBuffer;IILjava/lang/String;)Ljava/lang/StringBuffer;.
        /// </summary>
        static Delegate cb_renderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_;
        static IntPtr id_renderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_;

        static Delegate GetRenderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_Handler()
        {
            if (cb_renderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_ == null)
                cb_renderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, int, int, IntPtr, IntPtr>(n_RenderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_));
            return cb_renderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_;
        }

        /// <summary>
        /// Callback that converts sb and text without ownership, calls the managed
        /// RenderWrappedText and returns its result as a new local reference.
        /// </summary>
        static IntPtr n_RenderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_sb, int width, int nextLineTabStop, IntPtr native_text)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            StringBuffer sb = Java.Lang.Object.GetObject<StringBuffer>(native_sb, JniHandleOwnership.DoNotTransfer);
            string text = JNIEnv.GetString(native_text, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(formatter.RenderWrappedText(sb, width, nextLineTabStop, text));
        }

        /// <summary>
        /// Protected virtual forwarder. text becomes a local reference freed in finally, while sb
        /// is passed by its handle and kept alive after the call.
        /// </summary>
        [Register("renderWrappedText", "(Ljava/lang/StringBuffer;IILjava/lang/String;)Ljava/lang/StringBuffer;", "GetRenderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_Handler")]
        protected virtual unsafe StringBuffer RenderWrappedText(StringBuffer sb, int width, int nextLineTabStop, string text)
        {
            if (id_renderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_ == IntPtr.Zero)
                id_renderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "renderWrappedText", "(Ljava/lang/StringBuffer;IILjava/lang/String;)Ljava/lang/StringBuffer;");

            IntPtr native_text = JNIEnv.NewString(text);
            // Declared outside the try so that it can be returned after finally has deleted
            // native_text.
            StringBuffer result;
            try
            {
                JValue* args = stackalloc JValue[4];
                args[0] = new JValue(sb);
                args[1] = new JValue(width);
                args[2] = new JValue(nextLineTabStop);
                args[3] = new JValue(native_text);
                if (GetType() == ThresholdType)
                    result = Java.Lang.Object.GetObject<StringBuffer>(JNIEnv.CallObjectMethod(Handle, id_renderWrappedText_Ljava_lang_StringBuffer_IILjava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
                else
                    result = Java.Lang.Object.GetObject<StringBuffer>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "renderWrappedText", "(Ljava/lang/StringBuffer;IILjava/lang/String;)Ljava/lang/StringBuffer;"), args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_text);
            }
            // Runs after finally, keeping sb's wrapper alive until both the call and the text
            // cleanup have completed.
            GC.KeepAlive(sb);
            return result;
        }

        #endregion

        #region Rtrim

        /// <summary>
        /// Caches for the protected rtrim, which takes one String and returns one String.
        /// </summary>
        static Delegate cb_rtrim_Ljava_lang_String_;
        static IntPtr id_rtrim_Ljava_lang_String_;

        static Delegate GetRtrim_Ljava_lang_String_Handler()
        {
            if (cb_rtrim_Ljava_lang_String_ == null)
                cb_rtrim_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_Rtrim_Ljava_lang_String_));
            return cb_rtrim_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts s without ownership, calls the managed Rtrim and returns its result as a new
        /// Java string.
        /// </summary>
        static IntPtr n_Rtrim_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_s)
        {
            HelpFormatter formatter = Java.Lang.Object.GetObject<HelpFormatter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string s = JNIEnv.GetString(native_s, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(formatter.Rtrim(s));
        }

        /// <summary>
        /// Protected virtual forwarder. s becomes a temporary local reference, and the returned
        /// Java string is copied into a managed string whose reference GetString then deletes.
        /// </summary>
        [Register("rtrim", "(Ljava/lang/String;)Ljava/lang/String;", "GetRtrim_Ljava_lang_String_Handler")]
        protected virtual unsafe string Rtrim(string s)
        {
            if (id_rtrim_Ljava_lang_String_ == IntPtr.Zero)
                id_rtrim_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "rtrim", "(Ljava/lang/String;)Ljava/lang/String;");

            IntPtr native_s = JNIEnv.NewString(s);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_s);
                // Both returns sit inside try, so native_s is deleted after the result has been
                // read on either path.
                if (GetType() == ThresholdType)
                    return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_rtrim_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "rtrim", "(Ljava/lang/String;)Ljava/lang/String;"), args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_s);
            }
        }

        #endregion
    }
}
