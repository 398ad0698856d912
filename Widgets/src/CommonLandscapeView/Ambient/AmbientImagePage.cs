/*
 * Shows a picked image full screen in an image editor with no toolbar, so the user can frame it
 * for an ambient view, then stores the framed result through the platform photo picker service and
 * leaves the page. The constructor builds everything at once, layer by layer. On MTS devices a
 * title grid with a draggable square grid goes first, then the image editor, then the buttons or
 * top bar, and each later layer is drawn above the earlier ones. The close, switch and next
 * actions are commands created in InitTopBar. OnAppearing wires the buttons to them and
 * OnDisappearing unwires them, while per-action flags let each command run at most once per
 * appearance. Saving takes two steps: the next command asks the editor to crop and save, and the
 * editor's ImageSaving event does the storing and navigation.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using Realms;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Forms;
using static ByMeLib.Constants;
using ByMeLib.Converters;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.NavigationManager;
using Widgets.Common;
using SkiaSharp;
using Comm.Common;
using System.IO;
using Syncfusion.SfImageEditor.XForms;
using Widgets.DragAndDropElements;
using Xamarin.Essentials;
using ByMeLib;
using ByMeLib.Resx;

namespace Widgets.CommonLandscapeView.Ambient
{
    /// <summary>
    /// Page hosting the editor; it overrides the Dispose of ByMeContentPage to detach editor events
    /// and release its subscriptions and Realm.
    /// </summary>
    public class AmbientImagePage : ByMeContentPage
    {
        /// <summary>
        /// Binding context for the page; buttons, title and top bar bind their sizes, margin and
        /// font size to its properties.
        /// </summary>
        private readonly BaseViewModel _viewModel;
        private readonly AmbientDataModel _ambientDataModel;
        private readonly AmbientViewDataModel _ambientViewModel;
        private Realm _realmInstance;
        private IDisposable _realmSubscription;
        private ICommand _switchToGridCommand;
        private ICommand _closeCommand;
        private ICommand _nextCommand;

        private AbsoluteLayout _mainLayout;
        private Label _titleLabel;
        private Xamarin.Forms.Grid _mainGrid;
        private DraggableGridView _ambientGrid;
        private TopBar.TopBar _topBar;

        private AcceptButton _acceptButton;
        private SvgButton _switchButton;
        private NavigationButton _nextButton;
        private NavigationButton _backButton;
        private SfImageEditor _imageEditor;

        private IDisposable _showApplicationsTitle;

        /// <summary>
        /// Flow switches fixed at construction; they choose which buttons are built, which command
        /// the confirm action runs and which title is shown. The constructor here sets only
        /// _isPositioningImageFlow.
        /// </summary>
        private readonly bool _isPositioningImageFlow;
        private readonly bool _isExploreFlow;
        private readonly string _ambientName;

        /// <summary>
        /// One-shot guards for the three commands: the first run sets the flag so repeated taps
        /// before the page leaves do nothing, and OnAppearing clears them.
        /// </summary>
        private bool _isSwitchButtonAlreadyClicked;
        private bool _isCloseButtonAlreadyClicked;
        private bool _isNextButtonAlreadyClicked;

        /// <summary>
        /// Read by the editor through the ImageSource.FromStream delegate when it loads the image,
        /// so the stream has to stay readable until then.
        /// </summary>
        private Stream _imgStream;

        /// <summary>
        /// The ambient's IdAmbient and UuidGateway later name the saved picture; the layout is
        /// built here, so the buttons exist before OnAppearing wires them.
        /// </summary>
        public AmbientImagePage(Stream imgStream, AmbientDataModel ambientDataModel)
        {
            // The page draws its own back and confirm controls, so the navigation bar is hidden.
            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = _viewModel = new BaseViewModel();

            _imgStream = imgStream;
            _ambientDataModel = ambientDataModel;
            _isPositioningImageFlow = true;

            CreateLayout();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Handlers are attached here and removed in OnDisappearing, so a page that comes back
            // into view does not subscribe twice.
            if (_backButton != null)
                _backButton.Clicked += CloseButton_Clicked;

            if (_isExploreFlow && _switchButton != null)
                _switchButton.Clicked += SwitchButton_Clicked;

            // Both confirm buttons route to the same next command; which one exists depends on the
            // flow chosen in InitTopBarMts.
            if (_isPositioningImageFlow)
            {
                if (_nextButton != null)
                    _nextButton.Clicked += NextButton_Clicked;
            }
            else
            {
                if (_acceptButton != null)
                    _acceptButton.Clicked += NextButton_Clicked;
            }

            // Clearing the guards lets each command run again if the page reappears after being
            // covered by another page.
            _isSwitchButtonAlreadyClicked = false;
            _isCloseButtonAlreadyClicked = false;
            _isNextButtonAlreadyClicked = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (_backButton != null)
                _backButton.Clicked -= CloseButton_Clicked;

            // Detached whatever the flow, since removing a handler that was never added leaves a
            // standard event unchanged.
            if (_switchButton != null)
                _switchButton.Clicked -= SwitchButton_Clicked;

            if (_nextButton != null)
                _nextButton.Clicked -= NextButton_Clicked;

            if(_acceptButton != null)
                _acceptButton.Clicked -= NextButton_Clicked;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only the first allocation with a positive width and height reaches SetSize, while
            // IsSizeSetted is still false; zero sizes from early layout passes are skipped.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(width, height);
            }

        }

        /// <summary>
        /// The hardware back key runs the same guarded close command; returning true suppresses the
        /// default pop, so only the command removes the page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _closeCommand?.Execute(null);

            return true;
        }

        #region Custom Events

        /// <summary>
        /// Button handlers only forward to the commands, so buttons, top bar and back key share one
        /// guarded path.
        /// </summary>
        private void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand?.Execute(null);
        }

        private void NextButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _nextCommand?.Execute(null);
        }

        private void SwitchButton_Clicked(object sender, EventArgs e)
        {
            _switchToGridCommand?.Execute(null);
        }

        #endregion

        #region Private Methods

        private void CreateLayout()
        {
            // Absolute layout children are drawn in the order they are added, which the steps
            // below rely on.
            _mainLayout = new AbsoluteLayout();

            // On MTS devices the grid holding the title goes in first, so the image added after it
            // stays on top and receives the zoom and crop gestures. The image is added to the
            // layout before the top bar, so the bar is drawn on top of it.
            if (UIMeasure.DeviceType.IsMts())
                InitMainGrid();
            InitBackgroundImage();
            InitTopBar();

            Content = _mainLayout;
        }

        /// <summary>
        /// Builds the MTS controls: the title in the grid's header row across its first two
        /// columns, a back button, and a right-hand button that is the switch button in explore
        /// flow, the next button in the positioning flow, or the accept button otherwise.
        /// </summary>
        private void InitTopBarMts(string titleTxt)
        {
            _titleLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = _isExploreFlow ? TextAlignment.Start : TextAlignment.Center,
                TextColor = UIHelper.TextColor,
                Text = titleTxt,
            };
            // The margin comes from the view model's Margin property through the app-wide
            // marginLeftConverter resource.
            _titleLabel.SetBinding(View.MarginProperty, "Margin", BindingMode.Default, Application.Current.Resources["marginLeftConverter"] as MarginLeftConverter, null);
            _titleLabel.SetBinding(Label.FontSizeProperty, "TitleSize");

            // Needs _mainGrid, which exists here only because CreateLayout calls InitMainGrid
            // before InitTopBar on MTS devices.
            _mainGrid.Children.Add(_titleLabel, 0, 0);
            Xamarin.Forms.Grid.SetColumnSpan(_titleLabel, 2);

            _backButton = new NavigationButton
            {
                Style = UIHelper.PoupUpButtonStyle,
                BackButton = true
            };
            _backButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
            _backButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");
            AbsoluteLayout.SetLayoutFlags(_backButton, AbsoluteLayoutFlags.PositionProportional);
            // With PositionProportional, (0, 1) puts the button at the left edge and bottom; the
            // switch button's (1, 0) is top right and the confirm buttons' (1, 1) is bottom right,
            // each auto sized from its bound width and height.
            AbsoluteLayout.SetLayoutBounds(_backButton, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            _mainLayout.Children.Add(_backButton);

            if (_isExploreFlow)
            {
                _switchButton = new SvgButton
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    ColorFilterDisabled = true,
                    Image = "Alcon_vista_graf_1",
                };
                _switchButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
                _switchButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");
                AbsoluteLayout.SetLayoutFlags(_switchButton, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(_switchButton, new Rectangle(1, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                _mainLayout.Children.Add(_switchButton);
            }
            else
            {
                if (_isPositioningImageFlow)
                {
                    _nextButton = new NavigationButton
                    {
                        Style = UIHelper.PoupUpButtonStyle,
                    };
                    _nextButton.SetBinding(HeightRequestProperty, "BottomButtonHeight");
                    _nextButton.SetBinding(WidthRequestProperty, "BottomButtonWidth");
                    AbsoluteLayout.SetLayoutFlags(_nextButton, AbsoluteLayoutFlags.PositionProportional);
                    AbsoluteLayout.SetLayoutBounds(_nextButton, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                    _mainLayout.Children.Add(_nextButton);
                }
                else
                {
                    _acceptButton = new AcceptButton
                    {
                        Style = UIHelper.PoupUpButtonStyle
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
        /// Builds one TopBar wired to the commands: the left button closes, and the right one
        /// switches in explore flow and runs next otherwise. The visibility mask string depends on
        /// flow and device type.
        /// </summary>
        private void InitTopBarMobile(string titleTxt)
        {
            _topBar = new TopBar.TopBar
            {
                BindingContext = _viewModel,
                MainColorMobile = _isPositioningImageFlow ? _viewModel.MainColor : Color.White,
                ScrollbalHandleVisibile = false,
                LeftButtonTappedCommand = _closeCommand,
                RightButtonTappedCommand = _isExploreFlow ? _switchToGridCommand : _nextCommand,
                SVGLeftImage = "SS_home_back",
                SVGRightImage = "SS_home_confirm",
                VisibilityMask = _isExploreFlow && UIMeasure.DeviceType != DeviceType.MTS ? "11001" : "10011"
            };
            // Landscape devices show a plain title; others show the title as white centered
            // formatted text.
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                _topBar.Title = titleTxt;
            }
            else
            {
                _topBar.FormattedCenteredText = new[] { (titleTxt, Color.White) }.ToList();
            }
            _topBar.SetFontSize(UIMeasure.LargeFontSize_Default);
            _topBar.SetTopBarBackgroundForAmbientView(_isExploreFlow);

            // STEP DI POSIZIONAMENTO
            AbsoluteLayout.SetLayoutFlags(_topBar, AbsoluteLayoutFlags.All);
            // With AbsoluteLayoutFlags.All the bar spans the full width and a fraction of the
            // height: on an 800-unit-high screen that is 88 units (0.11), or 128 on MTS (0.16).
            AbsoluteLayout.SetLayoutBounds(_topBar, UIMeasure.DeviceType != DeviceType.MTS ? new Rectangle(0, 0, 1, 0.11) : new Rectangle(0, 0, 1, 0.16));

            _mainLayout.Children.Add(_topBar);
        }

        private void InitTopBar()
        {
            // Removes this page directly from the navigation stack, then releases its editor
            // handlers and subscriptions.
            _closeCommand = new Command(() =>
            {
                if (!_isCloseButtonAlreadyClicked)
                {
                    _isCloseButtonAlreadyClicked = true;

                    Navigation.RemovePage(this);
                    Dispose();
                }
            });

            // Flips IsAmbientViewEnabled inside a write transaction on a freshly obtained Realm
            // and disposes that Realm in finally. A failed write is only traced, and the page is
            // still removed.
            _switchToGridCommand = new Command(() =>
            {
                if (!_isSwitchButtonAlreadyClicked)
                {
                    _isSwitchButtonAlreadyClicked = true;

                    var realmInstance = ByMeRealmProvider.GetRealm();
                    try
                    {
                        // The value returned by Write is discarded; only the property change
                        // inside the transaction matters.
                        _ = realmInstance.Write(() => _ambientViewModel.IsAmbientViewEnabled = !_ambientViewModel.IsAmbientViewEnabled);
                    }
                    catch (Exception e)
                    {
                        Comm.Common.Utils.TraceException(e);
                    }
                    finally
                    {
                        realmInstance?.TryDispose();
                    }

                    Navigation.RemovePage(this);
                    Dispose();
                }
            });

            // In the positioning flow the confirm action hands off to the editor; otherwise it
            // stores the view model and returns to the details page.
            _nextCommand = new Command(() =>
            {
                if (!_isNextButtonAlreadyClicked)
                {
                    _isNextButtonAlreadyClicked = true;

                    if (_isPositioningImageFlow)
                    {
                        // The crop uses an empty rectangle, then Save asks for output at the
                        // page's current width and height. The editor raises ImageSaving, and
                        // Editor_ImageSaving takes over from there.
                        _imageEditor.Crop(new Rectangle(), false);
                        _imageEditor.Save(null, new Size(Width, Height));
                    }
                    else
                    {
                        var realmInstance = ByMeRealmProvider.GetRealm();
                        try
                        {
                            // Add with update set to true inserts the object or overwrites the
                            // stored one that has the same primary key.
                            realmInstance.Write(() => realmInstance.Add(_ambientViewModel, true));
                        }
                        catch (Exception e)
                        {
                            Comm.Common.Utils.TraceException(e);
                        }
                        finally
                        {
                            realmInstance?.TryDispose();
                        }

                        // The details page is found before navigating back, so the callback can
                        // refresh it afterwards. If no such page is on the stack, the
                        // null-conditional call skips the refresh.
                        var ambientDetailPage = Application.Current.MainPage.Navigation.NavigationStack?.LastOrDefault(p => p is AmbientDetails) as AmbientDetails;
                        NavigationManager.BackToPage(typeof(AmbientDetails), () =>
                        {
                            // PopulateGrid is run on the main thread because it changes UI after
                            // the navigation callback.
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                ambientDetailPage?.PopulateGrid();
                            });
                        });
                    }
                }

            });

            // Explore flow titles with the ambient name; otherwise the positioning flow and the
            // icon flow each use their own resource string.
            var titleTxt = _isExploreFlow ? _ambientName : _isPositioningImageFlow ? AppResources.PositionImageAmbientViewTitle : AppResources.PositionIconsAmbientViewTitle;
            if (UIMeasure.DeviceType.IsMts())
                InitTopBarMts(titleTxt);
            else
                InitTopBarMobile(titleTxt);
        }

        /// <summary>
        /// Five rows (header, top margin, content, bottom margin, footer) and three columns
        /// (margin, content, margin). For example, with height 800, header 80, margins 20 and 20
        /// and footer 80, the content row is 600; width 1280 with margins of 40 gives 1200.
        /// </summary>
        private void InitMainGrid()
        {
            _mainGrid = new Xamarin.Forms.Grid
            {
                RowSpacing = .0,
                ColumnSpacing = .0,
            };

            var heightGrid = UIMeasure.DeviceHeight - UIMeasure.HeaderHeight - UIMeasure.AmbientViewMeasures.TopMarginGrid - UIMeasure.AmbientViewMeasures.BottomMarginGrid - UIMeasure.FooterHeight;

            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.HeaderHeight) });
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.AmbientViewMeasures.TopMarginGrid) });
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(heightGrid) });
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.AmbientViewMeasures.BottomMarginGrid) });
            _mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.FooterHeight) });

            var widthGrid = UIMeasure.DeviceWidth - 2 * UIMeasure.AmbientViewMeasures.HorizontalMarginGrid;

            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(UIMeasure.AmbientViewMeasures.HorizontalMarginGrid) });
            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(widthGrid) });
            _mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(UIMeasure.AmbientViewMeasures.HorizontalMarginGrid) });

            // The draggable grid is split into equal cells: with a 600 content height and 6
            // squares high, each row is 100. Dropping is disabled in explore flow.
            _ambientGrid = new DraggableGridView
            {
                RowSpacing = .0,
                ColumnSpacing = .0,
                BackgroundColor = Color.Transparent,
                DisableDropZone = _isExploreFlow
            };

            for (var i = 0; i < UIMeasure.AmbientViewMeasures.NumberOfSquareHeight; i++)
            {
                _ambientGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(heightGrid / UIMeasure.AmbientViewMeasures.NumberOfSquareHeight) });
            }
            for (var i = 0; i < UIMeasure.AmbientViewMeasures.NumberOfSquareWidth; i++)
            {
                // The double converts implicitly to an absolute GridLength, just as the rows are
                // built explicitly above.
                _ambientGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = widthGrid / UIMeasure.AmbientViewMeasures.NumberOfSquareWidth });
            }

            // Column 1, row 2 is the content cell, so the squares sit inside the margins and
            // between header and footer.
            _mainGrid.Children.Add(_ambientGrid, 1, 2);

            _mainLayout.Children.Add(_mainGrid);
            AbsoluteLayout.SetLayoutFlags(_mainGrid, AbsoluteLayoutFlags.All);
            // The grid fills the whole layout; its fixed rows and columns carry the actual
            // spacing.
            AbsoluteLayout.SetLayoutBounds(_mainGrid, new Rectangle(0, 0, 1, 1));
        }

        private void InitBackgroundImage()
        {
            // Semi-transparent editor with toolbar and zooming turned off; the two event handlers
            // are detached again in Dispose.
            _imageEditor = new SfImageEditor { Source = ImageSource.FromStream(() => _imgStream), Opacity = 0.9 };
            _imageEditor.ToolbarSettings.IsVisible = false;
            _imageEditor.EnableZooming = false;
            _imageEditor.ImageSaving += Editor_ImageSaving;
            _imageEditor.ImageLoaded += Editor_ImageLoaded;

            _mainLayout.Children.Add(_imageEditor);

            // On landscape devices the editor fills the page, with a top margin equal to the
            // header height and, on MTS, a bottom margin equal to the footer height. Otherwise it
            // is anchored to the bottom at 84% of the height.
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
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
        }

        /// <summary>
        /// Cancelling stops the editor's own save; the cropped stream is stored instead under a key
        /// such as image_3_abc for IdAmbient 3 and UuidGateway abc, in the AmbientView location.
        /// </summary>
        private async void Editor_ImageSaving(object sender, ImageSavingEventArgs args)
        {
            args.Cancel = true;
            var uuidAmb = $"image_{_ambientDataModel.IdAmbient}_{_ambientDataModel.UuidGateway}";
            await DependencyService.Get<IPhotoPickerService>().SavePicture(uuidAmb, args.Stream, "AmbientView");

            // torniamo indietro passando l'immagine
            Navigation.RemovePage(this);
            // The stream is disposed only after the awaited save finishes and the page has been
            // removed.
            Dispose();
            args?.Stream?.TryDispose();
        }

        private void Editor_ImageLoaded(object sender, ImageLoadedEventArgs args)
        {
            // una seconda crop la faccio quando l'immagine è stata visualizzata per avere la parte visualizza
            _imageEditor.ToggleCropping((float)UIMeasure.DeviceWidth, (float)UIMeasure.DeviceHeight);
        }


        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Called by the close, switch and save paths after the page is removed. Detaching the
        /// editor events stops callbacks into the removed page, and the null-conditional calls let
        /// fields that were never assigned pass through.
        /// </summary>
        public override void Dispose()
        {
            if (_imageEditor != null)
            {
                _imageEditor.ImageSaving -= Editor_ImageSaving;
                _imageEditor.ImageLoaded -= Editor_ImageLoaded;
            }

            _showApplicationsTitle?.TryDispose();
            _realmSubscription?.TryDispose();
            _realmInstance?.TryDispose();
        }

        #endregion  
    }
}
