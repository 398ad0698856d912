/*
 * Exposes the Java class org/apache/commons/cli/Option and its nested Builder to C# through JNI,
 * so managed code reads and changes a Java object held in Handle. Most instance members follow one
 * path: resolve the Java class once, cache the method ID in a static field on first use, pack
 * arguments into a stackalloc JValue buffer, call through JNIEnv, and convert the returned local
 * reference into a managed value. For a managed subclass, calls are bound non-virtually to
 * Option's Java code, while the static n_ callbacks, handed out by the Get...Handler methods, let
 * Java reach managed overrides. String arguments made with NewString are deleted in a finally
 * block once the call returns.
 */
using System;
using Android.Runtime;

#nullable restore

namespace Org.Apache.Commons.Cli
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']"
	[global::Android.Runtime.Register("org/apache/commons/cli/Option", DoNotGenerateAcw=true)]
	public class Option : global::Java.Lang.Object, global::Java.IO.ISerializable, global::Java.Lang.ICloneable
	{

		// Metadata.xml XPath field reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/field[@name='UNINITIALIZED']"
		[Register ("UNINITIALIZED")]
		public const int Uninitialized = -1;

		// Metadata.xml XPath field reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/field[@name='UNLIMITED_VALUES']"
		[Register ("UNLIMITED_VALUES")]
		public const int UnlimitedValues = -2;
		/// <summary>
		/// Global class reference shared by every member of Option. It stays zero until class_ref
		/// is first read, and FindClass then fills it through the ref parameter.
		/// </summary>
		static IntPtr java_class_handle;

		/// <summary>
		/// Every method-ID lookup and static call in Option resolves against this class. Builder
		/// declares its own class_ref for the nested Java class, and inside Builder that name hides
		/// this one.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// Returns the cached handle when java_class_handle is already set, and otherwise
				// looks the class up by its JNI name and stores the reference in the field.
				return JNIEnv.FindClass ("org/apache/commons/cli/Option", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used only on the non-virtual branch of each member. When GetType() differs from
		/// ThresholdType, calls are bound to this class, so Java runs Option's own implementation.
		/// A virtual call there would dispatch back into the managed override and recurse.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every instance member. For an object made with new
		/// Option(...) the two are equal and the plain virtual call is used. For a managed class
		/// MyOption : Option, GetType() returns MyOption, so the non-virtual branch is taken.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (Option); }
		}

		/// <summary>
		/// Wraps an existing Java reference without running a Java constructor. transfer says
		/// whether this wrapper takes over the reference (for example TransferLocalRef) or leaves
		/// it with the caller (DoNotTransfer). GetObject uses this when it has to build a new
		/// wrapper for a returned handle.
		/// </summary>
		protected Option (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID for the Java constructor taking (String, boolean, String). It is filled on
		/// first use by the exact-Option branch only, because the subclass branch passes the
		/// signature string instead.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_ZLjava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/constructor[@name='Option' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;ZLjava/lang/String;)V", "")]
		public unsafe Option (string opt, bool hasArg, string description)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passed IntPtr.Zero, so Handle is normally still unset here. It is
			// already set when the Java object was created first and this managed peer is being
			// activated for it, and returning then avoids building a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// Both strings become JNI local references that the Java constructor reads through the
			// argument buffer. They are released in the finally block below.
			IntPtr native_opt = JNIEnv.NewString (opt);
			IntPtr native_description = JNIEnv.NewString (description);
			try {
				// Three slots in the order of the signature
				// "(Ljava/lang/String;ZLjava/lang/String;)V": slot 0 holds opt, slot 1 holds
				// hasArg as a JNI boolean and slot 2 holds description. A different order would
				// hand Java mismatched argument types.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_opt);
				__args [1] = new JValue (hasArg);
				__args [2] = new JValue (native_description);
				// A managed subclass needs an instance of the Java type mapped to it, so that
				// Java-side calls reach its overrides. StartCreateInstance(GetType(), ...)
				// resolves that Java type and allocates it with the same constructor signature.
				if (GetType () != typeof (Option)) {
					// SetHandle with TransferLocalRef hands the new local reference to this
					// wrapper before the constructor runs. A callback made during Java
					// construction can then find this peer.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;ZLjava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					// StartCreateInstance only allocates the object; this call runs the Java
					// constructor with the same arguments. Skipping it would leave an
					// unconstructed Java object behind Handle.
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;ZLjava/lang/String;)V", __args);
					return;
				}

				// Only an exact Option gets here. The "<init>" ID for this signature is looked up
				// once and reused by every later construction.
				if (id_ctor_Ljava_lang_String_ZLjava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ZLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;ZLjava/lang/String;)V");
				// Same allocate-then-construct pair as the subclass branch, but bound to class_ref
				// and the cached constructor ID instead of a type and signature string.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_ZLjava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_ZLjava_lang_String_, __args);
			} finally {
				// Runs whether construction succeeded or threw, so neither local string reference
				// stays in the local reference table after the constructor returns.
				JNIEnv.DeleteLocalRef (native_opt);
				JNIEnv.DeleteLocalRef (native_description);
			}
		}

		/// <summary>
		/// Method ID for the (String, String) constructor. It follows the same steps as the
		/// three-argument constructor, without the hasArg slot.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/constructor[@name='Option' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe Option (string opt, string description)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early exit when this peer already has a Java object attached.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_opt = JNIEnv.NewString (opt);
			IntPtr native_description = JNIEnv.NewString (description);
			try {
				// Two slots: slot 0 holds opt and slot 1 holds description, matching
				// "(Ljava/lang/String;Ljava/lang/String;)V". Swapping them would silently swap the
				// two values on the Java side.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_opt);
				__args [1] = new JValue (native_description);
				// For a subclass, the Java type comes from GetType(), so the Java object matches
				// the managed class rather than Option.
				if (GetType () != typeof (Option)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;)V", __args);
					return;
				}

				// Cached the first time an exact Option uses this constructor, and shared by all
				// later ones.
				if (id_ctor_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
				JNIEnv.DeleteLocalRef (native_description);
			}
		}

		/// <summary>
		/// Method ID for the four-argument constructor (String, String, boolean, String).
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/constructor[@name='Option' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)V", "")]
		public unsafe Option (string opt, string longOpt, bool hasArg, string description)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Three separate local references are made: opt, longOpt and description. All three
			// are deleted in the finally block.
			IntPtr native_opt = JNIEnv.NewString (opt);
			IntPtr native_longOpt = JNIEnv.NewString (longOpt);
			IntPtr native_description = JNIEnv.NewString (description);
			try {
				// Slot 0 holds opt, slot 1 longOpt, slot 2 hasArg and slot 3 description. The
				// boolean sits third here, whereas in the three-argument constructor it sits
				// second.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_opt);
				__args [1] = new JValue (native_longOpt);
				__args [2] = new JValue (hasArg);
				__args [3] = new JValue (native_description);
				if (GetType () != typeof (Option)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)V", __args);
					return;
				}

				// Lookup on first exact-Option construction. The signature string has to match the
				// Java constructor exactly, or GetMethodID finds no method.
				if (id_ctor_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;ZLjava/lang/String;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_ZLjava_lang_String_, __args);
			} finally {
				// Frees the three local string references in the same order they were created.
				JNIEnv.DeleteLocalRef (native_opt);
				JNIEnv.DeleteLocalRef (native_longOpt);
				JNIEnv.DeleteLocalRef (native_description);
			}
		}

		/// <summary>
		/// Holds the delegate that Java calls for getArgName. It is created lazily and kept in a
		/// static field, so it stays reachable for as long as Java may call it.
		/// </summary>
		static Delegate cb_getArgName;
