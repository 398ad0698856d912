/*
 * Builds a full-size grid with no spacing whose centre cell holds InternalGrid, a nested grid
 * split into six equal-width columns, and callers put their content into InternalGrid rather than
 * the outer grid. The top and bottom rows have zero star height, so the middle row takes the whole
 * height, and the narrow side columns leave a small horizontal margin.
 */
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Energy.View
{
    /// <summary>
    /// 6x1Grid
    /// </summary>
    public class LimitazioneGrid : Grid
    {
        /// <summary>
        /// ContentGrid
        /// </summary>
        public Grid InternalGrid { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LimitazioneGrid()
        {
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            ColumnSpacing = 0;
            RowSpacing = 0;

            // Star heights of 0, 1 and 0 make the first and last rows collapse to nothing, so the
            // middle row gets all of the height.
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Star) });
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Star) });
            // The column stars total 1.05, so the middle column gets 0.95/1.05, about 90.5% of the
            // width, and each side column gets about 4.8%.
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.05, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.95, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.05, GridUnitType.Star) });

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
            // Column 1, row 1 is the centre cell, and because InternalGrid defines no rows of its
            // own, its six columns share one row that fills that cell.
            Children.Add(InternalGrid, 1, 1);
        }
    }
}
