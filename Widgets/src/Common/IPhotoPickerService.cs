/*
 * Photo service contract: checks for and reads images from an SD card, opens a picked image
 * stream, saves and loads named pictures under a location, and produces thumbnails, resized bytes
 * and raw bytes from a file path.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Widgets.Common
{
    public interface IPhotoPickerService
    {
        bool IsSdCardMounted();

        Task<List<SdCardPhoto>> GetImagesFromSdCard();

        Task<Stream> GetImageStreamAsync(bool imageSource);

        /// <summary>
        /// SavePicture, GetPicture, GetImageRotationMetadata and GetThumbnail all default location
        /// to "AmbientView", so calls that omit it share that location.
        /// </summary>
        Task SavePicture(string name, Stream data, string location = "AmbientView", double imageRotation = -1);

        string GetTempImageFilePath();

        ImageSource GetPicture(string name, string location = "AmbientView");

        int GetImageRotationMetadata(string name, string location = "AmbientView");

        byte[] GetThumbnail(string name, float width, float height, string location = "AmbientView");

        byte[] ResizeImage(byte[] imageData, float width, float height);

        byte[] GetPictureBytes(string filePath);
    }
}
