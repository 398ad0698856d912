/*
 * Lets managed code build, read and store the Java CodePair data object and its nested COL_INDEX
 * enum by passing its members across JNI. Each getter and method looks up the matching Java method
 * by its signature string in the static _members table and calls it on the Java peer. It then
 * turns the returned local reference into a managed string, array or wrapper that takes over that
 * reference. Each virtual member also has a static delegate, built on first request, and an n_
 * callback, so that Java calls on an object whose managed subclass overrides the member are sent
 * back into that override. The public constructor creates and attaches the Java peer, and every
 * other instance member acts on the handle it sets. COL_INDEX reads its constants and its colId
 * field straight from the Java enum's static and instance fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Dataobject {
// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']"
[global::Android.Runtime.Register ("com/amazon/identity/auth/device/dataobject/CodePair", DoNotGenerateAcw=true)]
public class CodePair : global::Com.Amazon.Identity.Auth.Device.Dataobject.AbstractDataObject {

	/// <summary>
	/// Meets the base class's contract by returning what GetDataSourceDotNet returns. That method
	/// calls Java getDataSource, whose result has the narrower CodePairDataSource type, so both
	/// names reach the same Java method and return the same object.
	/// </summary>
	public override global::Com.Amazon.Identity.Auth.Device.Datastore.AbstractDataSource GetDataSource (global::Android.Content.Context p0)
	{
		return GetDataSourceDotNet (p0);
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/field[@name='ALL_COLUMNS']"
	[Register ("ALL_COLUMNS")]
	public static global::System.Collections.Generic.IList<string> AllColumns {
		get {
			// Reads the Java static String[] field ALL_COLUMNS on every access and wraps the
			// returned array. TransferLocalRef hands the local reference to the wrapper so that it
			// is released. Nothing is cached here, so each read sees the field's current value.
			return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.StaticFields.GetObjectValue ("ALL_COLUMNS.[Ljava/lang/String;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Handle of the Java CodePair class, resolved through _members. The new modifier hides the
	/// parent's class_ref, so code that names this type gets CodePair's class and not the base
	/// class's.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}
/// <summary>
/// Gives the inherited Java.Lang.Object code this class's member table, so calls it makes on this
/// instance are looked up against CodePair and not the base class.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}


/// <summary>
/// With ThresholdType, names the Java class and managed type this wrapper binds. The runtime
/// compares them against the object's runtime type when it chooses between a virtual and a
/// non-virtual Java call for a managed subclass.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Used by the runtime to wrap a Java CodePair that already exists, such as one returned from a
	/// Java call. It creates no Java object, and transfer says whether the new wrapper takes over
	/// the reference it is given.
	/// </summary>
	protected CodePair (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// One table per class that holds the Java class and caches the method and field IDs found by
	/// the signature strings below. The JNI class name must match the Java class exactly, or every
	/// member lookup fails at run time.
	/// </summary>
	static readonly JniPeerMembers _members =  new XAPeerMembers ("com/amazon/identity/auth/device/dataobject/CodePair", typeof (global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair));

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/constructor[@name='CodePair' and count(parameter)=8 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.net.URI'] and parameter[5][@type='int'] and parameter[6][@type='java.util.Date'] and parameter[7][@type='java.util.Date'] and parameter[8][@type='java.lang.String[]']]"
	[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/net/URI;ILjava/util/Date;Ljava/util/Date;[Ljava/lang/String;)V", "")]
	public unsafe CodePair (string appId, string userCode, string deviceCode, global::Java.Net.URI verficationUri, int interval, global::Java.Util.Date creationTime, global::Java.Util.Date expirationTime, string[] scopes) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A non-zero handle means a Java peer is already attached, as when the runtime builds this
		// managed object for an existing Java instance. Creating a second Java object here would
		// leave two peers, so the constructor returns at once.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;


		// The three strings and the scopes array are copied into new Java objects whose local
		// references this method owns and frees in the finally block. The URI and Date arguments
		// are passed by their existing handles instead. A null string gives IntPtr.Zero, which
		// Java sees as null.
		IntPtr native_appId = JNIEnv.NewString (appId);
		IntPtr native_userCode = JNIEnv.NewString (userCode);
		IntPtr native_deviceCode = JNIEnv.NewString (deviceCode);
		IntPtr native_scopes = JNIEnv.NewArray (scopes);
		try {
			// One slot for each constructor parameter, in the order of the JNI signature passed
			// below. Slot order and types must match that signature, or the Java constructor reads
			// wrong values.
			JniArgumentValue* __args = stackalloc JniArgumentValue [8];
			__args [0] = new JniArgumentValue (native_appId);
			__args [1] = new JniArgumentValue (native_userCode);
			__args [2] = new JniArgumentValue (native_deviceCode);
			// A null URI or Date is sent as IntPtr.Zero, which reaches the Java constructor as
			// null. How Java treats that null is up to the Java side.
			__args [3] = new JniArgumentValue ((verficationUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) verficationUri).Handle);
			// The interval goes by value as a Java int, so there is no reference to create or
			// free.
			__args [4] = new JniArgumentValue (interval);
			__args [5] = new JniArgumentValue ((creationTime == null) ? IntPtr.Zero : ((global::Java.Lang.Object) creationTime).Handle);
			__args [6] = new JniArgumentValue ((expirationTime == null) ? IntPtr.Zero : ((global::Java.Lang.Object) expirationTime).Handle);
			__args [7] = new JniArgumentValue (native_scopes);
			// StartCreateInstance gets the Java object for this runtime type, SetHandle binds it
			// to this wrapper, and FinishCreateInstance completes construction with the same
			// arguments. Binding between the two steps means Java callbacks made during
			// construction can already find this managed peer. TransferLocalRef makes the wrapper
			// own the reference.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/net/URI;ILjava/util/Date;Ljava/util/Date;[Ljava/lang/String;)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/net/URI;ILjava/util/Date;Ljava/util/Date;[Ljava/lang/String;)V", this, __args);
		} finally {
			// Freed in finally so the local references do not pile up on the JNI frame, even when
			// the Java constructor throws.
			JNIEnv.DeleteLocalRef (native_appId);
			JNIEnv.DeleteLocalRef (native_userCode);
			JNIEnv.DeleteLocalRef (native_deviceCode);
			// A null scopes argument produced no Java array, so there is nothing to copy back or
			// free. Otherwise the Java array's elements are copied back into the caller's managed
			// array before the reference is deleted, so any element the Java constructor replaced
			// is visible to the caller.
			if (scopes != null) {
				JNIEnv.CopyArray (native_scopes, scopes);
				JNIEnv.DeleteLocalRef (native_scopes);
			}
			// Keeps these wrappers reachable until the Java call has returned, so a collection
			// cannot release their handles while Java is still using them.
			GC.KeepAlive (verficationUri);
			GC.KeepAlive (creationTime);
			GC.KeepAlive (expirationTime);
			GC.KeepAlive (scopes);
		}
	}

	/// <summary>
	/// Cached delegate for the Java-to-managed getAppId callback. It stays null until the runtime
	/// first asks for it.
	/// </summary>
	static Delegate cb_getAppId;
#pragma warning disable 0169
	/// <summary>
	/// Named in the Register attribute on AppId. The runtime calls it when it registers native
	/// methods for a managed subclass that overrides AppId. The wrapped delegate is built once and
	/// then reused.
	/// </summary>
	static Delegate GetGetAppIdHandler ()
	{
		if (cb_getAppId == null)
			cb_getAppId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAppId);
		return cb_getAppId;
	}

	/// <summary>
	/// Runs when Java calls getAppId on an object whose managed peer overrides AppId. It finds the
	/// peer without taking over the reference, because Java still owns it, and reads the managed
	/// property. It returns a new Java string as a local reference for Java, with null becoming
	/// IntPtr.Zero.
	/// </summary>
	static IntPtr n_GetAppId (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.NewString (__this.AppId);
	}
#pragma warning restore 0169

	public virtual unsafe string AppId {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getAppId' and count(parameter)=0]"
		[Register ("getAppId", "()Ljava/lang/String;", "GetGetAppIdHandler")]
		get {
			// Key made of the Java method name and its JNI signature; _members uses it to find the
			// method ID and cache it.
			const string __id = "getAppId.()Ljava/lang/String;";
			try {
				// Calls Java getAppId through virtual dispatch with no arguments. GetString turns
				// the returned local reference into a managed string and deletes the reference,
				// giving null when Java returns null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for the getCreationTime callback, built on first request.
	/// </summary>
	static Delegate cb_getCreationTime;
#pragma warning disable 0169
	static Delegate GetGetCreationTimeHandler ()
	{
		if (cb_getCreationTime == null)
			cb_getCreationTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCreationTime);
		return cb_getCreationTime;
	}

	/// <summary>
	/// Sends a managed override of CreationTime back to Java. ToLocalJniHandle makes a new local
	/// reference to the Java Date behind the managed value, or IntPtr.Zero for null, and Java takes
	/// it over.
	/// </summary>
	static IntPtr n_GetCreationTime (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.CreationTime);
	}
#pragma warning restore 0169

	public virtual unsafe global::Java.Util.Date CreationTime {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getCreationTime' and count(parameter)=0]"
		[Register ("getCreationTime", "()Ljava/util/Date;", "GetGetCreationTimeHandler")]
		get {
			const string __id = "getCreationTime.()Ljava/util/Date;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject gives a managed wrapper for the returned Java Date and takes over its
				// local reference; a Java null becomes a managed null.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for the getDeviceCode callback.
	/// </summary>
	static Delegate cb_getDeviceCode;
#pragma warning disable 0169
	static Delegate GetGetDeviceCodeHandler ()
	{
		if (cb_getDeviceCode == null)
			cb_getDeviceCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceCode);
		return cb_getDeviceCode;
	}

	static IntPtr n_GetDeviceCode (IntPtr jnienv, IntPtr native__this)
	{
		// Same path as n_GetAppId: find the peer without taking ownership, read the managed
		// DeviceCode, and return it as a new Java string or null.
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.NewString (__this.DeviceCode);
	}
#pragma warning restore 0169

	public virtual unsafe string DeviceCode {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getDeviceCode' and count(parameter)=0]"
		[Register ("getDeviceCode", "()Ljava/lang/String;", "GetGetDeviceCodeHandler")]
		get {
			const string __id = "getDeviceCode.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The Java string result becomes a managed string, and its local reference is
				// deleted during the conversion.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for the getExpirationTime callback.
	/// </summary>
	static Delegate cb_getExpirationTime;
#pragma warning disable 0169
	static Delegate GetGetExpirationTimeHandler ()
	{
		if (cb_getExpirationTime == null)
			cb_getExpirationTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetExpirationTime);
		return cb_getExpirationTime;
	}

	static IntPtr n_GetExpirationTime (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// A null ExpirationTime from a managed override reaches Java as null.
		return JNIEnv.ToLocalJniHandle (__this.ExpirationTime);
	}
#pragma warning restore 0169

	public virtual unsafe global::Java.Util.Date ExpirationTime {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getExpirationTime' and count(parameter)=0]"
		[Register ("getExpirationTime", "()Ljava/util/Date;", "GetGetExpirationTimeHandler")]
		get {
			const string __id = "getExpirationTime.()Ljava/util/Date;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned Date and takes over its reference, in the same way as
				// CreationTime.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for the getInterval callback. Its signature type returns an int, not a
	/// handle.
	/// </summary>
	static Delegate cb_getInterval;
#pragma warning disable 0169
	static Delegate GetGetIntervalHandler ()
	{
		if (cb_getInterval == null)
			cb_getInterval = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetInterval);
		return cb_getInterval;
	}

	static int n_GetInterval (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Interval is a Java int, so a managed override's value goes back as it is, with no
		// reference to create.
		return __this.Interval;
	}
#pragma warning restore 0169

	public virtual unsafe int Interval {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getInterval' and count(parameter)=0]"
		[Register ("getInterval", "()I", "GetGetIntervalHandler")]
		get {
			const string __id = "getInterval.()I";
			try {
				// InvokeVirtualInt32Method returns the Java int unchanged, so no handle conversion
				// or cleanup follows.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for the getUserCode callback.
	/// </summary>
	static Delegate cb_getUserCode;
#pragma warning disable 0169
	static Delegate GetGetUserCodeHandler ()
	{
		if (cb_getUserCode == null)
			cb_getUserCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUserCode);
		return cb_getUserCode;
	}

	static IntPtr n_GetUserCode (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Returns the managed UserCode to Java as a new string local reference, or IntPtr.Zero
		// when it is null.
		return JNIEnv.NewString (__this.UserCode);
	}
#pragma warning restore 0169

	public virtual unsafe string UserCode {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getUserCode' and count(parameter)=0]"
		[Register ("getUserCode", "()Ljava/lang/String;", "GetGetUserCodeHandler")]
		get {
			const string __id = "getUserCode.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the Java string result and deletes its local reference; a Java null
				// gives null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for the getVerificationUri callback.
	/// </summary>
	static Delegate cb_getVerificationUri;
#pragma warning disable 0169
	static Delegate GetGetVerificationUriHandler ()
	{
		if (cb_getVerificationUri == null)
			cb_getVerificationUri = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVerificationUri);
		return cb_getVerificationUri;
	}

	static IntPtr n_GetVerificationUri (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Hands Java a new local reference to the URI behind the managed value, or IntPtr.Zero for
		// null.
		return JNIEnv.ToLocalJniHandle (__this.VerificationUri);
	}
#pragma warning restore 0169

	public virtual unsafe global::Java.Net.URI VerificationUri {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getVerificationUri' and count(parameter)=0]"
		[Register ("getVerificationUri", "()Ljava/net/URI;", "GetGetVerificationUriHandler")]
		get {
			const string __id = "getVerificationUri.()Ljava/net/URI;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned java.net.URI as a managed Java.Net.URI, taking over its local
				// reference; this is not a System.Uri.
				return global::Java.Lang.Object.GetObject<global::Java.Net.URI> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Cached delegate for the callback through which Java's equals reaches a managed override.
	/// </summary>
	static Delegate cb_equals_Ljava_lang_Object_;
#pragma warning disable 0169
	static Delegate GetEquals_Ljava_lang_Object_Handler ()
	{
		if (cb_equals_Ljava_lang_Object_ == null)
			cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Equals_Ljava_lang_Object_);
		return cb_equals_Ljava_lang_Object_;
	}

	/// <summary>
	/// Sends a Java equals call into a managed override of Equals. Both references are looked up
	/// without ownership, a Java null argument gives a null p0, and the bool result goes back as a
	/// JNI boolean.
	/// </summary>
	static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
		bool __ret = __this.Equals (p0);
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
	[Register ("equals", "(Ljava/lang/Object;)Z", "GetEquals_Ljava_lang_Object_Handler")]
	public override unsafe bool Equals (global::Java.Lang.Object obj)
	{
		// Equality is decided by Java equals, so the result follows the Java class's rules and not
		// managed reference identity.
		const string __id = "equals.(Ljava/lang/Object;)Z";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null argument is sent as Java null, and the Java equals method decides the result
			// for it.
			__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		} finally {
			GC.KeepAlive (obj);
		}
	}

	/// <summary>
	/// Cached delegate for the getDataSource callback. Its name and handler method carry the DotNet
	/// suffix of the managed method they serve.
	/// </summary>
	static Delegate cb_getDataSource_Landroid_content_Context_;
#pragma warning disable 0169
	static Delegate GetGetDataSourceDotNet_Landroid_content_Context_Handler ()
	{
		if (cb_getDataSource_Landroid_content_Context_ == null)
			cb_getDataSource_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetDataSourceDotNet_Landroid_content_Context_);
		return cb_getDataSource_Landroid_content_Context_;
	}

	/// <summary>
	/// Runs when Java calls getDataSource on an object with a managed override. It wraps the
	/// Context without taking ownership, calls GetDataSourceDotNet, and returns the result as a new
	/// local reference, or IntPtr.Zero for null.
	/// </summary>
	static IntPtr n_GetDataSourceDotNet_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
		global::Com.Amazon.Identity.Auth.Device.Datastore.CodePairDataSource __ret = __this.GetDataSourceDotNet (p0);
		return JNIEnv.ToLocalJniHandle (__ret);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getDataSource' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
	[Register ("getDataSource", "(Landroid/content/Context;)Lcom/amazon/identity/auth/device/datastore/CodePairDataSource;", "GetGetDataSourceDotNet_Landroid_content_Context_Handler")]
	public virtual unsafe global::Com.Amazon.Identity.Auth.Device.Datastore.CodePairDataSource GetDataSourceDotNet (global::Android.Content.Context context)
	{
		// Registered against Java getDataSource, the same Java method that the base GetDataSource
		// override forwards to.
		const string __id = "getDataSource.(Landroid/content/Context;)Lcom/amazon/identity/auth/device/datastore/CodePairDataSource;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Sends the Context handle, or Java null, and wraps the returned CodePairDataSource,
			// taking over its local reference.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Datastore.CodePairDataSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			GC.KeepAlive (context);
		}
	}

	/// <summary>
	/// Cached delegate for the getScopes callback.
	/// </summary>
	static Delegate cb_getScopes;
#pragma warning disable 0169
	static Delegate GetGetScopesHandler ()
	{
		if (cb_getScopes == null)
			cb_getScopes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetScopes);
		return cb_getScopes;
	}

	static IntPtr n_GetScopes (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Builds a new Java String[] from the managed GetScopes result and returns its local
		// reference to Java; a null result gives null.
		return JNIEnv.NewArray (__this.GetScopes ());
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getScopes' and count(parameter)=0]"
	[Register ("getScopes", "()[Ljava/lang/String;", "GetGetScopesHandler")]
	public virtual unsafe string[] GetScopes ()
	{
		const string __id = "getScopes.()[Ljava/lang/String;";
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray copies the Java String[] into a new managed array and frees the local
			// reference. Each call therefore returns a fresh array, and changing it does not
			// change the Java object's scopes. A Java null gives null.
			return (string[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
		} finally {
		}
	}

	/// <summary>
	/// Cached delegate for the getValuesForInsert callback.
	/// </summary>
	static Delegate cb_getValuesForInsert_Landroid_content_Context_;
#pragma warning disable 0169
	static Delegate GetGetValuesForInsert_Landroid_content_Context_Handler ()
	{
		if (cb_getValuesForInsert_Landroid_content_Context_ == null)
			cb_getValuesForInsert_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetValuesForInsert_Landroid_content_Context_);
		return cb_getValuesForInsert_Landroid_content_Context_;
	}

	static IntPtr n_GetValuesForInsert_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
	{
		global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
		// Calls the managed GetValuesForInsert with a Context wrapped without ownership, then
		// sends the ContentValues back as a new local reference, or IntPtr.Zero for null.
		global::Android.Content.ContentValues __ret = __this.GetValuesForInsert (p0);
		return JNIEnv.ToLocalJniHandle (__ret);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/method[@name='getValuesForInsert' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
	[Register ("getValuesForInsert", "(Landroid/content/Context;)Landroid/content/ContentValues;", "GetGetValuesForInsert_Landroid_content_Context_Handler")]
	public override unsafe global::Android.Content.ContentValues GetValuesForInsert (global::Android.Content.Context context)
	{
		const string __id = "getValuesForInsert.(Landroid/content/Context;)Landroid/content/ContentValues;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Calls Java getValuesForInsert with the Context handle, or null, and wraps the
			// ContentValues it returns, taking over the local reference.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Android.Content.ContentValues> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Holds the Context wrapper until the Java call is done, so its handle stays valid
			// during the call.
			GC.KeepAlive (context);
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX", DoNotGenerateAcw=true)]
	public sealed class COL_INDEX : global::Java.Lang.Enum {

		/// <summary>
		/// Member table for the nested enum alone. Its JNI name uses the $ form that Java gives
		/// nested classes, and it is kept separate from CodePair's table.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX", typeof (global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='colId']"
		[Register ("colId")]
		public int ColId {
			get {
				// Reads the Java instance field colId directly, not through a getter, so no
				// override can come between.
				return _members.InstanceFields.GetInt32Value ("colId.I", this);
			}
			set {
				// Writes colId on the Java enum constant itself. Each constant is one shared
				// object in the process, so the new value is seen by every user of that constant.
				_members.InstanceFields.SetValue ("colId.I", this, value);
			}
		}

		/// <summary>
		/// Handle of the Java COL_INDEX class, hiding the inherited class_ref of Java.Lang.Enum.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the enum's own member table, so inherited code resolves calls against
			// COL_INDEX and not Enum.
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so only the runtime wraps existing constants; managed code outside this
		/// assembly cannot make new ones, as with any Java enum.
		/// </summary>
		internal COL_INDEX (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX ValueOf (string name)
		{
			// The name becomes a Java string that is freed in finally. Java valueOf throws when no
			// constant has exactly this name, and that exception reaches managed code.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Static call: no instance is involved, so only the class held by _members and the
				// argument are used.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;", "")]
		public static unsafe global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX[] Values ()
		{
			// Java values() returns a new array holding all constants in declaration order.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;", null);
			// GetArray copies that array into a managed array of COL_INDEX wrappers and frees the
			// local reference, so editing the result leaves the enum unchanged.
			return (global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX));
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='APP_ID']"
		[Register ("APP_ID")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX AppId {
			get {
				// Each constant accessor reads its static enum field on every call and wraps the
				// result, taking over the local reference. Use Equals or ColId on the wrapper to
				// compare constants.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("APP_ID.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='DEVICE_CODE']"
		[Register ("DEVICE_CODE")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX DeviceCode {
			get {
				// Read fresh from the static field like APP_ID. ColId on the result reads that
				// constant's colId field.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("DEVICE_CODE.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='ID']"
		[Register ("ID")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX Id {
			get {
				// Same field read as the other constants; the JNI field name here is ID.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("ID.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='INTERVAL']"
		[Register ("INTERVAL")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX Interval {
			get {
				// This static Interval is the enum constant INTERVAL, unrelated to the instance
				// Interval property of CodePair.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("INTERVAL.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='SCOPES']"
		[Register ("SCOPES")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX Scopes {
			get {
				// Reads SCOPES fresh on each call; the wrapper owns the local reference it
				// receives.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("SCOPES.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='USER_CODE']"
		[Register ("USER_CODE")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX UserCode {
			get {
				// Reads USER_CODE fresh on each call, as the other constant accessors do.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("USER_CODE.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='VERIFICATION_URI']"
		[Register ("VERIFICATION_URI")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX VerificationUri {
			get {
				// The static VerificationUri here returns an enum constant, not a URI, despite
				// sharing its name with the CodePair property.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("VERIFICATION_URI.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='CREATION_TIME']"
		[Register ("CREATION_TIME")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX CreationTime {
			get {
				// Reads CREATION_TIME fresh; the result is a COL_INDEX constant, not a Date.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("CREATION_TIME.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.identity.auth.device.dataobject']/class[@name='CodePair']/class[@name='CodePair.COL_INDEX']/field[@name='EXPIRATION_TIME']"
		[Register ("EXPIRATION_TIME")]
		public static global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX ExpirationTime {
			get {
				// Reads EXPIRATION_TIME fresh; like the other constants it keeps no cached copy
				// between calls.
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Dataobject.CodePair.COL_INDEX> (_members.StaticFields.GetObjectValue ("EXPIRATION_TIME.Lcom/amazon/identity/auth/device/dataobject/CodePair$COL_INDEX;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
}
