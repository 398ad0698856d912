// Stand-in for the Android host (Mono.Android): bitmaps, their decoding, scaling, thumbnails and
// EXIF orientation, handed on to SkiaSharp.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public sealed partial class Bitmap : Java.Lang.Object
    {
        internal Bitmap(SKBitmap bitmap) { Skia = bitmap; }
        internal SKBitmap Skia { get; }
        public int Width => Skia.Width;
        public int Height => Skia.Height;

        public sealed partial class CompressFormat : Java.Lang.Object
        {
            private CompressFormat(SKEncodedImageFormat format) { Format = format; }
            internal SKEncodedImageFormat Format { get; }
            public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
            public static readonly CompressFormat Png = new CompressFormat(SKEncodedImageFormat.Png);
            public static readonly CompressFormat Webp = new CompressFormat(SKEncodedImageFormat.Webp);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
            => new Bitmap(src.Skia.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? SKFilterQuality.Medium : SKFilterQuality.None));

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = SKImage.FromBitmap(Skia))
            using (var data = image.Encode(format.Format, quality))
            {
                if (data == null) return false;
                data.SaveTo(stream);
                return true;
            }
        }
    }

    public static partial class BitmapFactory
    {
        /// <summary>Null when the file is missing or cannot be decoded.</summary>
        public static Bitmap DecodeFile(string pathName)
            => File.Exists(pathName) && SKBitmap.Decode(pathName) is SKBitmap b ? new Bitmap(b) : null;

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            using (var stream = new MemoryStream(data, offset, length))
                return SKBitmap.Decode(stream) is SKBitmap b ? new Bitmap(b) : null;
        }
    }
}

namespace Android.Media
{
    public static partial class ThumbnailUtils
    {
        /// <summary>Scales the source to cover width x height and crops the centre.</summary>
        public static Android.Graphics.Bitmap ExtractThumbnail(Android.Graphics.Bitmap source, int width, int height)
        {
            if (source == null) return null;
            float scale = Math.Max((float)width / source.Width, (float)height / source.Height);
            var scaled = source.Skia.Resize(new SKImageInfo(Math.Max(1, (int)Math.Round(source.Width * scale)), Math.Max(1, (int)Math.Round(source.Height * scale))), SKFilterQuality.Medium);
            var result = new SKBitmap(width, height);
            using (var canvas = new SKCanvas(result))
                canvas.DrawBitmap(scaled, (width - scaled.Width) / 2f, (height - scaled.Height) / 2f);
            scaled.Dispose();
            return new Android.Graphics.Bitmap(result);
        }
    }
}

namespace AndroidX.ExifInterface.Media
{
    public partial class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        private readonly string _filename;
        public ExifInterface(string filename) { _filename = filename; }

        /// <summary>Only the orientation tag is read (its EXIF value 1-8).</summary>
        public int GetAttributeInt(string tag, int defaultValue)
        {
            if (tag != TagOrientation || !File.Exists(_filename)) return defaultValue;
            using (var codec = SKCodec.Create(_filename))
                return codec == null ? defaultValue : (int)codec.EncodedOrigin;
        }
    }
}
