using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.CommonLandscapeView.MessagesAndMissingCall.ViewModel;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.CommonLandscapeView.MessagesAndMissingCall.View
{
    /// <summary>
    /// The message centre page: the list of messages and calls under a top bar that closes it;
    /// a row's delete button removes it. Showing the page marks calls and texts as read.
    /// </summary>
    public class MessagesAndMissingCallsView : ByMeContentPage
    {
        private readonly MessagesAndMissingCallsViewModel _viewModel = new MessagesAndMissingCallsViewModel();
        private readonly ByMeList _list;

        public MessagesAndMissingCallsView()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = UIHelper.DarkGray;
            _viewModel.TopBarVisibilityMask = "10001";
            _viewModel.TopBarSVGLeftImage = "SS_home_close";
            _viewModel.LeftButtonTopBarTapped = new Command(() => Navigation.RemovePage(this));
            BindingContext = _viewModel;

            var topBar = new TopBar.TopBar();
            topBar.SetBinding(TopBar.TopBar.TitleProperty, nameof(_viewModel.Title));
            topBar.SetBinding(TopBar.TopBar.VisibilityMaskProperty, nameof(_viewModel.TopBarVisibilityMask));
            topBar.SetBinding(TopBar.TopBar.SVGLeftImageProperty, nameof(_viewModel.TopBarSVGLeftImage));
            topBar.SetBinding(TopBar.TopBar.LeftButtonTappedCommandProperty, nameof(_viewModel.LeftButtonTopBarTapped));
            _list = new ByMeList { ItemsSource = _viewModel.Rows };
            _list.IconTapped += List_IconTapped;

            var grid = new Grid { RowSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.DeviceType == ByMeLib.DeviceType.mobile ? 0.16 : 0.11, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.Children.Add(topBar, 0, 0);
            grid.Children.Add(_list, 0, 1);
            Content = grid;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel.SetCallsAndMessagesRead();
        }

        private void List_IconTapped(object sender, ByMeRowIconTapped e)
        {
            if (e.Id == RowButton.SecondRightButton && (sender as BindableObject)?.BindingContext is RowModel row)
                _viewModel.Delete(row);
        }

        public override void Dispose()
        {
            _list.IconTapped -= List_IconTapped;
            _viewModel.TryDispose();
        }
    }
}
