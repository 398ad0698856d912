using System.Windows.Input;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.CustomButton;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti
{
    /// <summary>
    /// Asks before running an ambient view element that shows its configuration first: the
    /// element's title; closing passes false to OnCloseCommand, accepting true.
    /// </summary>
    public class ConfigurationSummary : ByMeContentPage
    {
        public ConfigurationSummary(string sfUid, string title, string elementKey)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            SfUid = sfUid;
            ElementKey = elementKey;

            var close = new CloseButton { Style = UIHelper.PoupUpButtonStyle };
            close.Clicked += (s, e) => Close(false);
            var accept = new AcceptButton { Style = UIHelper.PoupUpButtonStyle };
            accept.Clicked += (s, e) => Close(true);
            var buttons = new Grid();
            buttons.Children.Add(close, 0, 0);
            buttons.Children.Add(accept, 1, 0);

            var layout = new StackLayout { BackgroundColor = UIHelper.DarkGray };
            layout.Children.Add(new Label { Text = title, TextColor = Color.White, FontSize = UIMeasure.BigFontSize_Default });
            layout.Children.Add(new Label { Text = AppResources.ConfirmationText, TextColor = UIHelper.TextLightGray });
            layout.Children.Add(buttons);
            Content = layout;
        }

        public string SfUid { get; }

        public string ElementKey { get; }

        public ICommand OnCloseCommand { get; set; }

        private void Close(bool confirm)
        {
            Navigation.RemovePage(this);
            OnCloseCommand?.Execute(confirm);
        }
    }
}