#pragma warning disable 0169
		/// <summary>
		/// Named by the third argument of the Register attribute on the ArgName getter. The runtime
		/// calls it when it registers native methods for a managed subclass's Java type, and only
		/// then is n_GetArgName reachable from Java.
		/// </summary>
		static Delegate GetGetArgNameHandler ()
		{
			// The delegate is built only once; later registrations get the same instance.
			if (cb_getArgName == null)
				cb_getArgName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetArgName);
			return cb_getArgName;
		}

		/// <summary>
		/// Entry point from Java into managed code. It finds the managed peer for native__this,
		/// reads the virtual ArgName property so that an override runs, and returns a new local
		/// Java string.
		/// </summary>
		static IntPtr n_GetArgName (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the calling Java frame. Taking
			// ownership would delete a reference this method does not own.
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The returned local reference passes to Java, which is why it is not deleted here the
			// way managed-to-Java calls delete theirs.
			return JNIEnv.NewString (__this.ArgName);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java's setArgName(String) into a managed override. It is cached the same
		/// way as cb_getArgName.
		/// </summary>
		static Delegate cb_setArgName_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter named in the Register attribute of the ArgName setter.
		/// </summary>
		static Delegate GetSetArgName_Ljava_lang_String_Handler ()
		{
			if (cb_setArgName_Ljava_lang_String_ == null)
				cb_setArgName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetArgName_Ljava_lang_String_);
			return cb_setArgName_Ljava_lang_String_;
		}

		/// <summary>
		/// Java calls this with a string reference it still owns.
		/// </summary>
		static void n_SetArgName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_argName)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts without taking ownership, then assigns through the virtual setter so that a
			// managed override receives the value.
			string? argName = JNIEnv.GetString (native_argName, JniHandleOwnership.DoNotTransfer);
			__this.ArgName = argName;
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter IDs are cached separately. Each stays zero until its own accessor
		/// first runs on an exact Option.
		/// </summary>
		static IntPtr id_getArgName;
		static IntPtr id_setArgName_Ljava_lang_String_;
		/// <summary>
		/// Nullable string property mapped to getArgName and setArgName. Each accessor picks
		/// between the virtual call and the non-virtual call depending on whether this is a
		/// subclass.
		/// </summary>
		public virtual unsafe string? ArgName {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getArgName' and count(parameter)=0]"
			[Register ("getArgName", "()Ljava/lang/String;", "GetGetArgNameHandler")]
			get {
				// Lookup against class_ref happens once. The cached ID is used only on the virtual
				// branch.
				if (id_getArgName == IntPtr.Zero)
					id_getArgName = JNIEnv.GetMethodID (class_ref, "getArgName", "()Ljava/lang/String;");
				// On the subclass branch the method ID is looked up on ThresholdClass on each call
				// rather than taken from the cache. CallNonvirtualObjectMethod then forces
				// Option's Java code. TransferLocalRef lets GetString delete the returned
				// reference after reading it.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getArgName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getArgName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setArgName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setArgName", "(Ljava/lang/String;)V", "GetSetArgName_Ljava_lang_String_Handler")]
			set {
				if (id_setArgName_Ljava_lang_String_ == IntPtr.Zero)
					id_setArgName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setArgName", "(Ljava/lang/String;)V");
				// The value is converted before the try. The finally block below frees it even if
				// the Java setter throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setArgName_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setArgName", "(Ljava/lang/String;)V"), __args);
				} finally {
					// Releases the local string once setArgName has returned.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for Java's getArgs into a managed override. An int crosses JNI unchanged, so
		/// the callback needs no conversion.
		/// </summary>
		static Delegate cb_getArgs;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter named by the Register attribute on the Args getter.
		/// </summary>
		static Delegate GetGetArgsHandler ()
		{
			if (cb_getArgs == null)
				cb_getArgs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetArgs);
			return cb_getArgs;
		}

		/// <summary>
		/// Returns the managed Args value directly as a JNI int.
		/// </summary>
		static int n_GetArgs (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Args;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java's setArgs(int).
		/// </summary>
		static Delegate cb_setArgs_I;
#pragma warning disable 0169
		/// <summary>
		/// Builds the setter delegate once and caches it.
		/// </summary>
		static Delegate GetSetArgs_IHandler ()
		{
			if (cb_setArgs_I == null)
				cb_setArgs_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetArgs_I);
			return cb_setArgs_I;
		}

		/// <summary>
		/// num arrives as a plain int and is assigned through the virtual Args setter.
		/// </summary>
		static void n_SetArgs_I (IntPtr jnienv, IntPtr native__this, int num)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Args = num;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getArgs()I. It is used only when GetType() equals ThresholdType.
		/// </summary>
		static IntPtr id_getArgs;
		/// <summary>
		/// Cached ID for setArgs(I)V.
		/// </summary>
		static IntPtr id_setArgs_I;
		/// <summary>
		/// Int property mapped to getArgs and setArgs. Its range and meaning are decided by the
		/// Java class.
		/// </summary>
		public virtual unsafe int Args {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getArgs' and count(parameter)=0]"
			[Register ("getArgs", "()I", "GetGetArgsHandler")]
			get {
				// The ID is resolved once; CallIntMethod returns the Java int with no reference to
				// free.
				if (id_getArgs == IntPtr.Zero)
					id_getArgs = JNIEnv.GetMethodID (class_ref, "getArgs", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getArgs);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getArgs", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setArgs' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setArgs", "(I)V", "GetSetArgs_IHandler")]
			set {
				// No local reference is created for an int, so this setter needs no try/finally,
				// unlike the string setters.
				if (id_setArgs_I == IntPtr.Zero)
					id_setArgs_I = JNIEnv.GetMethodID (class_ref, "setArgs", "(I)V");
				// One slot holds the int value. The stack buffer ends with the accessor.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setArgs_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setArgs", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Delegate for Java's getDescription into managed code.
		/// </summary>
		static Delegate cb_getDescription;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter named by the Register attribute on the Description getter.
		/// </summary>
		static Delegate GetGetDescriptionHandler ()
		{
			if (cb_getDescription == null)
				cb_getDescription = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDescription);
			return cb_getDescription;
		}

		/// <summary>
		/// Returns the managed Description as a new local Java string that the Java caller takes
		/// over.
		/// </summary>
		static IntPtr n_GetDescription (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Description);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java's setDescription(String).
		/// </summary>
		static Delegate cb_setDescription_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the setter delegate once.
		/// </summary>
		static Delegate GetSetDescription_Ljava_lang_String_Handler ()
		{
			if (cb_setDescription_Ljava_lang_String_ == null)
				cb_setDescription_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDescription_Ljava_lang_String_);
			return cb_setDescription_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string and assigns through the virtual property.
		/// </summary>
		static void n_SetDescription_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_description)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? description = JNIEnv.GetString (native_description, JniHandleOwnership.DoNotTransfer);
			__this.Description = description;
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter ID for getDescription. It is cached on first use by an exact Option.
		/// </summary>
		static IntPtr id_getDescription;
		static IntPtr id_setDescription_Ljava_lang_String_;
		/// <summary>
		/// Nullable string property over getDescription and setDescription. It works the same way
		/// as ArgName.
		/// </summary>
		public virtual unsafe string? Description {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getDescription' and count(parameter)=0]"
			[Register ("getDescription", "()Ljava/lang/String;", "GetGetDescriptionHandler")]
			get {
				// Single lookup; the subclass branch below looks the method up again on
				// ThresholdClass.
				if (id_getDescription == IntPtr.Zero)
					id_getDescription = JNIEnv.GetMethodID (class_ref, "getDescription", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDescription), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDescription", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setDescription' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setDescription", "(Ljava/lang/String;)V", "GetSetDescription_Ljava_lang_String_Handler")]
			set {
				if (id_setDescription_Ljava_lang_String_ == IntPtr.Zero)
					id_setDescription_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDescription", "(Ljava/lang/String;)V");
				// Converted before the try block, so the finally block always has a reference to
				// free.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setDescription_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDescription", "(Ljava/lang/String;)V"), __args);
				} finally {
					// Frees the string passed to setDescription.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for Java's hasArg. The property has no setter, so there is only this one
		/// callback.
		/// </summary>
		static Delegate cb_hasArg;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter referenced by the Register attribute on HasArg.
		/// </summary>
		static Delegate GetHasArgHandler ()
		{
			if (cb_hasArg == null)
				cb_hasArg = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasArg);
			return cb_hasArg;
		}

		/// <summary>
		/// Returns the managed HasArg value to Java as a boolean.
		/// </summary>
		static bool n_HasArg (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.HasArg;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for hasArg()Z. Builder has its own id_hasArg field, which holds an ID from a
		/// different class and signature.
		/// </summary>
		static IntPtr id_hasArg;
		/// <summary>
		/// Read-only here. In this file, the constructors' hasArg parameter and Builder.HasArg are
		/// the members that accept such a flag.
		/// </summary>
		public virtual bool HasArg {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='hasArg' and count(parameter)=0]"
			[Register ("hasArg", "()Z", "GetHasArgHandler")]
			get {
				// Resolved on first read by an exact Option; CallBooleanMethod then returns the
				// JNI boolean as a bool.
				if (id_hasArg == IntPtr.Zero)
					id_hasArg = JNIEnv.GetMethodID (class_ref, "hasArg", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasArg);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasArg", "()Z"));
			}
		}

		/// <summary>
		/// Delegate for Java's hasArgName.
		/// </summary>
		static Delegate cb_hasArgName;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once and caches it.
		/// </summary>
		static Delegate GetHasArgNameHandler ()
		{
			if (cb_hasArgName == null)
				cb_hasArgName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasArgName);
			return cb_hasArgName;
		}

		/// <summary>
		/// Forwards to the virtual HasArgName, so a managed override answers Java.
		/// </summary>
		static bool n_HasArgName (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.HasArgName;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for hasArgName()Z.
		/// </summary>
		static IntPtr id_hasArgName;
		/// <summary>
		/// Read-only boolean taken from Java's hasArgName.
		/// </summary>
		public virtual bool HasArgName {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='hasArgName' and count(parameter)=0]"
			[Register ("hasArgName", "()Z", "GetHasArgNameHandler")]
			get {
				// The virtual branch uses this cached ID; the subclass branch resolves the method
				// on ThresholdClass.
				if (id_hasArgName == IntPtr.Zero)
					id_hasArgName = JNIEnv.GetMethodID (class_ref, "hasArgName", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasArgName);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasArgName", "()Z"));
			}
		}

		/// <summary>
		/// Delegate for Java's hasArgs.
		/// </summary>
		static Delegate cb_hasArgs;
