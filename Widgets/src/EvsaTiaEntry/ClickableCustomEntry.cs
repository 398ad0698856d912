/*
 * Turns the entry into a tap target that raises one Clicked event from two sources: a transparent
 * overlay tapped once, and the inherited tick button. The tick button is shown with its own icon,
 * and its show-password handler is swapped for one that forwards to Clicked.
 */
using System;
using Widgets.ByMeEntry;
using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.EvsaTiaEntry
{
    public class ClickableCustomEntry : CustomEntry
    {
        public event EventHandler Clicked;

        public ClickableCustomEntry()
        {
            // The transparent box is placed at column 1, row 0 of the base layout, so single taps
            // on that cell run the command below.
            var boxView = new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
            };

            Command command = new Command(() =>
            {
                Clicked?.Invoke(this, EventArgs.Empty);
            });

            var tapGestureRecognizer = new TapGestureRecognizer()
            {
                Command = command,
                NumberOfTapsRequired = 1
            };

            boxView.GestureRecognizers.Add(tapGestureRecognizer);
            Children.Add(boxView, 1, 0);

            TickButton.IsVisible = true;
            TickButton.HorizontalOptions = LayoutOptions.Start;
            TickButton.IconCategory = "SS_system bar_piu";
            TickButton.IconBackgroundColor = Color.Transparent;
            TickButton.IconBackgroundColorFill = false;
            // Detaching the inherited handler first means a tick-button tap raises Clicked instead
            // of running OnShowPasswordClicked.
            TickButton.Tapped -= OnShowPasswordClicked;
            TickButton.Tapped += TickButtonOnTapped;
        }
        /// <summary>
        /// Drops the button's own event args and sends EventArgs.Empty, so subscribers get the same
        /// arguments as from an overlay tap.
        /// </summary>
        private void TickButtonOnTapped(object sender, EventArgsButtonClicked e)
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
