using SkiaSharp.Views.Forms;

namespace Widgets
{
    /// <summary>
    /// Empty subclass used as the shared canvas type, e.g. by GaugeUtils normalization.
    /// </summary>
    public class ByMeSkCanvasView: SKCanvasView
    {
    }
}
