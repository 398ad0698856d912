using SkiaSharp;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti
{
    /// <summary>
    /// A picture chosen as a room's background: its source and name and, when it comes from a
    /// file, the path and the size read from that file (0 x 0 without one).
    /// </summary>
    public class ImageWidget
    {
        public ImageWidget(ImageSource imageSource, string imageName, string fullFilePath)
        {
            ImageSource = imageSource;
            ImageName = imageName;
            FullFilePath = fullFilePath;
            if (!string.IsNullOrEmpty(fullFilePath))
            {
                using (var codec = SKCodec.Create(fullFilePath))
                {
                    ImageWidth = codec?.Info.Width ?? 0;
                    ImageHeight = codec?.Info.Height ?? 0;
                }
            }
        }

        public ImageSource ImageSource { get; }

        public string ImageName { get; }

        public string FullFilePath { get; }

        public int ImageWidth { get; }

        public int ImageHeight { get; }
    }
}
