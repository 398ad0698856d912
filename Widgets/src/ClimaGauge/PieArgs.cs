/*
 * Event arguments that carry a single settable Pie instance for their handlers.
 */
using System;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.Common;
using Widgets.ClimaGauge;

namespace ClimaGauge
{
    public class PieArgs : EventArgs
    {
        public Pie Pie { get; set; }
    }
}
