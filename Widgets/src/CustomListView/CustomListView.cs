using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using ByMeLib.Helper;
using Xamarin.Forms;

namespace Widgets.CustomListView
{
    /// <summary>
    /// List of selectable rows (IItemControl). A tap toggles the row (with MultiSelectedItems) or
    /// selects only it, keeps SelectedItems in step and then raises ItemTapped, so handlers read
    /// the row's new IsClicked. The Select/UnSelect methods change the selection without raising
    /// ItemTapped.
    /// </summary>
    public class CustomListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(CustomListView), null,
            propertyChanged: (b, o, n) => ((CustomListView)b).OnItemsSourceChanged(o as IEnumerable, n as IEnumerable));

        public static readonly BindableProperty MultiSelectedItemsProperty = BindableProperty.Create(
            nameof(MultiSelectedItems), typeof(bool), typeof(CustomListView), false);

        public static readonly BindableProperty TruncTextProperty = BindableProperty.Create(
            nameof(TruncText), typeof(bool), typeof(CustomListView), false,
            propertyChanged: (b, o, n) => ((CustomListView)b).BuildRows());

        public static readonly BindableProperty WidthMaxCellProperty = BindableProperty.Create(
            nameof(WidthMaxCell), typeof(double), typeof(CustomListView), -1.0,
            propertyChanged: (b, o, n) => ((CustomListView)b).BuildRows());

        public static readonly BindableProperty ListRowHeightProperty = BindableProperty.Create(
            nameof(ListRowHeight), typeof(double), typeof(CustomListView), -1.0,
            propertyChanged: (b, o, n) => ((CustomListView)b).BuildRows());

        public static readonly BindableProperty FullDimensionProperty = BindableProperty.Create(
            nameof(FullDimension), typeof(bool), typeof(CustomListView), false,
            propertyChanged: (b, o, n) => ((CustomListView)b).UpdateDimension());

        private readonly StackLayout _rows = new StackLayout { Spacing = 1 };
        private readonly ScrollView _scroll;

        public event EventHandler<EventArgsViewCellClicked> ItemTapped;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public bool MultiSelectedItems { get => (bool)GetValue(MultiSelectedItemsProperty); set => SetValue(MultiSelectedItemsProperty, value); }
        public bool TruncText { get => (bool)GetValue(TruncTextProperty); set => SetValue(TruncTextProperty, value); }
        public double WidthMaxCell { get => (double)GetValue(WidthMaxCellProperty); set => SetValue(WidthMaxCellProperty, value); }
        public double ListRowHeight { get => (double)GetValue(ListRowHeightProperty); set => SetValue(ListRowHeightProperty, value); }
        public bool FullDimension { get => (bool)GetValue(FullDimensionProperty); set => SetValue(FullDimensionProperty, value); }

        /// <summary>The rows selected, in the order they were selected.</summary>
        public ObservableCollection<IItemControl> SelectedItems { get; } = new ObservableCollection<IItemControl>();

        public CustomListView()
        {
            _scroll = new ScrollView { Content = _rows };
            Content = _scroll;
            SelectedItems.CollectionChanged += OnSelectedItemsChanged;
        }

        private IItemControl[] Items => ItemsSource?.OfType<IItemControl>().ToArray() ?? new IItemControl[0];

        public int CounterList() => Items.Length;

        public void SelectItem(IItemControl item)
        {
            if (item == null)
                return;
            if (!MultiSelectedItems)
                UnSelectAll();
            if (!SelectedItems.Contains(item))
                SelectedItems.Add(item);
            item.IsClicked = true;
        }

        /// <summary>Unselects the row with that name, if any.</summary>
        public void UnSelectItem(string name)
        {
            foreach (var item in Items.Where(i => i.Name == name))
            {
                item.IsClicked = false;
                SelectedItems.Remove(item);
            }
        }

        public void UnSelectAll()
        {
            foreach (var item in Items)
                item.IsClicked = false;
            SelectedItems.Clear();
        }

        /// <summary>Keeps selected only the row selected last.</summary>
        public void SelectOnlyLastItemSelected()
        {
            var last = SelectedItems.LastOrDefault();
            foreach (var item in SelectedItems.Where(i => i != last).ToList())
            {
                item.IsClicked = false;
                SelectedItems.Remove(item);
            }
        }

        public void ScrollToSelectedItem()
        {
            var index = Array.IndexOf(Items, SelectedItems.LastOrDefault());
            if (index >= 0 && index < _rows.Children.Count)
                _scroll.ScrollToAsync(_rows.Children[index], ScrollToPosition.MakeVisible, false);
        }

        private void OnRowTapped(IItemControl item)
        {
            if (MultiSelectedItems && item.IsClicked)
            {
                item.IsClicked = false;
                SelectedItems.Remove(item);
            }
            else
            {
                SelectItem(item);
            }
            ItemTapped?.Invoke(this, new EventArgsViewCellClicked(item));
        }

        /// <summary>Selection added straight to SelectedItems marks the row too.</summary>
        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (IItemControl item in e.NewItems)
                    item.IsClicked = true;
        }

        private void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            if (oldItems is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnItemsChanged;
            if (newItems is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnItemsChanged;
            SelectedItems.Clear();
            BuildRows();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => BuildRows();

        private void BuildRows()
        {
            _rows.Children.Clear();
            foreach (var item in Items)
                _rows.Children.Add(CreateRow(item));
        }

        private View CreateRow(IItemControl item)
        {
            var label = new Label
            {
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = TruncText ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap,
                BindingContext = item
            };
            label.SetBinding(Label.TextProperty, nameof(IItemControl.Name));
            label.SetBinding(Label.FontSizeProperty, nameof(IItemControl.TextSize));
            var row = new Frame
            {
                Content = label,
                Padding = new Thickness(12, 6),
                HasShadow = false,
                BindingContext = item,
                WidthRequest = WidthMaxCell,
                HeightRequest = ListRowHeight
            };
            row.SetBinding(BackgroundColorProperty, new Binding(nameof(IItemControl.IsClicked),
                converter: new SelectionColorConverter()));
            row.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => OnRowTapped(item)) });
            return row;
        }

        private void UpdateDimension()
        {
            VerticalOptions = FullDimension ? LayoutOptions.FillAndExpand : LayoutOptions.Center;
            HorizontalOptions = FullDimension ? LayoutOptions.FillAndExpand : LayoutOptions.Center;
        }

        private class SelectionColorConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
                value is true ? UIHelper.Yellow.MultiplyAlpha(0.4) : UIHelper.DarkGray;

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
                throw new NotSupportedException();
        }
    }
}
