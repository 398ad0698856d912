// Stands in for FFImageLoading's ImageService: loads an image file, down-samples it and hands it back as a
// JPEG stream, doing the work with SkiaSharp.
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public TaskParameter LoadFile(string filepath) => new TaskParameter(filepath);
    }

    public class TaskParameter
    {
        readonly string _path;
        int _width, _height;

        internal TaskParameter(string path) => _path = path;

        /// <summary>Scales the image down to the given width or height (0: not set), keeping its ratio.</summary>
        public TaskParameter DownSample(int width = 0, int height = 0)
        {
            _width = width;
            _height = height;
            return this;
        }

        public Task<Stream> AsJPGStreamAsync(int quality = 90) => Task.Run<Stream>(() =>
        {
            using (var bitmap = SKBitmap.Decode(_path))
            {
                if (bitmap == null)
                    throw new IOException("Image could not be loaded: " + _path);
                double scale = 1;
                if (_width > 0 && _width < bitmap.Width)
                    scale = (double)_width / bitmap.Width;
                else if (_height > 0 && _height < bitmap.Height)
                    scale = (double)_height / bitmap.Height;
                var image = bitmap;
                if (scale < 1)
                    image = bitmap.Resize(new SKImageInfo((int)(bitmap.Width * scale), (int)(bitmap.Height * scale)), SKFilterQuality.Medium);
                try
                {
                    var stream = new MemoryStream();
                    image.Encode(stream, SKEncodedImageFormat.Jpeg, quality);
                    stream.Position = 0;
                    return stream;
                }
                finally
                {
                    if (image != bitmap) image.Dispose();
                }
            }
        });
    }
}
