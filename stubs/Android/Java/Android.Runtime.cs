// Stand-in for the Android host (Mono.Android's Android.Runtime): the JNI calls generated bindings make.
// No Java VM runs here: a lookup or call answers with the default value (a Zero handle, null, false, 0).
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime {
    [AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed partial class RegisterAttribute : Attribute {
        public RegisterAttribute (string name) { Name = name; }
        public RegisterAttribute (string name, string signature, string connector) : this (name) { Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
        public int ApiSince { get; set; }
    }

    // One JNI argument slot; holds the value it is given.
    public partial struct JValue {
        readonly long value;
        readonly IntPtr handle;
        public JValue (bool value) { this.value = value ? 1 : 0; handle = IntPtr.Zero; }
        public JValue (sbyte value) { this.value = value; handle = IntPtr.Zero; }
        public JValue (char value) { this.value = value; handle = IntPtr.Zero; }
        public JValue (short value) { this.value = value; handle = IntPtr.Zero; }
        public JValue (int value) { this.value = value; handle = IntPtr.Zero; }
        public JValue (long value) { this.value = value; handle = IntPtr.Zero; }
        public JValue (float value) { this.value = BitConverter.SingleToInt32Bits (value); handle = IntPtr.Zero; }
        public JValue (double value) { this.value = BitConverter.DoubleToInt64Bits (value); handle = IntPtr.Zero; }
        public JValue (IntPtr value) { this.value = 0; handle = value; }
        public JValue (IJavaObject value) : this (value == null ? IntPtr.Zero : value.Handle) { }
    }

    public static partial class JNINativeWrapper {
        public static Delegate CreateDelegate (Delegate dlg) => dlg;
    }

    public static unsafe partial class JNIEnv {
        public static IntPtr FindClass (string classname) => IntPtr.Zero;
        public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle) => cachedJniClassHandle;
        public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetFieldID (IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetObjectClass (IntPtr jobject) => IntPtr.Zero;
        public static string GetClassNameFromInstance (IntPtr jobject) => null;
        public static bool IsInstanceOf (IntPtr jobject, IntPtr jclass) => false;
        public static IntPtr NewGlobalRef (IntPtr jobject) => IntPtr.Zero;
        public static void DeleteGlobalRef (IntPtr jobject) { }
        public static void DeleteLocalRef (IntPtr jobject) { }

        public static IntPtr NewString (string text) => IntPtr.Zero;
        public static string GetString (IntPtr value, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        public static IntPtr NewArray<T> (T [] array) => IntPtr.Zero;
        public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;
        public static T [] GetArray<T> (IntPtr array_ptr) => null;
        public static void CopyArray<T> (IntPtr src, T [] dest) { }
        public static void CopyArray<T> (T [] src, IntPtr dest) { }

        public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, JValue* constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue [] constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, JValue* constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, params JValue [] constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters) => IntPtr.Zero;
        public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
        public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue [] constructorParameters) { }
        public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { }
        public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters) { }

        public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;
        public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
        public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => IntPtr.Zero;
        public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) { }
        public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) { }
        public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) { }
        public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod) => false;
        public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => false;
        public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => false;
        public static int CallIntMethod (IntPtr jobject, IntPtr jmethod) => 0;
        public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;
        public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => 0;
        public static char CallCharMethod (IntPtr jobject, IntPtr jmethod) => default;
        public static char CallCharMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => default;
        public static char CallCharMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) => default;

        public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;
        public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
        public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) => IntPtr.Zero;
        public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) { }
        public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) { }
        public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) { }
        public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => false;
        public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => false;
        public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) => false;
        public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => 0;
        public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => 0;
        public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) => 0;
        public static char CallNonvirtualCharMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => default;
        public static char CallNonvirtualCharMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => default;
        public static char CallNonvirtualCharMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) => default;

        public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;
        public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
        public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) => IntPtr.Zero;

        public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID) => IntPtr.Zero;
        public static int GetIntField (IntPtr jobject, IntPtr jfieldID) => 0;
        public static bool GetBooleanField (IntPtr jobject, IntPtr jfieldID) => false;
        public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val) { }
        public static void SetField (IntPtr jobject, IntPtr jfieldID, bool val) { }
        public static void SetField (IntPtr jobject, IntPtr jfieldID, int val) { }
    }

    // java.util wrappers: a null reference gives null, and a managed collection has no Java copy here.
    public partial class JavaList : Java.Lang.Object, IList {
        readonly ArrayList items = new ArrayList ();
        public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
        public static IList FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList (handle, transfer);
        public static IntPtr ToLocalJniHandle (IList items) => items is IJavaObject o ? o.Handle : IntPtr.Zero;
        public object this [int index] { get => items [index]; set => items [index] = value; }
        public bool IsFixedSize => false;
        public bool IsReadOnly => false;
        public int Count => items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => items;
        public int Add (object value) => items.Add (value);
        public void Clear () => items.Clear ();
        public bool Contains (object value) => items.Contains (value);
        public void CopyTo (Array array, int index) => items.CopyTo (array, index);
        public IEnumerator GetEnumerator () => items.GetEnumerator ();
        public int IndexOf (object value) => items.IndexOf (value);
        public void Insert (int index, object value) => items.Insert (index, value);
        public void Remove (object value) => items.Remove (value);
        public void RemoveAt (int index) => items.RemoveAt (index);
    }

    public partial class JavaList<T> : List<T>, IJavaObject {
        public IntPtr Handle { get; }
        public JavaList (IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList<T> (handle, transfer);
        public static IntPtr ToLocalJniHandle (IList<T> items) => items is IJavaObject o ? o.Handle : IntPtr.Zero;
        public void Dispose () { }
    }

    public partial class JavaCollection<T> : List<T>, IJavaObject {
        public IntPtr Handle { get; }
        public JavaCollection (IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public static ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaCollection<T> (handle, transfer);
        public static IntPtr ToLocalJniHandle (ICollection<T> items) => items is IJavaObject o ? o.Handle : IntPtr.Zero;
        public void Dispose () { }
    }

    public partial class JavaArray<T> : List<T>, IJavaObject {
        public IntPtr Handle { get; }
        public JavaArray (IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaArray<T> (handle, transfer);
        public void Dispose () { }
    }

    public partial class JavaSet : Java.Lang.Object, ICollection {
        readonly ArrayList items = new ArrayList ();
        public JavaSet (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
        public static ICollection FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaSet (handle, transfer);
        public int Count => items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => items;
        public void CopyTo (Array array, int index) => items.CopyTo (array, index);
        public IEnumerator GetEnumerator () => items.GetEnumerator ();
    }

    public partial class JavaSet<T> : HashSet<T>, IJavaObject {
        public IntPtr Handle { get; }
        public JavaSet (IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public static ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaSet<T> (handle, transfer);
        public static IntPtr ToLocalJniHandle (ICollection<T> items) => items is IJavaObject o ? o.Handle : IntPtr.Zero;
        public void Dispose () { }
    }

    public partial class XAPeerMembers : JniPeerMembers {
        public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType) { }
        public XAPeerMembers (string jniPeerTypeName, Type managedPeerType, bool isInterface) : base (jniPeerTypeName, managedPeerType, isInterface) { }
    }
}
