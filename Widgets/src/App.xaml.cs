using ByMeLib;
using Xamarin.Forms;

namespace Widgets
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // The home is wrapped in a NavigationPage so the pages its behaviours open can be pushed
            // onto its navigation stack.
            MainPage = new NavigationPage(new MainView());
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