#pragma warning disable 0169
		/// <summary>
		/// Lazily built handler for the HasArgs getter.
		/// </summary>
		static Delegate GetHasArgsHandler ()
		{
			if (cb_hasArgs == null)
				cb_hasArgs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasArgs);
			return cb_hasArgs;
		}

		/// <summary>
		/// Forwards the managed HasArgs value back to Java.
		/// </summary>
		static bool n_HasArgs (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.HasArgs;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for hasArgs()Z.
		/// </summary>
		static IntPtr id_hasArgs;
		/// <summary>
		/// Read-only boolean from Java's hasArgs. It is distinct from HasArg, which calls hasArg.
		/// </summary>
		public virtual bool HasArgs {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='hasArgs' and count(parameter)=0]"
			[Register ("hasArgs", "()Z", "GetHasArgsHandler")]
			get {
				// First read resolves the ID; later reads reuse it.
				if (id_hasArgs == IntPtr.Zero)
					id_hasArgs = JNIEnv.GetMethodID (class_ref, "hasArgs", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasArgs);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasArgs", "()Z"));
			}
		}

		/// <summary>
		/// Delegate for Java's hasLongOpt.
		/// </summary>
		static Delegate cb_hasLongOpt;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the HasLongOpt registration.
		/// </summary>
		static Delegate GetHasLongOptHandler ()
		{
			if (cb_hasLongOpt == null)
				cb_hasLongOpt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasLongOpt);
			return cb_hasLongOpt;
		}

		/// <summary>
		/// Returns the virtual HasLongOpt so that a managed override answers.
		/// </summary>
		static bool n_HasLongOpt (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.HasLongOpt;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for hasLongOpt()Z.
		/// </summary>
		static IntPtr id_hasLongOpt;
		/// <summary>
		/// Read-only boolean from Java's hasLongOpt.
		/// </summary>
		public virtual bool HasLongOpt {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='hasLongOpt' and count(parameter)=0]"
			[Register ("hasLongOpt", "()Z", "GetHasLongOptHandler")]
			get {
				// Resolved once, on first access from an exact Option.
				if (id_hasLongOpt == IntPtr.Zero)
					id_hasLongOpt = JNIEnv.GetMethodID (class_ref, "hasLongOpt", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasLongOpt);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasLongOpt", "()Z"));
			}
		}

		/// <summary>
		/// Delegate for Java's hasOptionalArg.
		/// </summary>
		static Delegate cb_hasOptionalArg;
#pragma warning disable 0169
		/// <summary>
		/// Creates the handler delegate once.
		/// </summary>
		static Delegate GetHasOptionalArgHandler ()
		{
			if (cb_hasOptionalArg == null)
				cb_hasOptionalArg = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasOptionalArg);
			return cb_hasOptionalArg;
		}

		/// <summary>
		/// Forwards to the virtual HasOptionalArg.
		/// </summary>
		static bool n_HasOptionalArg (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.HasOptionalArg;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for hasOptionalArg()Z.
		/// </summary>
		static IntPtr id_hasOptionalArg;
		/// <summary>
		/// Read-only here. The flag is written through SetOptionalArg or Builder.OptionalArg, each
		/// of which calls its own Java method.
		/// </summary>
		public virtual bool HasOptionalArg {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='hasOptionalArg' and count(parameter)=0]"
			[Register ("hasOptionalArg", "()Z", "GetHasOptionalArgHandler")]
			get {
				// Single ID lookup for the virtual path.
				if (id_hasOptionalArg == IntPtr.Zero)
					id_hasOptionalArg = JNIEnv.GetMethodID (class_ref, "hasOptionalArg", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasOptionalArg);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasOptionalArg", "()Z"));
			}
		}

		/// <summary>
		/// Delegate for Java's hasValueSeparator.
		/// </summary>
		static Delegate cb_hasValueSeparator;
