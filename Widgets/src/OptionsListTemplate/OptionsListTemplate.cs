using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Helper;
using Widgets.CustomListView;
using Widgets.ViewModels;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.OptionsListTemplate
{
    /// <summary>
    /// Content of the "choose one" pages: a top bar with the coloured Title, close and accept, and
    /// the list of options (CollectionList) with ItemSelected marked. A tap selects the option
    /// and raises ItemTappedEvent (while the page shows: between OnAppearing and
    /// OnDisappearing). With IsAcceptedWithItemTapped the tap itself accepts, so the top bar has
    /// no accept button.
    /// </summary>
    public class OptionsListTemplate : ByMeContentView
    {
        public static readonly BindableProperty TruncTextProperty = BindableProperty.Create(nameof(TruncText), typeof(bool), typeof(OptionsListTemplate), true,
            propertyChanged: (b, o, n) => ((OptionsListTemplate)b).OnTruncTextChanged((bool)n));

        public static readonly BindableProperty IsAcceptedWithItemTappedProperty = BindableProperty.Create(nameof(IsAcceptedWithItemTapped), typeof(bool), typeof(OptionsListTemplate), false,
            propertyChanged: (b, o, n) => ((OptionsListTemplate)b).UpdateTopBar());

        readonly CustomListTemplateViewModel _viewModel = new CustomListTemplateViewModel();
        readonly CustomListView.CustomListView _list;
        readonly TopBar.TopBar _topBar;
        IEnumerable<IItemControl> _collectionList;
        IItemControl _itemSelected;
        ICommand _acceptCommand;
        ICommand _closeCommand;

        public event EventHandler<EventArgsViewCellClicked> ItemTappedEvent;

        public OptionsListTemplate()
        {
            _viewModel.TopBarSVGLeftImage = "SS_home_close";
            _viewModel.TopBarSVGRightImage = "SS_home_confirm";
            _viewModel.ShouldTruncText = TruncText;
            BindingContext = _viewModel;

            _list = new CustomListView.CustomListView { TruncText = TruncText, FullDimension = true };
            _topBar = new TopBar.TopBar { LineBreakMode = LineBreakMode.WordWrap };
            _topBar.SetBinding(TopBar.TopBar.LeftButtonTappedCommandProperty, nameof(BaseViewModel.LeftButtonTopBarTapped));
            _topBar.SetBinding(TopBar.TopBar.RightButtonTappedCommandProperty, nameof(BaseViewModel.RightButtonTopBarTapped));
            _topBar.SetBinding(TopBar.TopBar.SVGLeftImageProperty, nameof(BaseViewModel.TopBarSVGLeftImage));
            _topBar.SetBinding(TopBar.TopBar.SVGRightImageProperty, nameof(BaseViewModel.TopBarSVGRightImage));
            _topBar.SetBinding(TopBar.TopBar.VisibilityMaskProperty, nameof(BaseViewModel.TopBarVisibilityMask));
            _topBar.SetBinding(TopBar.TopBar.FormattedCenteredTextProperty, nameof(BaseViewModel.TopBarFormattedCenteredText));

            var topBarHeight = UIMeasure.DeviceType == DeviceType.mobile ? 0.16 : 0.11;
            var layout = new AbsoluteLayout { BackgroundColor = UIHelper.DarkGray };
            AbsoluteLayout.SetLayoutFlags(_list, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(_list, new Rectangle(0, 1, 1, 1 - topBarHeight));
            AbsoluteLayout.SetLayoutFlags(_topBar, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(_topBar, new Rectangle(0, 0, 1, topBarHeight));
            layout.Children.Add(_list);
            layout.Children.Add(_topBar);
            Content = layout;
            UpdateTopBar();
        }

        public bool TruncText { get => (bool)GetValue(TruncTextProperty); set => SetValue(TruncTextProperty, value); }
        public bool IsAcceptedWithItemTapped { get => (bool)GetValue(IsAcceptedWithItemTappedProperty); set => SetValue(IsAcceptedWithItemTappedProperty, value); }

        /// <summary>Title parts, each in its colour.</summary>
        public List<(string, Color)> Title
        {
            get => _viewModel.TopBarFormattedCenteredText;
            set => _viewModel.TopBarFormattedCenteredText = value;
        }

        public ICommand AcceptCommand
        {
            get => _acceptCommand;
            set
            {
                _acceptCommand = value;
                _viewModel.RightButtonTopBarTapped = value;
            }
        }

        public ICommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                _closeCommand = value;
                _viewModel.LeftButtonTopBarTapped = value;
            }
        }

        public IEnumerable<IItemControl> CollectionList
        {
            get => _collectionList;
            set
            {
                _collectionList = value;
                _list.ItemsSource = value;
                // A new list drops the selection; the option chosen before stays chosen if it is in it.
                if (_itemSelected != null && value != null && value.Contains(_itemSelected))
                    _list.SelectItem(_itemSelected);
            }
        }

        /// <summary>The option selected (the last tapped, or the one set).</summary>
        public IItemControl ItemSelected
        {
            get => _list.SelectedItems.LastOrDefault() ?? (_collectionList?.Contains(_itemSelected) == true ? _itemSelected : null);
            set
            {
                _itemSelected = value;
                if (value == null)
                    _list.UnSelectAll();
                else if (_collectionList?.Contains(value) == true)
                    _list.SelectItem(value);
            }
        }

        public double CollectionListWidth
        {
            get => _list.WidthMaxCell;
            set => _list.WidthMaxCell = value;
        }

        public void OnAppearing()
        {
            _list.ItemTapped -= OnItemTapped;
            _list.ItemTapped += OnItemTapped;
            _list.ScrollToSelectedItem();
        }

        public void OnDisappearing()
        {
            _list.ItemTapped -= OnItemTapped;
        }

        void OnItemTapped(object sender, EventArgsViewCellClicked e)
        {
            _itemSelected = e.Tapped;
            ItemTappedEvent?.Invoke(this, e);
        }

        void OnTruncTextChanged(bool value)
        {
            _viewModel.ShouldTruncText = value;
            if (_list != null)
                _list.TruncText = value;
        }

        void UpdateTopBar()
        {
            _viewModel.TopBarVisibilityMask = IsAcceptedWithItemTapped ? "10010" : "10011";
        }

        public override void Dispose()
        {
            _list.ItemTapped -= OnItemTapped;
            _topBar.Dispose();
        }

    }
}
