/*
 * Defines an exception type for chart errors and two plain data holders for charts. StackChartLine
 * describes one line with start and end values, colours, a legend and an optional bound. Bound
 * describes a bound's value, text value, colour and title.
 */
using System;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Energy.View {
    public class LineChartException : Exception {
        private readonly string _info;

        public LineChartException(string message) {
            _info = message;
        }
        public LineChartException() {
        }

        public LineChartException(string message, Exception innerException) : base(message, innerException)
        {}

        /// <summary>
        /// Returns only the text stored by the one-argument constructor rather than the base
        /// message and stack trace; with the other constructors _info is never assigned.
        /// </summary>
        public override string ToString() {
            return _info;
        }
    }
    public class StackChartLine {
        public decimal StartValue { get; set; }
        public decimal EndValue { get; set; }
        public SkiaSharp.SKColor[] Colors { get; set; }
        public string Legend { get; set; }
        
        public decimal Bound { get; set; }
        public SkiaSharp.SKColor BoundColor { get; set; }
        public string BoundTitle { get; set; }
    }
    public class Bound {
        public decimal  Value { get; set; }
        public decimal  ValueText { get; set; }
        public SkiaSharp.SKColor BoundColor { get; set; }
        public string BoundTitle { get; set; }
    }
}
