using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using ByMeLib.DataModel;
using Widgets.Common;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti
{
    /// <summary>
    /// The memory card's pictures offered for a room's ambient view, and the picture chosen, saved
    /// under the room's image name as the phone's picker path saves it.
    /// </summary>
    public class AmbientImageSelectionViewModel : BaseViewModel
    {
        public AmbientImageSelectionViewModel(AmbientDataModel ambient, bool isModifiedFlow)
        {
            Ambient = ambient;
            IsModifiedFlow = isModifiedFlow;
        }

        public AmbientDataModel Ambient { get; }

        public bool IsModifiedFlow { get; }

        public ObservableCollection<SdCardPhoto> Photos { get; } = new ObservableCollection<SdCardPhoto>();

        /// <summary>
        /// The image name of the room's ambient view: one per room and gateway.
        /// </summary>
        public string ImageName => $"image_{Ambient.IdAmbient}_{Ambient.UuidGateway}";

        public async Task LoadPhotosAsync()
        {
            Photos.Clear();
            foreach (var photo in await DependencyService.Get<IPhotoPickerService>().GetImagesFromSdCard() ?? new System.Collections.Generic.List<SdCardPhoto>())
                Photos.Add(photo);
        }

        /// <summary>
        /// Saves the chosen picture as the room's image and gives it as the image to position.
        /// </summary>
        public async Task<ImageWidget> SelectAsync(SdCardPhoto photo)
        {
            var picker = DependencyService.Get<IPhotoPickerService>();
            using (var stream = new MemoryStream(picker.GetPictureBytes(photo.Filepath)))
                await picker.SavePicture(ImageName, stream, "AmbientView");
            return new ImageWidget(picker.GetPicture(ImageName, "AmbientView"), ImageName, photo.Filepath);
        }
    }
}
