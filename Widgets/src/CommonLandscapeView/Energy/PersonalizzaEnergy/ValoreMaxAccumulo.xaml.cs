/*
 * Settings page that handles the back button itself: on the first press it raises OnPageClosed and
 * then removes itself from the navigation stack after a short delay on the main thread.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValoreMaxAccumulo : ByMeContentPage, IEnergySettingsPage
    {
        /// <summary>
        /// Set on the first back press so later presses neither raise OnPageClosed again nor remove
        /// the page twice.
        /// </summary>
        private bool _isCloseButtonAlreadyClicked;

        public event EventHandler OnPageClosed;

        public ValoreMaxAccumulo()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            if (!_isCloseButtonAlreadyClicked)
            {
                _isCloseButtonAlreadyClicked = true;
                OnPageClosed?.Invoke(this, EventArgs.Empty);
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(250); //Wait for page sliding animation to finish
                    Navigation.RemovePage(this);
                }
                );
            }

            // Returning true always cancels the default back navigation, so the page leaves only
            // through the delayed RemovePage.
            return true;
        }
    }
}
