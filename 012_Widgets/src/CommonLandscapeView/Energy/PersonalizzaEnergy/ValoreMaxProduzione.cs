using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy
{
    /// <summary>
    /// Energy setting page of its row in EnergyOptionsList, the shape of its sibling
    /// ValoreMaxAccumulo: an empty page that raises OnPageClosed once when back is pressed.
    /// </summary>
    public sealed class ValoreMaxProduzione : ByMeContentPage, IEnergySettingsPage
    {
        private bool _isCloseButtonAlreadyClicked;

        public event EventHandler OnPageClosed;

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
                });
            }

            return true;
        }
    }
}
