using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ByMeLib.NavigationManager;
using Widgets.ByMeGridWidget;
using Widgets.IconWidget;
using Xamarin.Forms;

namespace Widgets.LeftTopMenuWidget
{
    /// <summary>
    /// The left column of a page: the tiles of the navigation token's left-hand queries, one under
    /// the other, built as a left stream of the given factory. A tap runs ItemTappedCommand with the
    /// tapped view; once the column is scrolled off its top, SetTransparentLayerOnTop asks for the
    /// fading layer over it.
    /// </summary>
    public class LeftTopMenuWidget : ContentView, IDisposable
    {
        /// <summary>
        /// Set when the alarm section is left through its close button.
        /// </summary>
        public static bool IsClosedButtonAlarmClicked { get; set; }

        readonly NavigationStreamFactory _factory;
        readonly StackLayout _items;
        readonly ScrollView _scroll;
        readonly List<IconWidgetView> _views = new List<IconWidgetView>();
        NavigationToken _navigationToken;
        NavigationStream _stream;
        double _backGroundOpacity = 1;
        Color _backgroundColorToCorrectTransparency = Color.Transparent;
        bool _layerOnTop;

        public event EventHandler<TransparentLayerArgs> SetTransparentLayerOnTop;

        public ICommand ItemTappedCommand { get; set; }

        public LeftTopMenuWidget(NavigationStreamFactory factory)
        {
            _factory = factory;
            _factory.Signal += OnSignal;
            _items = new StackLayout { Spacing = 0 };
            _scroll = new ScrollView { Orientation = ScrollOrientation.Vertical, Content = _items };
            _scroll.Scrolled += OnScrolled;
            Content = _scroll;
        }

        public double BackGroundOpacity
        {
            get => _backGroundOpacity;
            set
            {
                _backGroundOpacity = value;
                UpdateBackground();
            }
        }

        /// <summary>
        /// The colour the background is drawn in, at BackGroundOpacity.
        /// </summary>
        public Color BackgroundColorToCorrectTransparency
        {
            get => _backgroundColorToCorrectTransparency;
            set
            {
                _backgroundColorToCorrectTransparency = value;
                UpdateBackground();
            }
        }

        public NavigationToken NavigationToken
        {
            get => _navigationToken;
            set
            {
                _navigationToken = value;
                if (value?.SelectedItem == null)
                    return;

                var key = (value.SelectedItem.Category, value.Title, value.SelectedItem.GetType(), value.SelectedItem.Category);
                _factory.Build(key, value.LeftItems, ItemTappedCommand, null, this, true);
                _factory.Request(key, this);
            }
        }

        void UpdateBackground() =>
            BackgroundColor = BackgroundColorToCorrectTransparency.MultiplyAlpha(BackGroundOpacity);

        void OnSignal((NavigationStream Stream, object Caller) signal)
        {
            if (signal.Caller != this || signal.Stream == null || signal.Stream == _stream)
                return;

            if (_stream != null)
                _stream.ItemsChanged -= OnItemsChanged;
            _stream = signal.Stream;
            _stream.ItemsChanged += OnItemsChanged;
            Device.BeginInvokeOnMainThread(Rebuild);
        }

        void OnItemsChanged(object sender, EventArgs e) => Device.BeginInvokeOnMainThread(Rebuild);

        void Rebuild()
        {
            _views.Clear();
            _items.Children.Clear();
            foreach (var item in _stream?.Items ?? Enumerable.Empty<OrderedViewModel>())
            {
                var view = new IconWidgetView(item.ViewModel)
                {
                    IsLeftItem = true,
                    TapCmd = _stream.ItemTapHandler ?? ItemTappedCommand,
                    HeightRequest = ByMeLib.Constants.UIMeasure.DynamicCellHeight
                };
                _views.Add(view);
                _items.Children.Add(view);
            }
        }

        void OnScrolled(object sender, ScrolledEventArgs e)
        {
            var onTop = e.ScrollY > 0;
            if (onTop == _layerOnTop)
                return;
            _layerOnTop = onTop;
            SetTransparentLayerOnTop?.Invoke(this, new TransparentLayerArgs(onTop));
        }

        public void Dispose()
        {
            _factory.Signal -= OnSignal;
            _scroll.Scrolled -= OnScrolled;
            if (_stream != null)
                _stream.ItemsChanged -= OnItemsChanged;
            _stream = null;
            SetTransparentLayerOnTop = null;
            foreach (var view in _views)
                view.Dispose();
            _views.Clear();
            _items.Children.Clear();
        }
    }
}
