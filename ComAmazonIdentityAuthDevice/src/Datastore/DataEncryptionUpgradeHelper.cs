/*
 * Exposes a Java data-store encryption upgrade helper to managed code, so that C# can subclass it
 * or call into an existing Java instance. Every field read, method call and object creation goes
 * through the shared _members lookup, using JNI name-plus-signature strings. Calls flow both ways.
 * Managed calls are marshalled into Java, and Java calls to overridable methods reach managed
 * overrides through the static n_ entry points, which the Register attributes name through their
 * Get...Handler methods. The static conversion helpers need no instance.
 * DataEncryptionUpgradeHelperInvoker stands in when a Java instance has no managed subclass, and
 * forwards the two abstract callbacks back to Java.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace Com.Amazon.Identity.Auth.Device.Datastore
{
    /// <summary>
    /// A tool for making it easy to encrypt an unencrypted data store.
    /// </summary>
    [global::Android.Runtime.Register("com/amazon/identity/auth/device/datastore/DataEncryptionUpgradeHelper", DoNotGenerateAcw = true)]
    public abstract class DataEncryptionUpgradeHelper : global::Java.Lang.Object
    {
        /// <summary>
        /// The namespace in the HashedMap data store that stores the encryption version information.
        /// </summary>
        [global::Android.Runtime.Register("ENCRYPTION_VERSION_NAMESPACE")]
        public const string EncryptionVersionNamespace = "encryptVersion";

        /// <summary>
        /// JNI class handle of the bound Java class, read from the shared _members lookup rather
        /// than looked up again on each use.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returns the shared _members, so every field and method lookup made by the base
        /// Java.Lang.Object machinery resolves against the same Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Reports the Java class handle of this binding level to the base object machinery; it is
        /// paired with ThresholdType below, which reports the matching managed type.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java object instead of creating one; transfer says whether this
        /// wrapper takes over the given reference or leaves it with the caller.
        /// </summary>
        protected DataEncryptionUpgradeHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Per-class lookup cache that every member below uses to find Java fields and methods by
        /// ids such as "getVersion.()Ljava/lang/String;".
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/amazon/identity/auth/device/datastore/DataEncryptionUpgradeHelper", typeof(DataEncryptionUpgradeHelper));
        /// <summary>
        /// Delegate for the Java-to-managed getVersion entry, built on first request by
        /// GetGetVersionHandler and reused afterwards.
        /// </summary>
        static Delegate cb_getVersion;
        /// <summary>
        /// Gets the existed versions.
        /// </summary>
        /// <value>
        /// The existed versions.
        /// </value>
        [global::Android.Runtime.Register("EXISTED_VERSIONS")]
        protected static global::System.Collections.ICollection ExistedVersions
        {
            get
            {
                // Each access reads the static Java field anew and wraps the returned local
                // reference in a new set wrapper; TransferLocalRef hands ownership of that
                // reference to the wrapper.
                return global::Android.Runtime.JavaSet.FromJniHandle(_members.StaticFields.GetObjectValue("EXISTED_VERSIONS.Ljava/util/Set;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Gets the mcontext.
        /// </summary>
        /// <value>
        /// The mcontext.
        /// </value>
        [global::Android.Runtime.Register("mContext")]
        protected global::Android.Content.Context MContext
        {
            get
            {
                const string __id = "mContext.Landroid/content/Context;";

                // The local reference returned by the field read is passed to GetObject with
                // TransferLocalRef, so the wrapper owns it and no separate delete is needed.
                return global::Java.Lang.Object.GetObject<global::Android.Content.Context>(_members.InstanceFields.GetObjectValue(__id, this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                const string __id = "mContext.Landroid/content/Context;";

                // A local reference is made only for the duration of the assignment; the Java
                // field keeps its own reference, so the finally block deletes this one even when
                // SetValue throws.
                var native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue(__id, this, new JniObjectReference(native_value));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Gets the mversion.
        /// </summary>
        /// <value>
        /// The mversion.
        /// </value>
        [global::Android.Runtime.Register("mVersion")]
        protected string MVersion
        {
            get
            {
                const string __id = "mVersion.Ljava/lang/String;";

                // The Java string is copied into a managed string, and its local reference is
                // released by the conversion because of TransferLocalRef.
                return JNIEnv.GetString(_members.InstanceFields.GetObjectValue(__id, this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                const string __id = "mVersion.Ljava/lang/String;";

                // NewString copies the managed text into a new Java string; that local reference
                // is deleted after the field has been set.
                var native_value = global::Android.Runtime.JNIEnv.NewString(value);
                try
                {
                    _members.InstanceFields.SetValue(__id, this, new JniObjectReference(native_value));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// A managed subclass must implement this; when Java calls onDowngrade on such an instance,
        /// it arrives through the handler named in the attribute and then n_OnDowngrade.
        /// </summary>
        [global::Android.Runtime.Register("onDowngrade", "(Ljava/lang/String;Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V", "GetOnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler")]
        public abstract void OnDowngrade(string p0, global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource p1);

        /// <summary>
        /// Same arrangement as OnDowngrade: Java calls reach a managed override through the named
        /// handler and n_OnUpgrade.
        /// </summary>
        [global::Android.Runtime.Register("onUpgrade", "(Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V", "GetOnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler")]
        public abstract void OnUpgrade(global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource p0);

        /// <summary>
        /// The runtime looks up this method by the name given in the Register attribute on the
        /// Version getter. The delegate is created once here and then returned on every later
        /// request.
        /// </summary>
        private static Delegate GetGetVersionHandler()
        {
            if (cb_getVersion == null)
                cb_getVersion = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetVersion);
            return cb_getVersion;
        }

        /// <summary>
        /// Java-to-managed entry for getVersion. It resolves the managed peer without taking
        /// ownership, because JNI owns native__this, and returns the managed Version value as a new
        /// Java string.
        /// </summary>
        private static IntPtr n_GetVersion(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.Version);
        }

        /// <summary>
        /// <para>Gets the version of the current encrypter/decrypter.</para>
        /// </summary>
        public virtual unsafe string Version
        {
            // Calls the Java getVersion through _members with no arguments, then turns the
            // returned local reference into a managed string and releases it.
            [global::Android.Runtime.Register("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
            get { return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod("getVersion.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
        }


        /// <summary>
        /// <para>Convert a byte string to a cipher string.</para>
        /// </summary>
        /// <param name="bt">
        /// <para>a byte string to be converted. </para>
        /// </param>
        /// <returns>
        /// <para>the String format of the byte[]. </para>
        /// </returns>
        [global::Android.Runtime.Register("byteToCipherString", "([B)Ljava/lang/String;", "")]
        public static unsafe string ByteToCipherString(byte[] bt)
        {
            // NewArray copies the managed bytes into a new Java byte array, which is passed as the
            // only argument of the static Java call.
            IntPtr native_bt = JNIEnv.NewArray(bt);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_bt);
                // A static call, so no instance is involved; the result is a local reference to a
                // Java string.
                var __rm = _members.StaticMethods.InvokeObjectMethod("byteToCipherString.([B)Ljava/lang/String;", __args);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // After the call, the Java array is copied back into bt so that any change the
                // Java method made to the bytes shows in the caller's array. The local reference
                // is released only in this non-null branch.
                if (bt != null)
                {
                    JNIEnv.CopyArray(native_bt, bt);
                    JNIEnv.DeleteLocalRef(native_bt);
                }
                // Keeps bt reachable until the native call and the copy-back have finished.
                GC.KeepAlive(bt);
            }
        }



        /// <summary>
        /// <para>Convert a byte string to plain string.</para>
        /// </summary>
        /// <param name="bt">
        /// <para>The byte string to be converted. </para>
        /// </param>
        /// <returns>
        /// <para>The String format of the byte[]. </para>
        /// </returns>
        [global::Android.Runtime.Register("byteToPlainString", "([B)Ljava/lang/String;", "")]
        public static unsafe string ByteToPlainString(byte[] bt)
        {
            // Same marshalling as ByteToCipherString: the array is copied in, passed to the static
            // Java method, copied back and released. Only the Java method called is different.
            IntPtr native_bt = JNIEnv.NewArray(bt);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_bt);
                var __rm = _members.StaticMethods.InvokeObjectMethod("byteToPlainString.([B)Ljava/lang/String;", __args);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                if (bt != null)
                {
                    JNIEnv.CopyArray(native_bt, bt);
                    JNIEnv.DeleteLocalRef(native_bt);
                }
                GC.KeepAlive(bt);
            }
        }

        /// <summary>
        /// <para>Convert a string in cipher format to byte[].</para>
        /// </summary>
        /// <param name="cipherString">
        /// <para>a cipher string in the format defined by the crypter. </para>
        /// </param>
        /// <returns>
        /// <para>a byte[] version of the cipher string.</para>
        /// </returns>
        [global::Android.Runtime.Register("cipherStringToByte", "(Ljava/lang/String;)[B", "")]
        public static unsafe byte[] CipherStringToByte(string cipherString)
        {
            // The string is copied into a new Java string; unlike the byte-array helpers nothing
            // is copied back, because only the returned array carries data out.
            IntPtr native_cipherString = JNIEnv.NewString(cipherString);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_cipherString);
                var __rm = _members.StaticMethods.InvokeObjectMethod("cipherStringToByte.(Ljava/lang/String;)[B", __args);
                // GetArray copies the returned Java byte array into a new managed byte[] and
                // releases the local reference.
                return (byte[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_cipherString);
            }
        }





        /// <summary>
        /// Named in the Register attribute on GetStoredVersion. It builds the delegate for
        /// n_GetStoredVersion_Ljava_lang_String_ on first use and caches it.
        /// </summary>
        private static Delegate GetGetStoredVersion_Ljava_lang_String_Handler()
        {
            if (cb_getStoredVersion_Ljava_lang_String_ == null)
                cb_getStoredVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_GetStoredVersion_Ljava_lang_String_);
            return cb_getStoredVersion_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed entry. It converts the namespace without taking ownership of its
        /// reference, calls the virtual GetStoredVersion, which may be a managed override, and
        /// returns the result as a new Java string.
        /// </summary>
        private static IntPtr n_GetStoredVersion_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_tableNamespace)
        {
            global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = global::Android.Runtime.JNIEnv.GetString(native_tableNamespace, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.GetStoredVersion(p0));
        }

        /// <summary>
        /// <para>Gets the stored version of the given table.</para>
        /// </summary>
        /// <param name="tableNamespace">
        /// <para>The namespace of the table in question.</para>
        /// </param>
        /// <returns>
        /// <para>The version string of the stored table.</para>
        /// </returns>
        [global::Android.Runtime.Register("getStoredVersion", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetStoredVersion_Ljava_lang_String_Handler")]
        protected virtual unsafe string GetStoredVersion(string tableNamespace)
        {
            // Base implementation: the namespace goes to Java as a new local string, the Java
            // method is invoked virtually on this instance, and the local string is deleted in the
            // finally block.
            IntPtr native_tableNamespace = JNIEnv.NewString(tableNamespace);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_tableNamespace);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("getStoredVersion.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_tableNamespace);
            }
        }

        /// <summary>
        /// Cached delegate for the getStoredVersion entry, filled in lazily by its handler method.
        /// </summary>
        static Delegate cb_getStoredVersion_Ljava_lang_String_;


        /// <summary>
        /// Named in the Register attribute on OnDowngrade. It creates the delegate for
        /// n_OnDowngrade once and reuses it.
        /// </summary>
        private static Delegate GetOnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler()
        {
            if (cb_onDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ == null)
                cb_onDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_OnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_);
            return cb_onDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_;
        }

        /// <summary>
        /// Converts both Java arguments into managed objects without taking their references, then
        /// dispatches to the abstract OnDowngrade of the managed instance.
        /// </summary>
        private static void n_OnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = global::Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource p1 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.OnDowngrade(p0, p1);
        }







        /// <summary>
        /// Named in the Register attribute on OnUpgrade. It creates the delegate for n_OnUpgrade
        /// once and reuses it.
        /// </summary>
        private static Delegate GetOnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler()
        {
            if (cb_onUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ == null)
                cb_onUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_OnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_);
            return cb_onUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_;
        }

        /// <summary>
        /// Wraps the Java data source without taking its reference and dispatches to the managed
        /// OnUpgrade.
        /// </summary>
        private static void n_OnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource p0 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnUpgrade(p0);
        }




        /// <summary>
        /// Marshals like CipherStringToByte: the string is copied into Java, the static method is
        /// called, and the returned Java byte array becomes a new managed array.
        /// </summary>
        [global::Android.Runtime.Register("plainStringToByte", "(Ljava/lang/String;)[B", "")]
        public static unsafe byte[] PlainStringToByte(string plainString)
        {
            IntPtr native_plainString = JNIEnv.NewString(plainString);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_plainString);
                var __rm = _members.StaticMethods.InvokeObjectMethod("plainStringToByte.(Ljava/lang/String;)[B", __args);
                return (byte[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_plainString);
            }
        }

        /// <summary>
        /// Named in the Register attribute on StoreEncryptionVersion. It caches the delegate for
        /// its Java-to-managed entry.
        /// </summary>
        private static Delegate GetStoreEncryptionVersion_Ljava_lang_String_Handler()
        {
            if (cb_storeEncryptionVersion_Ljava_lang_String_ == null)
                cb_storeEncryptionVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_StoreEncryptionVersion_Ljava_lang_String_);
            return cb_storeEncryptionVersion_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed entry; it converts the namespace without ownership and calls the virtual
        /// StoreEncryptionVersion, which may be a managed override.
        /// </summary>
        private static void n_StoreEncryptionVersion_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_tableNamespace)
        {
            global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Datastore.DataEncryptionUpgradeHelper>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = global::Android.Runtime.JNIEnv.GetString(native_tableNamespace, JniHandleOwnership.DoNotTransfer);
            __this.StoreEncryptionVersion(p0);
        }

        /// <summary>
        /// <para>Store the current encryption version for this table in its corresponding table.</para>
        /// </summary>
        /// <param name="tableNamespace">
        /// <para>The namespace of the table in question.</para>
        /// </param>
        [global::Android.Runtime.Register("storeEncryptionVersion", "(Ljava/lang/String;)V", "GetStoreEncryptionVersion_Ljava_lang_String_Handler")]
        protected virtual unsafe void StoreEncryptionVersion(string tableNamespace)
        {
            // Base implementation calls the Java storeEncryptionVersion with the namespace as a
            // new local string; the method returns nothing, so only that string needs releasing.
            IntPtr native_tableNamespace = JNIEnv.NewString(tableNamespace);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_tableNamespace);
                _members.InstanceMethods.InvokeVirtualVoidMethod("storeEncryptionVersion.(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_tableNamespace);
            }
        }

        /// <summary>
        /// Cached delegates for the onDowngrade, onUpgrade and storeEncryptionVersion entries, each
        /// set on first request by its handler method.
        /// </summary>
        static Delegate cb_onDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_;

        static Delegate cb_onUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_;

        static Delegate cb_storeEncryptionVersion_Ljava_lang_String_;

        /// <summary>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="context">
        /// <para>The context to use for data encryption, if needed.</para>
        /// </param>
        /// <param name="version">
        /// <para>The current version of the encrypter/decrypter.</para>
        /// </param>
        [global::Android.Runtime.Register(".ctor", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
        public unsafe DataEncryptionUpgradeHelper(global::Android.Content.Context context, string version) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means this instance is already bound to a Java object, so creating
            // a second Java object is skipped.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_version = JNIEnv.NewString(version);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // A null context is passed to Java as a null reference.
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue(native_version);
                // The runtime type of this instance is passed so that a managed subclass gets a
                // Java object of its own matching class, not the base Java class.
                var __id = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Ljava/lang/String;)V", ((object)this).GetType(), __args);
                // The handle is attached before FinishCreateInstance runs the Java constructor, so
                // any callbacks made from that constructor can find this managed instance.
                SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                // The local version string is released, and context is kept alive until the Java
                // constructor has used its handle.
                JNIEnv.DeleteLocalRef(native_version);
                GC.KeepAlive(context);
            }
        }

    }

    /// <summary>
    /// Used to wrap a Java instance of the abstract class that has no managed subclass. It
    /// implements the abstract callbacks by forwarding them to Java.
    /// </summary>
    [global::Android.Runtime.Register("com/amazon/identity/auth/device/datastore/DataEncryptionUpgradeHelper", DoNotGenerateAcw = true)]
    internal class DataEncryptionUpgradeHelperInvoker : DataEncryptionUpgradeHelper
    {
        public DataEncryptionUpgradeHelperInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// Its own lookup cache, keyed to the invoker type, used for the abstract-method calls
        /// below.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/amazon/identity/auth/device/datastore/DataEncryptionUpgradeHelper", typeof(DataEncryptionUpgradeHelperInvoker));

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Forwards to the Java onDowngrade: the string goes across as a local reference that is
        /// deleted afterwards, and a null p1 is sent as a null reference.
        /// </summary>
        [Register("onDowngrade", "(Ljava/lang/String;Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V", "GetOnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler")]
        public override unsafe void OnDowngrade(string p0, global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource p1)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_p0);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onDowngrade.(Ljava/lang/String;Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Forwards to the Java onUpgrade. The only argument is an existing object handle, so no
        /// local reference is created; the finally block only keeps p0 alive until the call
        /// returns.
        /// </summary>
        [Register("onUpgrade", "(Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V", "GetOnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler")]
        public override unsafe void OnUpgrade(global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onUpgrade.(Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V", this, __args);
            }
            finally
            {
                GC.KeepAlive(p0);
            }
        }

    }


}
