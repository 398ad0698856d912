/*
 * Exposes the Java Apache Commons CLI CommandLine class and its nested Builder to .NET through
 * JNI, so managed code can read the options and leftover arguments held by a Java CommandLine
 * object. Each Java method gets a managed member that looks up its JNI method ID once, caches it
 * in a static field, puts the arguments into JValue slots and calls into Java. For the overridable
 * members, GetType() is compared with ThresholdType to choose between virtual and non-virtual
 * dispatch. Each such member also has a static n_ entry point and a cached delegate getter, named
 * in its Register attribute, through which Java reaches a managed override in a subclass. Builder
 * collects arguments and options on the Java side, and its Build call returns a CommandLine
 * wrapper.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Org.Apache.Commons.Cli;
using System;
using System.Runtime.CompilerServices;

namespace Org.Apache.Commons.Cli {
	/// <summary>
	/// The Java class already exists, so DoNotGenerateAcw tells the build not to create a Java
	/// callable wrapper for this managed type itself. Managed subclasses still get their own Java
	/// peer, which is why the constructor and every overridable member branch on GetType().
	/// </summary>
	[global::Android.Runtime.Register ("org/apache/commons/cli/CommandLine", DoNotGenerateAcw=true)]
	public class CommandLine : global::Java.Lang.Object, global::Java.IO.ISerializable {

		/// <summary>
		/// Global JNI reference to the Java class. It is filled through the ref argument on the
		/// first read of class_ref and reused afterwards. The new modifier hides the base class
		/// field of the same name, so this class resolves against its own Java class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Every method ID lookup in this class goes through this property, so the Java class is
		/// resolved lazily on first use and not when the type loads.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/apache/commons/cli/CommandLine", ref java_class_handle);
			}
		}

		/// <summary>
		/// This is the Java class targeted by non-virtual calls when the instance is a managed
		/// subclass. A further subclass may override it to point elsewhere, which is why those
		/// calls look up their method ID from it at call time.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Every wrapper member compares this with GetType(). If they are equal, the object is
		/// exactly CommandLine and a normal virtual Java call is made. Otherwise a managed subclass
		/// is calling, and the call goes non-virtually to ThresholdClass, so a base call from an
		/// override does not dispatch back into that same override.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (CommandLine); }
		}

		/// <summary>
		/// Used when a Java object already exists, for example the result of Builder.Build. The
		/// transfer argument says whether this wrapper takes over the given reference and later
		/// releases it, or only borrows it.
		/// </summary>
		protected CommandLine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached JNI method ID of the Java no-argument constructor. It is used only on the
		/// exact-type path below and is looked up on the first such construction.
		/// </summary>
		static IntPtr id_ctor;
		/// <summary>
		/// Protected, so only a managed subclass can create a new Java CommandLine this way. The
		/// base constructor receives a null handle, and the body then creates the Java object and
		/// sets the handle.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		protected CommandLine () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the runtime builds this object to wrap a Java instance
			// that Java created, so a second Java object must not be made.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object must be an instance of that subclass's own
			// Java peer class, located from the managed type. That way, Java calls to overridden
			// methods reach the managed overrides.
			if (GetType () != typeof (CommandLine)) {
				// StartCreateInstance allocates the Java object, and this wrapper takes over its
				// local reference. FinishCreateInstance then runs the Java constructor, so the
				// handle is already set before any Java constructor code runs.
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue[]{}), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue[]{});
				return;
			}

			// On the exact CommandLine path, the constructor ID is cached after the first lookup
			// and combined with class_ref. The same allocate-then-construct order as the subclass
			// path follows.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue[]{}), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue[]{});
		}

		/// <summary>
		/// Cached delegate that Java uses to call n_GetArgList. It stays null until
		/// GetGetArgListHandler first runs.
		/// </summary>
		static Delegate cb_getArgList;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on ArgList, and requested when native
		/// methods are registered for a managed subclass. It builds the delegate once and then
		/// hands out the same instance. JNINativeWrapper wraps n_GetArgList so that a managed
		/// exception is caught and reported rather than unwinding through the JNI frame.
		/// </summary>
		static Delegate GetGetArgListHandler ()
		{
			if (cb_getArgList == null)
				cb_getArgList = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetArgList);
			return cb_getArgList;
		}

		/// <summary>
		/// Java calls this when a subclass's Java peer runs getArgList. It finds the managed
		/// wrapper for the Java this reference without taking ownership of it, reads the possibly
		/// overridden ArgList, and converts the managed list into a new local reference that it
		/// returns to Java.
		/// </summary>
		static IntPtr n_GetArgList (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaList<string>.ToLocalJniHandle (__this.ArgList);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getArgList, cached the first time ArgList is read on an exact CommandLine
		/// or through the virtual path.
		/// </summary>
		static IntPtr id_getArgList;
		/// <summary>
		/// Each read calls into Java and wraps the returned java.util.List as a
		/// JavaList&lt;string&gt;, taking over its local reference. Nothing is cached on the
		/// managed side, so every read makes a fresh Java call.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<string> ArgList {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getArgList' and count(parameter)=0]"
			[Register ("getArgList", "()Ljava/util/List;", "GetGetArgListHandler")]
			get {
				// Only the virtual-path ID is cached. The non-virtual branch below looks up its ID
				// from ThresholdClass on every call.
				if (id_getArgList == IntPtr.Zero)
					id_getArgList = JNIEnv.GetMethodID (class_ref, "getArgList", "()Ljava/util/List;");

				// Example: a CommandLine returned by Builder.Build takes the first branch. An
				// instance of a managed class derived from CommandLine takes the second. If that
				// class overrides ArgList and calls base.ArgList, Java runs its own getArgList
				// instead of dispatching back into the override.
				if (GetType () == ThresholdType)
					return JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getArgList), JniHandleOwnership.TransferLocalRef);
				else
					return JavaList<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getArgList", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of addArg. It is filled by the connector
		/// below.
		/// </summary>
		static Delegate cb_addArg_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for AddArg, named in its Register attribute. It creates the wrapped delegate
		/// on the first request and caches it.
		/// </summary>
		static Delegate GetAddArg_Ljava_lang_String_Handler ()
		{
			if (cb_addArg_Ljava_lang_String_ == null)
				cb_addArg_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddArg_Ljava_lang_String_);
			return cb_addArg_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java on a subclass's peer. The Java string is copied into a managed string
		/// without deleting the caller's reference, and then the possibly overridden AddArg runs.
		/// </summary>
		static void n_AddArg_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_arg)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string arg = JNIEnv.GetString (native_arg, JniHandleOwnership.DoNotTransfer);
			__this.AddArg (arg);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for Java addArg(String), cached on the first call to AddArg.
		/// </summary>
		static IntPtr id_addArg_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='addArg' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("addArg", "(Ljava/lang/String;)V", "GetAddArg_Ljava_lang_String_Handler")]
		protected virtual unsafe void AddArg (string arg)
		{
			// AddArg is protected, so only code in a subclass can append a leftover argument. The
			// string is passed to Java's addArg unchanged.
			if (id_addArg_Ljava_lang_String_ == IntPtr.Zero)
				id_addArg_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addArg", "(Ljava/lang/String;)V");
			// NewString creates a Java string as a local reference that this method owns. The
			// finally block deletes it even if the Java call throws, so repeated calls do not fill
			// the JNI local reference table.
			IntPtr native_arg = JNIEnv.NewString (arg);
			try {
				// A single JValue slot on the stack holds the argument, so the call needs no
				// heap-allocated array.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_arg);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_addArg_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addArg", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_arg);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed AddOption override.
		/// </summary>
		static Delegate cb_addOption_Lorg_apache_commons_cli_Option_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in AddOption's Register attribute. It creates and caches the wrapped
		/// n_AddOption delegate the first time it is asked for.
		/// </summary>
		static Delegate GetAddOption_Lorg_apache_commons_cli_Option_Handler ()
		{
			if (cb_addOption_Lorg_apache_commons_cli_Option_ == null)
				cb_addOption_Lorg_apache_commons_cli_Option_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddOption_Lorg_apache_commons_cli_Option_);
			return cb_addOption_Lorg_apache_commons_cli_Option_;
		}

		/// <summary>
		/// The Option argument is mapped to its managed wrapper, or wrapped anew, without taking
		/// ownership, because the reference belongs to the Java caller. The possibly overridden
		/// AddOption then runs.
		/// </summary>
		static void n_AddOption_Lorg_apache_commons_cli_Option_ (IntPtr jnienv, IntPtr native__this, IntPtr native_opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Apache.Commons.Cli.Option opt = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (native_opt, JniHandleOwnership.DoNotTransfer);
			__this.AddOption (opt);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for addOption(Option), cached on first use.
		/// </summary>
		static IntPtr id_addOption_Lorg_apache_commons_cli_Option_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='addOption' and count(parameter)=1 and parameter[1][@type='org.apache.commons.cli.Option']]"
		[Register ("addOption", "(Lorg/apache/commons/cli/Option;)V", "GetAddOption_Lorg_apache_commons_cli_Option_Handler")]
		protected virtual unsafe void AddOption (global::Org.Apache.Commons.Cli.Option opt)
		{
			// Unlike the string overloads, this method creates no temporary Java reference. The
			// JValue carries opt's existing handle, so nothing has to be deleted afterwards.
			if (id_addOption_Lorg_apache_commons_cli_Option_ == IntPtr.Zero)
				id_addOption_Lorg_apache_commons_cli_Option_ = JNIEnv.GetMethodID (class_ref, "addOption", "(Lorg/apache/commons/cli/Option;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (opt);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addOption_Lorg_apache_commons_cli_Option_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addOption", "(Lorg/apache/commons/cli/Option;)V"), __args);
			// Keeps the managed Option reachable until the Java call has returned. The JValue
			// holds only its raw handle, so without this the wrapper could be collected and its
			// handle released during the call.
			GC.KeepAlive (opt);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getArgs path.
		/// </summary>
		static Delegate cb_getArgs;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in GetArgs' Register attribute. It builds and caches its delegate on the
		/// first request.
		/// </summary>
		static Delegate GetGetArgsHandler ()
		{
			if (cb_getArgs == null)
				cb_getArgs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetArgs);
			return cb_getArgs;
		}

		/// <summary>
		/// Converts the managed string array returned by the possibly overridden GetArgs into a new
		/// Java String[] local reference for the Java caller.
		/// </summary>
		static IntPtr n_GetArgs (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetArgs ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getArgs, cached on first use.
		/// </summary>
		static IntPtr id_getArgs;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getArgs' and count(parameter)=0]"
		[Register ("getArgs", "()[Ljava/lang/String;", "GetGetArgsHandler")]
		public virtual unsafe string[] GetArgs ()
		{
			// Returns the leftover arguments as a managed string array copied out of the Java
			// String[]. Because of TransferLocalRef, GetArray also releases the returned local
			// reference. This differs from ArgList, which wraps a Java List rather than copying.
			if (id_getArgs == IntPtr.Zero)
				id_getArgs = JNIEnv.GetMethodID (class_ref, "getArgs", "()[Ljava/lang/String;");

			if (GetType () == ThresholdType)
				return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_getArgs), JniHandleOwnership.TransferLocalRef, typeof (string));
			else
				return (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getArgs", "()[Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Cached delegate for the char overload of getOptionObject.
		/// </summary>
		static Delegate cb_getOptionObject_C;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetOptionObject(char), referenced by its Register attribute.
		/// </summary>
		static Delegate GetGetOptionObject_CHandler ()
		{
			if (cb_getOptionObject_C == null)
				cb_getOptionObject_C = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, char, IntPtr>) n_GetOptionObject_C);
			return cb_getOptionObject_C;
		}

		/// <summary>
		/// A char arrives across JNI as a plain value, so only the this reference needs a lookup.
		/// The result object becomes a local reference for Java.
		/// </summary>
		static IntPtr n_GetOptionObject_C (IntPtr jnienv, IntPtr native__this, char opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetOptionObject (opt));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptionObject(char), cached on first use.
		/// </summary>
		static IntPtr id_getOptionObject_C;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionObject' and count(parameter)=1 and parameter[1][@type='char']]"
		[Register ("getOptionObject", "(C)Ljava/lang/Object;", "GetGetOptionObject_CHandler")]
		public virtual unsafe global::Java.Lang.Object GetOptionObject (char opt)
		{
			// The char goes into the JValue as a Java char. No local reference is created, so this
			// overload needs no try/finally.
			if (id_getOptionObject_C == IntPtr.Zero)
				id_getOptionObject_C = JNIEnv.GetMethodID (class_ref, "getOptionObject", "(C)Ljava/lang/Object;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (opt);
			// GetObject takes over the returned local reference and maps it to a Java.Lang.Object
			// wrapper. It reuses an existing managed peer when one is registered.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_getOptionObject_C, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionObject", "(C)Ljava/lang/Object;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the String overload of getOptionObject.
		/// </summary>
		static Delegate cb_getOptionObject_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetOptionObject_Ljava_lang_String_Handler ()
		{
			if (cb_getOptionObject_Ljava_lang_String_ == null)
				cb_getOptionObject_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetOptionObject_Ljava_lang_String_);
			return cb_getOptionObject_Ljava_lang_String_;
		}

		/// <summary>
		/// The Java string name is copied into a managed string before the possibly overridden
		/// overload is called. The object result becomes a local reference returned to Java.
		/// </summary>
		static IntPtr n_GetOptionObject_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string opt = JNIEnv.GetString (native_opt, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetOptionObject (opt));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the obsolete getOptionObject(String), cached on first use.
		/// </summary>
		static IntPtr id_getOptionObject_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionObject' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[ObsoleteAttribute ("deprecated")]
		[Register ("getOptionObject", "(Ljava/lang/String;)Ljava/lang/Object;", "GetGetOptionObject_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object GetOptionObject (string opt)
		{
			// ObsoleteAttribute marks this overload, so callers are warned when they build, but
			// the call still reaches Java's getOptionObject(String).
			if (id_getOptionObject_Ljava_lang_String_ == IntPtr.Zero)
				id_getOptionObject_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getOptionObject", "(Ljava/lang/String;)Ljava/lang/Object;");
			// The pattern matches AddArg. The return expression, including wrapping the result, is
			// evaluated before finally deletes the temporary Java string, so the result never
			// depends on that reference.
			IntPtr native_opt = JNIEnv.NewString (opt);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_opt);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_getOptionObject_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionObject", "(Ljava/lang/String;)Ljava/lang/Object;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
			}
		}

		/// <summary>
		/// Cached delegate for getOptionProperties.
		/// </summary>
		static Delegate cb_getOptionProperties_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetOptionProperties_Ljava_lang_String_Handler ()
		{
			if (cb_getOptionProperties_Ljava_lang_String_ == null)
				cb_getOptionProperties_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetOptionProperties_Ljava_lang_String_);
			return cb_getOptionProperties_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java option name into a managed string, calls the possibly overridden
		/// GetOptionProperties, and hands the resulting Properties object back to Java as a local
		/// reference.
		/// </summary>
		static IntPtr n_GetOptionProperties_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string opt = JNIEnv.GetString (native_opt, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetOptionProperties (opt));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptionProperties(String), cached on first use.
		/// </summary>
		static IntPtr id_getOptionProperties_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionProperties' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getOptionProperties", "(Ljava/lang/String;)Ljava/util/Properties;", "GetGetOptionProperties_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Util.Properties GetOptionProperties (string opt)
		{
			// Returns the Java Properties object for opt, wrapped as Java.Util.Properties, after
			// taking over the returned local reference. The managed side adds no defaulting or
			// copying of entries.
			if (id_getOptionProperties_Ljava_lang_String_ == IntPtr.Zero)
				id_getOptionProperties_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getOptionProperties", "(Ljava/lang/String;)Ljava/util/Properties;");
			IntPtr native_opt = JNIEnv.NewString (opt);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_opt);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Util.Properties> (JNIEnv.CallObjectMethod  (Handle, id_getOptionProperties_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Util.Properties> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionProperties", "(Ljava/lang/String;)Ljava/util/Properties;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
			}
		}

		/// <summary>
		/// Cached delegate for getOptionValue(char).
		/// </summary>
		static Delegate cb_getOptionValue_C;
#pragma warning disable 0169
		static Delegate GetGetOptionValue_CHandler ()
		{
			if (cb_getOptionValue_C == null)
				cb_getOptionValue_C = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, char, IntPtr>) n_GetOptionValue_C);
			return cb_getOptionValue_C;
		}

		/// <summary>
		/// JNIEnv.NewString turns the managed result of the possibly overridden GetOptionValue into
		/// a Java string local reference for the caller.
		/// </summary>
		static IntPtr n_GetOptionValue_C (IntPtr jnienv, IntPtr native__this, char opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetOptionValue (opt));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptionValue(char), cached on first use.
		/// </summary>
		static IntPtr id_getOptionValue_C;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionValue' and count(parameter)=1 and parameter[1][@type='char']]"
		[Register ("getOptionValue", "(C)Ljava/lang/String;", "GetGetOptionValue_CHandler")]
		public virtual unsafe string GetOptionValue (char opt)
		{
			// Reads the value of an option named by one character. The Java string result is
			// copied into a managed string, and its local reference is released through
			// TransferLocalRef.
			if (id_getOptionValue_C == IntPtr.Zero)
				id_getOptionValue_C = JNIEnv.GetMethodID (class_ref, "getOptionValue", "(C)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (opt);
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOptionValue_C, __args), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionValue", "(C)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the two-argument char overload of getOptionValue.
		/// </summary>
		static Delegate cb_getOptionValue_CLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetOptionValue_CLjava_lang_String_Handler ()
		{
			if (cb_getOptionValue_CLjava_lang_String_ == null)
				cb_getOptionValue_CLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, char, IntPtr, IntPtr>) n_GetOptionValue_CLjava_lang_String_);
			return cb_getOptionValue_CLjava_lang_String_;
		}

		/// <summary>
		/// The char arrives directly, while the default is copied from its Java string. The
		/// overridden two-argument GetOptionValue then decides the returned value.
		/// </summary>
		static IntPtr n_GetOptionValue_CLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, char opt, IntPtr native_defaultValue)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string defaultValue = JNIEnv.GetString (native_defaultValue, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetOptionValue (opt, defaultValue));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptionValue(char, String), cached on first use.
		/// </summary>
		static IntPtr id_getOptionValue_CLjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionValue' and count(parameter)=2 and parameter[1][@type='char'] and parameter[2][@type='java.lang.String']]"
		[Register ("getOptionValue", "(CLjava/lang/String;)Ljava/lang/String;", "GetGetOptionValue_CLjava_lang_String_Handler")]
		public virtual unsafe string GetOptionValue (char opt, string defaultValue)
		{
			// The order of the JValue slots must match the JNI signature (CLjava/lang/String;):
			// slot 0 holds the char and slot 1 holds the default string reference. Example:
			// GetOptionValue('f', "out.txt") puts 'f' in slot 0 and a new Java string for
			// "out.txt" in slot 1. The finally block deletes that string once the call returns.
			if (id_getOptionValue_CLjava_lang_String_ == IntPtr.Zero)
				id_getOptionValue_CLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getOptionValue", "(CLjava/lang/String;)Ljava/lang/String;");
			IntPtr native_defaultValue = JNIEnv.NewString (defaultValue);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (opt);
				__args [1] = new JValue (native_defaultValue);
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOptionValue_CLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionValue", "(CLjava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_defaultValue);
			}
		}

		/// <summary>
		/// Cached delegate for getOptionValue(String).
		/// </summary>
		static Delegate cb_getOptionValue_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetOptionValue_Ljava_lang_String_Handler ()
		{
			if (cb_getOptionValue_Ljava_lang_String_ == null)
				cb_getOptionValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetOptionValue_Ljava_lang_String_);
			return cb_getOptionValue_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java option name into a managed string, runs the possibly overridden
		/// GetOptionValue, and returns the result to Java as a new string local reference.
		/// </summary>
		static IntPtr n_GetOptionValue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string opt = JNIEnv.GetString (native_opt, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetOptionValue (opt));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptionValue(String), cached on first use.
		/// </summary>
		static IntPtr id_getOptionValue_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getOptionValue", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetOptionValue_Ljava_lang_String_Handler")]
		public virtual unsafe string GetOptionValue (string opt)
		{
			// Looks up an option's value by its String name. One temporary Java string is created
			// for the name and released in finally.
			if (id_getOptionValue_Ljava_lang_String_ == IntPtr.Zero)
				id_getOptionValue_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getOptionValue", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_opt = JNIEnv.NewString (opt);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_opt);
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOptionValue_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionValue", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
			}
		}

		/// <summary>
		/// Cached delegate for the two-string overload of getOptionValue.
		/// </summary>
		static Delegate cb_getOptionValue_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetOptionValue_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_getOptionValue_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_getOptionValue_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetOptionValue_Ljava_lang_String_Ljava_lang_String_);
			return cb_getOptionValue_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both Java strings are copied into managed strings without releasing the caller's
		/// references. Then the overridden two-argument GetOptionValue runs.
		/// </summary>
		static IntPtr n_GetOptionValue_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_opt, IntPtr native_defaultValue)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string opt = JNIEnv.GetString (native_opt, JniHandleOwnership.DoNotTransfer);
			string defaultValue = JNIEnv.GetString (native_defaultValue, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetOptionValue (opt, defaultValue));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptionValue(String, String), cached on first use.
		/// </summary>
		static IntPtr id_getOptionValue_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionValue' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("getOptionValue", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "GetGetOptionValue_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe string GetOptionValue (string opt, string defaultValue)
		{
			// Two temporary Java strings are created here, one for the name and one for the
			// default. Both go into the JValue slots in signature order and are deleted together
			// in finally.
			if (id_getOptionValue_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_getOptionValue_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getOptionValue", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_opt = JNIEnv.NewString (opt);
			IntPtr native_defaultValue = JNIEnv.NewString (defaultValue);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_opt);
				__args [1] = new JValue (native_defaultValue);
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOptionValue_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionValue", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
				JNIEnv.DeleteLocalRef (native_defaultValue);
			}
		}

		/// <summary>
		/// Cached delegate for getOptionValues(char).
		/// </summary>
		static Delegate cb_getOptionValues_C;
#pragma warning disable 0169
		static Delegate GetGetOptionValues_CHandler ()
		{
			if (cb_getOptionValues_C == null)
				cb_getOptionValues_C = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, char, IntPtr>) n_GetOptionValues_C);
			return cb_getOptionValues_C;
		}

		/// <summary>
		/// Converts the managed string array from the possibly overridden GetOptionValues into a
		/// Java String[] local reference.
		/// </summary>
		static IntPtr n_GetOptionValues_C (IntPtr jnienv, IntPtr native__this, char opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetOptionValues (opt));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptionValues(char), cached on first use.
		/// </summary>
		static IntPtr id_getOptionValues_C;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionValues' and count(parameter)=1 and parameter[1][@type='char']]"
		[Register ("getOptionValues", "(C)[Ljava/lang/String;", "GetGetOptionValues_CHandler")]
		public virtual unsafe string[] GetOptionValues (char opt)
		{
			// Returns the values recorded for a one-character option as a managed string array
			// copied from the Java String[].
			if (id_getOptionValues_C == IntPtr.Zero)
				id_getOptionValues_C = JNIEnv.GetMethodID (class_ref, "getOptionValues", "(C)[Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (opt);
			if (GetType () == ThresholdType)
				return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getOptionValues_C, __args), JniHandleOwnership.TransferLocalRef, typeof (string));
			else
				return (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionValues", "(C)[Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Cached delegate for getOptionValues(String).
		/// </summary>
		static Delegate cb_getOptionValues_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetOptionValues_Ljava_lang_String_Handler ()
		{
			if (cb_getOptionValues_Ljava_lang_String_ == null)
				cb_getOptionValues_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetOptionValues_Ljava_lang_String_);
			return cb_getOptionValues_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java name into a managed string, calls the possibly overridden overload, and
		/// builds a Java String[] from the managed result.
		/// </summary>
		static IntPtr n_GetOptionValues_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string opt = JNIEnv.GetString (native_opt, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewArray (__this.GetOptionValues (opt));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptionValues(String), cached on first use.
		/// </summary>
		static IntPtr id_getOptionValues_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptionValues' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getOptionValues", "(Ljava/lang/String;)[Ljava/lang/String;", "GetGetOptionValues_Ljava_lang_String_Handler")]
		public virtual unsafe string[] GetOptionValues (string opt)
		{
			// Same as the char overload, except that the name is passed as a temporary Java
			// string, which finally deletes after the array has been copied out.
			if (id_getOptionValues_Ljava_lang_String_ == IntPtr.Zero)
				id_getOptionValues_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getOptionValues", "(Ljava/lang/String;)[Ljava/lang/String;");
			IntPtr native_opt = JNIEnv.NewString (opt);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_opt);
				if (GetType () == ThresholdType)
					return (string[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getOptionValues_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (string));
				else
					return (string[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptionValues", "(Ljava/lang/String;)[Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
			}
		}

		/// <summary>
		/// Cached delegate for getOptions.
		/// </summary>
		static Delegate cb_getOptions;
#pragma warning disable 0169
		static Delegate GetGetOptionsHandler ()
		{
			if (cb_getOptions == null)
				cb_getOptions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOptions);
			return cb_getOptions;
		}

		/// <summary>
		/// NewArray&lt;Option&gt; builds a Java Option[] from the managed array, so the Java caller
		/// receives a real Java array and not a managed one.
		/// </summary>
		static IntPtr n_GetOptions (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray<global::Org.Apache.Commons.Cli.Option> (__this.GetOptions ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getOptions, cached on first use.
		/// </summary>
		static IntPtr id_getOptions;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getOptions' and count(parameter)=0]"
		[Register ("getOptions", "()[Lorg/apache/commons/cli/Option;", "GetGetOptionsHandler")]
		public virtual unsafe global::Org.Apache.Commons.Cli.Option[] GetOptions ()
		{
			// Copies the Java Option[] into a managed Option[], wrapping each element's Java
			// object as an Option.
			if (id_getOptions == IntPtr.Zero)
				id_getOptions = JNIEnv.GetMethodID (class_ref, "getOptions", "()[Lorg/apache/commons/cli/Option;");

			if (GetType () == ThresholdType)
				return (global::Org.Apache.Commons.Cli.Option[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_getOptions), JniHandleOwnership.TransferLocalRef, typeof (global::Org.Apache.Commons.Cli.Option));
			else
				return (global::Org.Apache.Commons.Cli.Option[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptions", "()[Lorg/apache/commons/cli/Option;")), JniHandleOwnership.TransferLocalRef, typeof (global::Org.Apache.Commons.Cli.Option));
		}

		/// <summary>
		/// Cached delegate for getParsedOptionValue.
		/// </summary>
		static Delegate cb_getParsedOptionValue_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetParsedOptionValue_Ljava_lang_String_Handler ()
		{
			if (cb_getParsedOptionValue_Ljava_lang_String_ == null)
				cb_getParsedOptionValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetParsedOptionValue_Ljava_lang_String_);
			return cb_getParsedOptionValue_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java option name, calls the possibly overridden GetParsedOptionValue, and
		/// returns the object to Java as a local reference.
		/// </summary>
		static IntPtr n_GetParsedOptionValue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string opt = JNIEnv.GetString (native_opt, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetParsedOptionValue (opt));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getParsedOptionValue(String), cached on first use.
		/// </summary>
		static IntPtr id_getParsedOptionValue_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='getParsedOptionValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getParsedOptionValue", "(Ljava/lang/String;)Ljava/lang/Object;", "GetGetParsedOptionValue_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object GetParsedOptionValue (string opt)
		{
			// Returns whatever Java's getParsedOptionValue yields as a general Java.Lang.Object. A
			// caller who needs a specific type converts it, for example with JavaCast. If the Java
			// call throws, the exception surfaces on the managed side, and finally still deletes
			// the temporary string.
			if (id_getParsedOptionValue_Ljava_lang_String_ == IntPtr.Zero)
				id_getParsedOptionValue_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getParsedOptionValue", "(Ljava/lang/String;)Ljava/lang/Object;");
			IntPtr native_opt = JNIEnv.NewString (opt);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_opt);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_getParsedOptionValue_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getParsedOptionValue", "(Ljava/lang/String;)Ljava/lang/Object;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
			}
		}

		/// <summary>
		/// Cached delegate for hasOption(char).
		/// </summary>
		static Delegate cb_hasOption_C;
#pragma warning disable 0169
		static Delegate GetHasOption_CHandler ()
		{
			if (cb_hasOption_C == null)
				cb_hasOption_C = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, char, bool>) n_HasOption_C);
			return cb_hasOption_C;
		}

		/// <summary>
		/// Returns the managed bool directly to Java, because a boolean result needs no reference
		/// conversion.
		/// </summary>
		static bool n_HasOption_C (IntPtr jnienv, IntPtr native__this, char opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasOption (opt);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for hasOption(char), cached on first use.
		/// </summary>
		static IntPtr id_hasOption_C;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='hasOption' and count(parameter)=1 and parameter[1][@type='char']]"
		[Register ("hasOption", "(C)Z", "GetHasOption_CHandler")]
		public virtual unsafe bool HasOption (char opt)
		{
			// CallBooleanMethod returns the Java boolean as a managed bool, so there is no result
			// reference to release and no try/finally.
			if (id_hasOption_C == IntPtr.Zero)
				id_hasOption_C = JNIEnv.GetMethodID (class_ref, "hasOption", "(C)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (opt);
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_hasOption_C, __args);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasOption", "(C)Z"), __args);
		}

		/// <summary>
		/// Cached delegate for hasOption(String).
		/// </summary>
		static Delegate cb_hasOption_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetHasOption_Ljava_lang_String_Handler ()
		{
			if (cb_hasOption_Ljava_lang_String_ == null)
				cb_hasOption_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasOption_Ljava_lang_String_);
			return cb_hasOption_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java name into a managed string and passes the possibly overridden HasOption
		/// result straight back to Java.
		/// </summary>
		static bool n_HasOption_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_opt)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string opt = JNIEnv.GetString (native_opt, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.HasOption (opt);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for hasOption(String), cached on first use.
		/// </summary>
		static IntPtr id_hasOption_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='hasOption' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("hasOption", "(Ljava/lang/String;)Z", "GetHasOption_Ljava_lang_String_Handler")]
		public virtual unsafe bool HasOption (string opt)
		{
			// Checks by String name. Only the temporary name string needs cleanup, since the bool
			// result holds no reference.
			if (id_hasOption_Ljava_lang_String_ == IntPtr.Zero)
				id_hasOption_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "hasOption", "(Ljava/lang/String;)Z");
			IntPtr native_opt = JNIEnv.NewString (opt);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_opt);
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasOption_Ljava_lang_String_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasOption", "(Ljava/lang/String;)Z"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
			}
		}

		/// <summary>
		/// Cached delegate for iterator.
		/// </summary>
		static Delegate cb_iterator;
#pragma warning disable 0169
		static Delegate GetIteratorHandler ()
		{
			if (cb_iterator == null)
				cb_iterator = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Iterator);
			return cb_iterator;
		}

		/// <summary>
		/// Converts the managed IIterator from the possibly overridden Iterator into a local
		/// reference for the Java caller.
		/// </summary>
		static IntPtr n_Iterator (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.CommandLine __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Iterator ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for iterator, cached on first use.
		/// </summary>
		static IntPtr id_iterator;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine']/method[@name='iterator' and count(parameter)=0]"
		[Register ("iterator", "()Ljava/util/Iterator;", "GetIteratorHandler")]
		public virtual unsafe global::Java.Util.IIterator Iterator ()
		{
			// Returns a Java Iterator over this object, wrapped as Java.Util.IIterator. It is
			// walked with HasNext and Next, not with foreach.
			if (id_iterator == IntPtr.Zero)
				id_iterator = JNIEnv.GetMethodID (class_ref, "iterator", "()Ljava/util/Iterator;");

			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (JNIEnv.CallObjectMethod (Handle, id_iterator), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Util.IIterator> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "iterator", "()Ljava/util/Iterator;")), JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine.Builder']"
		[global::Android.Runtime.Register ("org/apache/commons/cli/CommandLine$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Class handle for the nested Java class CommandLine$Builder. It hides the outer
			/// field, so Builder members resolve their method IDs against the Builder class and not
			/// against CommandLine.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("org/apache/commons/cli/CommandLine$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Builder's own Java class. Its members always call through class_ref directly.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Builder is sealed and its members contain no GetType() branch. Every call is a plain
			/// virtual Java call through the cached ID.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (Builder); }
			}

			/// <summary>
			/// Internal, so outside code only gets wrappers for existing Java builders through
			/// GetObject, as the chained calls below do.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Builder's own cached constructor ID. It is separate from CommandLine.id_ctor because
			/// it belongs to a different Java class.
			/// </summary>
			static IntPtr id_ctor;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine.Builder']/constructor[@name='CommandLine.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The handle is set only when the runtime is wrapping a Java builder that already
				// exists.
				if (Handle != IntPtr.Zero)
					return;

				if (GetType () != typeof (Builder)) {
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue[]{}), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V", new JValue[]{});
					return;
				}

				// Creates a fresh Java builder with no arguments or options. The new local
				// reference is handed to this wrapper before the Java constructor runs.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue[]{}), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue[]{});
			}

			/// <summary>
			/// Method ID for Builder.addArg, cached on first use.
			/// </summary>
			static IntPtr id_addArg_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine.Builder']/method[@name='addArg' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("addArg", "(Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.CommandLine.Builder AddArg (string arg)
			{
				// The empty connector in the Register attribute means Java never calls back into
				// managed code for this method. It returns the builder that Java hands back, so
				// calls can be chained, for example new Builder().AddArg("a").AddArg("b").Build().
				if (id_addArg_Ljava_lang_String_ == IntPtr.Zero)
					id_addArg_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addArg", "(Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine$Builder;");
				// The temporary Java string for arg is owned here and deleted in finally, after
				// the returned builder has been wrapped.
				IntPtr native_arg = JNIEnv.NewString (arg);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_arg);
					// GetObject takes over the returned local reference and wraps it as a Builder
					// for the next chained call.
					return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine.Builder> (JNIEnv.CallObjectMethod  (Handle, id_addArg_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_arg);
				}
			}

			/// <summary>
			/// Method ID for Builder.addOption, cached on first use.
			/// </summary>
			static IntPtr id_addOption_Lorg_apache_commons_cli_Option_;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine.Builder']/method[@name='addOption' and count(parameter)=1 and parameter[1][@type='org.apache.commons.cli.Option']]"
			[Register ("addOption", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/CommandLine$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.CommandLine.Builder AddOption (global::Org.Apache.Commons.Cli.Option opt)
			{
				// As in CommandLine.AddOption, opt's existing handle goes straight into the
				// JValue, so no temporary reference has to be deleted.
				if (id_addOption_Lorg_apache_commons_cli_Option_ == IntPtr.Zero)
					id_addOption_Lorg_apache_commons_cli_Option_ = JNIEnv.GetMethodID (class_ref, "addOption", "(Lorg/apache/commons/cli/Option;)Lorg/apache/commons/cli/CommandLine$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (opt);
				global::Org.Apache.Commons.Cli.CommandLine.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine.Builder> (JNIEnv.CallObjectMethod  (Handle, id_addOption_Lorg_apache_commons_cli_Option_, __args), JniHandleOwnership.TransferLocalRef);
				// Keeps opt alive until the Java call has finished. The result is stored in __ret
				// first, so that KeepAlive sits after the call and before the return.
				GC.KeepAlive (opt);
				return __ret;
			}

			/// <summary>
			/// Method ID for Builder.build, cached on first use.
			/// </summary>
			static IntPtr id_build;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='CommandLine.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lorg/apache/commons/cli/CommandLine;", "")]
			public global::Org.Apache.Commons.Cli.CommandLine Build ()
			{
				// Returns the finished CommandLine by wrapping the Java result through the
				// protected (IntPtr, JniHandleOwnership) constructor path, taking over its local
				// reference. Outside code cannot call the protected no-argument CommandLine
				// constructor, so this is one way for it to obtain an instance.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lorg/apache/commons/cli/CommandLine;");
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.CommandLine> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
			}

		}
	}
}
