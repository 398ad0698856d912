/*
 * Lets the user pick system functions for one scenario category from an icon grid, editing the
 * caller's selection collection in place. The constructor wires the commands, the view model, the
 * caller's collection and a category query for the grid. OnAppearing subscribes to gesture, drag
 * and grid events, and OnDisappearing unsubscribes them. A tapped item goes to every behavior
 * whose CanDoAction accepts it, and their add and remove events add the item to the selection or
 * take it out, restyling its icon. Dropping a dragged item on the curtain drop zone removes it,
 * and close restores the starting selection while confirm keeps the edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;
using Comm.Common;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.DragAndDropElements;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets.ByMeGridWidget;
using Widgets.Common;
using Widgets.Common.CommonBehaviour;
using Widgets.CustomButton;

namespace Widgets.CommonLandscapeView.SceneryWizardLandscape.SelectSF
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class SelectSFtView : ByMeContentPage
    {
        /// <summary>
        /// Built in InitViewModel; its Selection is the caller's collection itself, so every edit
        /// here is seen by the caller at once.
        /// </summary>
        private SelectSfViewModel _viewModel;
        /// <summary>
        /// Items present in the selection when the page opened, filled by InitSelection; the close
        /// command rebuilds the selection from this list.
        /// </summary>
        private readonly List<SystemFunctionDataViewModel> _startingElements = new List<SystemFunctionDataViewModel>();
        /// <summary>
        /// Tapped handlers are attached only while the page is visible
        /// (OnAppearing/OnDisappearing).
        /// </summary>
        private TapGestureRecognizer _nextGesture, _backGesture;

        /// <summary>
        /// The caller's icon widget: its Category picks the grid query and the stream to
        /// invalidate, and its Model and Title go into the navigation token.
        /// </summary>
        private readonly IconWidgetViewModel _aggrViewModel;
        /// <summary>
        /// Behaviors are tried in this list's order on each tap, and more than one may act on the
        /// same item.
        /// </summary>
        private List<IBehavior> _sfBehaviorList;
        /// <summary>
        /// Realm query expressions handed to the grid through the NavigationToken; here a single
        /// query filtered by category.
        /// </summary>
        private List<System.Linq.Expressions.Expression<Func<Realms.Realm, IQueryable<Realms.RealmObject>>>> _rightItems;
        /// <summary>
        /// One-shot guards: set to false on the first run so repeated taps during the 250 ms delay
        /// do not run close or accept twice; they are never reset because the page is removed
        /// afterwards.
        /// </summary>
        private bool _isBackActionEnabled = true;
        private bool _isNextActionEnabled = true;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        /// <summary>
        /// Last tapped item; the add and remove handlers always act on this stored item, not on
        /// their own event arguments.
        /// </summary>
        private EventArgsIconWidgetTapped _eventArgsIconWidgetTapped;

        public SelectSFtView(IconWidgetViewModel viewModel, ObservableCollection<SystemFunctionDataViewModel> selection)
        {
            InitializeComponent();

            // Set before GetSfsAndPopulateGrid assigns the NavigationToken, so the grid uses the
            // scenario stream factory.
            IconWidgetsGrid.StreamFactory = NavigationStreamFactory.Scenarios;

            NavigationPage.SetHasNavigationBar(this, false);
            _aggrViewModel = viewModel;
            // Order matters: InitCmds must run before InitViewModel, whose top-bar commands are
            // read from _closeCommand and _acceptCommand at creation, and InitSelection needs
            // _viewModel to exist.
            InitBehaviors();
            InitCmds();
            InitViewModel();
            InitSelection(selection);
            GetSfsAndPopulateGrid();

            // Drop zone with a circular icon named "delete" and the localized delete label.
            dropZone.BuildCurtainDropZone(IconWidgetShape.Circle, "delete", AppResources.DeleteDelete);
        }

        private void InitViewModel()
        {
            // The top-bar left and right buttons run the same close and accept commands as the
            // footer surfaces.
            _viewModel = new SelectSfViewModel
            {
                TopBarVisibilityMask = "10011",
                TopBarSVGLeftImage = "SS_home_close",
                LeftButtonTopBarTapped = _closeCommand,
                TopBarSVGRightImage = "SS_home_confirm",
                RightButtonTopBarTapped = _acceptCommand
            };

            this.BindingContext = _viewModel;
        }

        private void InitCmds()
        {
            // Only the recognizers are created here; their Tapped handlers are attached in
            // OnAppearing.
            _backGesture = new TapGestureRecognizer();
            BackSurface.GestureRecognizers.Add(_backGesture);

            _nextGesture = new TapGestureRecognizer();
            NextSurface.GestureRecognizers.Add(_nextGesture);

            // Close: discards edits made on this page.
            _closeCommand = new Command(async () =>
            {
                try
                {
                    if (_isBackActionEnabled)
                    {
                        _isBackActionEnabled = false;
                        // The selection is cleared item by item and refilled rather than replaced,
                        // so the caller keeps the same collection object and observes each change.
                        while (_viewModel.Selection.Count > 0)
                        {
                            _viewModel.Selection.RemoveAt(0);
                        }
                        foreach (var e in _startingElements)
                        {
                            _viewModel.Selection.Add(e);
                        }

                        // Invalidates the category stream so other views holding it reload, then
                        // waits 250 ms before removing the page.
                        NavigationStreamFactory.Scenarios.Invalidate(_aggrViewModel.Category);
                        await Task.Delay(250);
                        Navigation.RemovePage(this);
                        this.Dispose();
                    }
                }
                catch (Exception) { }
            });

            // Confirm: leaves the selection as edited; unlike close, the delay comes before the
            // invalidation.
            _acceptCommand = new Command(async () =>
            {
                try
                {
                    if (_isNextActionEnabled)
                    {
                        _isNextActionEnabled = false;

                        await Task.Delay(250);
                        NavigationStreamFactory.Scenarios.Invalidate(_aggrViewModel.Category);
                        Navigation.RemovePage(this);
                        this.Dispose();
                    }
                }
                catch (Exception) { }
            });
        }

        private void InitBehaviors()
        {
            // Every behavior is created with IsScenario set to true.
            _sfBehaviorList = new List<IBehavior>();

            LightBehavior lightBehavior = new LightBehavior { IsScenario = true };
            _sfBehaviorList.Add(lightBehavior);

            ShuttersBehavior shuttersBehavior = new ShuttersBehavior { IsScenario = true };
            _sfBehaviorList.Add(shuttersBehavior);

            ClimaBehaviour climaBehaviour = new ClimaBehaviour { IsScenario = true };
            _sfBehaviorList.Add(climaBehaviour);

            ActuatorsBehavior actuatorsBehavior = new ActuatorsBehavior { IsScenario = true };
            _sfBehaviorList.Add(actuatorsBehavior);

            AudioBehavior audioBehavior = new AudioBehavior { IsScenario = true };
            _sfBehaviorList.Add(audioBehavior);

            AccessBehaviour accessBehaviour = new AccessBehaviour { IsScenario = true };
            _sfBehaviorList.Add(accessBehaviour);

            ActuatorAutomationBehaviour Automation = new ActuatorAutomationBehaviour { IsScenario = true };
            _sfBehaviorList.Add(Automation);
        }

        private void GetSfsAndPopulateGrid()
        {
            // The lambda reads _aggrViewModel.Category each time the grid evaluates the
            // expression, not once here.
            _rightItems =
                new List<System.Linq.Expressions.Expression<Func<Realms.Realm, IQueryable<Realms.RealmObject>>>>()
                {
                    (r) => ScenerySFCategories.GetQueryBySceneryCategory(r, _aggrViewModel.Category),
                };

            var navigationToken = new NavigationToken(_aggrViewModel.Model, _aggrViewModel.Title, null, _rightItems);
            IconWidgetsGrid.NavigationToken = navigationToken;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here and unsubscribing in OnDisappearing keeps one subscription per
            // handler however often the page reappears.
            _nextGesture.Tapped += NextAction;
            _backGesture.Tapped += BackAction;
            dropZone.EnterElementInDropZone += OnEnterDropZone;
            dropZone.ExitElementInDropZone += OnExitDropZone;
            dropZone.Dropped += OnDrop;
            IconWidgetsGrid.StartDrag += OnStartDrag;
            IconWidgetsGrid.EndDrag += OnEndDrag;
            IconWidgetsGrid.SelectedItem += SelectedSf;
            CheckFooterElementsSize();
            ByMeLibUtils.SetImmersiveMode();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The IsSizeSetted guard makes this layout pass run once, on the first allocation with
            // a positive size; later size changes do not repeat it.
            if (Width > 0 && Height > 0 && !_viewModel.IsSizeSetted)
            {
                _viewModel.SetSize(Width, Height);
                // Page indicator takes 2% of the height, e.g. 800 → 16.
                IconWidgetsGrid.PageIndicatorHeight = 0.02 * Height;
                dropZone.FontSize = _viewModel.TitleSize;

                if (UIMeasure.DeviceType.IsLandscapeDevice())
                {
                    Suggestion1.FontSize = UIMeasure.MediumFontSize_Default;

                    if (UIMeasure.DeviceType == DeviceType.tablet4_3)
                    {
                        Container.Padding = new Thickness(0, 36, 0, 0);
                    }
                }
                else
                {
                    if (UIMeasure.DeviceType == DeviceType.mobile)
                    {
                        // On a mobile device not in landscape this overrides the indicator to 10%
                        // of the height, e.g. 800 → 80, and pushes the grid down by the top bar's
                        // current height.
                        IconWidgetsGrid.PageIndicatorHeight = 0.1 * Height;
                        IconWidgetsGrid.Margin = new Thickness(0, TopBar.Height, 0, 0);
                        Suggestion1.FontSize = UIMeasure.SmallFontSize_Default;
                        slTellMeWhatToDo.HorizontalOptions = LayoutOptions.Start;
                        // Places the "tell me what to do" element from column 0 across 4 columns.
                        slTellMeWhatToDo.SetValue(Grid.ColumnSpanProperty, 4);
                        slTellMeWhatToDo.SetValue(Grid.ColumnProperty, 0);
                    }
                }
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _nextGesture.Tapped -= NextAction;
            _backGesture.Tapped -= BackAction;
            dropZone.EnterElementInDropZone -= OnEnterDropZone;
            dropZone.ExitElementInDropZone -= OnExitDropZone;
            dropZone.Dropped -= OnDrop;
            IconWidgetsGrid.StartDrag -= OnStartDrag;
            IconWidgetsGrid.EndDrag -= OnEndDrag;
            IconWidgetsGrid.SelectedItem -= SelectedSf;
        }

        /// <summary>
        /// Disposes the grid and the drop zone, then calls the library's memory analysis; both
        /// commands call this right after removing the page.
        /// </summary>
        public override void Dispose()
        {
            IconWidgetsGrid.TryDispose();
            dropZone.TryDispose();
            ByMeLibUtils.AnalyzeMemoryAndPleaseLetMeLive();
        }

        #region private methods

        /// <summary>
        /// Sets the four footer column widths by device type; other device types keep the widths
        /// from XAML.
        /// </summary>
        private void CheckFooterElementsSize()
        {
            if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                // On mobile the outer columns get zero stars and the middle two split the width
                // 5:5.
                Footer.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                Footer.ColumnDefinitions[1].Width = new GridLength(5, GridUnitType.Star);
                Footer.ColumnDefinitions[2].Width = new GridLength(5, GridUnitType.Star);
                Footer.ColumnDefinitions[3].Width = new GridLength(0, GridUnitType.Star);
                Suggestion1.Margin = new Thickness(5, 0, 0, 0);
                SvgButtonQuestion.Margin = new Thickness(10, 0, 0, 0);
            }
            else if (UIMeasure.DeviceType == DeviceType.tablet4_3 || UIMeasure.DeviceType == DeviceType.tablet16_9)
            {
                slTellMeWhatToDo.HorizontalOptions = LayoutOptions.Start;
                // Tablet stars add up to 1, so a 1000 px footer gives 80, 320, 430 and 170 px.
                Footer.ColumnDefinitions[0].Width = new GridLength(0.08, GridUnitType.Star);
                Footer.ColumnDefinitions[1].Width = new GridLength(0.32, GridUnitType.Star);
                Footer.ColumnDefinitions[2].Width = new GridLength(0.43, GridUnitType.Star);
                Footer.ColumnDefinitions[3].Width = new GridLength(0.17, GridUnitType.Star);
                Suggestion1.Margin = new Thickness(0, 10, 0, 0);
                SvgButtonQuestion.Margin = new Thickness(99, 16, 14, 0);
            }
        }

        /// <summary>
        /// Footer taps go through the same commands as the top bar, so the one-shot guards cover
        /// both.
        /// </summary>
        private void BackAction(object sender, EventArgs e)
        {
            _closeCommand.Execute(null);
        }

        private void NextAction(object sender, EventArgs e)
        {
            _acceptCommand.Execute(null);
        }

        /// <summary>
        /// Returning true consumes the hardware back button; the page leaves only through close or
        /// confirm.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        private void SelectedSf(object sender, EventArgsIconWidgetTapped e)
        {
            try
            {

                // Stored before the behaviors run so the add or remove event raised during
                // DoAction finds this item.
                _eventArgsIconWidgetTapped = e;
                EventArgsItemClicked eventArgs = new EventArgsItemClicked(e.TappedIcon.ViewModel);

                foreach (IBehavior behavior in _sfBehaviorList)
                {
                    if (behavior.CanDoAction(eventArgs))
                    {
                        // Removing and re-adding each handler keeps exactly one subscription per
                        // behavior, even though this runs on every tap.
                        behavior.RemoveElementEvent -= Behavior_CloseButtonEvent;
                        behavior.RemoveElementEvent += Behavior_CloseButtonEvent;
                        behavior.AddElementEvent -= Behavior_AcceptButtonEvent;
                        behavior.AddElementEvent += Behavior_AcceptButtonEvent;

                        behavior.DoAction(eventArgs);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.TraceException(true);
            }
        }

        /// <summary>
        /// Add: applies only when the tapped view model is a SystemFunctionDataViewModel; the icon
        /// becomes draggable, opaque and allowed in favourites.
        /// </summary>
        private void Behavior_AcceptButtonEvent(object sender, EventArgs e)
        {
            if (_eventArgsIconWidgetTapped?.TappedIcon?.ViewModel is SystemFunctionDataViewModel selectedSf)
            {
                _eventArgsIconWidgetTapped.TappedIcon.DragDropEnabled = true;

                if (_eventArgsIconWidgetTapped.TappedIcon.ViewModel != null)
                {
                    _eventArgsIconWidgetTapped.TappedIcon.ViewModel.CanBeAddedToFavourites = true;
                    _eventArgsIconWidgetTapped.TappedIcon.ViewModel.IsTrasparent = false;
                }

                _eventArgsIconWidgetTapped?.TappedIcon?.ViewModel?.UpdateSelf();
                // Any entry with the same Model.Uid is removed before adding, so the item is never
                // listed twice and moves to the end of the selection.
                var sfToBeRemoved = _viewModel.Selection.FirstOrDefault(x => _eventArgsIconWidgetTapped?.TappedIcon?.ViewModel?.Model.Uid == x.Model.Uid);
                if (sfToBeRemoved != null)
                {
                    _viewModel.Selection.Remove(sfToBeRemoved);
                }

                _viewModel.Selection.Add(selectedSf);
            }
        }

        /// <summary>
        /// Remove: disables dragging and makes the icon transparent, marking it as not selected.
        /// </summary>
        private void Behavior_CloseButtonEvent(object sender, EventArgs e)
        {
            var iwvm = _eventArgsIconWidgetTapped?.TappedIcon;
            if (iwvm != null)
            {
                iwvm.DragDropEnabled = false;
                if (iwvm.ViewModel != null)
                {
                    iwvm.ViewModel.IsTrasparent = true;
                    iwvm.ViewModel.CanBeAddedToFavourites = false;
                }
            }

            if (_eventArgsIconWidgetTapped != null)
            {
                _eventArgsIconWidgetTapped?.TappedIcon?.ViewModel?.UpdateSelf();
                var sf = _eventArgsIconWidgetTapped?.TappedIcon?.ViewModel?.Model;
                // Matched on Id and GatewayUid together, not on Uid as in the add handler.
                var sfToBeRemoved = _viewModel.Selection.FirstOrDefault(item => item.Model.Id == sf.Id && item.Model.GatewayUid == sf.GatewayUid);
                if (sfToBeRemoved != null)
                {
                    _viewModel?.Selection?.Remove(sfToBeRemoved);
                }
            }
        }

        /// <summary>
        /// Public, and also called by the constructor. The grid receives the selected Models as its
        /// preselected elements.
        /// </summary>
        public void InitSelection(ObservableCollection<SystemFunctionDataViewModel> selection)
        {
            _viewModel.Selection = selection;
            IconWidgetsGrid.SelectedElements = _viewModel.Selection.Select(x => x.Model).ToList();

            // Appends to the starting snapshot without clearing it first.
            foreach (var item in _viewModel.Selection)
            {
                _startingElements.Add(item);
            }
        }

        #endregion

        #region OnDrop

        /// <summary>
        /// Drag ids have the form Idsf + "-" + GatewayUid, e.g. Idsf 12 and gateway "gw" give
        /// "12-gw"; the same id then locates the grid's view model to make it transparent.
        /// </summary>
        private void OnDrop(object sender, EventArgsDragAndDrop e)
        {
            EndDrag();
            var sfToBeRemoved = _viewModel.Selection.FirstOrDefault(item => item.Idsf + "-" + item.Model.GatewayUid == e.Id);
            if (sfToBeRemoved != null)
            {
                _viewModel.Selection.Remove(sfToBeRemoved);
            }
            var viewModel = IconWidgetsGrid.GetModel(e.Id);

            if (viewModel != null)
            {
                viewModel.IsTrasparent = true;
                viewModel.UpdateSelf();
            }
        }

        private void OnExitDropZone(object sender, EventArgs e)
        {
            dropZone.OnExit();
        }

        private void OnEnterDropZone(object sender, EventArgs e)
        {
            dropZone.OnEnter();
        }

        private void OnEndDrag(object sender, EventArgs e)
        {
            EndDrag();
        }

        private void EndDrag()
        {
            // The top bar comes back only when the view model's IsMts is false, and the drop zone
            // slides back up by its own height.
            TopBar.IsVisible = !_viewModel.IsMts;
            dropZone.TranslateTo(0, -dropZone.Height);
            TitleLabel.Opacity = 1;
            Suggestion1.Opacity = 1;
            dropZone.OnExit();
        }

        private void OnStartDrag(object sender, EventArgs e)
        {
            TopBar.IsVisible = false;
            // The drop zone slides down by its own height into view while the title and suggestion
            // dim to 40% opacity.
            dropZone.TranslateTo(0, dropZone.Height);
            TitleLabel.Opacity = 0.4;
            Suggestion1.Opacity = 0.4;
        }

        /// <summary>
        /// Exposes the drop zone to callers outside the page.
        /// </summary>
        public CurtainDropZone GetDropZone()
        {
            return dropZone;
        }

        #endregion

        #region OnPaintIcon

        private void OnTellMeWhatToDoPaintIcon(object sender, SKPaintSurfaceEventArgs args)
        {
            DrawIcon(args, "SS_scenario_ShowMore");
        }

        private void OnNextPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            DrawIcon(args, "SS_home_confirm");
        }

        /// <summary>
        /// Draws the localized text in white from x = 0 with its baseline at half the surface
        /// height.
        /// </summary>
        private void OnTellMeWhatToDoPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();

            using (SKPaint paintButtonText = new SKPaint
            {
                Style = SKPaintStyle.StrokeAndFill,
                IsAntialias = true,
                IsDither = true,
                TextSize = (int)(UIMeasure.MediumFontSize_Default / UIMeasure.ScaleValue),
                Color = SKColors.White
            })
            {
                canvas.DrawText(AppResources.TellMeWhatToDo, 0, info.Height / 2f, paintButtonText);
            }
        }

        private void OnBackPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            DrawIcon(args, "SS_home_close");
        }

        /// <summary>
        /// Shared by the icon surfaces: clears to transparent, moves the origin to the center and
        /// draws the named SVG in white.
        /// </summary>
        private void DrawIcon(SKPaintSurfaceEventArgs e, string path)
        {
            SKCanvas canvas = e.Surface.Canvas;
            SKColor colorTransparent = SKColors.Transparent;
            canvas.Clear(colorTransparent);
            canvas.Translate(e.Info.Width / 2f, e.Info.Height / 2f);
            using (SKPaint paintArrow = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = e.Info.Height * 0.28f,
                StrokeJoin = SKStrokeJoin.Round,
                IsAntialias = true,
                IsDither = true
            })
            {
                // Icon size is the smaller side divided by 2.5, e.g. a 100×60 surface gives
                // min(40, 24) = 24.
                var magnitudine = Math.Min(e.Info.Width / 2.5f, e.Info.Height / 2.5f);
                paintArrow.Color = SKColors.White;
                SkiaUtil.DrawSvg(canvas, paintArrow, path, paintArrow.Color, magnitudine,
                    e.Info, 0, false);
            }
        }

        #endregion
    }
}
