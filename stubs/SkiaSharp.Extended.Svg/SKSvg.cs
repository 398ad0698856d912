// Stands in for SkiaSharp.Extended.Svg's SKSvg: loads an SVG document into an SKPicture, handing the work
// on to Svg.Skia.
using System.IO;

namespace SkiaSharp.Extended.Svg
{
    public class SKSvg
    {
        readonly global::Svg.Skia.SKSvg _svg = new global::Svg.Skia.SKSvg();

        public SKPicture Picture { get; private set; }

        public SKPicture Load(Stream stream)
        {
            Picture = _svg.Load(stream);
            return Picture;
        }
    }
}
