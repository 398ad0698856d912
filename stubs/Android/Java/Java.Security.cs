// Stand-in for the Android host (Mono.Android's Java.Net, Java.Security, Javax.*, Org.Json): the Java
// peers the bindings name. No Java VM runs here: a peer made here has handle Zero and a call on it
// answers with the default value.
using System;
using Android.Runtime;

namespace Java.Net {
    [Register ("java/net/URI", DoNotGenerateAcw = true)]
    public sealed partial class URI : Java.Lang.Object {
        internal URI (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }
}

namespace Java.Security {
    [Register ("java/security/KeyStore", DoNotGenerateAcw = true)]
    public partial class KeyStore : Java.Lang.Object {
        protected KeyStore (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }
}

namespace Java.Security.Cert {
    [Register ("java/security/cert/Certificate", DoNotGenerateAcw = true)]
    public abstract partial class Certificate : Java.Lang.Object {
        protected Certificate (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }
}

namespace Javax.Crypto {
    [Register ("javax/crypto/Cipher", DoNotGenerateAcw = true)]
    public partial class Cipher : Java.Lang.Object {
        protected Cipher (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }
}

namespace Javax.Crypto.Spec {
    [Register ("javax/crypto/spec/SecretKeySpec", DoNotGenerateAcw = true)]
    public partial class SecretKeySpec : Java.Lang.Object {
        protected SecretKeySpec (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }
}

namespace Javax.Net.Ssl {
    [Register ("javax/net/ssl/HttpsURLConnection", DoNotGenerateAcw = true)]
    public abstract partial class HttpsURLConnection : Java.Lang.Object {
        protected HttpsURLConnection (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }
}

namespace Org.Json {
    [Register ("org/json/JSONObject", DoNotGenerateAcw = true)]
    public partial class JSONObject : Java.Lang.Object {
        public JSONObject () { }
        protected JSONObject (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
        // put() is a Java call: without a VM nothing is stored and no object comes back.
        public virtual JSONObject Put (string name, Java.Lang.Object value) => null;
    }
}
