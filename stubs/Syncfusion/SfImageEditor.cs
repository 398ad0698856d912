// Stands in for Syncfusion's SfImageEditor: a plain Forms view that loads its Source into a SkiaSharp bitmap,
// crops it to the box set by ToggleCropping and hands the result to ImageSaving as a JPEG stream.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;
using Xamarin.Forms;

namespace Syncfusion.SfImageEditor.XForms
{
    public class ToolbarSettings
    {
        public bool IsVisible { get; set; } = true;
    }

    public class ImageLoadedEventArgs : EventArgs
    {
    }

    public class ImageSavingEventArgs : EventArgs
    {
        public ImageSavingEventArgs(Stream stream) => Stream = stream;

        public Stream Stream { get; }
        public bool Cancel { get; set; }
    }

    public class SfImageEditor : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource),
            typeof(SfImageEditor), null, propertyChanged: (b, o, n) => ((SfImageEditor)b).Load((ImageSource)n));

        SKBitmap _bitmap;
        SKRectI? _cropBox;

        public event EventHandler<ImageLoadedEventArgs> ImageLoaded;
        public event EventHandler<ImageSavingEventArgs> ImageSaving;

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public bool EnableZooming { get; set; }
        public Size OriginalImageSize { get; private set; }

        async void Load(ImageSource source)
        {
            Stream stream = null;
            if (source is StreamImageSource streamSource)
                stream = await streamSource.Stream(CancellationToken.None);
            else if (source is FileImageSource file)
                stream = File.OpenRead(file.File);
            if (stream == null)
                return;
            using (stream)
                _bitmap = SKBitmap.Decode(stream);
            if (_bitmap == null)
                return;
            OriginalImageSize = new Size(_bitmap.Width, _bitmap.Height);
            ImageLoaded?.Invoke(this, new ImageLoadedEventArgs());
        }

        /// <summary>Shows a crop box of the given proportions, as large as the image allows, centred.</summary>
        public void ToggleCropping(float width, float height)
        {
            if (_bitmap == null || width <= 0 || height <= 0)
                return;
            float scale = Math.Min(_bitmap.Width / width, _bitmap.Height / height);
            int w = (int)(width * scale), h = (int)(height * scale);
            int x = (_bitmap.Width - w) / 2, y = (_bitmap.Height - h) / 2;
            _cropBox = new SKRectI(x, y, x + w, y + h);
        }

        /// <summary>Crops the image to the crop box, when one is shown.</summary>
        public void Crop(Rectangle rectangle = default, bool isEllipse = false)
        {
            if (_bitmap == null || _cropBox == null)
                return;
            var cropped = new SKBitmap(_cropBox.Value.Width, _cropBox.Value.Height);
            if (_bitmap.ExtractSubset(cropped, _cropBox.Value))
            {
                var copy = cropped.Copy();
                _bitmap.Dispose();
                _bitmap = copy;
            }
            cropped.Dispose();
            _cropBox = null;
        }

        public void Save(string format = null, Size size = default)
        {
            if (_bitmap == null)
                return;
            var stream = new MemoryStream();
            _bitmap.Encode(stream, SKEncodedImageFormat.Jpeg, 90);
            stream.Position = 0;
            ImageSaving?.Invoke(this, new ImageSavingEventArgs(stream));
        }
    }
}
