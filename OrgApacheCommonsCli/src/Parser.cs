/*
 * Exposes the Java class org.apache.commons.cli.Parser to C# as an abstract managed peer: each
 * property and method forwards to the Java object through JNI, and Java can call back into C#
 * overrides. An outbound call looks up a JNI field or method ID once, keeps it in a static field,
 * packs its arguments into a stack-allocated JValue block, then makes either a virtual call or a
 * nonvirtual call bound to ThresholdClass. Inbound calls arrive through the static n_ methods,
 * whose delegates are built on first request by the Get...Handler methods named in each Register
 * attribute; they rewrap the raw handles and invoke the managed virtual member. String arrays
 * cross as copies, so after each call the Parse overloads and the array-taking callbacks write a
 * non-null array's contents back. The cached IDs and the class handle are static state shared by
 * every instance and filled on first use.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Org.Apache.Commons.Cli
{
    /// <summary>
    /// <para>Base for <see cref="T:Org.Apache.Commons.Cli.ICommandLineParser" /> implementations. <see cref="T:Org.Apache.Commons.Cli.Parser" /> may  be
    /// extended to implement a particular command line parsing  technique.<br />
    /// In general, the parser should be used as demonstrated by the following code:<br />
    /// <br /><pre><c>try {<br />  Commandline cl = Parser.parse(options, args, properties);<br />} catch(Exception e) {<br />  System.err.println("Parsing failed.  Reason: " + e.getMessage());<br />}
    /// </c></pre>
    /// </para>
    /// </summary>
    [global::System.Obsolete("This class is obsoleted in this android platform")]
    [global::Android.Runtime.Register("org/apache/commons/cli/Parser", DoNotGenerateAcw = true)]
    public abstract class Parser : Java.Lang.Object, global::Org.Apache.Commons.Cli.ICommandLineParser
    {
        #region Properties

        /// <summary>
        /// Cached JNI field ID for the Java field cmd; it starts as IntPtr.Zero, is filled by
        /// whichever Cmd accessor runs first, and is then reused by every instance.
        /// </summary>
        static IntPtr cmd_jfieldId;

        /// <summary>
        /// Reads and writes the Java instance field cmd directly through JNI field access rather
        /// than through a Java method, so no getter or setter override sits between this property
        /// and the stored CommandLine.
        /// </summary>
        [global::Android.Runtime.Register("cmd")]
        protected global::Org.Apache.Commons.Cli.CommandLine Cmd
        {
            get
            {
                // The descriptor must match the Java field's declared type, CommandLine, for
                // GetFieldID to find the field.
                if (cmd_jfieldId == IntPtr.Zero)
                    cmd_jfieldId = global::Android.Runtime.JNIEnv.GetFieldID(class_ref, "cmd", "Lorg/apache/commons/cli/CommandLine;");
                // GetObjectField returns a new local reference to the stored CommandLine, or zero
                // when the field holds null.
                IntPtr __ret = global::Android.Runtime.JNIEnv.GetObjectField(((global::Java.Lang.Object)this).Handle, cmd_jfieldId);
                // TransferLocalRef hands that local reference to GetObject, so this getter does
                // not release it itself.
                return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(__ret, JniHandleOwnership.TransferLocalRef);
            }

            set
            {
                if (cmd_jfieldId == IntPtr.Zero)
                    cmd_jfieldId = global::Android.Runtime.JNIEnv.GetFieldID(class_ref, "cmd", "Lorg/apache/commons/cli/CommandLine;");
                // A fresh local reference is made for the value so SetField receives a handle that
                // this accessor owns and can free.
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    // Writes the handle straight into the Java field; a null value stores a Java
                    // null.
                    global::Android.Runtime.JNIEnv.SetField(((global::Java.Lang.Object)this).Handle, cmd_jfieldId, native_value);
                }
                finally
                {
                    // The finally block frees the local reference even when SetField throws, so
                    // repeated writes do not pile up references in the JNI local reference table.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Java class handle for org/apache/commons/cli/Parser, reached through class_ref and used
        /// by every ID lookup in this class.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref
        {
            get
            {
                // java_class_handle is passed by reference so FindClass can keep the found class
                // there for later calls.
                return global::Android.Runtime.JNIEnv.FindClass("org/apache/commons/cli/Parser", ref java_class_handle);
            }
        }

        /// <summary>
        /// The Java class whose own implementation nonvirtual calls invoke whenever the runtime
        /// type differs from ThresholdType.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        /// <summary>
        /// Compared with the runtime type before every outbound call to choose between virtual and
        /// nonvirtual dispatch; a subclass that overrides this changes which branch its calls take.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return typeof(Parser); }
        }

        /// <summary>
        /// Wraps an existing Java object handle; transfer says whether this wrapper takes over the
        /// reference it was given or leaves it with the caller.
        /// </summary>
        protected Parser(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Cached ID of the Java no-argument constructor, used only on the branch that creates an
        /// instance of the exact Parser type.
        /// </summary>
        static IntPtr id_ctor;
        /// <summary>
        /// The base call binds no Java object (IntPtr.Zero with DoNotTransfer); the body creates
        /// one unless a handle is already present.
        /// </summary>
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public Parser() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means a Java object is already bound to this instance, so creating
            // a second one would orphan it.
            if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
                return;

            // For a managed subclass the Java instance is created from the subclass's own type
            // with the ()V signature, so the Java object matches the subclass rather than bare
            // Parser.
            if (((object)this).GetType() != typeof(Parser))
            {
                // Allocation and constructor call are split: SetHandle binds the new handle before
                // FinishCreateInstance runs the Java constructor, so the managed object already
                // has its handle during that constructor.
                SetHandle(
                    global::Android.Runtime.JNIEnv.StartCreateInstance(((object)this).GetType(), "()V", global::System.Array.Empty<JValue>()),
                    JniHandleOwnership.TransferLocalRef);
                global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V", global::System.Array.Empty<JValue>());
                return;
            }

            // Looked up once and kept for every later construction of the exact type.
            if (id_ctor == IntPtr.Zero)
                id_ctor = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "<init>", "()V");
            SetHandle(
                global::Android.Runtime.JNIEnv.StartCreateInstance(class_ref, id_ctor, global::System.Array.Empty<JValue>()),
                JniHandleOwnership.TransferLocalRef);
            // Same two-step create as the subclass branch, but using class_ref and the cached
            // id_ctor instead of a lookup by managed type.
            global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, class_ref, id_ctor, global::System.Array.Empty<JValue>());
        }

        static Delegate cb_getOptions;
        /// <summary>
        /// Builds the callback delegate for getOptions on first request and caches it in
        /// cb_getOptions; the Register attribute on the Options getter names this method so the
        /// runtime can find it.
        /// </summary>
        static Delegate GetGetOptionsHandler()
        {
            if (cb_getOptions == null)
                cb_getOptions = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetOptions);
            return cb_getOptions;
        }

        /// <summary>
        /// Entry point when Java calls getOptions and the call is routed to managed code; it finds
        /// the managed peer and returns the managed property's result to Java.
        /// </summary>
        static IntPtr n_GetOptions(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because the receiver reference belongs to the Java caller's frame and
            // must not be released by the wrapper.
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle produces a local reference that Java receives as the return value.
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Options);
        }

        static Delegate cb_setOptions_Lorg_apache_commons_cli_Options_;
        /// <summary>
        /// Same lazy, cached delegate pattern as GetGetOptionsHandler, for the setOptions callback.
        /// </summary>
        static Delegate GetSetOptions_Lorg_apache_commons_cli_Options_Handler()
        {
            if (cb_setOptions_Lorg_apache_commons_cli_Options_ == null)
                cb_setOptions_Lorg_apache_commons_cli_Options_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetOptions_Lorg_apache_commons_cli_Options_);
            return cb_setOptions_Lorg_apache_commons_cli_Options_;
        }

        /// <summary>
        /// Rewraps the incoming Options without taking ownership and sends it through the managed
        /// setter, so an override of the Options setter sees assignments made from Java.
        /// </summary>
        static void n_SetOptions_Lorg_apache_commons_cli_Options_(IntPtr jnienv, IntPtr native__this, IntPtr native_options)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options>(native_options, JniHandleOwnership.DoNotTransfer);
            __this.Options = options;
        }

        /// <summary>
        /// Getter and setter IDs are cached separately because they identify two distinct Java
        /// methods.
        /// </summary>
        static IntPtr id_getOptions;
        static IntPtr id_setOptions_Lorg_apache_commons_cli_Options_;
        /// <summary>
        /// Virtual so subclasses can override it; Java calls to getOptions and setOptions reach
        /// such overrides through the two n_ callbacks above.
        /// </summary>
        protected virtual unsafe global::Org.Apache.Commons.Cli.Options Options
        {
            [global::Android.Runtime.Register("getOptions", "()Lorg/apache/commons/cli/Options;", "GetGetOptionsHandler")] get
            {
                // The method ID is resolved against class_ref once and reused on the exact-type
                // branch.
                if (id_getOptions == IntPtr.Zero)
                    id_getOptions = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "getOptions", "()Lorg/apache/commons/cli/Options;");
                // An exact type match makes an ordinary virtual JNI call; otherwise
                // CallNonvirtualObjectMethod runs ThresholdClass's own getOptions, so a managed
                // override that calls base.Options does not dispatch back into itself. The
                // nonvirtual branch looks up its method ID on every call and does not store it.
                if (((object)this).GetType() == ThresholdType)
                    return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options>(global::Android.Runtime.JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_getOptions), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options>(global::Android.Runtime.JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "getOptions", "()Lorg/apache/commons/cli/Options;")), JniHandleOwnership.TransferLocalRef);
            }

            [global::Android.Runtime.Register("setOptions", "(Lorg/apache/commons/cli/Options;)V", "GetSetOptions_Lorg_apache_commons_cli_Options_Handler")] set
            {
                // Cached separately from id_getOptions and filled on the first assignment.
                if (id_setOptions_Lorg_apache_commons_cli_Options_ == IntPtr.Zero)
                    id_setOptions_Lorg_apache_commons_cli_Options_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "setOptions", "(Lorg/apache/commons/cli/Options;)V");
                // One stack slot carries the Options argument; the block lives only until this
                // accessor returns, which covers the synchronous JNI call.
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
                __args[0] = new Android.Runtime.JValue(value);
                // Same exact-type test as the getter, choosing CallVoidMethod or the nonvirtual
                // call on ThresholdClass.
                if (((object)this).GetType() == ThresholdType)
                    global::Android.Runtime.JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_setOptions_Lorg_apache_commons_cli_Options_, __args);
                else
                    global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "setOptions", "(Lorg/apache/commons/cli/Options;)V"), __args);
            }
        }

        static Delegate cb_getRequiredOptions;
        /// <summary>
        /// Creates and caches the delegate that lets Java's getRequiredOptions reach a managed
        /// override of RequiredOptions.
        /// </summary>
        static Delegate GetGetRequiredOptionsHandler()
        {
            if (cb_getRequiredOptions == null)
                cb_getRequiredOptions = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetRequiredOptions);
            return cb_getRequiredOptions;
        }

        /// <summary>
        /// Inbound path for getRequiredOptions: finds the managed peer, reads its RequiredOptions
        /// and hands Java a list handle.
        /// </summary>
        static IntPtr n_GetRequiredOptions(IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // JavaList.ToLocalJniHandle is used because the Java return type is java.util.List, so
            // the managed IList must become a Java list reference.
            return global::Android.Runtime.JavaList.ToLocalJniHandle(__this.RequiredOptions);
        }

        /// <summary>
        /// Cached ID for getRequiredOptions, resolved against class_ref on first use.
        /// </summary>
        static IntPtr id_getRequiredOptions;
        /// <summary>
        /// Only a getter is bound, so neither managed nor Java code can replace the list through
        /// this property.
        /// </summary>
        protected virtual global::System.Collections.IList RequiredOptions
        {
            [global::Android.Runtime.Register("getRequiredOptions", "()Ljava/util/List;", "GetGetRequiredOptionsHandler")] get
            {
                if (id_getRequiredOptions == IntPtr.Zero)
                    id_getRequiredOptions = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "getRequiredOptions", "()Ljava/util/List;");
                // JavaList.FromJniHandle wraps the returned java.util.List as a managed IList and
                // takes over the local reference through TransferLocalRef.
                if (((object)this).GetType() == ThresholdType)
                    return global::Android.Runtime.JavaList.FromJniHandle(global::Android.Runtime.JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_getRequiredOptions), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Android.Runtime.JavaList.FromJniHandle(global::Android.Runtime.JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "getRequiredOptions", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
            }
        }
        #endregion

        #region Methods

        static Delegate cb_checkRequiredOptions;
        /// <summary>
        /// Creates and caches the delegate for the checkRequiredOptions callback on first request.
        /// </summary>
        static Delegate GetCheckRequiredOptionsHandler()
        {
            if (cb_checkRequiredOptions == null)
                cb_checkRequiredOptions = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_CheckRequiredOptions);
            return cb_checkRequiredOptions;
        }

        /// <summary>
        /// Lets a Java call to checkRequiredOptions reach a managed override of
        /// CheckRequiredOptions.
        /// </summary>
        static void n_CheckRequiredOptions(IntPtr jnienv, IntPtr native__this)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.CheckRequiredOptions();
        }

        static IntPtr id_checkRequiredOptions;
        /// <summary>
        /// Takes no arguments, so no JValue block is built; dispatch follows the same exact-type
        /// test used throughout this class.
        /// </summary>
        [global::Android.Runtime.Register("checkRequiredOptions", "()V", "GetCheckRequiredOptionsHandler")]
        protected virtual void CheckRequiredOptions()
        {
            if (id_checkRequiredOptions == IntPtr.Zero)
                id_checkRequiredOptions = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "checkRequiredOptions", "()V");
            // Nonvirtual dispatch runs ThresholdClass's checkRequiredOptions directly; any Java
            // exception it raises comes back through the JNI call.
            if (((object)this).GetType() == ThresholdType)
                global::Android.Runtime.JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_checkRequiredOptions);
            else
                global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "checkRequiredOptions", "()V"));
        }

        static Delegate cb_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        /// <summary>
        /// Flatten is abstract here, so this delegate and its callback are the path by which Java
        /// reaches a managed subclass's implementation.
        /// </summary>
        static Delegate GetFlatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler()
        {
            if (cb_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z == null)
                cb_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>)n_Flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z);
            return cb_flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        }

        /// <summary>
        /// Converts Java arguments to managed ones, calls the subclass's Flatten, builds a new Java
        /// array from its result, then writes any edits to p1 back into the caller's Java array.
        /// </summary>
        static IntPtr n_Flatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options p0 = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options>(native_p0, JniHandleOwnership.DoNotTransfer);
            // GetArray gives a managed string[] holding the Java array's elements; edits made by
            // Flatten stay in that array until CopyArray below.
            string[] p1 = (string[])global::Android.Runtime.JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(string));
            // NewArray turns the returned string[] into a new Java array that becomes the
            // callback's return value.
            IntPtr __ret = global::Android.Runtime.JNIEnv.NewArray(__this.Flatten(p0, p1, p2));
            // Skipped when Java passed a null array, since there is then no managed copy to write
            // back.
            if (p1 != null)
                global::Android.Runtime.JNIEnv.CopyArray(p1, native_p1);
            return __ret;
        }

        /// <summary>
        /// Subclasses must implement this; its Java signature takes Options, a string array and a
        /// boolean and returns a string array, and Java reaches the managed body only through
        /// n_Flatten.
        /// </summary>
        [global::Android.Runtime.Register("flatten", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)[Ljava/lang/String;", "GetFlatten_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler")]
        protected abstract unsafe string[] Flatten(global::Org.Apache.Commons.Cli.Options p0, string[] p1, bool p2);
        #endregion
        static Delegate cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_;
        #pragma warning disable 1591
        /// <summary>
        /// Creates and caches the delegate for the two-argument parse callback.
        /// </summary>
        static Delegate GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Handler()
        {
            if (cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ == null)
                cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_);
            return cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_;
        }

        /// <summary>
        /// Inbound path for the two-argument parse: rewraps options and arguments, calls the
        /// managed Parse, and returns its CommandLine as a local reference.
        /// </summary>
        static IntPtr n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options>(native_options, JniHandleOwnership.DoNotTransfer);
            // The Java string array is turned into a managed string[] so an override can read and
            // change it.
            string[] arguments = (string[])global::Android.Runtime.JNIEnv.GetArray(native_arguments, JniHandleOwnership.DoNotTransfer, typeof(string));
            IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Parse(options, arguments));
            // Writes the managed array back into the Java array, so any change an override makes
            // to arguments is visible to the Java caller.
            if (arguments != null)
                global::Android.Runtime.JNIEnv.CopyArray(arguments, native_arguments);
            return __ret;
        }

        /// <summary>
        /// Cached ID for the two-argument parse overload.
        /// </summary>
        static IntPtr id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_;
            /// <summary>
            /// Outbound two-argument parse: arguments are copied into a new Java string array, the
            /// Java method runs, and the array contents are copied back afterwards.
            /// </summary>
            [global::Android.Runtime.Register("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Handler")]
        public virtual unsafe global::Org.Apache.Commons.Cli.CommandLine Parse(global::Org.Apache.Commons.Cli.Options options, string[] arguments)
        {
            if (id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ == IntPtr.Zero)
                id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine;");
            // NewArray makes a Java copy of arguments; this local reference belongs to this method
            // and is released in the finally block.
            IntPtr native_arguments = global::Android.Runtime.JNIEnv.NewArray(arguments);
            try
            {
                // Two slots, the Options wrapper and the Java array handle, in the order of the
                // Java signature.
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[2];
                __args[0] = new JValue(options);
                __args[1] = new JValue(native_arguments);
                global::Org.Apache.Commons.Cli.CommandLine __retval;
                // Exact-type match calls parse virtually; otherwise ThresholdClass's parse runs
                // nonvirtually, and TransferLocalRef lets GetObject take over the returned
                // CommandLine reference.
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(global::Android.Runtime.JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(global::Android.Runtime.JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine;"), __args), JniHandleOwnership.TransferLocalRef);
                return __retval;
            }
            finally
            {
                // Copy-back and release happen only for a non-null arguments array.
                if (arguments != null)
                {
                    // Because it sits in finally, this copy also runs when the Java call throws,
                    // so the managed array receives the Java array's contents as they stood.
                    global::Android.Runtime.JNIEnv.CopyArray(native_arguments, arguments);
                    // Deleted only after CopyArray, which still needs the handle to read from.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_arguments);
                }
            }
        }
        static Delegate cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        /// <summary>
        /// Creates and caches the delegate for the parse overload that also takes stopAtNonOption.
        /// </summary>
        static Delegate GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler()
        {
            if (cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z == null)
                cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>)n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z);
            return cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        }

        /// <summary>
        /// Same inbound steps as the two-argument callback; stopAtNonOption arrives as a plain bool
        /// and is passed through unchanged.
        /// </summary>
        static IntPtr n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments, bool stopAtNonOption)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string[] arguments = (string[])global::Android.Runtime.JNIEnv.GetArray(native_arguments, JniHandleOwnership.DoNotTransfer, typeof(string));
            IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Parse(options, arguments, stopAtNonOption));
            if (arguments != null)
                global::Android.Runtime.JNIEnv.CopyArray(arguments, native_arguments);
            return __ret;
        }

        /// <summary>
        /// Cached ID for the parse overload with a trailing boolean.
        /// </summary>
        static IntPtr id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z;
        /// <summary>
        /// Same marshaling as the two-argument overload plus a third slot for stopAtNonOption.
        /// </summary>
        [global::Android.Runtime.Register("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler")]
        public virtual unsafe global::Org.Apache.Commons.Cli.CommandLine Parse(global::Org.Apache.Commons.Cli.Options options, string[] arguments, bool stopAtNonOption)
        {
            if (id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z == IntPtr.Zero)
                id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)Lorg/apache/commons/cli/CommandLine;");
            // The Java copy of arguments is released in the finally block below.
            IntPtr native_arguments = global::Android.Runtime.JNIEnv.NewArray(arguments);
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[3];
                __args[0] = new JValue(options);
                __args[1] = new JValue(native_arguments);
                // The bool becomes a JNI boolean value and, unlike the array, needs no reference
                // cleanup.
                __args[2] = new JValue(stopAtNonOption);
                global::Org.Apache.Commons.Cli.CommandLine __retval;
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(global::Android.Runtime.JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(global::Android.Runtime.JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)Lorg/apache/commons/cli/CommandLine;"), __args), JniHandleOwnership.TransferLocalRef);
                return __retval;
            }
            finally
            {
                // As in the two-argument overload, the copy-back and release run only for a
                // non-null array and also after an exception.
                if (arguments != null)
                {
                    global::Android.Runtime.JNIEnv.CopyArray(native_arguments, arguments);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_arguments);
                }
            }
        }
        static Delegate cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_;
        /// <summary>
        /// Creates and caches the delegate for the parse overload that takes Properties.
        /// </summary>
        static Delegate GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Handler()
        {
            if (cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ == null)
                cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_);
            return cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_;
        }

        /// <summary>
        /// Inbound path for parse with Properties: rewraps the three arguments, calls the managed
        /// overload, and copies the array back.
        /// </summary>
        static IntPtr n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_(IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments, IntPtr native_properties)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string[] arguments = (string[])global::Android.Runtime.JNIEnv.GetArray(native_arguments, JniHandleOwnership.DoNotTransfer, typeof(string));
            // The Properties reference is wrapped without taking ownership; it remains the
            // caller's reference.
            global::Java.Util.Properties properties = global::Java.Lang.Object.GetObject<global::Java.Util.Properties>(native_properties, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Parse(options, arguments, properties));
            if (arguments != null)
                global::Android.Runtime.JNIEnv.CopyArray(arguments, native_arguments);
            return __ret;
        }
#pragma warning restore 1591

        /// <summary>
        /// Cached ID for the parse overload taking Options, String[] and Properties.
        /// </summary>
        static IntPtr id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_;
        // Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Parser']/method[@name='parse' and count(parameter)=3 and parameter[1][@type='org.apache.commons.cli.Options'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='java.util.Properties']"
        [global::Android.Runtime.Register("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Handler")]
        public virtual unsafe global::Org.Apache.Commons.Cli.CommandLine Parse(global::Org.Apache.Commons.Cli.Options options, string[] arguments, global::Java.Util.Properties properties)
        {
            // Resolved once against class_ref and reused on the exact-type branch.
            if (id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ == IntPtr.Zero)
                id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;)Lorg/apache/commons/cli/CommandLine;");
            IntPtr native_arguments = global::Android.Runtime.JNIEnv.NewArray(arguments);
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[3];
                __args[0] = new JValue(options);
                __args[1] = new JValue(native_arguments);
                // properties is passed as the same Java object, not a copy, so changes the Java
                // method makes to it are seen through the managed wrapper with no copy-back step.
                __args[2] = new JValue(properties);
                global::Org.Apache.Commons.Cli.CommandLine __retval;
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(global::Android.Runtime.JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(global::Android.Runtime.JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;)Lorg/apache/commons/cli/CommandLine;"), __args), JniHandleOwnership.TransferLocalRef);
                return __retval;
            }
            finally
            {
                // Only the array needs copying back and releasing; Options and Properties are
                // existing objects passed by reference.
                if (arguments != null)
                {
                    global::Android.Runtime.JNIEnv.CopyArray(native_arguments, arguments);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_arguments);
                }
            }
        }

        static Delegate cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z;
        /// <summary>
        /// Creates and caches the delegate for the four-argument parse callback.
        /// </summary>
        static Delegate GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ZHandler()
        {
            if (cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z == null)
                cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>)n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z);
            return cb_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z;
        }

        /// <summary>
        /// Inbound path for the overload that combines Properties and stopAtNonOption; the steps
        /// match the three-argument callbacks.
        /// </summary>
        static IntPtr n_Parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_options, IntPtr native_arguments, IntPtr native_properties, bool stopAtNonOption)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Options options = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Options>(native_options, JniHandleOwnership.DoNotTransfer);
            string[] arguments = (string[])global::Android.Runtime.JNIEnv.GetArray(native_arguments, JniHandleOwnership.DoNotTransfer, typeof(string));
            global::Java.Util.Properties properties = global::Java.Lang.Object.GetObject<global::Java.Util.Properties>(native_properties, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Parse(options, arguments, properties, stopAtNonOption));
            if (arguments != null)
                global::Android.Runtime.JNIEnv.CopyArray(arguments, native_arguments);
            return __ret;
        }

        /// <summary>
        /// Cached ID for the four-argument parse overload.
        /// </summary>
        static IntPtr id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z;
        /// <summary>
        /// Combines both optional inputs: Properties and the stopAtNonOption flag, with the same
        /// array copy and copy-back as the other overloads.
        /// </summary>
        [global::Android.Runtime.Register("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;Z)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_ZHandler")]
        public virtual unsafe global::Org.Apache.Commons.Cli.CommandLine Parse(global::Org.Apache.Commons.Cli.Options options, string[] arguments, global::Java.Util.Properties properties, bool stopAtNonOption)
        {
            if (id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z == IntPtr.Zero)
                id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;Z)Lorg/apache/commons/cli/CommandLine;");
            IntPtr native_arguments = global::Android.Runtime.JNIEnv.NewArray(arguments);
            try
            {
                // Four slots in Java signature order: Options, argument array, Properties,
                // boolean.
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[4];
                __args[0] = new JValue(options);
                __args[1] = new JValue(native_arguments);
                __args[2] = new JValue(properties);
                __args[3] = new JValue(stopAtNonOption);
                global::Org.Apache.Commons.Cli.CommandLine __retval;
                if (((object)this).GetType() == ThresholdType)
                    __retval = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(global::Android.Runtime.JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_parse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Ljava_util_Properties_Z, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __retval = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine>(global::Android.Runtime.JNIEnv.CallNonvirtualObjectMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Ljava/util/Properties;Z)Lorg/apache/commons/cli/CommandLine;"), __args), JniHandleOwnership.TransferLocalRef);
                return __retval;
            }
            finally
            {
                // The Java array is released here after its contents are copied back into
                // arguments.
                if (arguments != null)
                {
                    global::Android.Runtime.JNIEnv.CopyArray(native_arguments, arguments);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_arguments);
                }
            }
        }

        static Delegate cb_processArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_;
#pragma warning disable 1591
        /// <summary>
        /// Creates and caches the delegate for the processArgs callback.
        /// </summary>
        static Delegate GetProcessArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_Handler()
        {
            if (cb_processArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_ == null)
                cb_processArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)n_ProcessArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_);
            return cb_processArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_;
        }

        /// <summary>
        /// Lets Java's processArgs reach a managed override, passing the Option and the caller's
        /// list iterator.
        /// </summary>
        static void n_ProcessArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_(IntPtr jnienv, IntPtr native__this, IntPtr native_opt, IntPtr native_iter)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Org.Apache.Commons.Cli.Option opt = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option>(native_opt, JniHandleOwnership.DoNotTransfer);
            // The iterator is rewrapped as IListIterator over the same Java object, so an override
            // advances the iterator the Java caller holds.
            global::Java.Util.IListIterator iter = global::Java.Lang.Object.GetObject<global::Java.Util.IListIterator>(native_iter, JniHandleOwnership.DoNotTransfer);
            __this.ProcessArgs(opt, iter);
        }

        /// <summary>
        /// Cached ID for processArgs.
        /// </summary>
        static IntPtr id_processArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_;
        /// <summary>
        /// Public virtual; passes the Option and iterator as references to the same Java objects,
        /// so any advance made during the call is seen by the caller afterwards.
        /// </summary>
        [global::Android.Runtime.Register("processArgs", "(Lorg/apache/commons/cli/Option;Ljava/util/ListIterator;)V", "GetProcessArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_Handler")]
        public virtual unsafe void ProcessArgs(global::Org.Apache.Commons.Cli.Option opt, global::Java.Util.IListIterator iter)
        {
            if (id_processArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_ == IntPtr.Zero)
                id_processArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "processArgs", "(Lorg/apache/commons/cli/Option;Ljava/util/ListIterator;)V");
            // Two slots: the Option and the iterator, neither of which needs a new local reference
            // here.
            global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[2];
            __args[0] = new JValue(opt);
            __args[1] = new JValue(iter);
            // Exact-type match calls processArgs virtually; otherwise ThresholdClass's
            // implementation runs nonvirtually.
            if (((object)this).GetType() == ThresholdType)
                global::Android.Runtime.JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_processArgs_Lorg_apache_commons_cli_Option_Ljava_util_ListIterator_, __args);
            else
                global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "processArgs", "(Lorg/apache/commons/cli/Option;Ljava/util/ListIterator;)V"), __args);
        }

        static Delegate cb_processOption_Ljava_lang_String_Ljava_util_ListIterator_;
        /// <summary>
        /// Creates and caches the delegate for the processOption callback.
        /// </summary>
        static Delegate GetProcessOption_Ljava_lang_String_Ljava_util_ListIterator_Handler()
        {
            if (cb_processOption_Ljava_lang_String_Ljava_util_ListIterator_ == null)
                cb_processOption_Ljava_lang_String_Ljava_util_ListIterator_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)n_ProcessOption_Ljava_lang_String_Ljava_util_ListIterator_);
            return cb_processOption_Ljava_lang_String_Ljava_util_ListIterator_;
        }

        /// <summary>
        /// Lets Java's processOption reach a managed override with the current argument string and
        /// iterator.
        /// </summary>
        static void n_ProcessOption_Ljava_lang_String_Ljava_util_ListIterator_(IntPtr jnienv, IntPtr native__this, IntPtr native_arg, IntPtr native_iter)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Java string is read into a managed string; DoNotTransfer leaves the caller's
            // reference alone.
            string arg = global::Android.Runtime.JNIEnv.GetString(native_arg, JniHandleOwnership.DoNotTransfer);
            global::Java.Util.IListIterator iter = global::Java.Lang.Object.GetObject<global::Java.Util.IListIterator>(native_iter, JniHandleOwnership.DoNotTransfer);
            __this.ProcessOption(arg, iter);
        }

        /// <summary>
        /// Cached ID for processOption.
        /// </summary>
        static IntPtr id_processOption_Ljava_lang_String_Ljava_util_ListIterator_;
        /// <summary>
        /// Sends one argument string and the shared iterator to Java's processOption.
        /// </summary>
        [global::Android.Runtime.Register("processOption", "(Ljava/lang/String;Ljava/util/ListIterator;)V", "GetProcessOption_Ljava_lang_String_Ljava_util_ListIterator_Handler")]
        protected virtual unsafe void ProcessOption(string arg, global::Java.Util.IListIterator iter)
        {
            if (id_processOption_Ljava_lang_String_Ljava_util_ListIterator_ == IntPtr.Zero)
                id_processOption_Ljava_lang_String_Ljava_util_ListIterator_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "processOption", "(Ljava/lang/String;Ljava/util/ListIterator;)V");
            // NewString creates a Java string from arg as a local reference that this method must
            // free.
            IntPtr native_arg = global::Android.Runtime.JNIEnv.NewString(arg);
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[2];
                __args[0] = new JValue(native_arg);
                __args[1] = new JValue(iter);
                if (((object)this).GetType() == ThresholdType)
                    global::Android.Runtime.JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_processOption_Ljava_lang_String_Ljava_util_ListIterator_, __args);
                else
                    global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "processOption", "(Ljava/lang/String;Ljava/util/ListIterator;)V"), __args);
            }
            finally
            {
                // Freed in finally so an exception from the Java call does not leak the string
                // reference.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_arg);
            }
        }

        static Delegate cb_processProperties_Ljava_util_Properties_;
        /// <summary>
        /// Creates and caches the delegate for the processProperties callback.
        /// </summary>
        static Delegate GetProcessProperties_Ljava_util_Properties_Handler()
        {
            if (cb_processProperties_Ljava_util_Properties_ == null)
                cb_processProperties_Ljava_util_Properties_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_ProcessProperties_Ljava_util_Properties_);
            return cb_processProperties_Ljava_util_Properties_;
        }

        /// <summary>
        /// Lets Java's processProperties reach a managed override, with the Properties wrapped
        /// without taking ownership.
        /// </summary>
        static void n_ProcessProperties_Ljava_util_Properties_(IntPtr jnienv, IntPtr native__this, IntPtr native_properties)
        {
            global::Org.Apache.Commons.Cli.Parser __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Parser>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Util.Properties properties = global::Java.Lang.Object.GetObject<global::Java.Util.Properties>(native_properties, JniHandleOwnership.DoNotTransfer);
            __this.ProcessProperties(properties);
        }

        /// <summary>
        /// Cached ID for processProperties.
        /// </summary>
        static IntPtr id_processProperties_Ljava_util_Properties_;
        /// <summary>
        /// Passes the caller's Properties object to Java's processProperties; no new reference is
        /// created, so there is nothing to release afterwards.
        /// </summary>
        [global::Android.Runtime.Register("processProperties", "(Ljava/util/Properties;)V", "GetProcessProperties_Ljava_util_Properties_Handler")]
        protected virtual unsafe void ProcessProperties(global::Java.Util.Properties properties)
        {
            if (id_processProperties_Ljava_util_Properties_ == IntPtr.Zero)
                id_processProperties_Ljava_util_Properties_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "processProperties", "(Ljava/util/Properties;)V");
            global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue[1];
            __args[0] = new JValue(properties);
            // Exact-type match calls processProperties virtually; otherwise ThresholdClass's own
            // implementation runs nonvirtually.
            if (((object)this).GetType() == ThresholdType)
                global::Android.Runtime.JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_processProperties_Ljava_util_Properties_, __args);
            else
                global::Android.Runtime.JNIEnv.CallNonvirtualVoidMethod(((global::Java.Lang.Object)this).Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID(ThresholdClass, "processProperties", "(Ljava/util/Properties;)V"), __args);
        }

        #pragma warning restore 1591
    }
}
