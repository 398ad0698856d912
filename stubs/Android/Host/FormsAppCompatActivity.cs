// Stand-in for the Android host's Xamarin.Forms.Platform.Android FormsAppCompatActivity: the
// activity that shows a Xamarin.Forms Application. Where Android's renderers would attach a page to
// the window, the page is enabled for the platform, laid out on the screen and sent Appearing.
using System;
using System.ComponentModel;
using System.Linq;

namespace Xamarin.Forms.Platform.Android {
    public partial class FormsAppCompatActivity : global::Android.App.Activity {
        Application application;
        Page shown;
        bool started, paused, resumed;

        protected void LoadApplication (Application application)
        {
            if (application == null)
                throw new ArgumentNullException (nameof (application));
            this.application = application;
            Application.SetCurrentApplication (application);
            application.PropertyChanged += (s, e) => {
                if (e.PropertyName == nameof (Application.MainPage) && resumed)
                    ShowMainPage ();
            };
            application.ModalPushed += (s, e) => Attach (e.Modal);
            application.ModalPopped += (s, e) => e.Modal.SendDisappearing ();
        }

        protected override void OnStart ()
        {
            base.OnStart ();
            if (!started)
                application?.SendStart ();
            started = true;
        }

        protected override void OnResume ()
        {
            base.OnResume ();
            resumed = true;
            if (paused)
                application?.SendResume ();
            paused = false;
            ShowMainPage ();
        }

        protected override void OnPause ()
        {
            resumed = false;
            paused = true;
            application?.SendSleep ();
            base.OnPause ();
        }

        // The back key goes to the page in front (a modal page it doesn't handle is closed); when the
        // app doesn't handle it, the activity finishes as Android's does.
        public override void OnBackPressed ()
        {
            var modal = application?.MainPage?.Navigation.ModalStack.LastOrDefault ();
            if (modal != null) {
                if (!modal.SendBackButtonPressed ())
                    application.MainPage.Navigation.PopModalAsync ();
                return;
            }
            if (application?.MainPage?.SendBackButtonPressed () != true)
                base.OnBackPressed ();
        }

        void ShowMainPage ()
        {
            var page = application?.MainPage;
            if (page == shown)
                return;
            shown?.SendDisappearing ();
            shown = page;
            if (page != null)
                Attach (page);
        }

        void Attach (Page page)
        {
            Enable (page, true);
            page.DescendantAdded += (s, e) => Enable (e.Element, false);
            page.Layout (new Rectangle (Point.Zero, Device.Info.ScaledScreenSize));
            page.SendAppearing ();
        }

        // A renderer for every element: the element is platform-enabled and gets the renderer
        // exported for its type (or a plain one), and a navigation page shows its current page as
        // the Android navigation renderer does.
        void Enable (Element element, bool deep)
        {
            if (element is VisualElement visual && !visual.IsPlatformEnabled) {
                visual.IsPlatformEnabled = true;
                if (Platform.GetRenderer (visual) == null)
                    Platform.SetRenderer (visual, Platform.CreateRendererWithContext (visual, this));
                if (visual is NavigationPage nav) {
                    nav.PropertyChanging += (s, e) => {
                        if (e.PropertyName == nameof (NavigationPage.CurrentPage))
                            nav.CurrentPage?.SendDisappearing ();
                    };
                    nav.PropertyChanged += (s, e) => {
                        if (e.PropertyName == nameof (NavigationPage.CurrentPage) && nav.CurrentPage != null) {
                            nav.CurrentPage.Layout (new Rectangle (0, 0, nav.Width, nav.Height));
                            nav.CurrentPage.SendAppearing ();
                        }
                    };
                }
            }
            if (deep)
                foreach (var child in ((IElementController) element).LogicalChildren)
                    Enable (child, true);
        }
    }
}
