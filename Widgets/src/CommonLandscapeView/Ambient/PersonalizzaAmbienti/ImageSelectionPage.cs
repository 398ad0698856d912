using Widgets.Common;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti
{
    /// <summary>
    /// The memory card's pictures (its BindingContext, an AmbientImageSelectionViewModel): the
    /// tapped one becomes the room's image and is opened for positioning.
    /// </summary>
    public class ImageSelectionPage : ByMeContentPage
    {
        private bool _isSelecting;

        public ImageSelectionPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            var list = new ListView
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new ImageCell { TextColor = Color.White };
                    cell.SetBinding(TextCell.TextProperty, nameof(SdCardPhoto.Filename));
                    cell.BindingContextChanged += (s, e) =>
                    {
                        var bytes = (cell.BindingContext as SdCardPhoto)?.Thumbnail;
                        cell.ImageSource = bytes == null ? null : ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
                    };
                    return cell;
                })
            };
            list.SetBinding(ListView.ItemsSourceProperty, nameof(AmbientImageSelectionViewModel.Photos));
            list.ItemTapped += async (s, e) =>
            {
                if (_isSelecting || !(e.Item is SdCardPhoto photo) || !(BindingContext is AmbientImageSelectionViewModel vm))
                    return;
                _isSelecting = true;
                var image = await vm.SelectAsync(photo);
                await Navigation.PushAsync(new AmbientViewWidget(image, vm.Ambient, vm.IsModifiedFlow));
                _isSelecting = false;
            };
            Content = list;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext is AmbientImageSelectionViewModel vm)
                await vm.LoadPhotosAsync();
        }
    }
}
