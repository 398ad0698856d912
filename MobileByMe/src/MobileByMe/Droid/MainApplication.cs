using System;
using Android.App;
using Android.Runtime;
using AndroidLibrary.CustomRenderer.FastCells;

namespace MobileByMe.Droid
{
    [Application]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // The object store's detached copies are built through these maps.
            ByMeLib.ExtensionsAndUtils.TypeMappingUtils.InitTypeMappings();
            // The lists flush the row cache of the list renderer when they close.
            Widgets.Common.Utils.FastCellCache = FastCellCache.Instance;
        }
    }
}
