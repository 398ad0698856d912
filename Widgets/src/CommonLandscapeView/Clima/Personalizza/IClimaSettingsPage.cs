/*
 * Climate settings page contract that raises OnPageClosed when the page closes.
 */
using System;

namespace Widgets.CommonLandscapeView.Clima.Personalizza
{
    public interface IClimaSettingsPage
    {
        event EventHandler OnPageClosed;
    }
}
