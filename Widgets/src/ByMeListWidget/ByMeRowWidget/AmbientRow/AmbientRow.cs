using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.AmbientRow
{
    /// <summary>
    /// Row of one ambient: a tap on the row itself reaches the list as MainRect, a tap on its right
    /// button as RightButton, both naming the ambient.
    /// </summary>
    public class AmbientRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "SS_list_modify";
            Grid.SetColumnSpan(TestiLayout, 4);
            TestiLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => TappedAmbient(this, RowButton.MainRect))
            });
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e) => TappedAmbient(sender, RowButton.RightButton);

        void TappedAmbient(object sender, RowButton button)
        {
            if (BindingContext is AmbientRowModel model)
                Tapped(sender, new AmbientRowIconTapped(button, model.AmbientDataModel));
        }
    }
}
