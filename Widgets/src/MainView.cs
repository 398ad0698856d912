using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.NavigationManager;
using Widgets.ByMeGridWidget;
using Widgets.Common;
using Widgets.Common.CommonBehaviour;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;

namespace Widgets
{
    /// <summary>
    /// The app's home: shows the head token of the navigation (its title, its left stacks in the
    /// left menu, its right stacks in the grid, or the view it carries) and hands a tap to the
    /// first behaviour that can do it. Back pops the token; at home it leaves.
    /// </summary>
    public sealed class MainView : ByMeContentPage
    {
        readonly TopBar.TopBar _topBar = new TopBar.TopBar { VisibilityMask = "01", HeightRequest = 60 };
        readonly LeftTopMenuWidget.LeftTopMenuWidget _left = new LeftTopMenuWidget.LeftTopMenuWidget(NavigationStreamFactory.Left);
        readonly ByMeGridWidget.ByMeGridWidget _grid = new ByMeGridWidget.ByMeGridWidget(false, false) { StreamFactory = NavigationStreamFactory.Navigation };
        readonly ContentView _right = new ContentView();
        readonly List<IBehavior> _behaviors;
        readonly IDisposable _headSubscription;
        readonly DragAndDropElements.CurtainDropZone _dropZone = new DragAndDropElements.CurtainDropZone { IsDropZone = true, BackgroundColor = Color.Black };
        readonly FavouritesDragDropHandler _favourites;

        public MainView()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            _behaviors = new List<IBehavior>
            {
                new LightBehavior(), new ShuttersBehavior(), new ClimaBehaviour(), new ActuatorsBehavior(), new AudioBehavior(),
                new AccessBehaviour(), new ActuatorAutomationBehaviour(), new AmbientBehavior(Common.Utils.HandlerMap), new EsploraBehavior(),
                new SceneryItemBehavior(), new IrrigationBehaviour(), new OutputControlBehavior(), new MessagesAndMissedCallsBehaviour(),
                new SystemNotificationBehaviour(), new SFVideoentryphoneBehaviour(), new AlarmAggregatorBehaviour(), new AlarmAllAreasBehaviour(),
                new AlarmAnomaliesBehaviour(), new AlarmAreasBehaviour(), new AlarmNotificationBehaviour(), new AlarmOptionsBehaviour(),
                new EnergyBehaviour(), new CameraBehaviour(), new LogicProgramBehaviour(), new ShuttersOpenAllBehavior(), new ShuttersCloseAllBehavior(), new ClimaAllOnBehavior(), new ClimaAllOffBeahvior(),
                new CategoryBehavior()
            };
            foreach (ByMeLib.Constants.ItemsCategory category in Enum.GetValues(typeof(ByMeLib.Constants.ItemsCategory)))
                Common.Utils.HandlerMap[category] = new Common.BehaviorHandler(_behaviors);
            _topBar.LeftButtonTappedCommand = new Command(() => OnBackButtonPressed());
            _topBar.SVGLeftImage = "SS_home_back";
            _left.ItemTappedCommand = new Command<IconWidgetView>(view => OnTap(view?.ViewModel));
            _grid.SelectedItem += (s, e) => OnTap(e.TappedIcon?.ViewModel);

            var layout = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) } }
            };
            layout.Children.Add(_topBar, 0, 2, 0, 1);
            layout.Children.Add(_left, 0, 1);
            layout.Children.Add(_right, 1, 1);
            // The favourites' drop zone waits above the page, as on the call page: a tile dragged
            // onto it is added to the favourites (removed from them in the home).
            var page = new AbsoluteLayout();
            AbsoluteLayout.SetLayoutBounds(layout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(layout, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(_dropZone, new Rectangle(0.5, -0.145, 1, 0.125));
            AbsoluteLayout.SetLayoutFlags(_dropZone, AbsoluteLayoutFlags.All);
            page.Children.Add(layout);
            page.Children.Add(_dropZone);
            Content = page;
            _favourites = new FavouritesDragDropHandler(_dropZone, _grid, this, new ViewModels.BaseViewModel());
            _favourites.SetupInteractions();

            NavigationManager.Instance.Reset();
            _headSubscription = NavigationManager.Instance.HeadBehavior.Subscribe(token => Device.BeginInvokeOnMainThread(() => Show(token)));
        }

        void Show(NavigationToken token)
        {
            if (token == null)
                return;
            _topBar.Title = token.Title;
            _topBar.VisibilityMask = NavigationManager.Instance.IsInHome() ? "01" : "11";
            _left.NavigationToken = token;
            if (token.ViewFunc != null)
            {
                _right.Content = token.ViewFunc();
                return;
            }
            _right.Content = _grid;
            _grid.NavigationToken = token;
        }

        void OnTap(IconWidgetViewModel item)
        {
            if (item?.Model == null)
                return;
            var args = new EventArgsItemClicked(item);
            _behaviors.FirstOrDefault(b => b.CanDoAction(args))?.DoAction(args);
        }

        protected override bool OnBackButtonPressed()
        {
            if (NavigationManager.Instance.IsInHome())
                return false;
            NavigationManager.Instance.Pop();
            return true;
        }

        public override void Dispose()
        {
            _headSubscription.TryDispose();
            _favourites.Dispose();
            _left.TryDispose();
            _grid.TryDispose();
        }
    }
}
