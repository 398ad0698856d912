/*
 * Alignment and stretch modes for bitmaps; AspectFit and AspectFill are aliases sharing the values
 * of Uniform and UniformToFill.
 */
namespace Widgets.Common
{
    public enum BitmapAlignment
    {
        Start,
        Center,
        End
    }

    public enum BitmapStretch
    {
        None,
        Fill,
        Uniform,
        UniformToFill,
        AspectFit = Uniform,
        AspectFill = UniformToFill
    }
}
