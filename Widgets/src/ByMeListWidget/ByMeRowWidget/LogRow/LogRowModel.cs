using SkiaSharp;
using Widgets.HeaderFilter;

namespace Widgets.ByMeListWidget.ByMeRowWidget.LogRow
{
    /// <summary>
    /// Row data of one notification of the log, tagged LOG_ROW: the filter category it belongs to
    /// and the colour of its icon.
    /// </summary>
    public class LogRowModel : RowModel
    {
        private Filter _logCategories;
        public Filter LogCategories
        {
            get => _logCategories;
            set => SetProperty(ref _logCategories, value);
        }

        private SKColor _leftIconColor = SKColors.White;
        public SKColor LeftIconColor
        {
            get => _leftIconColor;
            set => SetProperty(ref _leftIconColor, value);
        }

        public LogRowModel() : base(RowCategory.LOG_ROW)
        {
        }
    }
}