#pragma warning disable 0169
		/// <summary>
		/// Lazily created handler for HasValueSeparator.
		/// </summary>
		static Delegate GetHasValueSeparatorHandler ()
		{
			if (cb_hasValueSeparator == null)
				cb_hasValueSeparator = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasValueSeparator);
			return cb_hasValueSeparator;
		}

		/// <summary>
		/// Returns the managed HasValueSeparator value to Java.
		/// </summary>
		static bool n_HasValueSeparator (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.HasValueSeparator;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for hasValueSeparator()Z.
		/// </summary>
		static IntPtr id_hasValueSeparator;
		/// <summary>
		/// Read-only boolean from Java's hasValueSeparator. The separator character itself is in
		/// ValueSeparator.
		/// </summary>
		public virtual bool HasValueSeparator {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='hasValueSeparator' and count(parameter)=0]"
			[Register ("hasValueSeparator", "()Z", "GetHasValueSeparatorHandler")]
			get {
				// Resolved once; the subclass branch looks the method up again on every call.
				if (id_hasValueSeparator == IntPtr.Zero)
					id_hasValueSeparator = JNIEnv.GetMethodID (class_ref, "hasValueSeparator", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasValueSeparator);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasValueSeparator", "()Z"));
			}
		}

		/// <summary>
		/// Delegate for Java's getId.
		/// </summary>
		static Delegate cb_getId;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the Id registration.
		/// </summary>
		static Delegate GetGetIdHandler ()
		{
			if (cb_getId == null)
				cb_getId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetId);
			return cb_getId;
		}

		/// <summary>
		/// Returns the managed Id as a JNI int.
		/// </summary>
		static int n_GetId (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Id;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getId()I.
		/// </summary>
		static IntPtr id_getId;
		/// <summary>
		/// Read-only int from Java's getId. It is unrelated to the id_ fields, which hold JNI
		/// method IDs.
		/// </summary>
		public virtual int Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getId' and count(parameter)=0]"
			[Register ("getId", "()I", "GetGetIdHandler")]
			get {
				// First access resolves getId; later reads reuse the cached ID.
				if (id_getId == IntPtr.Zero)
					id_getId = JNIEnv.GetMethodID (class_ref, "getId", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getId);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getId", "()I"));
			}
		}

		/// <summary>
		/// Delegate for Java's getLongOpt.
		/// </summary>
		static Delegate cb_getLongOpt;
#pragma warning disable 0169
		/// <summary>
		/// Creates the getter delegate once.
		/// </summary>
		static Delegate GetGetLongOptHandler ()
		{
			if (cb_getLongOpt == null)
				cb_getLongOpt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLongOpt);
			return cb_getLongOpt;
		}

		/// <summary>
		/// Returns the managed LongOpt as a new local Java string.
		/// </summary>
		static IntPtr n_GetLongOpt (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.LongOpt);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java's setLongOpt(String).
		/// </summary>
		static Delegate cb_setLongOpt_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily created setter handler.
		/// </summary>
		static Delegate GetSetLongOpt_Ljava_lang_String_Handler ()
		{
			if (cb_setLongOpt_Ljava_lang_String_ == null)
				cb_setLongOpt_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLongOpt_Ljava_lang_String_);
			return cb_setLongOpt_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed string reference and assigns through the virtual LongOpt setter.
		/// </summary>
		static void n_SetLongOpt_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_longOpt)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? longOpt = JNIEnv.GetString (native_longOpt, JniHandleOwnership.DoNotTransfer);
			__this.LongOpt = longOpt;
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter ID for getLongOpt.
		/// </summary>
		static IntPtr id_getLongOpt;
		/// <summary>
		/// Setter ID for setLongOpt.
		/// </summary>
		static IntPtr id_setLongOpt_Ljava_lang_String_;
		/// <summary>
		/// Nullable string property over getLongOpt and setLongOpt. It is marshalled the same way
		/// as ArgName.
		/// </summary>
		public virtual unsafe string? LongOpt {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getLongOpt' and count(parameter)=0]"
			[Register ("getLongOpt", "()Ljava/lang/String;", "GetGetLongOptHandler")]
			get {
				// Resolved on first read from an exact Option.
				if (id_getLongOpt == IntPtr.Zero)
					id_getLongOpt = JNIEnv.GetMethodID (class_ref, "getLongOpt", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLongOpt), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLongOpt", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setLongOpt' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setLongOpt", "(Ljava/lang/String;)V", "GetSetLongOpt_Ljava_lang_String_Handler")]
			set {
				// Resolved on first write from an exact Option.
				if (id_setLongOpt_Ljava_lang_String_ == IntPtr.Zero)
					id_setLongOpt_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLongOpt", "(Ljava/lang/String;)V");
				// Local reference for the new value. It is freed in the finally block after the
				// call.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setLongOpt_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLongOpt", "(Ljava/lang/String;)V"), __args);
				} finally {
					// Deletes the string passed to setLongOpt.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Delegate for Java's getOpt.
		/// </summary>
		static Delegate cb_getOpt;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the Opt registration.
		/// </summary>
		static Delegate GetGetOptHandler ()
		{
			if (cb_getOpt == null)
				cb_getOpt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOpt);
			return cb_getOpt;
		}

		/// <summary>
		/// Returns the managed Opt value as a new local Java string.
		/// </summary>
		static IntPtr n_GetOpt (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Opt);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getOpt.
		/// </summary>
		static IntPtr id_getOpt;
		/// <summary>
		/// Read-only; only the getter is exposed. The value comes from the opt argument or the
		/// builder. Unlike LongOpt, it is declared non-nullable string, but GetString returns
		/// whatever Java hands back.
		/// </summary>
		public virtual unsafe string Opt {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getOpt' and count(parameter)=0]"
			[Register ("getOpt", "()Ljava/lang/String;", "GetGetOptHandler")]
			get {
				// A single lookup serves the virtual path.
				if (id_getOpt == IntPtr.Zero)
					id_getOpt = JNIEnv.GetMethodID (class_ref, "getOpt", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOpt), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOpt", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate for Java's isRequired. The Java getter uses the "is" prefix, while the C#
		/// property is named Required.
		/// </summary>
		static Delegate cb_isRequired;
#pragma warning disable 0169
		/// <summary>
		/// Creates the getter delegate once.
		/// </summary>
		static Delegate GetIsRequiredHandler ()
		{
			if (cb_isRequired == null)
				cb_isRequired = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsRequired);
			return cb_isRequired;
		}

		/// <summary>
		/// Returns the managed Required value to Java.
		/// </summary>
		static bool n_IsRequired (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Required;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java's setRequired(boolean).
		/// </summary>
		static Delegate cb_setRequired_Z;
#pragma warning disable 0169
		/// <summary>
		/// Lazily created setter handler.
		/// </summary>
		static Delegate GetSetRequired_ZHandler ()
		{
			if (cb_setRequired_Z == null)
				cb_setRequired_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetRequired_Z);
			return cb_setRequired_Z;
		}

		/// <summary>
		/// Assigns the incoming boolean through the virtual Required setter.
		/// </summary>
		static void n_SetRequired_Z (IntPtr jnienv, IntPtr native__this, bool required)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Required = required;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for isRequired()Z.
		/// </summary>
		static IntPtr id_isRequired;
		/// <summary>
		/// Cached ID for setRequired(Z)V.
		/// </summary>
		static IntPtr id_setRequired_Z;
		/// <summary>
		/// Boolean property pairing isRequired with setRequired.
		/// </summary>
		public virtual unsafe bool Required {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='isRequired' and count(parameter)=0]"
			[Register ("isRequired", "()Z", "GetIsRequiredHandler")]
			get {
				// Resolved the first time an exact Option reads Required.
				if (id_isRequired == IntPtr.Zero)
					id_isRequired = JNIEnv.GetMethodID (class_ref, "isRequired", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isRequired);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isRequired", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setRequired' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setRequired", "(Z)V", "GetSetRequired_ZHandler")]
			set {
				// Resolved the first time an exact Option writes Required.
				if (id_setRequired_Z == IntPtr.Zero)
					id_setRequired_Z = JNIEnv.GetMethodID (class_ref, "setRequired", "(Z)V");
				// One boolean slot; no reference needs freeing.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setRequired_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRequired", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Delegate for Java's getType(). The n_GetType name is separate from object.GetType(),
		/// which the accessors use for the subclass test.
		/// </summary>
		static Delegate cb_getType;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the Type registration.
		/// </summary>
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetType);
			return cb_getType;
		}

		/// <summary>
		/// ToLocalJniHandle hands Java a new local reference to the Java object behind the managed
		/// Type value.
		/// </summary>
		static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Type);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java's setType(Object). setType(Class) has its own delegate,
		/// cb_setType_Ljava_lang_Class_.
		/// </summary>
		static Delegate cb_setType_Ljava_lang_Object_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the setter delegate once.
		/// </summary>
		static Delegate GetSetType_Ljava_lang_Object_Handler ()
		{
			if (cb_setType_Ljava_lang_Object_ == null)
				cb_setType_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetType_Ljava_lang_Object_);
			return cb_setType_Ljava_lang_Object_;
		}

		/// <summary>
		/// Wraps or finds the managed peer for the borrowed Java object, then assigns it through
		/// the virtual Type setter.
		/// </summary>
		static void n_SetType_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_type)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? type = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_type, JniHandleOwnership.DoNotTransfer);
			__this.Type = type;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getType()Ljava/lang/Object;.
		/// </summary>
		static IntPtr id_getType;
		/// <summary>
		/// ID for setType(Ljava/lang/Object;)V. The SetType method uses a different ID and
		/// signature.
		/// </summary>
		static IntPtr id_setType_Ljava_lang_Object_;
		/// <summary>
		/// Java object property over getType and setType(Object). Inside it, GetType() still means
		/// object.GetType() and drives the branch choice.
		/// </summary>
		public virtual unsafe global::Java.Lang.Object? Type {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getType' and count(parameter)=0]"
			[Register ("getType", "()Ljava/lang/Object;", "GetGetTypeHandler")]
			get {
				// Resolved once for the virtual path.
				if (id_getType == IntPtr.Zero)
					id_getType = JNIEnv.GetMethodID (class_ref, "getType", "()Ljava/lang/Object;");
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_getType), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getType", "()Ljava/lang/Object;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setType' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
			[Register ("setType", "(Ljava/lang/Object;)V", "GetSetType_Ljava_lang_Object_Handler")]
			set {
				// Resolved once for the virtual setter path.
				if (id_setType_Ljava_lang_Object_ == IntPtr.Zero)
					id_setType_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "setType", "(Ljava/lang/Object;)V");
				JValue* __args = stackalloc JValue [1];
				// The slot holds only the raw handle of value, not a reference that keeps the
				// managed wrapper alive.
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setType_Ljava_lang_Object_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setType", "(Ljava/lang/Object;)V"), __args);
				// Keeps value reachable until the JNI call has returned. Without it, the wrapper
				// could be collected and its handle released while Java was still using it.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate for Java's getValue() with no argument.
		/// </summary>
		static Delegate cb_getValue;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the Value registration.
		/// </summary>
		static Delegate GetGetValueHandler ()
		{
			if (cb_getValue == null)
				cb_getValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetValue);
			return cb_getValue;
		}

		/// <summary>
		/// Returns the managed Value as a new local Java string.
		/// </summary>
		static IntPtr n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Value);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getValue()Ljava/lang/String;. It is kept apart from the GetValue(int) and
		/// GetValue(string) IDs because each signature resolves to a different method.
		/// </summary>
		static IntPtr id_getValue;
		/// <summary>
		/// Read-only nullable string from Java's no-argument getValue.
		/// </summary>
		public virtual string? Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()Ljava/lang/String;", "GetGetValueHandler")]
			get {
				// First read resolves the ID; later reads reuse it.
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getValue), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getValue", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate for Java's getValueSeparator, which returns a char.
		/// </summary>
		static Delegate cb_getValueSeparator;
