/*
 * Arranges a list of colored icon widgets in a fixed grid. The constructor loads the XAML layout
 * and, on phones, reshapes its columns and rows. Each time the binding context becomes a
 * List<IconWidgetColored>, the icons are placed cell by cell.
 */
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RightPanelGrid : Grid
    {
        public const int NumberOfRows = 3;
        public const int NumberOfColumns = 4;

        public RightPanelGrid()
        {
            InitializeComponent();

            SetSizeGrid();
        }

        /// <summary>
        /// On phones the first column definition is removed, so the XAML must define at least six
        /// columns and five rows for the indices 0 to 4 below to exist.
        /// </summary>
        private void SetSizeGrid()
        {
            if (UIMeasure.DeviceType == DeviceType.Phone)
            {
                ColumnDefinitions.RemoveAt(0);

                ColumnDefinitions[0].Width = new GridLength(0.12, GridUnitType.Star);
                ColumnDefinitions[1].Width = new GridLength(0.25, GridUnitType.Star);
                ColumnDefinitions[2].Width = new GridLength(0.25, GridUnitType.Star);
                ColumnDefinitions[3].Width = new GridLength(0.25, GridUnitType.Star);
                ColumnDefinitions[4].Width = new GridLength(0.12, GridUnitType.Star);

                // The thin first and last rows act as margins around the icon rows 1 to 3.
                RowDefinitions[0].Height = new GridLength(0.05, GridUnitType.Star);
                RowDefinitions[4].Height = new GridLength(0.05, GridUnitType.Star);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is List<IconWidgetColored> listOfIcons)
            {
                PopulateGrid(listOfIcons);
            }
        }

        private void PopulateGrid(List<IconWidgetColored> listOfIcons)
        {
            var enumerator = listOfIcons.GetEnumerator();

            // Fills column by column, top to bottom in rows 1 to 3. A phone starts at column 1,
            // giving 3×3 = 9 cells, and other devices get 4×3 = 12. Icons beyond that count are
            // not placed, and fewer icons leave the later cells empty.
            for (int i = UIMeasure.DeviceType == DeviceType.Phone ? 1 : 0; i < NumberOfColumns; i++)
            {
                for (int j = 1; j < NumberOfRows + 1; j++)
                {
                    if (enumerator.MoveNext())
                    {
                        var cell = enumerator.Current;
                        Children.Add(cell, i, j);
                    }
                }
            }

            enumerator.TryDispose(nameof(PopulateGrid));
        }
    }
}
