/*
 * Event arguments that carry a single settable Slice for handlers.
 */
using System;
using SkiaSharp;
using Widgets.ClimaGauge;

namespace ClimaGauge
{
    public class KnobArgs : EventArgs
    {
        public Slice Slice { get; set; }
    }
}
