// Stand-in for the Android host (Mono.Android's Java.Util, Java.IO, Java.Net, Java.Security): the
// peers bindings name, with only the members they call. No Java VM runs here.
using System;
using Android.Runtime;

namespace Java.Util {
    [Register ("java/util/Properties", DoNotGenerateAcw = true)]
    public partial class Properties : Java.Lang.Object {
        public Properties (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }

    [Register ("java/util/Date", DoNotGenerateAcw = true)]
    public partial class Date : Java.Lang.Object {
        public Date (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }

    [Register ("java/util/Iterator", "", "Java.Util.IIteratorInvoker")]
    public partial interface IIterator : IJavaObject { }

    [Register ("java/util/ListIterator", "", "Java.Util.IListIteratorInvoker")]
    public partial interface IListIterator : IIterator { }

    [Register ("java/util/Comparator", "", "Java.Util.IComparatorInvoker")]
    public partial interface IComparator : IJavaObject { }
}

namespace Java.IO {
    [Register ("java/io/PrintWriter", DoNotGenerateAcw = true)]
    public partial class PrintWriter : Java.Lang.Object {
        public PrintWriter (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }
}

namespace Java.Lang {
    [Register ("java/lang/StringBuffer", DoNotGenerateAcw = true)]
    public sealed partial class StringBuffer : Object {
        public StringBuffer (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }
}
