/*
 * Lays out a bindable collection of views as a grid of equal-width columns and fixed-height rows
 * inside a StackLayout. Setting ItemsSource or GridColumns swaps in a fresh inner Grid and redraws
 * it. DrawGrid sets the control's height from the row count, adds the column and row definitions,
 * then places the items left to right, wrapping to the next row. RowHeight has no change handler,
 * so a new value shows only at the next redraw.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Widgets.SimpleScrollGrid
{
    public class SimpleScrollGrid : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemSource", typeof(ObservableCollection<View>), typeof(SimpleScrollGrid), default(ObservableCollection<View>), BindingMode.OneWay, null, OnItemSourceChanged, null);
        private Grid _grid;

        public ObservableCollection<View> ItemsSource
        {
            get { return (ObservableCollection<View>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private static void OnItemSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sg = bindable as SimpleScrollGrid;
            sg.ItemsSource = (ObservableCollection<View>)newValue;

            // DrawGrid only ever adds definitions and children, so a new Grid is needed here;
            // reusing the old one would stack a second layout onto the first.
            sg._grid = new Grid
            {
                RowSpacing = 0
            };

            sg.Children.Clear();
            sg.Children.Add(sg._grid);

            sg.DrawGrid();
        }


        public static readonly BindableProperty GridColumnsProperty = BindableProperty.Create("GridColumns", typeof(int), typeof(SimpleScrollGrid), 2, BindingMode.OneWay, null, OnGridColumnsChanged);
        public int GridColumns
        {
            get { return (int)GetValue(GridColumnsProperty); }
            set { SetValue(GridColumnsProperty, value); }
        }

        private static void OnGridColumnsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sg = bindable as SimpleScrollGrid;
            sg.GridColumns = (int)newValue;

            sg._grid = new Grid
            {
                RowSpacing = 0
            };

            sg.Children.Clear();
            sg.Children.Add(sg._grid);

            sg.DrawGrid();
        }

        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create("RowHeight", typeof(double), typeof(SimpleScrollGrid), (double)70, BindingMode.OneWay);
        public double RowHeight
        {
            get { return (double)GetValue(RowHeightProperty); }
            set { SetValue(RowHeightProperty, value); }
        }

        /// <summary>
        /// Starts with one empty Grid as the only child, so the control holds a grid before any
        /// property is set.
        /// </summary>
        public SimpleScrollGrid()
        {
            _grid = new Grid
            {
                RowSpacing = 0
            };
            Children.Clear();
            Children.Add(_grid);
        }

        private async Task DrawGrid()
        {
            // With no items set, nothing is drawn, so changing GridColumns first leaves an empty
            // grid.
            if (ItemsSource != null)
            {
                var itemCount = ItemsSource.Count;
                // Rounds the division up, so a partly filled last row still counts: 5 items in 2
                // columns gives 5/2+1 = 3 rows, and 4 items give 2.
                var rows = ((itemCount % GridColumns) == 0) ? itemCount / GridColumns : (itemCount / GridColumns) + 1;

                // RowSpacing is 0, so the rows fill this height exactly, e.g. 3 rows at 70 give
                // 210.
                HeightRequest = RowHeight * rows;

                // Emits 0 to GridColumns-1, adding one star column each, so all columns share the
                // width equally.
                await Observable.Range(0, GridColumns).ForEachAsync(i =>
                {
                    _grid.ColumnDefinitions.Add(new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    });
                });

                await Observable.Range(0, rows).ForEachAsync(i =>
                {
                    _grid.RowDefinitions.Add(new RowDefinition
                    {
                        Height = new GridLength(RowHeight)
                    });
                });

                var column = 0;
                var row = 0;

                foreach (var item in ItemsSource)
                {
                    _grid.Children.Add(item, column, row);

                    // After the last column the position wraps to the next row: with 2 columns
                    // items land at (0,0), (1,0), (0,1) and so on.
                    if (column == GridColumns - 1)
                    {
                        column = 0;
                        row++;
                    }
                    else
                    {
                        column++;
                    }

                }

            }
        }

    }
}
