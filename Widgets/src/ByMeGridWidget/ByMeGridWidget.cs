using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib.DataModel;
using ByMeLib.NavigationManager;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.ScrollingGridWidget;
using Xamarin.Forms;

namespace Widgets.ByMeGridWidget
{
    /// <summary>
    /// Grid of the tiles a navigation token asks for: the token's queries become a stream of the
    /// StreamFactory (shared with any other grid asking for the same key), shown after the fixed
    /// tiles of NoSfItemSource. In a scenery selection the stream marks the functions already
    /// picked (SelectedElements).
    /// </summary>
    public class ByMeGridWidget : ContentView, IDisposable, DragAndDropElements.IDraggableGrid
    {
        readonly bool _isScenario;
        readonly bool _hasFixedItems;
        readonly ScrollingGrid _grid;
        NavigationToken _navigationToken;
        NavigationStream _stream;
        NavigationStreamFactory _streamFactory;
        ObservableCollection<IconWidgetViewModel> _noSfItemSource;
        List<ISystemFunction> _selectedElements;

        public event EventHandler<EventArgsIconWidgetTapped> SelectedItem;
        public event EventHandler<EventArgs> StartDrag;
        public event EventHandler<EventArgs> EndDrag;

        public ByMeGridWidget(bool isScenario, bool hasFixedItems)
        {
            _isScenario = isScenario;
            _hasFixedItems = hasFixedItems;
            _grid = new ScrollingGrid { VisibleRows = 3, IsDraggable = isScenario };
            _grid.TileTapped += OnTileTapped;
            _grid.StartDrag += OnStartDrag;
            _grid.EndDrag += OnEndDrag;
            NoSfItemSource = new ObservableCollection<IconWidgetViewModel>();
            Content = _grid;
        }

        public NavigationStreamFactory StreamFactory
        {
            get => _streamFactory;
            set
            {
                if (_streamFactory != null)
                    _streamFactory.Signal -= OnSignal;
                _streamFactory = value;
                if (_streamFactory != null)
                    _streamFactory.Signal += OnSignal;
            }
        }

        /// <summary>
        /// Setting a token builds (or finds) the stream of its right-hand queries and shows it.
        /// </summary>
        public NavigationToken NavigationToken
        {
            get => _navigationToken;
            set
            {
                _navigationToken = value;
                if (value?.SelectedItem == null || StreamFactory == null)
                    return;

                var key = Key(value);
                StreamFactory.Build(key, value.RightItems, null, _isScenario ? SelectedElements : null, this, false);
                StreamFactory.Request(key, this);
            }
        }

        /// <summary>
        /// Tiles shown before the stream's ones (only in a grid built with fixed items).
        /// </summary>
        public ObservableCollection<IconWidgetViewModel> NoSfItemSource
        {
            get => _noSfItemSource;
            set
            {
                _noSfItemSource = value;
                _grid.NoSFItemSource = _hasFixedItems ? value : null;
            }
        }

        public List<ISystemFunction> SelectedElements
        {
            get => _selectedElements;
            set
            {
                _selectedElements = value;
                if (_stream != null && _isScenario)
                {
                    _stream.ScenerySelectedElements = value;
                    _stream.UpdateSelectionScenery();
                }
            }
        }

        /// <summary>
        /// Room left under the tiles for the page indicator.
        /// </summary>
        public double PageIndicatorHeight
        {
            get => _grid.Margin.Bottom;
            set => _grid.Margin = new Thickness(0, 0, 0, value);
        }

        /// <summary>
        /// The tile of the function dragged under this id ("Id-GatewayUid"); null if none.
        /// </summary>
        public IconWidgetViewModel GetModel(string id) =>
            _stream?.Items.Select(x => x.ViewModel)
                .FirstOrDefault(vm => vm?.Model != null && $"{vm.Model.Id}-{vm.Model.GatewayUid}" == id);

        static (ByMeLib.Constants.ItemsCategory? Category, string Label, Type ExtendedType, ByMeLib.Constants.ItemsCategory ExtendedCategory) Key(NavigationToken token) =>
            (token.SelectedItem.Category, token.Title, token.SelectedItem.GetType(), token.SelectedItem.Category);

        void OnSignal((NavigationStream Stream, object Caller) signal)
        {
            if (signal.Caller != this || signal.Stream == null || signal.Stream == _stream)
                return;

            if (_stream != null)
                _stream.ItemsChanged -= OnStreamItemsChanged;
            _stream = signal.Stream;
            _stream.ItemsChanged += OnStreamItemsChanged;
            if (_isScenario && SelectedElements != null)
            {
                _stream.ScenerySelectedElements = SelectedElements;
                _stream.UpdateSelectionScenery();
            }
            ShowStream();
        }

        void OnStreamItemsChanged(object sender, EventArgs e) => ShowStream();

        void ShowStream()
        {
            var items = _stream?.Items.Select(x => x.ViewModel).ToList();
            Device.BeginInvokeOnMainThread(() => _grid.ItemsSource = items);
        }

        void OnTileTapped(object sender, EventArgsIconWidgetTapped e) => SelectedItem?.Invoke(this, e);

        /// <summary>A drop on the drop zone leaves the tiles as they are: the stream they come from follows the store.</summary>
        public void DroppedInDropZone()
        {
        }

        void OnStartDrag(object sender, EventArgs e) => StartDrag?.Invoke(sender, e);

        void OnEndDrag(object sender, EventArgs e) => EndDrag?.Invoke(sender, e);

        public void Dispose()
        {
            StreamFactory = null;
            if (_stream != null)
                _stream.ItemsChanged -= OnStreamItemsChanged;
            _stream = null;
            _grid.TileTapped -= OnTileTapped;
            _grid.StartDrag -= OnStartDrag;
            _grid.EndDrag -= OnEndDrag;
            SelectedItem = null;
            StartDrag = null;
            EndDrag = null;
            _grid.Dispose();
        }
    }
}
