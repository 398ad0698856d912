/*
 * Builds the same outer 3x3 layout as the other six-column container, but takes the top and bottom
 * row heights and the side margins from the device type in UIMeasure, so InternalGrid sits in a
 * centre cell sized for each device. The middle row always gets the share of one star that the top
 * and bottom rows leave, and InternalGrid is split into six equal columns.
 */
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Energy.View
{
    /// <summary>
    /// 6x1Grid
    /// </summary>
    public class LineWidgetGrid : Grid
    {
        /// <summary>
        /// ContentGrid
        /// </summary>
        public Grid InternalGrid { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LineWidgetGrid()
        {
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            ColumnSpacing = 0;
            RowSpacing = 0;

            // These starting values apply to any device type the switch does not name, and the
            // iPhone cases set them again unchanged.
            double topRowHeight = 0.2;
            double bottomRowHeight = 0.2;
            double leftColumnWidth = 0.05;
            double rightColumnWidth = 0.95;

            switch (ByMeLib.Constants.UIMeasure.DeviceType)
            {
                case ByMeLib.DeviceType.IPhoneX:
                case ByMeLib.DeviceType.IPhone:
                    topRowHeight = 0.2;
                    bottomRowHeight = 0.2;
                    leftColumnWidth = 0.05;
                    rightColumnWidth = 0.95;
                    break;

                case ByMeLib.DeviceType.IPad_10_5:
                    topRowHeight = 0.25;
                    bottomRowHeight = 0.25;
                    // A side width of zero with 1 for the middle column removes the horizontal
                    // margins, so InternalGrid spans the full width on this device.
                    leftColumnWidth = 0;
                    rightColumnWidth = 1;
                    break;

                case ByMeLib.DeviceType.Android_Tablet:
                    topRowHeight = 0.1;
                    bottomRowHeight = 0.153;
                    leftColumnWidth = 0.05;
                    rightColumnWidth = 0.95;
                    break;

                case ByMeLib.DeviceType.IPad_13:
                case ByMeLib.DeviceType.IPad_12_9:
                    topRowHeight = 0.123;
                    bottomRowHeight = 0.176;
                    leftColumnWidth = 0.05;
                    rightColumnWidth = 0.95;
                    break;
            }

            // The three rows always total exactly one star. For example, Android_Tablet gives 1 -
            // 0.1 - 0.153 = 0.747 and IPad_10_5 gives 1 - 0.25 - 0.25 = 0.5.
            var centerRowHeight = 1 - topRowHeight - bottomRowHeight;

            RowDefinitions.Add(new RowDefinition { Height = new GridLength(topRowHeight, GridUnitType.Star) });
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(centerRowHeight, GridUnitType.Star) });
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(bottomRowHeight, GridUnitType.Star) });
            // The third column reuses leftColumnWidth, so both margins match, and rightColumnWidth
            // sizes the middle column. With 0.05 and 0.95, the middle column gets 0.95/1.05, about
            // 90.5% of the width.
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(leftColumnWidth, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(rightColumnWidth, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(leftColumnWidth, GridUnitType.Star) });

            InternalGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };

            InternalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            InternalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            InternalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            InternalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            InternalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            InternalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // InternalGrid goes in column 1, row 1, which is the centre cell, and with no row
            // definitions of its own its six columns share one row.
            Children.Add(InternalGrid, 1, 1);
        }
    }
}
