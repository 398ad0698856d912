/*
 * Builds the star-sized row and column layout for a page grid, picking proportions from the
 * detected device type and, on Android phones, from whether the page is a description page. The
 * constructor stores that flag and then computes both arrays once. It exposes them as bindable
 * properties, next to two command slots and a top-bar text list that derived view models fill in.
 */
using System.Collections.Generic;
using System.Windows.Input;

using ByMeLib;
using static ByMeLib.Constants;

using Xamarin.Forms;

namespace Widgets.ViewModels {
    public partial class PageWithGridViewModel : BaseViewModel {
        private readonly bool _isDescription;

        /// <summary>
        /// Five row heights, in order: title, three image rows, button row.
        /// </summary>
        private GridLength[] _rowGridSkeleton;

        /// <summary>
        /// Seven column widths, in order: outer spacer, two second-size columns, three first-size
        /// columns, outer spacer.
        /// </summary>
        private GridLength[] _columnGridSkeleton;

        public PageWithGridViewModel(bool isDescription = false) {
            // Must come before InitializeGridDimensions, because its mobile case reads this flag
            // to size the title and image rows.
            _isDescription = isDescription;
            InitializeGridDimensions();
        }

        /// <summary>
        /// Acceptance button to use in derived classes for setting its action if necessary.<br/>
        /// It is loaded into the first grid cell by default.
        /// </summary>
        public ICommand AcceptCommand {
            get;
            set;
        }

        /// <summary>
        /// Closure button to use in derived classes for setting its action if necessary.<br/>
        /// It is loaded into the last grid cell by default.
        /// </summary>
        public ICommand CloseCommand {
            get;
            set;
        }

        public GridLength[] RowGridSkeleton {
            get => _rowGridSkeleton;
            set => SetProperty(ref _rowGridSkeleton, value);
        }

        public GridLength[] ColumnGridSkeleton {
            get => _columnGridSkeleton;
            set => SetProperty(ref _columnGridSkeleton, value);
        }

        /// <summary>
        /// Pairs of text and colour for the top bar, assigned through SetProperty like the grid
        /// arrays.
        /// </summary>
        public List<(string, Color)> TopBarFormattedCenteredText {
            get => _topBarFormattedCenteredText;
            set => SetProperty(ref _topBarFormattedCenteredText, value);
        }

        /// <summary>
        /// Every length is a star weight, so only the ratios between them matter, not the raw
        /// percentages. A device type with no case below leaves every weight at zero.
        /// </summary>
        private void InitializeGridDimensions() {
            var spacerRowHeightPercentageHeight = 0.0;
            var spacerRowHeightPercentageWidth = 0.0;

            var spacerColumnWidthPercentageHeight = 0.0;
            var spacerColumnWidthPercentageWidth = 0.0;

            var firstColumnWidthPercentage = 0.0;
            var secondColumnWidthPercentage = 0.0;

            switch (UIMeasure.DeviceType) {
                case DeviceType.iPhoneSmall:
                    // 667.0 device height
                    spacerRowHeightPercentageHeight = 10.4;
                    spacerRowHeightPercentageWidth = 8.0;

                    spacerColumnWidthPercentageHeight = 25.8;
                    spacerColumnWidthPercentageWidth = 3.1;

                    // Equal first and second weights make all five middle columns the same width:
                    // 3.1 + 5 × 18.8 + 3.1 = 100.2 stars.
                    firstColumnWidthPercentage = secondColumnWidthPercentage = 18.8;
                    break;
                case DeviceType.iPhone:
                case DeviceType.iPhonePlus:
                    // 736.0 and 812.0 device heights
                    spacerRowHeightPercentageHeight = 12.5;
                    spacerRowHeightPercentageWidth = 10.0;

                    spacerColumnWidthPercentageHeight = 25.0;
                    spacerColumnWidthPercentageWidth = 6.1;

                    firstColumnWidthPercentage = 14.6;
                    // With 14.6 × 1.5 = 21.9, the columns are 6.1, 21.9, 21.9, 14.6, 14.6, 14.6,
                    // 6.1, about 99.8 stars in total.
                    secondColumnWidthPercentage = firstColumnWidthPercentage * 1.5;
                    break;
                case DeviceType.tablet4_3:
                case DeviceType.tablet16_9:
                    // A tablet (the start sets tablet4_3 or tablet16_9).
                    // 1024.0 device height
                    spacerRowHeightPercentageHeight = 11.5;
                    spacerRowHeightPercentageWidth = 10.4;

                    spacerColumnWidthPercentageHeight = 23.5;
                    spacerColumnWidthPercentageWidth = 6.1;

                    firstColumnWidthPercentage = secondColumnWidthPercentage = 17.6;
                    break;
                case DeviceType.macOS:
                    spacerRowHeightPercentageHeight = 11.0;
                    spacerRowHeightPercentageWidth = 12.9;

                    spacerColumnWidthPercentageHeight = 24.7;
                    spacerColumnWidthPercentageWidth = 5.5;

                    firstColumnWidthPercentage = 14.8;
                    secondColumnWidthPercentage = firstColumnWidthPercentage * 1.5;
                    break;
                case DeviceType.mobile:
                    // An Android phone (the start sets mobile). The description layout gives the title less weight (13 vs 17) and each image
                    // row more (27.6 vs 24.7).
                    spacerRowHeightPercentageHeight = _isDescription ? 13.0 : 17.0;
                    spacerRowHeightPercentageWidth = 10.0;

                    // Row totals come to 13 + 3 × 27.6 + 10 = 105.8 stars for the description
                    // layout and 17 + 3 × 24.7 + 10 = 101.1 otherwise.
                    spacerColumnWidthPercentageHeight = _isDescription ? 27.6 : 24.7;
                    spacerColumnWidthPercentageWidth = 0.5;

                    firstColumnWidthPercentage = 33.0;
                    // A zero weight collapses both second-size columns, so on mobile the three
                    // first-size columns take 99 of 100 stars and each spacer takes 0.5.
                    secondColumnWidthPercentage = 0.0;
                    break;
            }

            // The three image rows share one weight and the button row takes the second row value.
            // On iPhone that gives 12.5 + 3 × 25.0 + 10.0 = 97.5 stars, so the title gets about
            // 13% of the height.
            RowGridSkeleton = new[] {
                //titolo
                new GridLength(spacerRowHeightPercentageHeight, GridUnitType.Star),
                //immagini
                new GridLength(spacerColumnWidthPercentageHeight, GridUnitType.Star),
                new GridLength(spacerColumnWidthPercentageHeight, GridUnitType.Star),
                new GridLength(spacerColumnWidthPercentageHeight, GridUnitType.Star),
                //bottoni
                new GridLength(spacerRowHeightPercentageWidth, GridUnitType.Star)
            };

            // The columns mirror around the centre: equal spacers on both outer edges, with the
            // two second-size columns placed before the three first-size ones.
            ColumnGridSkeleton = new[] {
                //spaziatura
                new GridLength(spacerColumnWidthPercentageWidth, GridUnitType.Star),
                //primo colonna
                new GridLength(secondColumnWidthPercentage, GridUnitType.Star),
                new GridLength(secondColumnWidthPercentage, GridUnitType.Star),
                //riquadra col buttone e foto
                new GridLength(firstColumnWidthPercentage, GridUnitType.Star),
                new GridLength(firstColumnWidthPercentage, GridUnitType.Star),
                new GridLength(firstColumnWidthPercentage, GridUnitType.Star),
                //spaziatura
                new GridLength(spacerColumnWidthPercentageWidth, GridUnitType.Star)
            };
        }
    }
}
