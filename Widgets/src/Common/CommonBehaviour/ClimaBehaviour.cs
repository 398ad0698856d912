/*
 * Opens the clima zone page for clima-type tiles. In scenario mode it forwards the page's accept
 * and close buttons as AddElementEvent and RemoveElementEvent, so the caller can add or drop the
 * element.
 */
using System;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using Widgets.CommonLandscapeView.Clima;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;

namespace Widgets.Common.CommonBehaviour
{
    public class ClimaBehaviour : IBehavior
    {
        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;
        /// <summary>
        /// Passed to the page and, when true, turns on the event relay below.
        /// </summary>
        public bool IsScenario { get; set; }
        public bool CanDoAction(EventArgsItemClicked args)
        {
            var category = args.ClickedItem.Model.Category;

               return category == ItemsCategory.ClimaControl || category == ItemsCategory.ClimaMitsubishi ||
                      category == ItemsCategory.ClimaLG || category == ItemsCategory.ClimaDaikin ||
                      category == ItemsCategory.VideocallClima ||
                      category == ItemsCategory.TouchMenuClima ||
                      category == ItemsCategory.SelectorTouchMenuClima;
            
        }

        public void DoAction(EventArgsItemClicked args)
        {
            var item = args.ClickedItem;

            // A tile in NotActive state ignores the click; any other status opens the page.
            if (item.ActiveStatus != ItemsState.NotActive)
            {
                var climaZonePage = new ClimaZonePage(item.Model.Uid, IsScenario);

                if (IsScenario)
                {
                    // Both handlers start as null so that each lambda can detach itself and the
                    // other one. This way the first accept or close is forwarded exactly once and
                    // later presses are not relayed.
                    EventHandler onAccept = null;
                    EventHandler onClose = null;
                    onAccept = (s, e) =>
                    {
                        AddElementEvent?.Invoke(this, null);
                        climaZonePage.AcceptButtonEvent -= onAccept;
                        climaZonePage.CloseButtonEvent -= onClose;
                    };
                    onClose = (s, e) =>
                    {
                        RemoveElementEvent?.Invoke(this, null);
                        climaZonePage.AcceptButtonEvent -= onAccept;
                        climaZonePage.CloseButtonEvent -= onClose;
                    };
                    climaZonePage.AcceptButtonEvent += onAccept;
                    climaZonePage.CloseButtonEvent += onClose;
                }

                // The push is not awaited, so DoAction returns before navigation finishes.
                Application.Current.MainPage.Navigation.TryPushAsync(climaZonePage);
            }
        }
    }
}
