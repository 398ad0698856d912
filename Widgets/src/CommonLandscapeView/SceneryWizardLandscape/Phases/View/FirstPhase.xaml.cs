/*
 * Builds the first step of a multi-page scenery wizard: a grid of hexagon icon tiles, one for each
 * of six aggregator categories that has items and has children usable in a scenery. The
 * constructor fills in the title and suggestion texts and sizes the grid for the device type.
 * CreateAggregators must run after ParentModel is set, because it subscribes to ParentModel's six
 * selected-item collections. Tapping a tile opens a SelectSFtView page for that category's
 * collection, and later Add or Remove changes to those collections come back through
 * OnItemAddedOrRemoved, which refreshes the tile's caption and selected flag through SetState.
 * Dispose unsubscribes, clears the grid and releases the realm, model and tiles.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Realms;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.SelectSF;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DeviceType = ByMeLib.DeviceType;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class FirstPhase : ByMeContentView, ISceneryWizardPhase
    {
        /// <summary>
        /// Column count used to place tiles. It starts at 3 in the constructor and grows by one for
        /// each column the constructor adds: 6 on mts7/mts10, 5 on mobile and tablets, and 3 on
        /// mts4.
        /// </summary>
        readonly int _maxColumn;
        /// <summary>
        /// One reusable tile per category. AddIconWidgetForAggregator gives it a view model and tap
        /// command, OnItemAddedOrRemoved redraws it, and Dispose releases it.
        /// </summary>
        readonly IconWidgetView _lightAggregator = new IconWidgetView();
        readonly IconWidgetView _shutterAggregator = new IconWidgetView();
        readonly IconWidgetView _climaAggregator = new IconWidgetView();
        readonly IconWidgetView _attuatoriAggregator = new IconWidgetView();
        readonly IconWidgetView _multimediaAggregator = new IconWidgetView();
        readonly IconWidgetView _accessAggregator = new IconWidgetView();
        /// <summary>
        /// Created only when the device type IsMts(), so it stays null elsewhere; Dispose checks
        /// for null before detaching its handler.
        /// </summary>
        readonly TapGestureRecognizer _pageTap;
        /// <summary>
        /// Total page count shown in the title, for example "5" with the default argument.
        /// </summary>
        readonly int _numberOfPages;
        /// <summary>
        /// Realm opened in the constructor and read by CreateAggregators; Dispose releases it.
        /// </summary>
        readonly Realm _realm;

        /// <summary>
        /// Also the BindingContext. Dispose sets it to null, which makes OnSizeAllocated skip its
        /// work afterwards.
        /// </summary>
        public FirstPhaseModel Model { get; private set; }
        /// <summary>
        /// Must be assigned before CreateAggregators runs, because tile creation reads and
        /// subscribes to its Selected* collections; Dispose dereferences it as well.
        /// </summary>
        public SceneryWizardModel ParentModel { get; set; }
        public int SceneryPhaseOrder { get; set; }

        /// <summary>
        /// numberOfPages feeds the title text; isEdit chooses between the edit and create wording
        /// for the title and the suggestion.
        /// </summary>
        public FirstPhase(int numberOfPages = 5, bool isEdit = false)
        {
            InitializeComponent();
            _realm = ByMeRealmProvider.GetRealm();
            Model = new FirstPhaseModel();
            BindingContext = Model;
            SceneryPhaseOrder = 1;
            _numberOfPages = numberOfPages;
            if (UIMeasure.DeviceType.IsMts())
            {
                _pageTap = new TapGestureRecognizer();
                _pageTap.Tapped += PageTap_Tapped;
                MainLayout.GestureRecognizers.Add(_pageTap);
            }
            // The title is HTML: a yellow "1", then white text, the page count and closing text.
            // With the defaults it reads "1", the first resource text, "5", then the
            // create-scenery text.
            Model.TitleText = $"{Colors.HtmlYellowFont("1")}{Colors.HtmlWhiteFont(AppResources.FirstPhaseScenery_1)}{Colors.HtmlWhiteFont($"{_numberOfPages}")}{Colors.HtmlWhiteFont(isEdit ? AppResources.FirstPhaseScenery_2 : AppResources.FirstPhaseCreateScenery_2)}";
            SuggestionLabel.Text = isEdit ? AppResources.FirstPhaseSceneryEditSuggestion : AppResources.FirstPhaseSceneryCreationSuggestion;
            // Base column count before the per-device additions below; _maxColumn is readonly, so
            // it can only change here in the constructor.
            _maxColumn = 3;
            // Worked cases: mts7 adds 3 star columns, giving _maxColumn 6; mobile adds 2, giving
            // 5; mts4 adds no columns but sets row 0 and a new second row to DynamicCellWidth
            // height and enlarges the title font. Other device types keep the layout defaults.
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.mts7:
                case DeviceType.mts10:
                    // On mts7/mts10 all six tiles get near-zero padding and text scaled to 0.9, so
                    // they fit the wider six-column grid.
                    _lightAggregator.PaddingMultiplier = 0.001;
                    _shutterAggregator.PaddingMultiplier = 0.001;
                    _climaAggregator.PaddingMultiplier = 0.001;
                    _attuatoriAggregator.PaddingMultiplier = 0.001;
                    _multimediaAggregator.PaddingMultiplier = 0.001;
                    _accessAggregator.PaddingMultiplier = 0.001;
                    _lightAggregator.ScaleText = 0.9;
                    _shutterAggregator.ScaleText = 0.9;
                    _climaAggregator.ScaleText = 0.9;
                    _attuatoriAggregator.ScaleText = 0.9;
                    _multimediaAggregator.ScaleText = 0.9;
                    _accessAggregator.ScaleText = 0.9;
                    for (int i = 0; i < 3; i++)
                    {
                        Container.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                        _maxColumn++;
                    }
                    break;
                case DeviceType.mobile:
                case DeviceType.tablet4_3:
                case DeviceType.tablet16_9:
                    for (int i = 0; i < 2; i++)
                    {
                        Container.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                        _maxColumn++;
                    }
                    break;
                case DeviceType.mts4:
                    Container.RowDefinitions[0].Height = new GridLength(UIMeasure.DynamicCellWidth);
                    Container.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(UIMeasure.DynamicCellWidth) });
                    Model.TitleSize = (int)UIMeasure.LargeFontSize_Default;
                    break;
            }
        }

        void PageTap_Tapped(object sender, EventArgs e)
        {
            // Tapping the page on mts devices hides the software keyboard and then applies
            // immersive mode again.
            DependencyService.Get<Common.IKeyboardHelper>().HideKeyboard();
            ByMeLibUtils.SetImmersiveMode();
        }

        /// <summary>
        /// Walks the aggregators from the realm and places one tile per qualifying aggregator in
        /// consecutive columns. On mts4 the column index wraps. With _maxColumn 3 the fourth placed
        /// tile reaches index 3, so posRow becomes 3/3 = 1, index resets to 0, and the tile lands
        /// at column 0, row 1. On other devices index keeps counting and posRow changes only once
        /// index passes _maxColumn. With 6 columns, six tiles use indexes 0 to 5 and all stay in
        /// row 0.
        /// </summary>
        public void CreateAggregators()
        {
            var results = Queries.GetAggregators(_realm);
            int index = 0;
            int posRow = 0;
            foreach (var aggregator in results)
            {
                // Aggregators with no items are skipped before any position update, so they take
                // no grid cell.
                if (aggregator.ItemsCount == 0)
                    continue;
                if (UIMeasure.DeviceType == DeviceType.mts4)
                {
                    if (index >= _maxColumn)
                    {
                        posRow = index / _maxColumn;
                        index = 0;
                    }
                }
                else
                {
                    if (index > _maxColumn)
                    {
                        posRow = index / _maxColumn;
                    }
                }
                // index advances only for aggregators that pass this check, so a rejected category
                // leaves no empty column.
                if (IsAggregatorValidForSceneryWithCategory(aggregator.Category))
                {
                    AddIconWidgetForAggregator(index, posRow, aggregator);
                    index++;
                }
            }
        }

        /// <summary>
        /// Opens its own realm instance for each call and disposes it after counting. The result is
        /// true when the category has at least one child usable in a scenery.
        /// </summary>
        bool IsAggregatorValidForSceneryWithCategory(ItemsCategory category)
        {
            var realm = ByMeRealmProvider.GetRealm();
            bool result = Queries.GetAggregatorChildrenForSceneryCategory(realm, category).ToList().Count != 0;
            realm.TryDispose();
            return result;
        }

        /// <summary>
        /// Each case follows the same sequence. It builds a hexagon view model, binds it to the
        /// category's tile and subscribes to the parent's matching collection. It then wires the
        /// tap to open the selection page, sets the caption from any items already selected (so an
        /// edit shows existing counts), and queues the grid insertion. Categories not listed here
        /// add nothing.
        /// </summary>
        void AddIconWidgetForAggregator(int index, int posRow, AggregatorModel aggr)
        {
            switch (aggr.Category)
            {
                case ItemsCategory.AggregatoreLuci:
                    Model.Lights = new AggregatorViewModel(aggr, isTransparent: true)
                    {
                        State = IconWidgetState.NotActive,
                        Shape = IconWidgetShape.Hexagon,
                        SvgName = "SC_Luci",
                        Title = AppResources.LightAggregatorTitle,
                        IsTrasparent = true,
                    };
                    _lightAggregator.ViewModel = Model.Lights;
                    // The matching unsubscribe happens in Dispose, which detaches this handler
                    // from all six collections.
                    ParentModel.SelectedLights.CollectionChanged += OnItemAddedOrRemoved;
                    _lightAggregator.TapCmd = new Command(_ => { OnAggregatorTapped(ParentModel.SelectedLights, Model.Lights); });
                    SetState(Model.Lights, ParentModel.SelectedLights);
                    // The grid insertion is marshalled to the main thread. The lambda captures
                    // this call's index and posRow parameters, so later placements do not alter
                    // it.
                    MainThread.BeginInvokeOnMainThread(() => { Container.Children.Add(_lightAggregator, index, posRow); });
                    break;
                case ItemsCategory.AggregatoreTapparelle:
                    Model.Shutters = new AggregatorViewModel(aggr, isTransparent: true)
                    {
                        State = IconWidgetState.NotActive,
                        Shape = IconWidgetShape.Hexagon,
                        SvgName = "SS_Slat_Position_100",
                        Title = AppResources.ShutterAggregatorTitle,
                        IsTrasparent = true,
                    };
                    _shutterAggregator.ViewModel = Model.Shutters;
                    ParentModel.SelectedShutters.CollectionChanged += OnItemAddedOrRemoved;
                    _shutterAggregator.TapCmd = new Command(_ => { OnAggregatorTapped(ParentModel.SelectedShutters, Model.Shutters); });
                    SetState(Model.Shutters, ParentModel.SelectedShutters);
                    MainThread.BeginInvokeOnMainThread(() => { Container.Children.Add(_shutterAggregator, index, posRow); });
                    break;
                case ItemsCategory.AggregatoreClima:
                    Model.Clima = new AggregatorViewModel(aggr, isTransparent: true)
                    {
                        State = IconWidgetState.NotActive,
                        Shape = IconWidgetShape.Hexagon,
                        SvgName = "SC_Clima",
                        Title = AppResources.ClimaAggregatorTitle,
                        IsTrasparent = true,
                    };
                    _climaAggregator.ViewModel = Model.Clima;
                    ParentModel.SelectedClima.CollectionChanged += OnItemAddedOrRemoved;
                    _climaAggregator.TapCmd = new Command(_ => { OnAggregatorTapped(ParentModel.SelectedClima, Model.Clima); });
                    SetState(Model.Clima, ParentModel.SelectedClima);
                    MainThread.BeginInvokeOnMainThread(() => { Container.Children.Add(_climaAggregator, index, posRow); });
                    break;
                case ItemsCategory.AggregatorActuatorsVarious:
                    Model.Attuatori = new AggregatorViewModel(aggr, isTransparent: true)
                    {
                        State = IconWidgetState.NotActive,
                        Shape = IconWidgetShape.Hexagon,
                        SvgName = "SC_Attuatori",
                        Title = AppResources.VariousKey,
                        IsTrasparent = true,
                    };
                    _attuatoriAggregator.ViewModel = Model.Attuatori;
                    ParentModel.SelectedAttuatori.CollectionChanged += OnItemAddedOrRemoved;
                    _attuatoriAggregator.TapCmd = new Command(_ => { OnAggregatorTapped(ParentModel.SelectedAttuatori, Model.Attuatori); });
                    SetState(Model.Attuatori, ParentModel.SelectedAttuatori);
                    MainThread.BeginInvokeOnMainThread(() => { Container.Children.Add(_attuatoriAggregator, index, posRow); });
                    break;
                case ItemsCategory.AggregatoriMultimedia:
                    Model.Multimedia = new AggregatorViewModel(aggr, isTransparent: true)
                    {
                        State = IconWidgetState.NotActive,
                        Shape = IconWidgetShape.Hexagon,
                        SvgName = "SC_Multimedi",
                        Title = AppResources.AggregatorTitleMultimedia,
                        IsTrasparent = true,
                    };
                    _multimediaAggregator.ViewModel = Model.Multimedia;
                    ParentModel.SelectedMultimedia.CollectionChanged += OnItemAddedOrRemoved;
                    _multimediaAggregator.TapCmd = new Command(_ => { OnAggregatorTapped(ParentModel.SelectedMultimedia, Model.Multimedia); });
                    SetState(Model.Multimedia, ParentModel.SelectedMultimedia);
                    MainThread.BeginInvokeOnMainThread(() => { Container.Children.Add(_multimediaAggregator, index, posRow); });
                    break;
                case ItemsCategory.AggregatoriAccess:
                    Model.Access = new AggregatorViewModel(aggr, isTransparent: true)
                    {
                        State = IconWidgetState.NotActive,
                        Shape = IconWidgetShape.Hexagon,
                        SvgName = "SFE_Ingresso_closed",
                        Title = AppResources.AccessAggregatorsTitle,
                        IsTrasparent = true,
                    };
                    _accessAggregator.ViewModel = Model.Access;
                    ParentModel.SelectedAccess.CollectionChanged += OnItemAddedOrRemoved;
                    _accessAggregator.TapCmd = new Command(_ => { OnAggregatorTapped(ParentModel.SelectedAccess, Model.Access); });
                    SetState(Model.Access, ParentModel.SelectedAccess);
                    MainThread.BeginInvokeOnMainThread(() => { Container.Children.Add(_accessAggregator, index, posRow); });
                    break;
            }
        }

        /// <summary>
        /// Pushes the selection page with the same collection instance this tile is subscribed to,
        /// so changes to it reach OnItemAddedOrRemoved.
        /// </summary>
        void OnAggregatorTapped(ObservableCollection<SystemFunctionDataViewModel> selectedItem, IconWidgetViewModel viewModel)
        {
            var page = new SelectSFtView(viewModel, selectedItem);
            Application.Current.MainPage.Navigation.TryPushAsync(page);
        }

        /// <summary>
        /// Looks only at the first old item for Remove and the first new item for Add, and picks
        /// the affected tile from that item's category. Other actions such as Reset, Replace or
        /// Move leave selectedItem null, and nothing is refreshed.
        /// </summary>
        void OnItemAddedOrRemoved(object sender, NotifyCollectionChangedEventArgs e)
        {
            SystemFunctionDataViewModel selectedItem = null;
            if (e.Action == NotifyCollectionChangedAction.Remove)
                selectedItem = e.OldItems[0] as SystemFunctionDataViewModel;
            else if (e.Action == NotifyCollectionChangedAction.Add)
                selectedItem = e.NewItems[0] as SystemFunctionDataViewModel;
            ObservableCollection<SystemFunctionDataViewModel> sf = new ObservableCollection<SystemFunctionDataViewModel>();
            IconWidgetViewModel model = null;
            IconWidgetView viewCustom = null;
            if (selectedItem != null)
            {
                // Several item categories share one tile: Automation and ActuatorsVG2F map to the
                // Attuatori tile, and AccessDoor and AccessGate map to the Access tile.
                switch (selectedItem.Category)
                {
                    case ItemsCategory.Luci:
                        sf = ParentModel.SelectedLights;
                        model = Model.Lights;
                        viewCustom = _lightAggregator;
                        break;
                    case ItemsCategory.Tapparelle:
                        sf = ParentModel.SelectedShutters;
                        model = Model.Shutters;
                        viewCustom = _shutterAggregator;
                        break;
                    case ItemsCategory.ClimaControl:
                        sf = ParentModel.SelectedClima;
                        model = Model.Clima;
                        viewCustom = _climaAggregator;
                        break;
                    case ItemsCategory.Automation:
                    case ItemsCategory.ActuatorsVG2F:
                        sf = ParentModel.SelectedAttuatori;
                        model = Model.Attuatori;
                        viewCustom = _attuatoriAggregator;
                        break;
                    case ItemsCategory.Multimedia:
                        sf = ParentModel.SelectedMultimedia;
                        model = Model.Multimedia;
                        viewCustom = _multimediaAggregator;
                        break;
                    case ItemsCategory.AccessDoor:
                    case ItemsCategory.AccessGate:
                        sf = ParentModel.SelectedAccess;
                        model = Model.Access;
                        viewCustom = _accessAggregator;
                        break;
                }
                // model stays null for categories not mapped above, and then SetState is not
                // called.
                if (model != null)
                {
                    SetState(model, sf);
                }
                // Forces the tile to redraw so the new caption and selected state become visible.
                viewCustom?.InvalidateSurface();
            }
        }

        /// <summary>
        /// Derives the caption and the selected flag from the collection size. With 0 items the
        /// caption is empty and the tile is not selected. With 1 item it reads "1 " plus the
        /// singular text. With 3 items it reads "3 " plus the plural text. In both of those cases
        /// IsSelected is true.
        /// </summary>
        static void SetState(IconWidgetViewModel viewModel, ObservableCollection<SystemFunctionDataViewModel> sf)
        {
            switch (sf.Count)
            {
                case 0:
                    viewModel.TopTitle = string.Empty;
                    break;

                case 1:
                    viewModel.TopTitle = $"{sf.Count} {AppResources.ConfigurateTitle}";
                    break;

                default:
                    if (sf.Count > 1)
                        viewModel.TopTitle = $"{sf.Count} {AppResources.ConfiguratesTitle}";
                    break;
            }
            viewModel.IsSelected = sf.Count > 0;
        }

        /// <summary>
        /// Applies device-specific layout only once, on the first allocation with a positive width
        /// and height while Model exists and IsSizeSetted is false. Model.SetSize records the size
        /// before the adjustments run. Device types other than mobile and mts7/mts10 get only
        /// SetSize.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (Model != null && width > 0 && height > 0)
            {
                if (!Model.IsSizeSetted)
                {
                    Model.SetSize(width, height);
                    switch (UIMeasure.DeviceType)
                    {
                        case DeviceType.mobile:
                            AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1, 1));
                            // On mobile, the label margins are fractions of the model's top
                            // margin. If Margin.Top were 100, the title would sit 96 down and the
                            // suggestion 68 down.
                            MtsTitleLabel.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, Model.Margin.Top * 0.96, UIMeasure.HorizontalMarginGrid, 0);
                            SuggestionLabel.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, Model.Margin.Top * 0.68, UIMeasure.HorizontalMarginGrid, 0);
                            SuggestionLabel.LineHeight = 0.84;
                            // Thickness is a struct, so the margin is copied, its Top is increased
                            // by 13, and the copy is assigned back.
                            var containerMargin = Container.Margin;
                            containerMargin.Top += 13;
                            Container.Margin = containerMargin;
                            break;

                        case DeviceType.mts7:
                        case DeviceType.mts10:
                            // mts7/mts10 use fixed values instead: a 25-point title, fixed label
                            // margins and a 62/46 container inset.
                            AbsoluteLayout.SetLayoutBounds(StackContainer, new Rectangle(0.5, 0.5, 1.0, 1.0));
                            MtsTitleLabel.FontSize = 25;
                            MtsTitleLabel.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, 32, UIMeasure.HorizontalMarginGrid, 0);
                            SuggestionLabel.Margin = new Thickness(UIMeasure.HorizontalMarginGrid, 35, UIMeasure.HorizontalMarginGrid, 1);
                            SuggestionLabel.LineHeight = 1.08;
                            Container.Margin = new Thickness(62, 46, 62, 0);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the handler from all six collections, including those whose tile was never
        /// created; removing a handler that was never added does nothing in C#. ParentModel must
        /// still be set when this runs.
        /// </summary>
        public override void Dispose()
        {
            ParentModel.SelectedLights.CollectionChanged -= OnItemAddedOrRemoved;
            ParentModel.SelectedShutters.CollectionChanged -= OnItemAddedOrRemoved;
            ParentModel.SelectedClima.CollectionChanged -= OnItemAddedOrRemoved;
            ParentModel.SelectedAttuatori.CollectionChanged -= OnItemAddedOrRemoved;
            ParentModel.SelectedMultimedia.CollectionChanged -= OnItemAddedOrRemoved;
            ParentModel.SelectedAccess.CollectionChanged -= OnItemAddedOrRemoved;
            if (_pageTap != null)
                _pageTap.Tapped -= PageTap_Tapped;
            // The grid clear is queued to the main thread, so it can run after the disposals below
            // have finished.
            MainThread.BeginInvokeOnMainThread(() => { Container.Children.Clear(); });
            _realm.TryDispose();
            Model.TryDispose();
            // Setting Model to null stops any later OnSizeAllocated call from using the released
            // model.
            Model = null;
            _lightAggregator.TryDispose();
            _shutterAggregator.TryDispose();
            _climaAggregator.TryDispose();
            _attuatoriAggregator.TryDispose();
            _multimediaAggregator.TryDispose();
            _accessAggregator.TryDispose();
            ParentModel = null;
        }
    }
}
