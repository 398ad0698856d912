/*
 * Registered with the Xamarin.Forms dependency service so shared code can obtain a video surface.
 * CreateDratazaView builds the TextureView against the current activity, puts it in a filling
 * StackLayout and gives its handle to the engine singleton. ResetLinphonVideoView later gives the
 * engine a zero handle in its place.
 */
[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.DratazaViewCreator))]
namespace AndroidLibrary.DependencyServices
{
    using Android.Content;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Drataza.Android;
    using System;
    using Widgets;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Platform.Android;
    using View = Xamarin.Forms.View;

    /// <summary>
    /// Builds a Forms view that wraps a native TextureView and hands its handle to the Drataza
    /// engine as the video output window.
    /// </summary>
    public class DratazaViewCreator : IDratazaViewCreator
    {
        public View CreateDratazaView()
        {
            // Needs a current activity, since the TextureView is created with it as its context.
            var dratazaView = CreateDratazaVideoViewNative(Xamarin.Essentials.Platform.CurrentActivity);
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The TextureView is added through the Xamarin.Forms Android extension that wraps a
            // native view as a Forms child; the null arguments leave measuring and layout to the
            // defaults.
            stackLayout.Children.Add(dratazaView, null, null, null, null);
            stackLayout.Children[0].VerticalOptions = LayoutOptions.FillAndExpand;
            stackLayout.Children[0].HorizontalOptions = LayoutOptions.FillAndExpand;

            // Handle is the Java object handle of the TextureView, passed to the engine as its
            // output window id.
            DratazaEngine.Instance.SetNativeWindowId(dratazaView.Handle);
            return stackLayout;
        }
        public static TextureView CreateDratazaVideoViewNative(Context context)
        {
            var view = new TextureView(context);
            view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            return view;
        }

        public void ResetLinphonVideoView()
        {
            // A zero pointer replaces the window id set in CreateDratazaView.
            DratazaEngine.Instance.SetNativeWindowId(IntPtr.Zero);
        }
    }
}
