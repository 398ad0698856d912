using ByMeLib.DataModel;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.Common;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti
{
    /// <summary>
    /// Editing a room's ambient view on a phone or tablet: a new picture from the picker (opened
    /// for positioning, as creating one does), or its elements on the picture it has.
    /// </summary>
    public class ModifyAmbientPage : ByMeContentPage
    {
        public ModifyAmbientPage(AmbientDataModel ambient)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            var image = new Button { Text = AppResources.PositionImageAmbientViewTitle };
            image.Clicked += async (s, e) =>
            {
                var picker = DependencyService.Get<IPhotoPickerService>();
                var stream = await picker.GetImageStreamAsync(false);
                if (stream == null)
                    return;
                var imageName = $"image_{ambient.IdAmbient}_{ambient.UuidGateway}";
                await picker.SavePicture(imageName, stream, "AmbientView");
                await Navigation.PushAsync(new AmbientViewWidget(new ImageWidget(picker.GetPicture(imageName, "AmbientView"), imageName, null), ambient, true));
            };
            var elements = new Button { Text = AppResources.Elements };
            elements.Clicked += async (s, e) => await Navigation.PushAsync(new ChooseElementsPage(ambient, null, true));

            var layout = new StackLayout { BackgroundColor = UIHelper.DarkGray };
            layout.Children.Add(new Label { Text = AppResources.EditAmbientViewIconTitle, TextColor = Color.White, FontSize = UIMeasure.BigFontSize_Default });
            layout.Children.Add(image);
            layout.Children.Add(elements);
            Content = layout;
        }
    }
}
