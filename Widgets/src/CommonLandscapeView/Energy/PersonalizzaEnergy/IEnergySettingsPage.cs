/*
 * Energy settings page contract that raises OnPageClosed when the page closes.
 */
using System;

namespace Widgets.CommonLandscapeView.Energy.PersonalizzaEnergy
{
    public interface IEnergySettingsPage
    {
        event EventHandler OnPageClosed;
    }
}
