using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using ByMeLib;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.IconWidgetsView;
using Xamarin.Forms;

namespace Widgets.ScrollingGridWidget
{
    /// <summary>
    /// A vertically scrolling grid of icon widgets: the fixed (no system function) tiles first,
    /// then the items, as many columns as fit and VisibleRows rows in view. A tap raises
    /// ItemTapped; with CustomSelectionBehavior the tapped tile also becomes the only selected one.
    /// </summary>
    public class ScrollingGrid : ContentView, IDisposable
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(ScrollingGrid), null, propertyChanged: OnSourceChanged);

        public static readonly BindableProperty NoSFItemSourceProperty = BindableProperty.Create(
            nameof(NoSFItemSource), typeof(IEnumerable), typeof(ScrollingGrid), null, propertyChanged: OnSourceChanged);

        public static readonly BindableProperty VisibleRowsProperty = BindableProperty.Create(
            nameof(VisibleRows), typeof(int), typeof(ScrollingGrid), 2, propertyChanged: (b, o, n) => ((ScrollingGrid)b).Rebuild());

        public static readonly BindableProperty IsDraggableProperty = BindableProperty.Create(
            nameof(IsDraggable), typeof(bool), typeof(ScrollingGrid), false, propertyChanged: (b, o, n) => ((ScrollingGrid)b).Rebuild());

        public static readonly BindableProperty IconTopTitleVisibleProperty = BindableProperty.Create(
            nameof(IconTopTitleVisible), typeof(bool), typeof(ScrollingGrid), true, propertyChanged: (b, o, n) => ((ScrollingGrid)b).Rebuild());

        public static readonly BindableProperty CustomSelectionBehaviorProperty = BindableProperty.Create(
            nameof(CustomSelectionBehavior), typeof(bool), typeof(ScrollingGrid), false);

        public static readonly BindableProperty TapActionEnabledProperty = BindableProperty.Create(
            nameof(TapActionEnabled), typeof(bool), typeof(ScrollingGrid), true);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public IEnumerable NoSFItemSource { get => (IEnumerable)GetValue(NoSFItemSourceProperty); set => SetValue(NoSFItemSourceProperty, value); }
        public int VisibleRows { get => (int)GetValue(VisibleRowsProperty); set => SetValue(VisibleRowsProperty, value); }
        public bool IsDraggable { get => (bool)GetValue(IsDraggableProperty); set => SetValue(IsDraggableProperty, value); }
        public bool IconTopTitleVisible { get => (bool)GetValue(IconTopTitleVisibleProperty); set => SetValue(IconTopTitleVisibleProperty, value); }
        public bool CustomSelectionBehavior { get => (bool)GetValue(CustomSelectionBehaviorProperty); set => SetValue(CustomSelectionBehaviorProperty, value); }
        public bool TapActionEnabled { get => (bool)GetValue(TapActionEnabledProperty); set => SetValue(TapActionEnabledProperty, value); }

        public event EventHandler<EventArgsGridItemClicked> ItemTapped;
        /// <summary>
        /// The same tap with the tapped view, for the grids built on this one.
        /// </summary>
        internal event EventHandler<EventArgsIconWidgetTapped> TileTapped;
        public event EventHandler<EventArgs> StartDrag;
        public event EventHandler<EventArgs> EndDrag;

        readonly Grid _grid;
        readonly List<IconWidgetView> _views = new List<IconWidgetView>();
        readonly Command _tapCommand;
        INotifyCollectionChanged _observedItems;
        INotifyCollectionChanged _observedNoSfItems;
        double _builtWidth = -1;
        double _builtHeight = -1;

        public ScrollingGrid()
        {
            _tapCommand = new Command(p => OnTileTapped(p as IconWidgetView));
            _grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            Content = new ScrollView { Orientation = ScrollOrientation.Vertical, Content = _grid };
        }

        /// <summary>
        /// The fixed tiles, then the items.
        /// </summary>
        public IList<IconWidgetViewModel> Tiles =>
            (NoSFItemSource?.OfType<IconWidgetViewModel>() ?? Enumerable.Empty<IconWidgetViewModel>())
            .Concat(ItemsSource?.OfType<IconWidgetViewModel>() ?? Enumerable.Empty<IconWidgetViewModel>())
            .ToList();

        /// <summary>
        /// Selects the item whose function (or room) has this id and clears the others.
        /// </summary>
        public void SelectSfElement(int id) =>
            Select(ItemsSource?.OfType<IconWidgetViewModel>().FirstOrDefault(vm => vm.Model?.Id == id.ToString()));

        /// <summary>
        /// Selects the fixed tile with this title and clears the others.
        /// </summary>
        public void SelectNoSfElement(string title) =>
            Select(NoSFItemSource?.OfType<IconWidgetViewModel>().FirstOrDefault(vm => vm.Title == title));

        void Select(IconWidgetViewModel selected)
        {
            foreach (var vm in Tiles)
            {
                vm.IsSelected = vm == selected;
                vm.SendRedrawSignal();
            }
        }

        void OnTileTapped(IconWidgetView view)
        {
            if (!TapActionEnabled || view?.ViewModel == null)
                return;

            if (CustomSelectionBehavior)
                Select(view.ViewModel);

            ItemTapped?.Invoke(this, new EventArgsGridItemClicked(view.ViewModel));
            TileTapped?.Invoke(this, new EventArgsIconWidgetTapped(view));
        }

        static void OnSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var grid = (ScrollingGrid)bindable;
            grid.Observe();
            grid.Rebuild();
        }

        void Observe()
        {
            if (_observedItems != null)
                _observedItems.CollectionChanged -= OnCollectionChanged;
            if (_observedNoSfItems != null)
                _observedNoSfItems.CollectionChanged -= OnCollectionChanged;
            _observedItems = ItemsSource as INotifyCollectionChanged;
            _observedNoSfItems = NoSFItemSource as INotifyCollectionChanged;
            if (_observedItems != null)
                _observedItems.CollectionChanged += OnCollectionChanged;
            if (_observedNoSfItems != null)
                _observedNoSfItems.CollectionChanged += OnCollectionChanged;
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) =>
            Device.BeginInvokeOnMainThread(Rebuild);

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width == _builtWidth && height == _builtHeight)
                return;
            _builtWidth = width;
            _builtHeight = height;
            Rebuild();
        }

        /// <summary>
        /// Where the layout leaves its height open, it asks for VisibleRows rows of tiles, not for its content's height:
        /// the rows take their height from the grid's own, so measuring by the content grew both without end.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var request = base.OnMeasure(widthConstraint, heightConstraint);
            if (!double.IsInfinity(heightConstraint) || VisibleRows <= 0)
                return request;
            var height = VisibleRows * Constants.UIMeasure.DynamicCellHeight + Padding.VerticalThickness;
            return new SizeRequest(new Size(request.Request.Width, height), new Size(request.Minimum.Width, height));
        }

        int Columns()
        {
            var cell = Constants.UIMeasure.DynamicCellWidth;
            var width = Width - Padding.HorizontalThickness;
            return cell > 0 && width > 0 ? Math.Max(1, (int)(width / cell)) : 4;
        }

        void Rebuild()
        {
            ClearViews(false);
            var tiles = Tiles;
            var columns = Columns();
            var rowHeight = Height > 0 && VisibleRows > 0 ? (Height - Padding.VerticalThickness) / VisibleRows : Constants.UIMeasure.DynamicCellHeight;

            _grid.ColumnDefinitions.Clear();
            _grid.RowDefinitions.Clear();
            for (var c = 0; c < columns; c++)
                _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            for (var r = 0; r < (tiles.Count + columns - 1) / columns; r++)
                _grid.RowDefinitions.Add(new RowDefinition { Height = rowHeight > 0 ? new GridLength(rowHeight) : GridLength.Auto });

            for (var i = 0; i < tiles.Count; i++)
            {
                if (!IconTopTitleVisible)
                    tiles[i].TopTitle = string.Empty;

                var view = new IconWidgetView(tiles[i]) { TapCmd = _tapCommand };
                if (IsDraggable)
                    view.DragDropEnabled = true;
                view.StartDrag += OnStartDrag;
                view.EndDrag += OnEndDrag;
                _views.Add(view);
                _grid.Children.Add(view, i % columns, i / columns);
            }
        }

        void OnStartDrag(object sender, EventArgs e) => StartDrag?.Invoke(sender, e);

        void OnEndDrag(object sender, EventArgs e) => EndDrag?.Invoke(sender, e);

        /// <summary>
        /// Disposing a tile disposes its view model too, so tiles are disposed only with the grid;
        /// a rebuild just lets the old tiles go.
        /// </summary>
        void ClearViews(bool dispose)
        {
            foreach (var view in _views)
            {
                view.StartDrag -= OnStartDrag;
                view.EndDrag -= OnEndDrag;
                if (dispose)
                    view.Dispose();
            }
            _views.Clear();
            _grid.Children.Clear();
        }

        public void Dispose()
        {
            ItemTapped = null;
            TileTapped = null;
            StartDrag = null;
            EndDrag = null;
            if (_observedItems != null)
                _observedItems.CollectionChanged -= OnCollectionChanged;
            if (_observedNoSfItems != null)
                _observedNoSfItems.CollectionChanged -= OnCollectionChanged;
            ClearViews(true);
        }
    }
}
