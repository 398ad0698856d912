/*
 * Shows one ambient as a full-screen page in three modes, chosen by the constructor used. In
 * explore mode the saved icons can be tapped, and each tap goes to the handler registered for the
 * item's category. In the icon-editing mode icons are dragged over a checkerboard grid, and their
 * positions are written back to the ambient view model. In the image-positioning mode a photo is
 * cropped in an image editor, saved, and the next page is pushed. Every constructor calls
 * InitPage, which builds the layout, optionally adds icons, and then wires events. Dispose undoes
 * that wiring and releases the Realm instance and its subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.Converters;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;
using FFImageLoading;
using Lottie.Forms;
using Realms;
using Swordfish.NET.Collections;
using Syncfusion.SfImageEditor.XForms;
using Widgets.ByMeGridWidget;
using Widgets.Common;
using Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti;
using Widgets.CommonLandscapeView.Sensors.Weather;
using Widgets.CustomButton;
using Widgets.DateTimeWidget;
using Widgets.DragAndDropElements;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using DeviceType = ByMeLib.DeviceType;
using Log = Comm.Log;

namespace Widgets.CommonLandscapeView.Ambient
{
    /// <summary>
    /// Page whose behaviour depends on two read-only flags, _isExploreFlow and
    /// _isPositioningImageFlow. Both are set once in the constructors, and every build and event
    /// method branches on them.
    /// </summary>
    public class AmbientViewWidget : ByMeContentPage
    {
        #region Private variables
        /// <summary>
        /// Doubles as the page's BindingContext, so bindings such as BottomButtonHeight, TitleSize
        /// and Margin resolve against it. Dispose sets it to null, and OnSizeAllocated checks for
        /// null before using it.
        /// </summary>
        BaseViewModel _viewModel = null;

        /// <summary>
        /// Set only by the image-positioning constructor. Editor_ImageSaving uses its IdAmbient and
        /// UuidGateway to build the saved image name.
        /// </summary>
        private readonly AmbientDataModel _ambientDataModel;
        /// <summary>
        /// Set by the two ambient-view constructors and left null in the image-positioning flow.
        /// Its Elements list holds every icon's stored centre cell (XPos, YPos) and unique id.
        /// </summary>
        private readonly AmbientViewDataModel _ambientViewDataModel;
        /// <summary>
        /// Obtained once per page, and used for every read and write except SetElement. It is
        /// disposed in Dispose.
        /// </summary>
        private readonly Realm _realmInstance;
        /// <summary>
        /// Realm change subscription created at the end of PopulateGrid. Through it, Callback
        /// refreshes icons whose system function data changes.
        /// </summary>
        IDisposable _realmSubscription;

        AnimationView _loadingSpinner;
        private AbsoluteLayout _mainLayout;
        private Label _titleLabel;

        // Icon grid
        private Grid _mainGrid;
        /// <summary>
        /// Cell grid of NumberOfSquareWidth by NumberOfSquareHeight equal cells. Each icon spans
        /// several cells, starting from its stored centre minus an offset.
        /// </summary>
        private DraggableGridView _ambientGrid;
        /// <summary>
        /// Set by OnStartDrag. OnGridDropped and OnDropCurtainDropZone both read it, so a drop
        /// relies on a StartDrag having been raised before it.
        /// </summary>
        private IconWidgetView _draggingIconWidgetView;

        // Image widget
        private ImageWidget _imageWidget;
        /// <summary>
        /// True only when the page is built from an ImageWidget. It switches layout building, the
        /// bottom buttons and _nextCommand to the crop-and-save path.
        /// </summary>
        private readonly bool _isPositioningImageFlow;

        /// <summary>
        /// Built only on non-MTS devices, by InitTopBarMobile.
        /// </summary>
        private TopBar.TopBar _topBar;
        
        // Weather & Dt
        private WeatherStationWidget _weatherStation;
        private DateAndTimeWidget _dateAndTimeWidget;

        // QuitDrop
        private CurtainDropZone _curtainDropZone;

        // Bottom bar
        private SvgButton _acceptButton;
        private SvgButton _switchButton;
        private NavigationButton _nextButton;
        private SvgButton _backButton;
        private ICommand _switchToGridCommand;
        private ICommand _closeCommand;
        private ICommand _nextCommand;

        /// <summary>
        /// True only when the first constructor is called with isExploreFlow set. It enables tap
        /// handling, the weather and date widgets, the switch button and the gateway change
        /// listener.
        /// </summary>
        private readonly bool _isExploreFlow;
        private SfImageEditor _imageEditor;
        private readonly bool _isModifiedFlow;
        private readonly string _ambientName;

        /// <summary>
        /// Handler chosen by the most recent OnClick. Its Subscriptions are disposed before the
        /// next click picks a handler.
        /// </summary>
        private Handler _handler;
        /// <summary>
        /// Maps an item category to the handler that manages a tap on it. It is null in the second
        /// constructor, which never assigns tap commands because its explore flag is false.
        /// </summary>
        private readonly IDictionary<ItemsCategory, Handler> _handlerMap;

        /// <summary>
        /// These three flags make each command run at most once per page, because the commands
        /// dispose or leave the page. InitHandlers resets them to false.
        /// </summary>
        private bool _isSwitchButtonAlreadyClicked;
        private bool _isCloseButtonAlreadyClicked;
        private bool _isNextButtonAlreadyClicked;

        /// <summary>
        /// Number of grid rows each icon spans. In portrait it is also the number of columns
        /// spanned, which gives a 3 x 3 block.
        /// </summary>
        private readonly int _mySpan = 3;
        
        /// <summary>
        /// One-shot timer that hides icon frames five seconds after a double tap. It is disposed
        /// and replaced whenever ShowApplicationsTitle runs again.
        /// </summary>
        private IDisposable _showApplicationsTitle;
        #endregion

        #region Constructors
        /// <summary>
        /// Explore or edit page for a stored ambient view, looked up by primary key in a fresh
        /// Realm instance. The handler map is kept for OnClick.
        /// </summary>
        public AmbientViewWidget(string ambientViewDataModelPK, bool isExploreFlow, string ambientName, IDictionary<ItemsCategory, Handler> handlerMap)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = _viewModel = new BaseViewModel();

            _realmInstance = ByMeRealmProvider.GetRealm();
            _ambientViewDataModel = _realmInstance.Find<AmbientViewDataModel>(ambientViewDataModelPK);
            _isExploreFlow = isExploreFlow;
            _ambientName = ambientName;
            _handlerMap = handlerMap;

            // Only explore icons reflect gateway connectivity, so only that flow listens for
            // changes. Dispose removes the handler unconditionally; removing a delegate that was
            // never added does nothing in .NET events.
            if (isExploreFlow)
            {
                ConnectionSetupService.Instance.ConnectedGateways.CollectionChanged += ConnectedGateways_CollectionChanged;
            }

            InitPage(true);
        }

        /// <summary>
        /// Edit page for an ambient view model the caller already holds. The model may not yet be
        /// managed by Realm; _nextCommand adds it with update: true.
        /// </summary>
        public AmbientViewWidget(AmbientViewDataModel ambientViewDataModel)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = _viewModel = new BaseViewModel();

            _realmInstance = ByMeRealmProvider.GetRealm();
            _ambientViewDataModel = ambientViewDataModel;
            _isExploreFlow = false;
            _ambientName = string.Empty;
            _handlerMap = null;

            InitPage(true);
        }

        /// <summary>
        /// Order matters here. CreateLayout must create _ambientGrid and the buttons before
        /// PopulateGrid adds icons to the grid and InitHandlers subscribes to those controls.
        /// populateGrid is false only in the image flow, which has no ambient view model.
        /// </summary>
        void InitPage(bool populateGrid)
        {
            CreateLayout();
            if (populateGrid)
                PopulateGrid();
            ByMeLibUtils.SetImmersiveMode();
            InitHandlers();
        }

        /// <summary>
        /// Marshals to the main thread because the event can come from any thread, and Enabled is a
        /// view property. Each icon's enabled state is recomputed from the current gateway
        /// collection. A missing view model yields false.
        /// </summary>
        private void ConnectedGateways_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (_ambientGrid != null)
                {
                    // The sender is expected to be the gateway collection itself. If it is another
                    // type, null is what reaches SetEnabled.
                    var array = sender as ConcurrentObservableCollection<IpcClient>;
                    foreach (var view in _ambientGrid?.Children)
                    {
                        if (view != null)
                        {
                            var iconWidgetView = view as IconWidgetView;
                            if (iconWidgetView != null)
                            {
                                iconWidgetView.Enabled = iconWidgetView.ViewModel?.SetEnabled(array) ?? false;
                            }
                        }
                    }
                }
            });
            return;
        }
        #endregion

        #region Personalizza ambienti

        /// <summary>
        /// Image-positioning entry. No ambient view model is loaded and the grid is not populated;
        /// the page shows only the editor, the bars and the spinner.
        /// </summary>
        public AmbientViewWidget(ImageWidget imageWidget, AmbientDataModel ambientDataModel, bool isModifiedFlow = false)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = _viewModel = new BaseViewModel();

            _realmInstance = ByMeRealmProvider.GetRealm();
            _imageWidget = imageWidget;
            _ambientDataModel = ambientDataModel;
            _isPositioningImageFlow = true;
            _isModifiedFlow = isModifiedFlow;

            InitPage(false);
        }


        /// <summary>
        /// Subscribes the five curtain events. ClearHandlers later unsubscribes them one by one.
        /// </summary>
        protected void SetDropzoneMethods()
        {
            if (_curtainDropZone != null)
            {
                _curtainDropZone.StartDrag += OnStartDragCurtainDropZone;
                _curtainDropZone.EnterElementInDropZone += OnEnterCurtainDropZone;
                _curtainDropZone.ExitElementInDropZone += OnExitCurtainDropZone;
                _curtainDropZone.Dropped += OnDropCurtainDropZone;
                _curtainDropZone.EndDrag += OnEndCurtainDropZone;
            }
        }

        #endregion

        /// <summary>
        /// The back button always maps to close. The switch button is subscribed only in explore.
        /// Whichever of the next or accept buttons exists is routed to _nextCommand. In the mobile
        /// layout those fields stay null, because the top bar receives the commands directly.
        /// </summary>
        private void InitHandlers()
        {
            if (_backButton != null)
                _backButton.Clicked += CloseButton_Clicked;
            if (_isExploreFlow && _switchButton != null)
                _switchButton.Clicked += this.SwitchButton_Clicked;

            if (_isPositioningImageFlow)
            {
                if (_nextButton != null)
                    _nextButton.Clicked += NextButton_Clicked;
            }
            else
            {
                if (_acceptButton != null)
                    _acceptButton.Clicked += this.NextButton_Clicked;
            }

            if (_ambientGrid != null)
            {
                _ambientGrid.Dropped += OnGridDropped;
                _ambientGrid.OnDoubleClick += OnDoubleClicked;
            }

            SetDropzoneMethods();

            // Re-arms the run-once guards whenever handlers are wired.
            _isSwitchButtonAlreadyClicked = false;
            _isCloseButtonAlreadyClicked = false;
            _isNextButtonAlreadyClicked = false;
        }

        private void NextButton_Clicked(object sender, EventArgs e)
        {
            _nextCommand?.Execute(null);
        }

        /// <summary>
        /// Unsubscribes every handler whether or not it was subscribed. This keeps it valid for any
        /// of the three flows.
        /// </summary>
        private void ClearHandlers()
        {
            if (_backButton != null)
                _backButton.Clicked -= CloseButton_Clicked;
            if (_switchButton != null)
                _switchButton.Clicked -= this.SwitchButton_Clicked;

            if (_nextButton != null)
                _nextButton.Clicked -= NextButton_Clicked;

            if (_acceptButton != null)
                _acceptButton.Clicked -= this.NextButton_Clicked;

            if (_ambientGrid != null)
            {
                _ambientGrid.Dropped -= OnGridDropped;
                _ambientGrid.OnDoubleClick -= OnDoubleClicked;
            }

            if (_curtainDropZone != null)
            {
                _curtainDropZone.StartDrag -= OnStartDragCurtainDropZone;
                _curtainDropZone.EnterElementInDropZone -= OnEnterCurtainDropZone;
                _curtainDropZone.ExitElementInDropZone -= OnExitCurtainDropZone;
                _curtainDropZone.Dropped -= OnDropCurtainDropZone;
                _curtainDropZone.EndDrag -= OnEndCurtainDropZone;
            }
        }

        #region Overrides
        /// <summary>
        /// Runs the size setup only on the first allocation with a positive size. IsSizeSetted
        /// stays true afterwards, so later rotations or resizes do not change these values.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (_viewModel != null && width > 0 && height > 0)
            {
                if (_viewModel.IsSizeSetted == false)
                {
                    _viewModel.SetSize(width, height);

                    if (_isExploreFlow && UIMeasure.DeviceType.IsMts())
                    {
                        // The weather widget size is given in unscaled units. With ScaleValue 2 an
                        // MTS phone gets 230 x 100, and tablets and extendable displays get only a
                        // width of 256.
                        if(UIMeasure.DeviceType == DeviceType.MtsPhone)
                        {
                            if (_weatherStation != null)
                            {
                                _weatherStation.WidthRequest = 115 * UIMeasure.ScaleValue;
                                _weatherStation.HeightRequest = 50 * UIMeasure.ScaleValue;
                            }
                        }
                        else if(UIMeasure.DeviceType == DeviceType.MtsTablet || UIMeasure.DeviceType == DeviceType.MtsExtendableDisplay)
                        {
                            if (_weatherStation != null)
                            {
                                _weatherStation.WidthRequest = 128 * UIMeasure.ScaleValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes hardware back through the same guarded close command. Returning true stops the
        /// platform from also popping the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _closeCommand?.Execute(null);
            return true;
        }
        #endregion

        #region Delegates
        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            _closeCommand?.Execute(null);
        }

        private void SwitchButton_Clicked(object sender, EventArgs e)
        {
            _switchToGridCommand?.Execute(null);
        }
        #endregion

        #region Private methods
       
        /// <summary>
        /// Children are added to the AbsoluteLayout in drawing order, so later children sit on top.
        /// In landscape editing the editor is placed above the grid so it receives touches.
        /// Otherwise the background image is placed under the icons. The top bar, curtain and
        /// spinner come last and overlay everything.
        /// </summary>
        private void CreateLayout()
        {
            _mainLayout = new AbsoluteLayout();

            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                if (_isPositioningImageFlow)
                {
                    InitMainGrid();
                    InitBackgroundImage();
                }
                else
                {
                    InitBackgroundImage();
                    InitMainGrid();
                }
            }
            else
            {
                // In portrait the image flow gets no grid. The other portrait flows get a grid
                // that carries its own background image.
                if (_isPositioningImageFlow)
                {
                    InitBackgroundImage();
                }
                else
                {
                    InitPortraitMainGrid();
                }
            }

            InitTopBar();
            InitCurtainDropZone();
            InitLoadingSpinner();

            Content = _mainLayout;
        }

        /// <summary>
        /// Portrait version of InitMainGrid. It also places the stored background picture inside
        /// the same AbsoluteLayout, stretched to fill, under the five-row grid.
        /// </summary>
        private void InitPortraitMainGrid()
        {
            var mainGridView = new AbsoluteLayout();
            // The null-forgiving operator means this path expects _ambientViewDataModel.Image to
            // be set.
            var imageSource = DependencyService.Get<IPhotoPickerService>().GetPicture(_ambientViewDataModel.Image!, "AmbientView");
            var img = new Image { Source = imageSource, Aspect = Aspect.Fill, BackgroundColor = Color.Red };
            mainGridView.Children.Add(img);
            AbsoluteLayout.SetLayoutFlags(img, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(img, new Rectangle(0, 0, 1, 1));

            _mainGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
            };

            // Height left for the icon area after header, margins and footer. Example: 800 - 80 -
            // 20 - 20 - 80 = 600.
            var backgroundGridHeight = UIMeasure.DeviceHeight - UIMeasure.HeaderHeight - UIMeasure.AmbientViewMeasures.TopMarginGrid - UIMeasure.AmbientViewMeasures.BottomMarginGrid - UIMeasure.FooterHeight;
            
            // Row 0 holds the MTS top rectangle, row 2 the icon grid and row 4 the MTS bottom
            // rectangle; rows 1 and 3 are spacing. InitTopBarMts relies on these row indices.
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.HeaderHeight) });
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.AmbientViewMeasures.TopMarginGrid) }); // first line margin
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(backgroundGridHeight) }); // Icon grid
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.AmbientViewMeasures.BottomMarginGrid) }); // Last row margin
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.FooterHeight) });

            // Example: a 400-wide device with 20 margins gives a 360-wide icon column, between two
            // margin columns.
            var backgroundGridWidth = UIMeasure.DeviceWidth - 2 * UIMeasure.AmbientViewMeasures.HorizontalMarginGrid;
            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(UIMeasure.AmbientViewMeasures.HorizontalMarginGrid) });
            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(backgroundGridWidth) });
            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(UIMeasure.AmbientViewMeasures.HorizontalMarginGrid) });

            _ambientGrid = new DraggableGridView()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.Transparent,
                DisableDropZone = false
            };

            // Splits the icon area into equal rows. With 600 height and 12 rows each row is 50.
            for(int i = 0; i < UIMeasure.AmbientViewMeasures.NumberOfSquareHeight; i++)
            {
                _ambientGrid.RowDefinitions.Add(new RowDefinition{ Height = new GridLength(backgroundGridHeight / UIMeasure.AmbientViewMeasures.NumberOfSquareHeight) });
            }


            for(int i = 0; i < UIMeasure.AmbientViewMeasures.NumberOfSquareWidth; i++)
            {
                _ambientGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = backgroundGridWidth / UIMeasure.AmbientViewMeasures.NumberOfSquareWidth });
            }

            // The checkerboard is only drawn while editing. Explore shows icons directly over the
            // picture.
            if (_isExploreFlow == false)
            {
                PopulateGridToShowLayout();
            }

            // Column 1, row 2 is the cell between the margins and between the header and footer
            // rows.
            _mainGrid.Children.Add(_ambientGrid, 1, 2);

            mainGridView.Children.Add(_mainGrid);
            AbsoluteLayout.SetLayoutFlags(_mainGrid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(_mainGrid, new Rectangle(0, 0, 1, 1));

            _mainLayout.Children.Add(mainGridView);
            AbsoluteLayout.SetLayoutFlags(mainGridView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(mainGridView, new Rectangle(0, 0, 1, 1));
        }
        /// <summary>
        /// After saving, returns to an AmbientDetails page if one is on the stack and repopulates
        /// its grid once navigation completes. Otherwise it invalidates the left and main
        /// navigation streams for the ambient category and pops this page.
        /// </summary>
        private async Task NextbuttonNavigate()
        {
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                var lastpage = Application.Current.MainPage.Navigation.NavigationStack?
                    .LastOrDefault(p => p is AmbientDetails);

                var ambientDetailPage = lastpage as AmbientDetails;

                if (ambientDetailPage != null)
                {
                    NavigationManager.BackToPage(typeof(AmbientDetails), () =>
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            ambientDetailPage?.PopulateGrid();
                        });
                    });
                }
                else
                {
                    NavigationStreamFactory.Left.Invalidate(ItemsCategory.Ambiente);
                    NavigationStreamFactory.Navigation.Invalidate(ItemsCategory.Ambiente);
                    await this.Navigation.PopAsync().ConfigureAwait(true);
                }

            }).ConfigureAwait(true);
        }
        /// <summary>
        /// The three commands are created before the bars are built, because InitTopBarMobile
        /// passes them to the top bar when it is constructed.
        /// </summary>
        private void InitTopBar()
        {

            // Dispose runs before RemovePage, so handlers and subscriptions are gone before the
            // page leaves the stack. In explore a short delay separates the removal from the
            // navigation manager pop.
            _closeCommand = new Command(async () =>
            {
                if (!_isCloseButtonAlreadyClicked)
                {
                    _isCloseButtonAlreadyClicked = true;

                    Dispose();

                    this.Navigation.RemovePage(this);

                    if (_isExploreFlow)
                    {
                        await Task.Delay(10)
                            .ConfigureAwait(true);

                        NavigationManager.Instance.Pop();
                    }
                }
            });

            // Toggles IsAmbientViewEnabled in a Realm write, then closes the page. A failed write
            // is only traced; the page still closes.
            _switchToGridCommand = new Command(() =>
            {
                if (!_isSwitchButtonAlreadyClicked)
                {
                    _isSwitchButtonAlreadyClicked = true;
                    try
                    {
                        _realmInstance.Write(() => _ambientViewDataModel.IsAmbientViewEnabled = !_ambientViewDataModel.IsAmbientViewEnabled);
                    }
                    catch (Exception ex)
                    {
                        Comm.Common.Utils.TraceException(ex);
                    }
                    Dispose();
                    this.Navigation.RemovePage(this);
                }
            });

            // In the image flow, Crop followed by Save makes the editor raise ImageSaving, and
            // Editor_ImageSaving finishes the work and hides the spinner. In the icon flow, the
            // model and its positions are saved before navigating.
            _nextCommand = new Command(async () =>
            {
                if (!_isNextButtonAlreadyClicked)
                {
                    _isNextButtonAlreadyClicked = true;

                    if (_isPositioningImageFlow)
                    {
                        StartSpinner();

                        _imageEditor.Crop();
                        _imageEditor.Save();
                    }
                    else
                    {
                        try
                        {
                            // With update: true Realm inserts the object if it is unmanaged, or
                            // overwrites the stored one with the same primary key. This persists
                            // positions that SetElement changed only in memory.
                            _realmInstance.Write(() => _realmInstance.Add(_ambientViewDataModel, update: true)); //to update also the model
                        }
                        catch (Exception ex)
                        {
                            Comm.Common.Utils.TraceException(ex);

                        }
                        await NextbuttonNavigate()
                            .ConfigureAwait(true);

                    }
                }
            });
            
            // Explore shows the ambient's own name. The two edit flows show their fixed
            // instruction titles.
            string titleTxt = _isExploreFlow ? _ambientName : _isPositioningImageFlow ? AppResources.PositionImageAmbientViewTitle : AppResources.PositionIconsAmbientViewTitle;
            if (UIMeasure.DeviceType.IsMts())
            {
                InitTopBarMts(titleTxt);
            }
            else
            {
                InitTopBarMobile(titleTxt);
            }
        }

        /// <summary>
        /// MTS layout. A title strip sits at the top and a translucent strip at the bottom, with
        /// the back button bottom-left and either the explore widgets or a next or accept button.
        /// </summary>
        private void InitTopBarMts(string titleTxt)
        {
            var _topRect = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = _isExploreFlow ? Color.Transparent : ByMeLib.Helper.UIHelper.DarkGray,
                Opacity = _isExploreFlow ? 1.0 : 0.6,
            };

            _titleLabel = new Label()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = _isExploreFlow ? TextAlignment.Start : TextAlignment.Center,
                TextColor = ByMeLib.Helper.UIHelper.TextColor,
                Text = titleTxt,
                BackgroundColor = Color.Transparent
            };
            // Margin and font size follow the view model, so they update once SetSize has run in
            // OnSizeAllocated.
            _titleLabel.SetBinding(View.MarginProperty, "Margin", converter: (MarginLeftConverter)Application.Current.Resources["marginLeftConverter"]);
            _titleLabel.SetBinding(Label.FontSizeProperty, "TitleSize");

            _topRect.Children.Add(_titleLabel);

            // The image flow places the strips directly on the page, above the editor. The other
            // flows put them in row 0 and row 4 of _mainGrid, spanning all three columns.
            if (_isPositioningImageFlow)
            {
                _mainLayout.Children.Add(_topRect);
                Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_topRect, UIMeasure.DeviceWidth, UIMeasure.HeaderHeight, 0, 0, 1, 1, false, false);
            }
            else
            {
                _mainGrid.Children.Add(_topRect, 0, 0);
                Grid.SetColumnSpan(_topRect, 3);
            }

            var _bottomRect = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = ByMeLib.Helper.UIHelper.DarkGray,
                Opacity = 0.6
            };

            if (_isPositioningImageFlow)
            {
                _mainLayout.Children.Add(_bottomRect);
                // Proportional bounds: the strip covers the bottom 10% of the page, starting at
                // 90% of its height.
                Utils.SetLayoutBoundsInAbsoluteLayoutAsPercentage(_bottomRect, UIMeasure.DeviceWidth, UIMeasure.DeviceHeight, 0, 0.9, 1, 0.1, false, false);
            }
            else
            {
                _mainGrid.Children.Add(_bottomRect, 0, 4);
                Grid.SetColumnSpan(_bottomRect, 3);
            }
            _backButton = new SvgButton
            {
                Style = ByMeLib.Helper.UIHelper.PoupUpButtonStyle,
                AutomationId = "BackButton",
                Image = "SS_home_back",
                SvgDimension = 1.3f
            };

            _backButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
            _backButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");

            AbsoluteLayout.SetLayoutFlags(_backButton, AbsoluteLayoutFlags.PositionProportional);
            // Position-proportional (0, 1) pins the auto-sized back button to the bottom-left
            // corner.
            AbsoluteLayout.SetLayoutBounds(_backButton, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            _mainLayout.Children.Add(_backButton);

            // Weather and date are grouped top-right. The group takes 12% of the page height on
            // MTS phones and 9% elsewhere.
            if (_isExploreFlow)
            {
                var stackLayout = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Horizontal,
                };

                _dateAndTimeWidget = new DateAndTimeWidget()
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.End
                };

                _weatherStation = new WeatherStationWidget()
                {
                    IsWeatherWidgetVisible = true,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Margin = new Thickness(0, 0, 2, 0),
                    Padding = 0
                };

                stackLayout.Children.Add(_weatherStation);
                stackLayout.Children.Add(_dateAndTimeWidget);

                AbsoluteLayout.SetLayoutFlags(stackLayout, AbsoluteLayoutFlags.All);
                if (UIMeasure.DeviceType == DeviceType.MtsPhone)
                    AbsoluteLayout.SetLayoutBounds(stackLayout, new Rectangle(1, 0, 1, 0.12));
                else
                    AbsoluteLayout.SetLayoutBounds(stackLayout, new Rectangle(1, 0, 1, 0.09));

                _mainLayout.Children.Add(stackLayout);

                if (UIMeasure.DeviceType == DeviceType.MtsPhone)
                {
                    _switchButton = new SvgButton
                    {
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        VerticalOptions = LayoutOptions.End,
                        ColorFilterDisabled = true,
                        Image = "Alcon_vista_graf_1",
                        Scale = 1.2
                    };
                }
                else
                {
                    _switchButton = new SvgButton
                    {
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        ColorFilterDisabled = true,
                        Image = "Alcon_vista_graf_1"
                    };
                }

                _switchButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
                _switchButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");

                // Inserted at index 0 so the switch button appears left of the weather and date
                // widgets in the horizontal stack.
                stackLayout.Children.Insert(0, _switchButton);

            }

            // Edit flows get a single bottom-right action: the next arrow when positioning the
            // image, the confirm button when positioning icons.
            if (!_isExploreFlow)
            {
                if (_isPositioningImageFlow)
                {
                    _nextButton = new NavigationButton
                    {
                        Style = ByMeLib.Helper.UIHelper.PoupUpButtonStyle,
                        AutomationId = "NextButton"
                    };
                    _nextButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
                    _nextButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");

                    AbsoluteLayout.SetLayoutFlags(_nextButton, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutBounds(_nextButton, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                    _mainLayout.Children.Add(_nextButton);
                }
                else
                {
                    _acceptButton = new SvgButton
                    {
                        Style = ByMeLib.Helper.UIHelper.PoupUpButtonStyle,
                        Image = "SS_home_confirm"
                    };
                    _acceptButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
                    _acceptButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");

                    AbsoluteLayout.SetLayoutFlags(_acceptButton, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutBounds(_acceptButton, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                    _mainLayout.Children.Add(_acceptButton);
                }
            }
        }

        /// <summary>
        /// Mobile and non-MTS layout, using the shared TopBar control. The left button always
        /// closes. The right button and its image depend on the flow, and explore may also show the
        /// ambient button.
        /// </summary>
        private void InitTopBarMobile(string titleTxt)
        {
            _topBar = new TopBar.TopBar()
            {
                BindingContext = this._viewModel,
                MainColorMobile = _isPositioningImageFlow ? this._viewModel.MainColor : Color.White,
                ScrollbalHandleVisibile = false,
                LeftButtonTappedCommand = _closeCommand,
                SVGLeftImage = "SS_home_back",
                SVGRightImage = _isExploreFlow ? "Alcon_vista_graf_1" : _isPositioningImageFlow ? "SS_home_forward" : "SS_home_confirm",
                AmbientIconVisible = _isExploreFlow && UIMeasure.DeviceType != 0 ? true : false,
                VisibilityMask = _isExploreFlow && UIMeasure.DeviceType != 0 ? "11000" : "10011"
            };

            // In landscape explore, switching uses the ambient button and the right button is left
            // unassigned. In portrait the right button does the switch in explore, or the next
            // step in edit.
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                _topBar.Title = titleTxt;
                if (_isExploreFlow)
                {
                    _topBar.AmbientButtonTappedCommand = _switchToGridCommand;
                    _topBar.SVGAmbientImage = "Alcon_vista_graf_1";
                    _topBar.InitWeatherStationWidget = true;
                    _topBar.IsWeatherWidgetVisible = true;
                }
                else
                {
                    _topBar.RightButtonTappedCommand = _nextCommand;
                }
            }
            else
            {
                _topBar.FormattedCenteredText = new List<(string, Color)>() { (titleTxt, Color.White) };
                _topBar.RightButtonTappedCommand = _isExploreFlow ? _switchToGridCommand : _nextCommand;
            }

            _topBar.SetFontSize(UIMeasure.LargeFontSize_Default);
            _topBar.SetTopBarBackgroundForAmbientView(_isExploreFlow);

            AbsoluteLayout.SetLayoutFlags(_topBar, AbsoluteLayoutFlags.All);
            // The bar takes the top 11% of the page on non-mobile device types and 16% on mobile.
            AbsoluteLayout.SetLayoutBounds(_topBar, UIMeasure.DeviceType != DeviceType.mobile ? new Rectangle(0, 0, 1, 0.11) : new Rectangle(0, 0, 1, 0.16));
            _mainLayout.Children.Add(_topBar);
        }

        /// <summary>
        /// Same five-row, three-column frame and icon grid as InitPortraitMainGrid. It has no
        /// picture of its own; in landscape InitBackgroundImage adds the background as a separate
        /// child.
        /// </summary>
        private void InitMainGrid()
        {
            _mainGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
            };

            var backgroundGridHeight = UIMeasure.DeviceHeight - UIMeasure.HeaderHeight - UIMeasure.AmbientViewMeasures.TopMarginGrid - UIMeasure.AmbientViewMeasures.BottomMarginGrid - UIMeasure.FooterHeight;

            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.HeaderHeight) });
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.AmbientViewMeasures.TopMarginGrid) }); // first line margin
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(backgroundGridHeight) }); // Icon grid
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.AmbientViewMeasures.BottomMarginGrid) }); // Last row margin
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.FooterHeight) });

            var backgroundGridWidth = UIMeasure.DeviceWidth - 2 * UIMeasure.AmbientViewMeasures.HorizontalMarginGrid;
            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(UIMeasure.AmbientViewMeasures.HorizontalMarginGrid) });
            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(backgroundGridWidth) });
            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(UIMeasure.AmbientViewMeasures.HorizontalMarginGrid) });

            _ambientGrid = new DraggableGridView()
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.Transparent,
                DisableDropZone = false,
            };

            for (int i = 0; i < UIMeasure.AmbientViewMeasures.NumberOfSquareHeight; i++)
            {
                _ambientGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(backgroundGridHeight / UIMeasure.AmbientViewMeasures.NumberOfSquareHeight) });
            }


            for (int i = 0; i < UIMeasure.AmbientViewMeasures.NumberOfSquareWidth; i++)
            {
                _ambientGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = backgroundGridWidth / UIMeasure.AmbientViewMeasures.NumberOfSquareWidth });
            }

            if (_isExploreFlow == false)
            {
                PopulateGridToShowLayout();
            }
            
            _mainGrid.Children.Add(_ambientGrid, 1, 2);

            _mainLayout.Children.Add(_mainGrid);
            AbsoluteLayout.SetLayoutFlags(_mainGrid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(_mainGrid, new Rectangle(0, 0, 1, 1));
        }

        /// <summary>
        /// Runs through Task.Run, so loading and decoding happen off the UI thread, and only the
        /// Source assignment is posted back to the main thread. Without a file path, the widget's
        /// existing ImageSource is used as is.
        /// </summary>
        private async Task SetImageSourceAsync()
        {

            Log.LogBroker.Instance.TraceDebug("Image Full Path " + _imageWidget.FullFilePath);

            if (string.IsNullOrEmpty(_imageWidget.FullFilePath))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                   _imageEditor.Source = _imageWidget.ImageSource;
                });
            }
            else
            {
                var width = (int)UIMeasure.DeviceWidth;

                // For portrait-shaped images the target width is divided by the height-to-width
                // ratio. The result is assigned back to an int, so the ratio is an integer
                // quotient. Example: 1000 x 2500 gives a ratio of 2, and 1280 becomes 640.
                if (_imageWidget.ImageWidth < _imageWidget.ImageHeight)
                {
                    var scale = (_imageWidget.ImageHeight / _imageWidget.ImageWidth);
                    width = width / scale;
                }
                // Only MTS devices downsample to the computed width; other devices pass 0.
                var image = await ImageService.Instance.LoadFile(_imageWidget.FullFilePath).DownSample(width: UIMeasure.DeviceType.IsMts() ? width : 0).AsJPGStreamAsync().ConfigureAwait(false);

                var src = image;
                
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The factory returns the same stream each time it is invoked.
                    _imageEditor.Source = ImageSource.FromStream(() => src);
                });
            }
        }

        /// <summary>
        /// In the image flow this builds a zoomable editor with a hidden toolbar, rotated by the
        /// photo's stored rotation metadata, and starts loading the picture in the background. In
        /// the other flows it adds the stored background picture, stretched over the whole page,
        /// only when an image name exists.
        /// </summary>
        private void InitBackgroundImage()
        {
            if (_isPositioningImageFlow)
            {
                _imageEditor = new SfImageEditor()
                {
                    Opacity = 0.9,
                    Rotation = DependencyService.Get<IPhotoPickerService>().GetImageRotationMetadata(_imageWidget.ImageName, "AmbientView"),
                    ToolbarSettings = {IsVisible = false},
                    EnableZooming = true
                };

                _imageEditor.ImageSaving += Editor_ImageSaving;
                _imageEditor.ImageLoaded += Editor_ImageLoaded;

                _mainLayout.Children.Add(_imageEditor);
                if (UIMeasure.DeviceType.IsLandscapeDevice())
                {
                    // In landscape the margins keep the editor clear of the header, and of the
                    // footer on MTS. In portrait the editor takes the bottom 84% of the page
                    // instead.
                    _imageEditor.Margin = new Thickness()
                    {
                        Top = UIMeasure.HeaderHeight,
                        Bottom = UIMeasure.DeviceType.IsMts() ? UIMeasure.FooterHeight : 0
                    };
                    AbsoluteLayout.SetLayoutFlags(_imageEditor, AbsoluteLayoutFlags.All);
                    AbsoluteLayout.SetLayoutBounds(_imageEditor, new Rectangle(0, 1, 1, 1));
                }
                else
                {
                    AbsoluteLayout.SetLayoutFlags(_imageEditor, AbsoluteLayoutFlags.All);
                    AbsoluteLayout.SetLayoutBounds(_imageEditor, new Rectangle(0, 1, 1, 0.84));
                }
                
                Task.Run(SetImageSourceAsync);
            }
            else
            {
                if (string.IsNullOrEmpty(_ambientViewDataModel.Image) == false)
                {
                    var imageSource = DependencyService.Get<IPhotoPickerService>().GetPicture(_ambientViewDataModel.Image!, "AmbientView");
                    var image = new Image { Source = imageSource };

                    _mainLayout.Children.Add(image);
                    AbsoluteLayout.SetLayoutFlags(image, AbsoluteLayoutFlags.All);
                    AbsoluteLayout.SetLayoutBounds(image, new Rectangle(0, 0, 1, 1));
                }
            }
        }

        /// <summary>
        /// Builds the delete curtain, which starts above the top edge. With proportional flags Y is
        /// Y times (page height minus its own height). On a 1000-high page the 125-high curtain
        /// sits at -0.14 x 875 = -122.5, almost fully hidden. iOS mobile uses a taller curtain,
        /// offset further up.
        /// </summary>
        private void InitCurtainDropZone()
        {
            _curtainDropZone = new CurtainDropZone
            {
                IsDropZone = true,
                BackgroundColor = Color.Black
            };
            _curtainDropZone.BuildCurtainDropZone(IconWidgetShape.Circle, "delete", AppResources.DeleteFromAmbientView);
            _curtainDropZone.FontSize = UIMeasure.DeviceType.IsMts() ? UIMeasure.BigFontSize_Default : UIMeasure.LargeFontSize_Default;

            Rectangle bounds;
            if (DeviceInfoMobile.IsIOS && UIMeasure.DeviceType == DeviceType.mobile)
            {
                bounds = new Rectangle(0.5, -0.215, 1, 0.175);
            }
            else
            {
                bounds = new Rectangle(0.5, -0.14, 1, 0.125);
            }

            AbsoluteLayout.SetLayoutBounds(_curtainDropZone, bounds);
            AbsoluteLayout.SetLayoutFlags(_curtainDropZone, AbsoluteLayoutFlags.All);
            _mainLayout.Children.Add(_curtainDropZone);
        }

        /// <summary>
        /// Hidden, non-looping spinner, centred over the whole page. StartSpinner and StopSpinner
        /// toggle its visibility and looping.
        /// </summary>
        private void InitLoadingSpinner()
        {
            _loadingSpinner = new AnimationView
            {
                Animation = "21am_Melveto_Animazione_Loading.json",
                WidthRequest = 130d,
                HeightRequest = 130d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                IsVisible = false,
                Loop = false
            };
            
            _mainLayout.Children.Add(_loadingSpinner);
            AbsoluteLayout.SetLayoutFlags(_loadingSpinner, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(_loadingSpinner, new Rectangle(0, 0, 1, 1));
        }

        /// <summary>
        /// Stored positions are icon centres, and this converts them to the top-left cell of the
        /// icon's span. Landscape icons are 5 columns by 3 rows and portrait icons 3 by 3. Results
        /// below zero clamp to zero.
        /// </summary>
        private void AddIconToPosition(View view, int xCenter, int yCenter)
        {
            if (_ambientGrid == null)
            {
                return;
            }

            var mycolumndef = UIMeasure.DeviceType.IsLandscapeDevice() ? 5 : 3;

            //landscape fix
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                _ambientGrid.Children.Add(view, GetmyxGridModeLandscapefix(xCenter), GetmyyGridMode4(yCenter));
                Grid.SetRowSpan(view, _mySpan);
                Grid.SetColumnSpan(view, mycolumndef);
            }
            else //mobile only
            {
                _ambientGrid.Children.Add(view, GetmyxGridMode4(xCenter), GetmyyGridMode4(yCenter));
                Grid.SetRowSpan(view, _mySpan);
                Grid.SetColumnSpan(view, _mySpan);
            }
        }
        /// <summary>
        /// Landscape column start is centre minus 2. Example: centre 6 starts at column 4 and
        /// covers columns 4 to 8; centre 1 clamps to column 0.
        /// </summary>
        private int GetmyxGridModeLandscapefix(int myCenter)
        {
            var myx = myCenter - 2;
            return myx >= 0 ? myx : 0;
        }
        /// <summary>
        /// Portrait column start is centre minus 1. Centre 4 covers columns 3 to 5.
        /// </summary>
        private int GetmyxGridMode4(int xCenter)
        {
            var myx = xCenter - 1;
            return myx >= 0 ? myx : 0;
        }

        /// <summary>
        /// Row start is centre minus 1 in both orientations, matching the 3-row span.
        /// </summary>
        private int GetmyyGridMode4(int yCenter)
        {
            var myy = yCenter - 1;
            return myy >= 0 ? myy : 0;
        }

        /// <summary>
        /// Builds one icon per stored element. Scene ids are parsed as integers and looked up as
        /// SceneryData, and everything else is looked up as SystemFunctionData by string id. An id
        /// that fails to parse searches key 0, and elements with no matching record are skipped. It
        /// then subscribes to changes of the referenced system functions.
        /// </summary>
        private void PopulateGrid()
        {
            foreach (var ambientViewElementModel in _ambientViewDataModel?.Elements)
            {
                IconWidgetViewModel iconWidgetModel;

                ISystemFunction systemFunctionDataModel = null;
                if (ambientViewElementModel.ItemCategory == ItemsCategory.Scene)
                {
                    int.TryParse(ambientViewElementModel.SfUniqueId, out var intId);
                    systemFunctionDataModel = _realmInstance.Find<SceneryData>(intId);
                }
                else
                {
                    systemFunctionDataModel = _realmInstance.Find<SystemFunctionData>(ambientViewElementModel.SfUniqueId!);
                }

                if (systemFunctionDataModel != null)
                {
                    iconWidgetModel = IconWidgetConverter.FromISystemFunction(systemFunctionDataModel);
                    // These two flags tell the icon view model which mode it is in: edit shows
                    // frames, explore responds to taps.
                    iconWidgetModel.IsAmbientViewOption = !_isExploreFlow;
                    iconWidgetModel.IsAmbientViewExplore = _isExploreFlow;

                    var iconWidget = new IconWidgetView(iconWidgetModel)
                    {
                        DragDropEnabled = true
                    };

                    iconWidget.StartDrag += OnStartDrag;
                    // Icons act as drop zones only in explore, so in edit mode the grid receives
                    // the drop.
                    iconWidget.ContentIcon.IsDropZone = _isExploreFlow;
                    // On iOS, drops arrive on the icon widgets instead of the grid, so they are
                    // forwarded to OnGridDropped.
                    if (DeviceInfoMobile.IsIOS)
                    {
                        iconWidget.Dropped += OnIconWidgetDropped;
                    }

                    if (_isExploreFlow)
                    {
                        // Scenes flagged with ShowConfiguration first open a summary page; all
                        // other items act directly on tap.
                        if (ambientViewElementModel.ItemCategory == ItemsCategory.Scene)
                        {
                           var scene = _ambientViewDataModel.Elements
                                .FirstOrDefault(e => e.SfUniqueId == iconWidgetModel.Model?.Uid);
                           if (scene?.ShowConfiguration ?? false)
                                iconWidget.TapCmd = new Command(SceneryTapAction);
                           else
                                iconWidget.TapCmd = new Command(OnClick);

                        }
                        else
                        {
                            iconWidget.TapCmd = new Command(OnClick);
                        }
                    }
                    else
                    {
                        iconWidget.ShowFrame();
                    }

                    AddIconToPosition(iconWidget, ambientViewElementModel.XPos, ambientViewElementModel.YPos);
                }
            }

            // A deferred query over element ids, evaluated by GetSystemFunctionsByUniqueIds when
            // the subscription is made.
            var sfUniqueIds = _ambientViewDataModel?.Elements
                .Select(e => e.SfUniqueId);

            // Created on the main thread because Realm delivers change notifications on the thread
            // that subscribed, and Callback changes views.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _realmSubscription = Queries.GetSystemFunctionsByUniqueIds(_realmInstance, _ambientViewDataModel?.UuidGateway, sfUniqueIds, false)
                    .SubscribeForNotifications(Callback);
            });
        }

        /// <summary>
        /// For each modified index, finds the icon whose model Uid matches and lets its view model
        /// refresh from the new data. Errors and initial callbacks with no change set are ignored.
        /// </summary>
        private void Callback(IRealmCollection<SystemFunctionData> realmCollection,
            ChangeSet changes, Exception error)
        {
            if (error != null) return;
            if (changes != null)
            {
                foreach (var i in changes.NewModifiedIndices)
                {
                    var model = realmCollection[i];
                    
                    if (model is ISystemFunction sf)
                    {
                        (_ambientGrid.Children.FirstOrDefault(view =>
                                view is IconWidgetView iconWidgetView
                             && iconWidgetView.ViewModel.Model.Uid == sf.Uid) as IconWidgetView)
                        ?.ViewModel?.Update(realmCollection[i]); 
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the subscriptions of the previously chosen handler, then selects the handler
        /// for the tapped item's category. If the category is not in the map, TryGetValue leaves
        /// _handler null and the tap does nothing.
        /// </summary>
        private void OnClick(object sender)
        {
            IconWidgetView iconWidgetView = sender as IconWidgetView;

            if (_handler?.Subscriptions != null)
                _handler?.Subscriptions.ForEach(s => s.TryDispose());

            _handlerMap.TryGetValue(iconWidgetView.ViewModel.Model.Category, out _handler);
            _handler?.Manage(this._viewModel, new EventArgsItemClicked(iconWidgetView.ViewModel));
        }

        /// <summary>
        /// For scenes with ShowConfiguration, pushes a summary page; confirming runs the normal
        /// OnClick. If the flag is false, the tap command is rebound to OnClick and executed at
        /// once, so later taps skip this method.
        /// </summary>
        private void SceneryTapAction(object sender)
        {
            var sceneIcon = sender as IconWidgetView;
            var sceneConfiguration =
                _ambientViewDataModel.Elements.FirstOrDefault(x => x.SfUniqueId == sceneIcon.ViewModel.Model.Uid);

            if (sceneConfiguration.ShowConfiguration)
            {
                ConfigurationSummary page = new ConfigurationSummary(sceneIcon.ViewModel.Model.Uid, sceneIcon.ViewModel.Title, sceneConfiguration.Key)
                {
                    OnCloseCommand = new Command(confirm =>
                    {
                        if ((bool)confirm)
                        {
                            OnClick(sceneIcon);
                        }
                    })
                };
                Navigation.TryPushAsync(page);
            }
            else
            {
                var iconWidgetView = (IconWidgetView)sender;
                iconWidgetView.TapCmd = new Command(OnClick);
                iconWidgetView.TapCmd.Execute(iconWidgetView);
            }
        }

        /// <summary>
        /// A double tap briefly reveals the titles, but only in explore; edit mode already shows
        /// frames permanently.
        /// </summary>
        private void OnDoubleClicked(object sender, EventArgs e)
        {
            if (_isExploreFlow)
            {
                MainThread.BeginInvokeOnMainThread(ShowApplicationsTitle);
            }
        }

        /// <summary>
        /// Shows every icon frame, then hides them all on the first tick of a five-second interval
        /// and disposes the timer, so it behaves as a one-shot. A new double tap disposes any
        /// pending timer first, which restarts the five seconds.
        /// </summary>
        private void ShowApplicationsTitle()
        {
            _showApplicationsTitle.TryDispose();
            if (_ambientGrid?.Children != null)
            {
                foreach (var view in _ambientGrid?.Children)
                {
                    var icon = view as IconWidgetView;
                    if (icon != null)
                    {
                        MainThread.BeginInvokeOnMainThread(() => icon.ShowFrame());
                    }
                }

                // Interval ticks run on a scheduler thread, which is why showing and hiding are
                // posted to the main thread.
                var obs = Observable.Interval(TimeSpan.FromMilliseconds(5000));

                _showApplicationsTitle = obs.Subscribe(x =>
                {
                    foreach (var view in _ambientGrid?.Children)
                    {
                        var icon = view as IconWidgetView;
                        if (icon != null)
                        {
                            MainThread.BeginInvokeOnMainThread(() => icon.HideFrame());
                        }
                    }

                    _showApplicationsTitle.TryDispose();
                });
            }
        }

        /// <summary>
        /// Converts the event with as, so event arguments that are not the grid subtype reach
        /// OnGridDropped as null.
        /// </summary>
        private void OnIconWidgetDropped(object sender, EventArgsDragAndDrop e)
        {
            if (sender is IconWidgetView)
            {
                Log.LogBroker.Instance.TraceDebug("DRAGANDDROP");
            }

            OnGridDropped(sender, e as EventArgsDragAndDropGrid);
        }

        private void OnStartDrag(object sender, EventArgs e)
        {
            _draggingIconWidgetView = (IconWidgetView)sender;
        }

        /// <summary>
        /// Turns the drop point into a centre cell, clamps it so the icon span stays inside the
        /// grid, and rejects the drop if another element's centre lies within overlap distance.
        /// Otherwise it moves the view and stores the new centre on the model.
        /// </summary>
        private void OnGridDropped(object sender, EventArgsDragAndDropGrid e)
        {
            var currentElement = _draggingIconWidgetView;
            // This excludes the icon being dragged, so it never blocks its own new position.
            var otherElements = _ambientViewDataModel.Elements.Where(x => x.SfUniqueId != currentElement.ContentIcon.Id);

            var gridWidth = _ambientGrid.Width;
            var gridHeight = _ambientGrid.Height;

            float gridX, gridY;

            if (DeviceInfoMobile.IsIOS)
            {
                gridX = e.XPos;
                gridY = e.YPos;
            }
            else
            {
                // Non-iOS drop coordinates are multiplied by ScaleValue to bring them into the
                // same units as the grid's Width and Height.
                gridX = (float)(e.XPos * UIMeasure.ScaleValue);
                gridY = (float)(e.YPos * UIMeasure.ScaleValue);
            }

            // Example: gridX 180 on a 360-wide grid with 12 columns gives floor(180 x 12 / 360) =
            // 6.
            var xPosInt = (int)Math.Floor(gridX * UIMeasure.AmbientViewMeasures.NumberOfSquareWidth / gridWidth);
            var yPosInt = (int)Math.Floor(gridY * UIMeasure.AmbientViewMeasures.NumberOfSquareHeight / gridHeight);

            if (_ambientGrid == null)
            {
                return;
            }

            int myx = 0;
            var myDivisions = 5;
            
            GetyPosInt(ref yPosInt);

            //Checkif the position is available 2: check landscape
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                // In landscape the centre is kept in [1, width - 3]. The scan window starts 4
                // columns left and covers 9 columns, which is every centre whose 5-wide span would
                // overlap.
                GetxPosIntLand(ref xPosInt);
                myx = xPosInt - 4; //5 sectors from the most left pos
                myDivisions = 9;
            }
            else //Portrait
            {
                // In portrait the centre is kept in [1, width - 2], and the 5-column window from
                // centre - 2 covers every overlapping 3-wide span.
                GetxPosInt(ref xPosInt);
                myx = xPosInt - 2;
            }

            // Rows are checked from centre - 2 across 5 rows. Example: portrait centre (4, 5)
            // rejects any other centre with x from 2 to 6 and y from 3 to 7, and the icon stays
            // where it was.
            var myy = yPosInt - 2;

            for (int i = 0; i < myDivisions; i++)
            {
                var newinnerx = myx + i;

                for (int j = 0; j < 5; j++)
                {
                    var newinnery = myy + j;
                    var isPositionOut = otherElements.FirstOrDefault(elem => elem.XPos == newinnerx &&
                                                                             elem.YPos == newinnery);
                    if (isPositionOut != null)
                        return;
                }
            }
            
            // The view is placed again with its new row and column, then the matching element is
            // found by Uid to store the same centre.
            AddIconToPosition(_draggingIconWidgetView, xPosInt, yPosInt);

            var element = _ambientViewDataModel.Elements
                    .FirstOrDefault(elem => elem.SfUniqueId == _draggingIconWidgetView.ViewModel.Model.Uid);

            SetElement(element, xPosInt, yPosInt);
        }

        /// <summary>
        /// Updates a stored centre. A Realm-managed element needs a write transaction, done here on
        /// a separately obtained instance that is disposed afterwards. An unmanaged element is
        /// changed in memory only, until _nextCommand adds it with update. A null element is
        /// ignored.
        /// </summary>
        private void SetElement(AmbientViewElementModel element, int xPosInt, int yPosInt)
        {
            if (element != null)
            {
                // Element is managed
                if (element.IsManaged)
                {
                    var realm = ByMeRealmProvider.GetRealm();
                    try
                    {
                        realm.Write(
                            () =>
                            {
                                element.XPos = xPosInt;
                                element.YPos = yPosInt;
                            });
                    }
                    catch (Exception ex)
                    {
                        Comm.Common.Utils.TraceException(ex);
                    }
                    finally
                    {
                        realm.TryDispose();
                    }
                }
                // Element is not managed
                else
                {

                    element.XPos = xPosInt;
                    element.YPos = yPosInt;
                }
            }
        }

        /// <summary>
        /// Example with 12 columns: the centre is clamped to 1..9. Centre 1 maps to columns 0 to 4
        /// through the start clamp, and centre 9 to columns 7 to 11.
        /// </summary>
        private void GetxPosIntLand(ref int xPosInt)
        {
            //XPosInt<1 cannot exist: it is the first free column
            if (xPosInt < 1)
            {
                xPosInt = 1;
            }

            if (xPosInt > UIMeasure.AmbientViewMeasures.NumberOfSquareWidth - 3)
            {
                xPosInt = UIMeasure.AmbientViewMeasures.NumberOfSquareWidth - 3;
            }
        }

        /// <summary>
        /// Example with 12 columns: the centre is clamped to 1..10, so the last 3-wide span is
        /// columns 9 to 11.
        /// </summary>
        private void GetxPosInt(ref int xPosInt)
        {
            //XPosInt<1 cannot exist: it is the first free column
            if (xPosInt < 1)
            {
                xPosInt = 1;
            }

            if (xPosInt > UIMeasure.AmbientViewMeasures.NumberOfSquareWidth - 2)
            {
                xPosInt = UIMeasure.AmbientViewMeasures.NumberOfSquareWidth - 2;
            }
        }

        /// <summary>
        /// The centre row is kept in [1, height - 2], so the 3-row span from centre - 1 never
        /// leaves the grid.
        /// </summary>
        private void GetyPosInt(ref int yPosInt)
        {
            if (yPosInt < 1)
            {
                yPosInt = 1;
            }

            if (yPosInt > UIMeasure.AmbientViewMeasures.NumberOfSquareHeight - 2)
            {
                yPosInt = UIMeasure.AmbientViewMeasures.NumberOfSquareHeight - 2;
            }
        }

        /// <summary>
        /// Slides the curtain down by its own height, into view, when a drag starts.
        /// </summary>
        private void OnStartDragCurtainDropZone(object sender, EventArgs e)
        {
            _curtainDropZone.TranslateTo(0, _curtainDropZone.Height);
        }

        private void OnEnterCurtainDropZone(object sender, EventArgs e)
        {
            _curtainDropZone.OnEnter();
        }

        private void OnExitCurtainDropZone(object sender, EventArgs e)
        {
            _curtainDropZone.OnExit();
        }

        /// <summary>
        /// Removes the element whose id matches the dropped item inside a Realm write; a failed
        /// write is only traced. The dragged view is taken off the grid whether or not a matching
        /// element was found.
        /// </summary>
        private void OnDropCurtainDropZone(object sender, EventArgsDragAndDrop e)
        {
            var idObject = e.Id;
            var element = _ambientViewDataModel.Elements
                    .FirstOrDefault(elem => elem.SfUniqueId == idObject);

            if (element != null)
            {
                try
                {
                    _realmInstance.Write(() => _ambientViewDataModel.Elements.Remove(element));
                }
                catch (Exception ex)
                {
                    Comm.Common.Utils.TraceException(ex);
                }
            }

            _ambientGrid.Children.Remove(_draggingIconWidgetView);
        }

        /// <summary>
        /// Slides the curtain back up by its height and resets its highlighted state.
        /// </summary>
        private void OnEndCurtainDropZone(object sender, EventArgs e)
        {
            _curtainDropZone.TranslateTo(0, -_curtainDropZone.Height);
            _curtainDropZone.OnExit();
        }

        /// <summary>
        /// Fills every cell with a translucent white or transparent block, alternating as (row +
        /// column) is even or odd, so cell (0, 0) is white. These blocks are plain StackLayouts,
        /// and ClearGrid leaves them alone.
        /// </summary>
        private void PopulateGridToShowLayout()
        {
            for (int i = 0; i < UIMeasure.AmbientViewMeasures.NumberOfSquareHeight; i++)
            {
                for (int j = 0; j < UIMeasure.AmbientViewMeasures.NumberOfSquareWidth; j++)
                {
                    var stackLayout = new StackLayout()
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = (i + j) % 2 == 0 ? new Color(255, 255, 255, 0.5) : Color.Transparent
                    };
                    _ambientGrid.Children.Add(stackLayout, j, i);
                }
            }
        }

        /// <summary>
        /// Cancels the editor's own save and stores the cropped stream through the photo picker
        /// service, passing the editor's rotation. The name is built from the ambient id and
        /// gateway. It then unsubscribes so a second save is not handled, stops the spinner and
        /// pushes the element-choice page. Exceptions are traced.
        /// </summary>
        private async void Editor_ImageSaving(object sender, ImageSavingEventArgs args)
        {
            args.Cancel = true;
            try
            {
                if (_ambientDataModel != null)
                {
                    var imageName = "image_" + _ambientDataModel.IdAmbient.ToString() + "_" + _ambientDataModel.UuidGateway;

          
                    await Task.Run(async () =>
                    {
                        var photoPickerService = DependencyService.Get<IPhotoPickerService>();
                        if (photoPickerService != null)
                        {
                            await photoPickerService.SavePicture(imageName, args.Stream, "AmbientView", _imageEditor.Rotation);
                        }
                        else
                        {
                            Log.LogBroker.Instance.TraceError("unable to retrieve usable IPhotoPickerService");
                        }
                    });
                    _imageEditor.ImageSaving -= Editor_ImageSaving;
                    this.StopSpinner();
                    var ambientViewIconsPosition = new ChooseElementsPage(_ambientDataModel, imageName, _isModifiedFlow);

                    await Navigation.TryPushAsync(ambientViewIconsPosition).ConfigureAwait(true);
                }
                else
                {
                    Log.LogBroker.Instance.TraceError("_ambientDataModel was null");
                }
            }
            catch (Exception ex)
            {
                Comm.Common.Utils.TraceException(ex);
            }
        }

        /// <summary>
        /// Sets the crop frame to the device's width and height, so the crop matches the screen.
        /// For a 90 or 270 degree rotation the two are swapped, because the image is displayed
        /// turned.
        /// </summary>
        private void Editor_ImageLoaded(object sender, ImageLoadedEventArgs args)
        {
            var editor = (SfImageEditor)sender;
            var originalWidth = editor.OriginalImageSize.Width;
            var originalHeight = editor.OriginalImageSize.Height;
            var rotation = editor.Rotation;

            Log.LogBroker.Instance.TraceDebug($"OriginalWidth: {originalWidth}, OriginalHeight {originalHeight}, Rotation: {rotation}");

            if (rotation is 90 or 270)
            {
                _imageEditor.ToggleCropping((float)UIMeasure.DeviceHeight, (float)UIMeasure.DeviceWidth);
            }
            else
            {
                _imageEditor.ToggleCropping((float)UIMeasure.DeviceWidth, (float)UIMeasure.DeviceHeight);
            }
        }

        /// <summary>
        /// Unsubscribes and disposes every icon view and its view model, then the view last
        /// dragged, which may already have been disposed as a grid child. Checkerboard cells stay
        /// in the grid.
        /// </summary>
        void ClearGrid()
        {
            if (_ambientGrid != null)
            {
                foreach (var view in _ambientGrid?.Children)
                {
                    var icon = view as IconWidgetView;

                    if (icon != null)
                    {
                        icon.StartDrag -= this.OnStartDrag;
                        if (DeviceInfoMobile.IsIOS)
                            icon.Dropped -= this.OnIconWidgetDropped;

                        icon.ViewModel.TryDispose();
                        icon.TryDispose();

                        icon = null;
                    }
                }

                if (_draggingIconWidgetView != null)
                {
                    _draggingIconWidgetView.ViewModel.TryDispose();
                    _draggingIconWidgetView.TryDispose();
                    _draggingIconWidgetView = null;
                }
            }

        }

        /// <summary>
        /// Both spinner methods post to the main thread because they can be called from commands or
        /// background continuations. The IsLoading flag on the view model moves together with the
        /// visibility.
        /// </summary>
        void StartSpinner()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _viewModel.IsLoading = true;
                _loadingSpinner.IsVisible = true;
                _loadingSpinner.Loop = true;
                _loadingSpinner.Play();
            });
        }

        void StopSpinner()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _viewModel.IsLoading = false;
                _loadingSpinner.IsVisible = false;
                _loadingSpinner.Loop = false;
                _loadingSpinner.Pause();
                _loadingSpinner.PlaybackFinished();
            });
        }

        /// <summary>
        /// Lets other components reach the delete curtain of this page.
        /// </summary>
        public CurtainDropZone GetDropZone()
        {
            return _curtainDropZone;
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Release order: the timer first, then icons and handlers, then the editor hooks. The
        /// gateway listener and the Realm subscription follow, and the subscription is released
        /// before the Realm instance it belongs to.
        /// </summary>
        public override void Dispose()
        {
            _showApplicationsTitle.TryDispose();
            ClearGrid();
            ClearHandlers();

            if (_imageEditor != null)
            {
                _imageEditor.ImageSaving -= Editor_ImageSaving;
                _imageEditor.ImageLoaded -= Editor_ImageLoaded;
                _imageEditor = null;
            }

            _imageWidget = null;

            ConnectionSetupService.Instance.ConnectedGateways.CollectionChanged -= ConnectedGateways_CollectionChanged;
            _realmSubscription.TryDispose();
            _realmInstance.TryDispose();
            _curtainDropZone.TryDispose();
            _topBar.TryDispose();
            _loadingSpinner = null;
            _curtainDropZone = null;
            _topBar = null;
            _viewModel = null;

            
            // The weather and date widgets exist only in the MTS explore layout, so only there are
            // they disposed.
            if (UIMeasure.DeviceType.IsMts() && _isExploreFlow)
            {
                _weatherStation.TryDispose();
                _weatherStation = null;
                _dateAndTimeWidget.TryDispose();
                _dateAndTimeWidget = null;
            }

            // Clearing the children is posted to the main thread because Dispose can run from a
            // command continuation.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _mainLayout.Children.Clear();
            });
        }
        #endregion
    }
}
