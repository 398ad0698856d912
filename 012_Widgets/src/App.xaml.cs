using ByMeLib;
using Widgets.CommonLandscapeView.SceneryWizardLandscape;
using Xamarin.Forms;

namespace Widgets
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // The wizard is wrapped in a NavigationPage so later pages can be pushed onto its
            // navigation stack.
            MainPage = new NavigationPage(new SceneryWizard(null, false));
        }
        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
