// Stand-in for Java.Interop (the peer-member layer of Mono.Android) that generated bindings call.
// No Java VM runs here: member lookups are not made and every invocation answers with the default
// value (an invalid reference, false, 0).
using System;
using Android.Runtime;

namespace Java.Interop {
    public partial interface IJavaPeerable {
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
    }

    public enum JniObjectReferenceType { Invalid = 0, Local = 1, Global = 2, WeakGlobal = 3 }

    public partial struct JniObjectReference {
        public JniObjectReference (IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Invalid) { Handle = handle; Type = type; }
        public IntPtr Handle { get; }
        public JniObjectReferenceType Type { get; }
        public bool IsValid => Handle != IntPtr.Zero;
        public static void Dispose (ref JniObjectReference reference) { reference = default; }
    }

    // One JNI argument slot; holds the value it is given.
    public partial struct JniArgumentValue {
        readonly long value;
        readonly IntPtr handle;
        public JniArgumentValue (bool value) { this.value = value ? 1 : 0; handle = IntPtr.Zero; }
        public JniArgumentValue (sbyte value) { this.value = value; handle = IntPtr.Zero; }
        public JniArgumentValue (char value) { this.value = value; handle = IntPtr.Zero; }
        public JniArgumentValue (short value) { this.value = value; handle = IntPtr.Zero; }
        public JniArgumentValue (int value) { this.value = value; handle = IntPtr.Zero; }
        public JniArgumentValue (long value) { this.value = value; handle = IntPtr.Zero; }
        public JniArgumentValue (float value) { this.value = BitConverter.SingleToInt32Bits (value); handle = IntPtr.Zero; }
        public JniArgumentValue (double value) { this.value = BitConverter.DoubleToInt64Bits (value); handle = IntPtr.Zero; }
        public JniArgumentValue (IntPtr value) { this.value = 0; handle = value; }
        public JniArgumentValue (JniObjectReference value) : this (value.Handle) { }
        public JniArgumentValue (IJavaPeerable value) : this (value == null ? IntPtr.Zero : value.PeerReference.Handle) { }
    }

    [AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
    public sealed partial class JavaTypeParametersAttribute : Attribute {
        public JavaTypeParametersAttribute (string [] typeParameters) { TypeParameters = typeParameters; }
        public string [] TypeParameters { get; }
    }

    public static partial class JavaObjectExtensions {
        // Without a VM there is no Java-side cast: a peer that is already a TResult is returned as it is.
        public static TResult JavaCast<TResult> (IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null || instance is TResult)
                return (TResult) instance;
            return Java.Lang.Object.GetObject<TResult> (instance.Handle, JniHandleOwnership.DoNotTransfer);
        }
    }

    // The runtime's table of Java type names to managed type names, filled by bindings' registrations.
    public static partial class TypeManager {
        static readonly System.Collections.Generic.List<(string [] Packages, Converter<string, Type> [] Lookups)> registered = new System.Collections.Generic.List<(string [], Converter<string, Type> [])> ();

        public static void RegisterPackages (string [] packages, Converter<string, Type> [] lookups)
        {
            lock (registered)
                registered.Add ((packages, lookups));
        }

        // Each mapping reads "java/Name:Managed.Name"; the managed name of the first match is returned.
        public static string LookupTypeMapping (string [] mappings, string javaType)
        {
            foreach (var m in mappings) {
                int colon = m.IndexOf (':');
                if (colon > 0 && string.CompareOrdinal (m, 0, javaType, 0, colon) == 0 && javaType.Length == colon)
                    return m.Substring (colon + 1);
            }
            return null;
        }
    }

    public partial class JniType {
        public JniType (string name) { Name = name; }
        public string Name { get; }
        public JniObjectReference PeerReference => default;
    }

    public partial class JniPeerMembers {
        public JniPeerMembers (string jniPeerTypeName, Type managedPeerType) : this (jniPeerTypeName, managedPeerType, false) { }
        public JniPeerMembers (string jniPeerTypeName, Type managedPeerType, bool isInterface)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType (jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods ();
            StaticMethods = new JniStaticMethods ();
            InstanceFields = new JniInstanceFields ();
            StaticFields = new JniStaticFields ();
        }
        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        public sealed unsafe partial class JniInstanceMethods {
            public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;
            public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
            public JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public float InvokeVirtualSingleMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public JniObjectReference InvokeNonvirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public void InvokeNonvirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        }

        public sealed unsafe partial class JniStaticMethods {
            public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => default;
            public void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) { }
            public bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => false;
        }

        public sealed partial class JniInstanceFields {
            public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self) => default;
            public int GetInt32Value (string encodedMember, IJavaPeerable self) => 0;
            public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value) { }
            public void SetValue (string encodedMember, IJavaPeerable self, int value) { }
            public void SetValue (string encodedMember, IJavaPeerable self, bool value) { }
        }

        public sealed partial class JniStaticFields {
            public JniObjectReference GetObjectValue (string encodedMember) => default;
            public int GetInt32Value (string encodedMember) => 0;
            public bool GetBooleanValue (string encodedMember) => false;
            public void SetValue (string encodedMember, JniObjectReference value) { }
            public void SetValue (string encodedMember, int value) { }
            public void SetValue (string encodedMember, bool value) { }
        }
    }
}
