/*
 * A full-screen page for one ambient. It shows a grid of that ambient's items and sceneries, plus
 * command icons to create, edit or delete an ambient view stored in Realm. The constructor opens a
 * Realm and reads any stored view for the ambient's id and gateway. It then builds the binding
 * model, the layout and the event handlers, in that order, because the handlers attach to controls
 * the layout creates. Each time the page appears, PopulateGrid rebuilds the command icons and
 * gives the grid a token holding two Realm queries. Taps are routed by icon title to the create,
 * edit or delete flow, and closing runs a guarded back command that disposes the page and removes
 * it from navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Comm.Common;
using Comm.Model;
using Realms;
using Swordfish.NET.Collections;
using Widgets.BlurView;
using Widgets.ByMeGridWidget;
using Widgets.Common;
using Widgets.CommonLandscapeView.Ambient.PersonalizzaAmbienti;
using Widgets.CustomButton;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Widgets.PopUps;
using Widgets.TopBar;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Converters;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;

namespace Widgets.CommonLandscapeView.Ambient
{
    public sealed class AmbientDetails : ByMeContentPage
    {
        /// <summary>
        /// Cast from the view model's Model; its IdAmbient and UuidGateway key every Realm lookup,
        /// query and picture name on this page.
        /// </summary>
        private readonly AmbientDataModel _ambientModel;
        private AmbientViewModel _ambientViewModel;
        /// <summary>
        /// Stored view record for this ambient, or null when none exists. It is re-read in
        /// SetAmbientViewIcon and set to null after deletion, and whether it is null decides
        /// between the edit and create icons.
        /// </summary>
        private AmbientViewDataModel _ambientViewDataModel;
        /// <summary>
        /// Binding context for sizes, margins and title size; OnSizeAllocated pushes the page size
        /// into it.
        /// </summary>
        private BaseViewModel _model;
        private ByMeGridWidget.ByMeGridWidget _grid;
        private SvgButton _closeButton;
        private ActivityIndicator _activityIndicator;
        private ICommand _backCommand;
        /// <summary>
        /// True when a stored view existed at the last SetAmbientViewIcon; passed on to the next
        /// pages so they continue as an edit rather than a create.
        /// </summary>
        private bool _isModifiedFlow;
        /// <summary>
        /// Obtained once in the constructor, used for the reads and the delete transaction, and
        /// disposed in Dispose.
        /// </summary>
        private readonly Realm _realm;
        private AbsoluteLayout _mainLayout;

        /// <summary>
        /// When true, the device-specific branches act as if an SD card is mounted; it is ORed with
        /// IsSdCardMounted in both the create and edit flows.
        /// </summary>
        public static readonly bool IsMockedSdCard = false;
        /// <summary>
        /// Latch so the back command disposes and removes the page at most once, even if the close
        /// button and the hardware back button both fire.
        /// </summary>
        private bool _isCloseButtonClicked;

        public AmbientDetails(AmbientViewModel ambientViewModel)
        {
            _realm = ByMeRealmProvider.GetRealm();
            _ambientViewModel = ambientViewModel;
            _ambientModel = _ambientViewModel.Model as AmbientDataModel;
            // FirstOrDefault yields null when no view is stored for this id and gateway pair.
            _ambientViewDataModel = _realm.GetAmbientViewById(_ambientModel.IdAmbient, _ambientModel.UuidGateway).FirstOrDefault();

            NavigationPage.SetHasNavigationBar(this, false);
            // Commands come first because CreateLayout hands _backCommand to the top bar, and the
            // view model must exist before CreateLayout reads _model.MainColor.
            InitializeCommands();
            InitializeVm();
            CreateLayout();
            // Runs after CreateLayout, which creates _grid and _closeButton; _closeButton is
            // created only on devices where IsMts is true, so the null checks matter.
            InitHandlers();
        }

        private void InitHandlers()
        {
            if (_grid != null)
            {
                _grid.SelectedItem += SelectedIcon;
            }
            if (_closeButton != null)
            {
                _closeButton.Clicked += CloseButton_Clicked;
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only positive sizes are forwarded, so placeholder sizes of zero or less never reach
            // SetSize.
            if (width > 0 && height > 0)
            {
                _model?.SetSize(width, height);
            }
        }

        private void InitializeCommands()
        {
            _backCommand = new Command(() =>
            {
                if (!_isCloseButtonClicked)
                {
                    _isCloseButtonClicked = true;
                    // Dispose runs before RemovePage, so the page is torn down while it is still
                    // in the navigation stack.
                    Dispose();
                    Navigation.RemovePage(this);
                }
            });
        }

        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            _backCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            _backCommand?.Execute(null);
            // Returning true marks the back press as handled, so the default pop does not run; the
            // back command removes the page itself.
            return true;
        }

        private void InitializeVm()
        {
            _model = new BaseViewModel();
            BindingContext = _model;
        }

        private void ShowActivityIndicator(bool bShow)
        {
            _activityIndicator.IsVisible = bShow;
            _activityIndicator.IsRunning = bShow;
        }

        /// <summary>
        /// Builds the AbsoluteLayout layers. Children added later are drawn on top, which is why
        /// the activity indicator is added last.
        /// </summary>
        private void CreateLayout()
        {
            //Main layout
            _mainLayout = new AbsoluteLayout();

            //Widget grid
            _grid = new ByMeGridWidget.ByMeGridWidget(false, true)
            {
                StreamFactory = NavigationStreamFactory.AmbientView
            };

            _activityIndicator = new ActivityIndicator()
            {
                IsVisible = false,
                IsRunning = false,
                Color = Color.Orange,
                WidthRequest = 50,
                HeightRequest = 50
            };

            // A width and height of -1 with PositionProportional centre the indicator at (0.5,
            // 0.5) and size it from its 50 by 50 requests.
            AbsoluteLayout.SetLayoutBounds(_activityIndicator, new Rectangle(0.5, 0.5, -1, -1));
            AbsoluteLayout.SetLayoutFlags(_activityIndicator, AbsoluteLayoutFlags.PositionProportional);

            // Landscape devices get a full-screen blurred background, a StackLayout holding the
            // grid, and a separate BoxView placed by UIMeasure.PartialLine5.
            if (UIMeasure.DeviceType.IsLandscapeDevice())
            {
                //TopStackLayout
                StackLayout landscapeTopLayout = new StackLayout();

                //Blur background
                BlurredBackground blurView = new BlurredBackground() { IsUseCachedScreen = false };

                AbsoluteLayout.SetLayoutFlags(blurView, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(blurView, new Rectangle(0, 0, 1, 1));

                _mainLayout.Children.Add(blurView);


                //BoxView group
                BoxView boxView = new BoxView { Color = Colors.GetMainColor() };

                //Set positions for first stacklayout
                AbsoluteLayout.SetLayoutFlags(landscapeTopLayout, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutFlags(boxView, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(landscapeTopLayout, UIMeasure.Partial5);
                AbsoluteLayout.SetLayoutBounds(boxView, UIMeasure.PartialLine5);

                //Main grid
                Grid mainLandscapeGrid = new Grid()
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    BackgroundColor = UIHelper.DarkGray,
                };

                // The grid row takes whatever height is left after the header, both margins and
                // the footer. For example, 800 − 80 − 20 − 20 − 60 gives 620.
                double height = UIMeasure.DeviceHeight - UIMeasure.HeaderHeight - UIMeasure.AmbientViewMeasures.TopMarginGrid - UIMeasure.AmbientViewMeasures.BottomMarginGrid - UIMeasure.FooterHeight;

                mainLandscapeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.HeaderHeight) });
                mainLandscapeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.AmbientViewMeasures.TopMarginGrid) });
                mainLandscapeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height) });
                mainLandscapeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.AmbientViewMeasures.BottomMarginGrid) });
                mainLandscapeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(UIMeasure.FooterHeight) });

                mainLandscapeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // The middle column is exactly five cells wide, and the two star columns split the
                // leftover width equally, which centres the grid. Portrait uses three cells.
                mainLandscapeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = UIMeasure.DynamicCellWidth * 5 });
                mainLandscapeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                //Title

                Label titleLabel = new Label
                {
                    VerticalOptions = LayoutOptions.End,
                    TextColor = UIHelper.TextColor,
                    Text = $"{_ambientViewModel.Title}{AppResources.AmbientTitleDescription}"
                };
                // The "marginLeftConverter" resource must be registered in the application
                // resources, or this lookup fails while the layout is being built.
                titleLabel.SetBinding(View.MarginProperty, nameof(BaseViewModel.Margin), converter: (MarginLeftConverter)Application.Current.Resources["marginLeftConverter"]);
                titleLabel.SetBinding(Label.FontSizeProperty, nameof(BaseViewModel.TitleSize));

                // On ESW48HV the title sits in the middle column above the grid. On other devices
                // it starts at the left edge and spans the first two columns.
                if (UIMeasure.DeviceType == DeviceType.ESW48HV)
                {
                    mainLandscapeGrid.Children.Add(titleLabel, 1, 0);
                    Grid.SetColumnSpan(titleLabel, 1);
                }
                else
                {
                    mainLandscapeGrid.Children.Add(titleLabel, 0, 0);
                    Grid.SetColumnSpan(titleLabel, 2);
                }

                // Column 1, row 2 is the centred column in the height-limited row computed above.
                mainLandscapeGrid.Children.Add(_grid, 1, 2);

                landscapeTopLayout.Children.Add(mainLandscapeGrid);

                _mainLayout.Children.Add(landscapeTopLayout);
                _mainLayout.Children.Add(boxView);
            }
            else //PORTRAIT
            {
                Grid mainPortraitGrid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    BackgroundColor = UIHelper.DarkGray,
                };

                // In portrait the content row is a star row, so it takes all height left after the
                // header, the gap and the footer.
                mainPortraitGrid.RowDefinitions.Add(new RowDefinition { Height = UIMeasure.HeaderHeight });
                mainPortraitGrid.RowDefinitions.Add(new RowDefinition { Height = UIMeasure.PortraitHeaderGap });
                mainPortraitGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                mainPortraitGrid.RowDefinitions.Add(new RowDefinition { Height = UIMeasure.FooterHeight });

                mainPortraitGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                mainPortraitGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = UIMeasure.DynamicCellWidth * 3 });
                mainPortraitGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                AbsoluteLayout.SetLayoutFlags(mainPortraitGrid, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(mainPortraitGrid, new Rectangle(0, 0, 1, 1));

                mainPortraitGrid.Children.Add(_grid, 1, 2);

                _mainLayout.Children.Add(mainPortraitGrid);
            }

            // Devices where IsMts is true get a close button anchored at the bottom-left corner
            // (proportional position 0, 1) instead of a top bar.
            if (UIMeasure.DeviceType.IsMts())
            {
                //Botton button
                _closeButton = new SvgButton()
                {
                    Style = UIHelper.PoupUpButtonStyle,
                    Image = "SS_home_close",
                    SvgDimension = 1.3f
                };
                _closeButton.SetBinding(VisualElement.HeightRequestProperty, nameof(BaseViewModel.BottomButtonHeight));
                _closeButton.SetBinding(VisualElement.WidthRequestProperty, nameof(BaseViewModel.BottomButtonWidth));

                AbsoluteLayout.SetLayoutFlags(_closeButton, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(_closeButton, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                _mainLayout.Children.Add(_closeButton);
            }
            else
            {
                //Top bar
                TopBar.TopBar topBar = new TopBar.TopBar()
                {
                    BindingContext = _model,
                    LeftButtonTappedCommand = _backCommand,
                    SVGLeftImage = "SS_home_close",
                    VisibilityMask = UIMeasure.DeviceType != DeviceType.NONE ? "10000" : "11000",
                    MainColorMobile = _model.MainColor
                };

                if (UIMeasure.DeviceType.IsLandscapeDevice())
                {
                    topBar.Title = $"{_ambientViewModel.Title}{AppResources.AmbientTitleDescription}";
                }
                else
                {
                    topBar.FormattedCenteredText = new List<(string, Color)> { ($"{_ambientViewModel.Title}{AppResources.AmbientTitleDescription}", Color.White) };
                }

                AbsoluteLayout.SetLayoutFlags(topBar, AbsoluteLayoutFlags.All);
                // The top bar covers the full width and 11% of the page height when DeviceType is
                // not NONE, and 16% otherwise.
                AbsoluteLayout.SetLayoutBounds(topBar, UIMeasure.DeviceType != DeviceType.NONE ? new Rectangle(0, 0, 1, 0.11) : new Rectangle(0, 0, 1, 0.16));

                _mainLayout.Children.Add(topBar);
            }

            _mainLayout.Children.Add(_activityIndicator);

            //Assembling of layers
            Content = _mainLayout;
        }

        /// <summary>
        /// Called from OnAppearing and again after a delete. It refreshes the command icons, then
        /// assigns a new NavigationToken holding two query expressions, for the ambient's items and
        /// its sceneries. The expressions read _ambientModel.IdAmbient at the time they are run,
        /// not when they are built.
        /// </summary>
        public void PopulateGrid()
        {
            // _grid is null after Dispose, so a late call, such as the one queued by the delete
            // command, does nothing.
            if (_grid != null)
            {
                SetAmbientViewIcon();

                List<Expression<Func<Realm, IQueryable<RealmObject>>>> queryList = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>();

                queryList.Add(r => r.GetSFItemsWithAmbientIDForAmbientView(_ambientModel.IdAmbient));
                queryList.Add(r => r.GetSceneriesByIdAmbient(_ambientModel.IdAmbient));

                _grid.NavigationToken = new NavigationToken(_ambientModel, "", null, queryList, null, null);
            }
        }

        /// <summary>
        /// Clears the command icons and re-reads the stored view from Realm, so a view created or
        /// deleted on another page shows up here. It then adds either the edit or the create icon,
        /// followed by the delete icon. For example, with no stored view the grid gets [create,
        /// delete (disabled)] and _isModifiedFlow becomes false.
        /// </summary>
        private void SetAmbientViewIcon()
        {
            _grid.NoSfItemSource.Clear();


            _ambientViewDataModel = _realm.GetAmbientViewById(_ambientModel.IdAmbient, _ambientModel.UuidGateway).FirstOrDefault();

            //AmbientView Icon
            NoSfIconWidgetViewModel newAmbientViewModel = new NoSfIconWidgetViewModel()
            {
                State = IconWidgetState.NotActive,
                Shape = IconWidgetShape.Circle,
                SvgName = "SS_vistamb_Delete",
                Title = AppResources.DeleteAmbientViewIconTitle,
                IsTrasparent = false,
            };

            if (_ambientViewDataModel != null)
            {
                NoSfIconWidgetViewModel modifyAmbientViewModel = new NoSfIconWidgetViewModel()
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SS_vistamb_Edit",
                    Title = AppResources.EditAmbientViewIconTitle,
                    IsTrasparent = false,
                };
                _isModifiedFlow = true;
                _grid.NoSfItemSource.Add(modifyAmbientViewModel);
            }
            else
            {
                NoSfIconWidgetViewModel createAmbientViewModel = new NoSfIconWidgetViewModel()
                {
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SS_vistamb",
                    Title = AppResources.CreateAmbientViewIconTitle,
                    IsTrasparent = false,
                };
                _isModifiedFlow = false;
                _grid.NoSfItemSource.Add(createAmbientViewModel);

                // With no stored view there is nothing to delete, so the delete icon is shown but
                // disabled.
                newAmbientViewModel.Enabled = false;
            }


            //Assembling of icons
            _grid.NoSfItemSource.Add(newAmbientViewModel);
        }

        /// <summary>
        /// Shows the spinner for the whole flow. On devices where IsMts is true, it opens the image
        /// selection page if an SD card is mounted or mocked, and otherwise shows the SD card
        /// popup. On other devices it uses the photo picker, and a null stream (nothing picked)
        /// skips straight to hiding the spinner.
        /// </summary>
        private async Task SelectedCreateAmbientIcon()
        {
            ShowActivityIndicator(true);

            if (UIMeasure.DeviceType.IsMts())
            {
                if (DependencyService.Get<IPhotoPickerService>().IsSdCardMounted() || IsMockedSdCard)
                {
                    ImageSelectionPage imageSelectionPage = new ImageSelectionPage()
                    {
                        BindingContext = new AmbientImageSelectionViewModel(_ambientModel, _isModifiedFlow)
                    };

                    // ConfigureAwait(true) keeps the continuation on the UI context, so
                    // ShowActivityIndicator below touches the controls on the UI thread.
                    await Navigation.TryPushAsync(imageSelectionPage)
                        .ConfigureAwait(true);
                }
                else
                {
                    OpenSdCardPopup();
                }
            }
            else
            {
                var image = await DependencyService.Get<IPhotoPickerService>().GetImageStreamAsync(false).ConfigureAwait(true);
                if (image != null)
                {
                    // The name ties the picture to this ambient and gateway. For example,
                    // IdAmbient 4 and gateway "g1" give "image_4_g1", saved in and reloaded from
                    // the "AmbientView" folder.
                    string imageName = $"image_{_ambientModel.IdAmbient}_{_ambientModel.UuidGateway}";
                    await DependencyService.Get<IPhotoPickerService>().SavePicture(imageName, image, "AmbientView").ConfigureAwait(true);

                    AmbientViewWidget imageSelectedPage = new AmbientViewWidget(new ImageWidget(DependencyService.Get<IPhotoPickerService>().GetPicture(imageName, "AmbientView"), imageName, null), _ambientModel, _isModifiedFlow);
                    await Navigation.PushAsync(imageSelectedPage)
                        .ConfigureAwait(true);
                }
            }

            ShowActivityIndicator(false);
        }

        /// <summary>
        /// The edit flow shows no spinner. Without an SD card on devices where IsMts is true, it
        /// goes to ChooseElementsPage rather than the popup; other devices open ModifyAmbientPage.
        /// </summary>
        private async Task SelectedModifyAmbientIcon()
        {
            if (UIMeasure.DeviceType.IsMts())
            {
                if (DependencyService.Get<IPhotoPickerService>().IsSdCardMounted() || IsMockedSdCard)
                {
                    ImageSelectionPage imageSelectionPage = new ImageSelectionPage()
                    {
                        BindingContext = new AmbientImageSelectionViewModel(_ambientModel, _isModifiedFlow)
                    };

                    await Navigation.TryPushAsync(imageSelectionPage)
                        .ConfigureAwait(true);
                }
                else
                {
                    ChooseElementsPage page = new ChooseElementsPage(_ambientModel, null, _isModifiedFlow);

                    await Navigation.TryPushAsync(page)
                        .ConfigureAwait(true);
                }
            }
            else
            {
                ModifyAmbientPage modifyAmbientPage = new ModifyAmbientPage(_ambientModel);
                await Navigation.PushAsync(modifyAmbientPage)
                    .ConfigureAwait(true);
            }
        }

        /// <summary>
        /// This is async void because it is an event handler. It dispatches by comparing the icon
        /// Title with the resource strings, so the titles set in SetAmbientViewIcon must match them
        /// exactly; any other title, or a tap with no view model, is ignored.
        /// </summary>
        private async void SelectedIcon(object sender, EventArgsIconWidgetTapped e)
        {
            IconWidgetViewModel selectedViewModel = e.TappedIcon?.ViewModel;

            if (selectedViewModel == null)
            {
                return;
            }

            if (selectedViewModel.Title == AppResources.CreateAmbientViewIconTitle)
            {
                await SelectedCreateAmbientIcon()
                    .ConfigureAwait(true);
            }
            else if (selectedViewModel.Title == AppResources.EditAmbientViewIconTitle)
            {
                await SelectedModifyAmbientIcon()
                    .ConfigureAwait(true);
            }
            else if (selectedViewModel.Title == AppResources.DeleteAmbientViewIconTitle)
            {
                OpenDeletePopup();
            }
        }

        private void OpenSdCardPopup()
        {
            // Declared as null first so the close lambda captures the variable and sees the
            // instance assigned below.
            ConfirmationPopUp popUp = null;

            ICommand closeCommand = new Command(() =>
            {
                popUp.TryDispose();
                Navigation.RemovePage(popUp);
            });

            // The popup has no accept button and auto-closes, so it only informs the user that an
            // SD card is needed.
            popUp = new ConfirmationPopUp(closeCommand, null, false)
            {
                AcceptButtonVisible = false,
                IsAutoClosingEnabled = true,
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                SetImmersiveModeOnDisappear = true,
                PopUpTitle = AppResources.SdCardAmbientViewPopupTitle,
                PopUpText = AppResources.SdCardAmbientViewPopupSubtitle
            };

            // The push is queued on the main thread and not awaited, so this method returns before
            // the popup is shown.
            MainThread.BeginInvokeOnMainThread(() => Navigation.TryPushAsync(popUp));
        }

        /// <summary>
        /// Confirmation popup whose accept command deletes the stored view and then refreshes the
        /// icons; the close command only removes the popup.
        /// </summary>
        private void OpenDeletePopup()
        {
            ConfirmationPopUp popUp = null;

            ICommand closeCommand = new Command(() =>
            {
                Navigation.RemovePage(popUp);
            });

            ICommand realmDeleteCommand = new Command(() =>
            {
                try
                {
                    //delete AmbientView from database
                    _realm.Write(() =>
                    {
                        if (_ambientViewDataModel != null)
                        {
                            _realm.Remove(_ambientViewDataModel);

                            // Setting the field to null stops a second accept from trying to
                            // remove an object that is already deleted.
                            _ambientViewDataModel = null;
                        }
                    });

                }
                catch (Exception e)
                {
                    Comm.Common.Utils.TraceException(e);
                }

                // Queued on the main thread; SetAmbientViewIcon then finds no stored view and
                // swaps the edit icon back to create.
                MainThread.BeginInvokeOnMainThread(PopulateGrid);

                Navigation.RemovePage(popUp);
            });

            popUp = new ConfirmationPopUp(closeCommand, realmDeleteCommand, false)
            {
                AcceptButtonVisible = true,
                IsAutoClosingEnabled = false,
                IsBlurredBackground = true,
                IsBlurredBgCached = false,
                SetImmersiveModeOnDisappear = true,
                PopUpTitle = AppResources.DeleteAmbientViewPopupTitle,
                PopUpText = $"{AppResources.DeleteAmbientViewPopupSubtitle} {_ambientViewModel.Title}"
            };

            MainThread.BeginInvokeOnMainThread(() => Navigation.TryPushAsync(popUp));
        }

        /// <summary>
        /// Disposes each icon view model and clears the list, then unhooks the handlers while _grid
        /// is still set. It invalidates the AmbientView stream factory, disposes the grid, the view
        /// model and the Realm, and finally clears the layout children on the main thread.
        /// </summary>
        public override void Dispose()
        {
            foreach (var item in _grid?.NoSfItemSource)
            {
                item.TryDispose();
            }
            _grid?.NoSfItemSource?.Clear();

            //remove handlers
            if (_grid != null)
            {
                _grid.SelectedItem -= SelectedIcon;
            }
            if (_closeButton != null)
            {
                _closeButton.Clicked -= CloseButton_Clicked;
            }
            // Invalidates the shared AmbientView stream factory that was assigned to the grid in
            // CreateLayout.
            NavigationStreamFactory.AmbientView.InvalidateAll();
            _grid.TryDispose();
            _ambientViewModel.TryDispose();
            _ambientViewModel = null;
            _grid.NoSfItemSource = null;
            _model = null;
            _grid = null;
            // After this, nothing on the page may read _realm; PopulateGrid is kept out by the
            // _grid null check.
            _realm.TryDispose();

            MainThread.BeginInvokeOnMainThread(() => _mainLayout.Children.Clear());
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Repopulates every time the page is shown, including on return from the create or
            // edit pages, so the icons match the current stored state.
            PopulateGrid();
        }
    }
}