#pragma warning disable 0169
		/// <summary>
		/// Creates the getter delegate once.
		/// </summary>
		static Delegate GetGetValueSeparatorHandler ()
		{
			if (cb_getValueSeparator == null)
				cb_getValueSeparator = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, char>) n_GetValueSeparator);
			return cb_getValueSeparator;
		}

		/// <summary>
		/// Returns the managed separator as a JNI char.
		/// </summary>
		static char n_GetValueSeparator (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ValueSeparator;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java's setValueSeparator(char).
		/// </summary>
		static Delegate cb_setValueSeparator_C;
#pragma warning disable 0169
		/// <summary>
		/// Lazily created setter handler.
		/// </summary>
		static Delegate GetSetValueSeparator_CHandler ()
		{
			if (cb_setValueSeparator_C == null)
				cb_setValueSeparator_C = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, char>) n_SetValueSeparator_C);
			return cb_setValueSeparator_C;
		}

		/// <summary>
		/// Assigns the incoming char through the virtual ValueSeparator setter.
		/// </summary>
		static void n_SetValueSeparator_C (IntPtr jnienv, IntPtr native__this, char sep)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ValueSeparator = sep;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getValueSeparator()C.
		/// </summary>
		static IntPtr id_getValueSeparator;
		/// <summary>
		/// ID for setValueSeparator(C)V.
		/// </summary>
		static IntPtr id_setValueSeparator_C;
		/// <summary>
		/// Char property mapped to getValueSeparator and setValueSeparator. JNI chars are 16-bit,
		/// the same width as a C# char.
		/// </summary>
		public virtual unsafe char ValueSeparator {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getValueSeparator' and count(parameter)=0]"
			[Register ("getValueSeparator", "()C", "GetGetValueSeparatorHandler")]
			get {
				// Resolved once for the virtual read path.
				if (id_getValueSeparator == IntPtr.Zero)
					id_getValueSeparator = JNIEnv.GetMethodID (class_ref, "getValueSeparator", "()C");
				if (GetType () == ThresholdType)
					return JNIEnv.CallCharMethod  (Handle, id_getValueSeparator);
				else
					return JNIEnv.CallNonvirtualCharMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getValueSeparator", "()C"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setValueSeparator' and count(parameter)=1 and parameter[1][@type='char']]"
			[Register ("setValueSeparator", "(C)V", "GetSetValueSeparator_CHandler")]
			set {
				// Resolved once for the virtual write path.
				if (id_setValueSeparator_C == IntPtr.Zero)
					id_setValueSeparator_C = JNIEnv.GetMethodID (class_ref, "setValueSeparator", "(C)V");
				// One char slot; no reference needs freeing.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setValueSeparator_C, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setValueSeparator", "(C)V"), __args);
			}
		}

		/// <summary>
		/// Delegate for Java's getValuesList.
		/// </summary>
		static Delegate cb_getValuesList;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the ValuesList registration.
		/// </summary>
		static Delegate GetGetValuesListHandler ()
		{
			if (cb_getValuesList == null)
				cb_getValuesList = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetValuesList);
			return cb_getValuesList;
		}

		/// <summary>
		/// JavaList&lt;string&gt;.ToLocalJniHandle turns the managed list into a local reference to
		/// a Java list for the caller.
		/// </summary>
		static IntPtr n_GetValuesList (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JavaList<string>.ToLocalJniHandle (__this.ValuesList);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getValuesList()Ljava/util/List;.
		/// </summary>
		static IntPtr id_getValuesList;
		/// <summary>
		/// Read-only list property. FromJniHandle wraps the returned java.util.List, so reads and
		/// writes go to that Java list object rather than to a managed copy.
		/// </summary>
		public virtual global::System.Collections.Generic.IList<string?> ValuesList {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getValuesList' and count(parameter)=0]"
			[Register ("getValuesList", "()Ljava/util/List;", "GetGetValuesListHandler")]
			get {
				// Resolved once for the virtual path.
				if (id_getValuesList == IntPtr.Zero)
					id_getValuesList = JNIEnv.GetMethodID (class_ref, "getValuesList", "()Ljava/util/List;");
				if (GetType () == ThresholdType)
					return JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod(Handle, id_getValuesList), JniHandleOwnership.TransferLocalRef);
				else
					return JavaList<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getValuesList", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate for Java's addValue(String) into a managed override.
		/// </summary>
		static Delegate cb_addValue_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the addValue delegate once.
		/// </summary>
		static Delegate GetAddValue_Ljava_lang_String_Handler ()
		{
			if (cb_addValue_Ljava_lang_String_ == null)
				cb_addValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_AddValue_Ljava_lang_String_);
			return cb_addValue_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed Java string, calls the virtual AddValue and returns its boolean
		/// result to Java.
		/// </summary>
		static bool n_AddValue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.AddValue (value);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for addValue(Ljava/lang/String;)Z.
		/// </summary>
		static IntPtr id_addValue_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='addValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Obsolete ("deprecated")]
		[Register ("addValue", "(Ljava/lang/String;)Z", "GetAddValue_Ljava_lang_String_Handler")]
		public virtual unsafe bool AddValue (string? value)
		{
			// Resolved on the first call from an exact Option.
			if (id_addValue_Ljava_lang_String_ == IntPtr.Zero)
				id_addValue_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addValue", "(Ljava/lang/String;)Z");
			// The value is converted before the try. It is freed in finally even when the Java
			// method throws.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_value);
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_addValue_Ljava_lang_String_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addValue", "(Ljava/lang/String;)Z"), __args);
			} finally {
				// Releases the local string passed to addValue.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']"
		[Register ("org/apache/commons/cli/Option$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Global class reference for Option$Builder, separate from Option's own
			/// java_class_handle.
			/// </summary>
			static IntPtr java_class_handle;

			/// <summary>
			/// Resolves the nested Java class by its binary name with the $ separator. All Builder
			/// method IDs are looked up against it.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("org/apache/commons/cli/Option$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Overridden as Object requires, although no Builder method consults it. Builder is
			/// sealed, so every call here uses the plain virtual JNI call.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Always Builder; because the class is sealed, no subclass can make GetType() differ
			/// from it.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (Builder); }
			}

			/// <summary>
			/// Internal, so code outside this assembly cannot create a Builder directly. Instances
			/// come from Option.InvokeBuilder or from the return values of Builder methods.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// ID for argName(String), which returns a Builder.
			/// </summary>
			static IntPtr id_argName_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='argName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("argName", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder ArgName (string? argName)
			{
				// Resolved once against Builder's class_ref, not Option's.
				if (id_argName_Ljava_lang_String_ == IntPtr.Zero)
					id_argName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "argName", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option$Builder;");
				// Local string for the argument; it is freed in the finally block.
				IntPtr native_argName = JNIEnv.NewString (argName);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_argName);
					// The returned Builder reference is taken over by TransferLocalRef and wrapped
					// by GetObject. The ! marks the result as non-null, so nothing here checks for
					// a null return.
					global::Org.Apache.Commons.Cli.Option.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod (Handle, id_argName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_argName);
				}
			}

			/// <summary>
			/// ID for build(), which returns an Option.
			/// </summary>
			static IntPtr id_build;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lorg/apache/commons/cli/Option;", "")]
			public global::Org.Apache.Commons.Cli.Option Build ()
			{
				// Resolved on the first Build call.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lorg/apache/commons/cli/Option;");
				// The returned Option is wrapped through GetObject. When no managed peer exists
				// yet, the protected (IntPtr, JniHandleOwnership) constructor builds one.
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// ID for desc(String), exposed as Desc.
			/// </summary>
			static IntPtr id_desc_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='desc' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("desc", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder Desc (string? description)
			{
				if (id_desc_Ljava_lang_String_ == IntPtr.Zero)
					id_desc_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "desc", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option$Builder;");
				// description becomes a local reference for the call and is freed afterwards.
				IntPtr native_description = JNIEnv.NewString (description);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_description);
					global::Org.Apache.Commons.Cli.Option.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod (Handle, id_desc_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_description);
				}
			}

			/// <summary>
			/// ID for the no-argument hasArg(). It is a different JNI method from hasArg(boolean)
			/// because the signatures differ.
			/// </summary>
			static IntPtr id_hasArg;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='hasArg' and count(parameter)=0]"
			[Register ("hasArg", "()Lorg/apache/commons/cli/Option$Builder;", "")]
			public global::Org.Apache.Commons.Cli.Option.Builder HasArg ()
			{
				// Resolved with signature "()Lorg/apache/commons/cli/Option$Builder;".
				if (id_hasArg == IntPtr.Zero)
					id_hasArg = JNIEnv.GetMethodID (class_ref, "hasArg", "()Lorg/apache/commons/cli/Option$Builder;");
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_hasArg), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// ID for hasArg(boolean).
			/// </summary>
			static IntPtr id_hasArg_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='hasArg' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("hasArg", "(Z)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder HasArg (bool hasArg)
			{
				// Uses the "(Z)..." signature, so this overload can never pick up the no-argument
				// method's ID.
				if (id_hasArg_Z == IntPtr.Zero)
					id_hasArg_Z = JNIEnv.GetMethodID (class_ref, "hasArg", "(Z)Lorg/apache/commons/cli/Option$Builder;");
				JValue* __args = stackalloc JValue [1];
				// One boolean slot holds the flag.
				__args [0] = new JValue (hasArg);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_hasArg_Z, __args), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// ID for the no-argument hasArgs().
			/// </summary>
			static IntPtr id_hasArgs;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='hasArgs' and count(parameter)=0]"
			[Register ("hasArgs", "()Lorg/apache/commons/cli/Option$Builder;", "")]
			public global::Org.Apache.Commons.Cli.Option.Builder HasArgs ()
			{
				// Resolved on the first HasArgs call.
				if (id_hasArgs == IntPtr.Zero)
					id_hasArgs = JNIEnv.GetMethodID (class_ref, "hasArgs", "()Lorg/apache/commons/cli/Option$Builder;");
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_hasArgs), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// ID for longOpt(String).
			/// </summary>
			static IntPtr id_longOpt_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='longOpt' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("longOpt", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder LongOpt (string? longOpt)
			{
				if (id_longOpt_Ljava_lang_String_ == IntPtr.Zero)
					id_longOpt_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "longOpt", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option$Builder;");
				// Local string for longOpt; the finally block frees it.
				IntPtr native_longOpt = JNIEnv.NewString (longOpt);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_longOpt);
					global::Org.Apache.Commons.Cli.Option.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod (Handle, id_longOpt_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_longOpt);
				}
			}

			/// <summary>
			/// ID for numberOfArgs(int).
			/// </summary>
			static IntPtr id_numberOfArgs_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='numberOfArgs' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("numberOfArgs", "(I)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder NumberOfArgs (int numberOfArgs)
			{
				if (id_numberOfArgs_I == IntPtr.Zero)
					id_numberOfArgs_I = JNIEnv.GetMethodID (class_ref, "numberOfArgs", "(I)Lorg/apache/commons/cli/Option$Builder;");
				JValue* __args = stackalloc JValue [1];
				// The int is passed as is; checking its value is left to the Java method.
				__args [0] = new JValue (numberOfArgs);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_numberOfArgs_I, __args), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// ID for optionalArg(boolean).
			/// </summary>
			static IntPtr id_optionalArg_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='optionalArg' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("optionalArg", "(Z)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder OptionalArg (bool isOptional)
			{
				// Resolved once; the single slot carries isOptional.
				if (id_optionalArg_Z == IntPtr.Zero)
					id_optionalArg_Z = JNIEnv.GetMethodID (class_ref, "optionalArg", "(Z)Lorg/apache/commons/cli/Option$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (isOptional);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_optionalArg_Z, __args), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// ID for the no-argument required().
			/// </summary>
			static IntPtr id_required;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='required' and count(parameter)=0]"
			[Register ("required", "()Lorg/apache/commons/cli/Option$Builder;", "")]
			public global::Org.Apache.Commons.Cli.Option.Builder Required ()
			{
				// Resolved on the first call to the no-argument overload.
				if (id_required == IntPtr.Zero)
					id_required = JNIEnv.GetMethodID (class_ref, "required", "()Lorg/apache/commons/cli/Option$Builder;");
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_required), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// ID for required(boolean), kept apart from id_required because the signature differs.
			/// </summary>
			static IntPtr id_required_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='required' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("required", "(Z)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder Required (bool required)
			{
				// Resolved with "(Z)..." on the first call to this overload.
				if (id_required_Z == IntPtr.Zero)
					id_required_Z = JNIEnv.GetMethodID (class_ref, "required", "(Z)Lorg/apache/commons/cli/Option$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (required);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_required_Z, __args), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// ID for type(Class).
			/// </summary>
			static IntPtr id_type_Ljava_lang_Class_;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='type' and count(parameter)=1 and parameter[1][@type='java.lang.Class']]"
			[Register ("type", "(Ljava/lang/Class;)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder Type (global::Java.Lang.Class type)
			{
				if (id_type_Ljava_lang_Class_ == IntPtr.Zero)
					id_type_Ljava_lang_Class_ = JNIEnv.GetMethodID (class_ref, "type", "(Ljava/lang/Class;)Lorg/apache/commons/cli/Option$Builder;");
				JValue* __args = stackalloc JValue [1];
				// The slot holds only the raw handle of type.
				__args [0] = new JValue (type);
				global::Org.Apache.Commons.Cli.Option.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_type_Ljava_lang_Class_, __args), JniHandleOwnership.TransferLocalRef)!;
				// Keeps the Class wrapper alive until the call has returned, so its handle stays
				// valid while Java uses it.
				GC.KeepAlive (type);
				return __ret;
			}

			static IntPtr id_valueSeparator;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='valueSeparator' and count(parameter)=0]"
			[Register ("valueSeparator", "()Lorg/apache/commons/cli/Option$Builder;", "")]
			public global::Org.Apache.Commons.Cli.Option.Builder ValueSeparator ()
			{
				if (id_valueSeparator == IntPtr.Zero)
					id_valueSeparator = JNIEnv.GetMethodID (class_ref, "valueSeparator", "()Lorg/apache/commons/cli/Option$Builder;");
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_valueSeparator), JniHandleOwnership.TransferLocalRef)!;
			}

			static IntPtr id_valueSeparator_C;
			// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option.Builder']/method[@name='valueSeparator' and count(parameter)=1 and parameter[1][@type='char']]"
			[Register ("valueSeparator", "(C)Lorg/apache/commons/cli/Option$Builder;", "")]
			public unsafe global::Org.Apache.Commons.Cli.Option.Builder ValueSeparator (char sep)
			{
				if (id_valueSeparator_C == IntPtr.Zero)
					id_valueSeparator_C = JNIEnv.GetMethodID (class_ref, "valueSeparator", "(C)Lorg/apache/commons/cli/Option$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (sep);
				return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallObjectMethod  (Handle, id_valueSeparator_C, __args), JniHandleOwnership.TransferLocalRef)!;
			}

		}

		/// <summary>
		/// Delegate for Java's clone() into a managed override.
		/// </summary>
		static Delegate cb_clone;
#pragma warning disable 0169
		/// <summary>
		/// Creates the clone delegate once.
		/// </summary>
		static Delegate GetCloneHandler ()
		{
			if (cb_clone == null)
				cb_clone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Clone);
			return cb_clone;
		}

		/// <summary>
		/// Calls the virtual Clone and returns a new local reference to the resulting Java object.
		/// </summary>
		static IntPtr n_Clone (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Clone ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='builder' and count(parameter)=0]"
		[Register ("builder", "()Lorg/apache/commons/cli/Option$Builder;", "")]
		public static unsafe global::Org.Apache.Commons.Cli.Option.Builder InvokeBuilder ()
		{
			// Static call: it uses GetStaticMethodID and CallStaticObjectMethod on class_ref, and
			// no instance is needed. C# does not allow a member with the same name as the nested
			// class Builder, so the static builder method appears under this name.
			if (id_builder == IntPtr.Zero)
				id_builder = JNIEnv.GetStaticMethodID (class_ref, "builder", "()Lorg/apache/commons/cli/Option$Builder;");
			return global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_builder), JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='builder' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("builder", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option$Builder;", "")]
		public static unsafe global::Org.Apache.Commons.Cli.Option.Builder InvokeBuilder (string? opt)
		{
			// ID for the static builder(String). It is cached separately from the no-argument
			// overload's ID.
			if (id_builder_Ljava_lang_String_ == IntPtr.Zero)
				id_builder_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "builder", "(Ljava/lang/String;)Lorg/apache/commons/cli/Option$Builder;");
			// Local string for opt; it is freed in the finally block after the static call.
			IntPtr native_opt = JNIEnv.NewString (opt);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_opt);
				global::Org.Apache.Commons.Cli.Option.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option.Builder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_builder_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef)!;
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_opt);
			}
		}

		/// <summary>
		/// Static IDs for both builder overloads and for clone. They are declared after the code
		/// that uses them, which is allowed because static fields start at zero before any use.
		/// </summary>
		static IntPtr id_builder;
		static IntPtr id_builder_Ljava_lang_String_;
		static IntPtr id_clone;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='clone' and count(parameter)=0]"
		[Register ("clone", "()Ljava/lang/Object;", "GetCloneHandler")]
		public virtual unsafe global::Java.Lang.Object Clone ()
		{
			// Resolved on the first Clone call from an exact Option.
			if (id_clone == IntPtr.Zero)
				id_clone = JNIEnv.GetMethodID (class_ref, "clone", "()Ljava/lang/Object;");
			// The result is typed as Java.Lang.Object, matching the Java signature
			// ()Ljava/lang/Object;.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_clone), JniHandleOwnership.TransferLocalRef)!;
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clone", "()Ljava/lang/Object;")), JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Delegate for Java's getValue(int).
		/// </summary>
		static Delegate cb_getValue_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the GetValue(int) registration.
		/// </summary>
		static Delegate GetGetValue_IHandler ()
		{
			if (cb_getValue_I == null)
				cb_getValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetValue_I);
			return cb_getValue_I;
		}

		/// <summary>
		/// Calls the virtual GetValue(index) and returns its string to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GetValue_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.GetValue (index));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getValue' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getValue", "(I)Ljava/lang/String;", "GetGetValue_IHandler")]
		public virtual unsafe string GetValue (int index)
		{
			// Resolved once with signature "(I)Ljava/lang/String;".
			if (id_getValue_I == IntPtr.Zero)
				id_getValue_I = JNIEnv.GetMethodID (class_ref, "getValue", "(I)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			// The index goes to Java unchecked. Any range handling, for example for index 5 on an
			// option holding two values, happens in the Java method.
			__args [0] = new JValue (index);
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getValue_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getValue", "(I)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for Java's getValue(String), the overload with a default value.
		/// </summary>
		static Delegate cb_getValue_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates that delegate once.
		/// </summary>
		static Delegate GetGetValue_Ljava_lang_String_Handler ()
		{
			if (cb_getValue_Ljava_lang_String_ == null)
				cb_getValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetValue_Ljava_lang_String_);
			return cb_getValue_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the borrowed default string, calls the managed overload and returns the result
		/// as a new local string.
		/// </summary>
		static IntPtr n_GetValue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_defaultValue)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? defaultValue = JNIEnv.GetString (native_defaultValue, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetValue (defaultValue));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getValue(int).
		/// </summary>
		static IntPtr id_getValue_I;
		/// <summary>
		/// ID for getValue(String). Both overloads share the Java name getValue but resolve to
		/// different IDs.
		/// </summary>
		static IntPtr id_getValue_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getValue", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetValue_Ljava_lang_String_Handler")]
		public virtual unsafe string GetValue (string? defaultValue)
		{
			// Resolved once with signature "(Ljava/lang/String;)Ljava/lang/String;".
			if (id_getValue_Ljava_lang_String_ == IntPtr.Zero)
				id_getValue_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getValue", "(Ljava/lang/String;)Ljava/lang/String;");
			// defaultValue becomes a local reference and is freed in the finally block.
			IntPtr native_defaultValue = JNIEnv.NewString (defaultValue);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_defaultValue);
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getValue_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getValue", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the default-value string after the call.
				JNIEnv.DeleteLocalRef (native_defaultValue);
			}
		}

		/// <summary>
		/// Delegate for Java's getValues, which returns String[].
		/// </summary>
		static Delegate cb_getValues;
#pragma warning disable 0169
		/// <summary>
		/// Handler getter for the GetValues registration.
		/// </summary>
		static Delegate GetGetValuesHandler ()
		{
			if (cb_getValues == null)
				cb_getValues = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetValues);
			return cb_getValues;
		}

		/// <summary>
		/// JNIEnv.NewArray turns the managed string array into a new Java String[] reference for
		/// the caller.
		/// </summary>
		static IntPtr n_GetValues (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.GetValues ());
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for getValues()[Ljava/lang/String;.
		/// </summary>
		static IntPtr id_getValues;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='getValues' and count(parameter)=0]"
		[Register ("getValues", "()[Ljava/lang/String;", "GetGetValuesHandler")]
		public virtual string[]? GetValues ()
		{
			// Resolved on the first call from an exact Option.
			if (id_getValues == IntPtr.Zero)
				id_getValues = JNIEnv.GetMethodID (class_ref, "getValues", "()[Ljava/lang/String;");
			// GetArray copies the Java String[] into a new managed string[], so writing to the
			// result does not change the Java array.
			if (GetType () == ThresholdType)
				return (string[]?) JNIEnv.GetArray(JNIEnv.CallObjectMethod  (Handle, id_getValues), JniHandleOwnership.TransferLocalRef, typeof (string));
			else
				return (string[]?) JNIEnv.GetArray(JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getValues", "()[Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Delegate for Java's setOptionalArg(boolean).
		/// </summary>
		static Delegate cb_setOptionalArg_Z;
#pragma warning disable 0169
		/// <summary>
		/// Creates that delegate once.
		/// </summary>
		static Delegate GetSetOptionalArg_ZHandler ()
		{
			if (cb_setOptionalArg_Z == null)
				cb_setOptionalArg_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetOptionalArg_Z);
			return cb_setOptionalArg_Z;
		}

		/// <summary>
		/// Forwards the boolean to the virtual SetOptionalArg.
		/// </summary>
		static void n_SetOptionalArg_Z (IntPtr jnienv, IntPtr native__this, bool optionalArg)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOptionalArg (optionalArg);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for setOptionalArg(Z)V.
		/// </summary>
		static IntPtr id_setOptionalArg_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setOptionalArg' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setOptionalArg", "(Z)V", "GetSetOptionalArg_ZHandler")]
		public virtual unsafe void SetOptionalArg (bool optionalArg)
		{
			// Resolved once; the single slot carries optionalArg.
			if (id_setOptionalArg_Z == IntPtr.Zero)
				id_setOptionalArg_Z = JNIEnv.GetMethodID (class_ref, "setOptionalArg", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (optionalArg);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setOptionalArg_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOptionalArg", "(Z)V"), __args);
		}

		/// <summary>
		/// Delegate for Java's setType(Class). It is kept apart from the setType(Object) delegate
		/// because the signatures differ.
		/// </summary>
		static Delegate cb_setType_Ljava_lang_Class_;
#pragma warning disable 0169
		/// <summary>
		/// Creates that delegate once.
		/// </summary>
		static Delegate GetSetType_Ljava_lang_Class_Handler ()
		{
			if (cb_setType_Ljava_lang_Class_ == null)
				cb_setType_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetType_Ljava_lang_Class_);
			return cb_setType_Ljava_lang_Class_;
		}

		/// <summary>
		/// Wraps the borrowed Class reference as a managed Class and calls the virtual SetType
		/// overload.
		/// </summary>
		static void n_SetType_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_type)
		{
			global::Org.Apache.Commons.Cli.Option __this = global::Java.Lang.Object.GetObject<global::Org.Apache.Commons.Cli.Option> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Class? type = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_type, JniHandleOwnership.DoNotTransfer);
			__this.SetType (type);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID for setType(Ljava/lang/Class;)V, distinct from the Type property's setType(Object)
		/// ID.
		/// </summary>
		static IntPtr id_setType_Ljava_lang_Class_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/class[@name='Option']/method[@name='setType' and count(parameter)=1 and parameter[1][@type='java.lang.Class']]"
		[Register ("setType", "(Ljava/lang/Class;)V", "GetSetType_Ljava_lang_Class_Handler")]
		public virtual unsafe void SetType (global::Java.Lang.Class? type)
		{
			// Resolved once with the Class signature. Using the Object setter's ID here would call
			// a different Java overload.
			if (id_setType_Ljava_lang_Class_ == IntPtr.Zero)
				id_setType_Ljava_lang_Class_ = JNIEnv.GetMethodID (class_ref, "setType", "(Ljava/lang/Class;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (type);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setType_Ljava_lang_Class_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setType", "(Ljava/lang/Class;)V"), __args);
			// Keeps the Class wrapper reachable until the JNI call has finished, because only its
			// raw handle is in the argument buffer.
			GC.KeepAlive (type);
		}

	}
}
