/*
 * Draws one icon tile with SkiaSharp from an IconWidgetViewModel and wraps it in a
 * DraggableContentView, which turns clicks into TapCmd and passes drag-and-drop events outward.
 * Two canvases paint the tile. _icon draws the shape, image or SVG, the center text, the side
 * badge and the red state border. _topTitle draws a small top title and separator lines picked by
 * the view model's UpperLayoutSelector, and a Label below the shape shows the title. The paint
 * handlers and UpdateTitle share geometry from CalculateIconRadius, _percPadd and _infoHeight;
 * each paint pass rewrites _infoHeight. Bindable-property callbacks handle ViewModel, Enabled and
 * DragDropEnabled changes, re-subscribe to the view model's Redraw event and post visual updates
 * to the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;
using MainThread = Xamarin.Essentials.MainThread;

using Comm.Common;
using Comm.Log;

using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Converters;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.Resx;

using Widgets.Common;
using Widgets.DragAndDropElements;
using Widgets.IconWidget.ViewModels;
using Widgets.SVGs;

using SkiaSharp;
using SkiaSharp.Views.Forms;
using SkiaSharp.Extended.Svg;
using Swordfish.NET.General;

namespace Widgets.IconWidget
{
    public class IconWidgetView: ByMeAbsoluteLayout, IDisposable
    {
        /// <summary>
        /// Holds _title, _icon and _centerFrame and becomes ContentIcon's content, so those three
        /// move and hide together with the draggable content.
        /// </summary>
        AbsoluteLayout _canvasesLayout;
        /// <summary>
        /// Main canvas, painted by IconPaintSurface. Init always creates it, so Dispose detaches
        /// its handler without a null check.
        /// </summary>
        public ByMeSkCanvasView _icon;
        /// <summary>
        /// Added directly to this layout, not inside ContentIcon. It stays null when Init skips the
        /// title views, so every use checks for null.
        /// </summary>
        ByMeSkCanvasView _topTitle;
        /// <summary>
        /// Dark rounded overlay holding _centerText. It starts hidden and only ShowFrame and
        /// HideFrame change its visibility.
        /// </summary>
        Frame _centerFrame;
        Label _centerText;
        /// <summary>
        /// Created together with _topTitle in Init, so it is null in the same cases. UpdateTitle
        /// then does nothing.
        /// </summary>
        Label _title;
        /// <summary>
        /// Scale that OnContentIconCanceled animates _icon back to when a drag is canceled.
        /// </summary>
        const int DEFAULT_SCALE = 1;
        /// <summary>
        /// Height of the label
        /// </summary>
        float _infoHeight = 0;
        /// <summary>
        /// Fraction of the canvas height by which every shape, image and SVG is lifted above the
        /// canvas center: 0.093 on desktop, 0.078 elsewhere. On a 200 px tall canvas outside
        /// desktop, the shape center sits 15.6 px above the middle.
        /// </summary>
        readonly float _percPadd;
        /// <summary>
        /// Alpha of the background
        /// </summary>
        float _alpha = 255f;
        /// <summary>
        /// Converted once at construction and shared by every separator-line helper.
        /// </summary>
        readonly SKColor _separatorGrayColor;

        /// <summary>
        /// StartDrag, EndDrag and Dropped are raised with this view as sender. Dispose clears them.
        /// </summary>
        public event EventHandler<EventArgs> StartDrag;
        public event EventHandler<EventArgs> EndDrag;
        public event EventHandler<EventArgsDragAndDrop> Dropped;

        /// <summary>
        /// The order of the view is the order inside the collectionview
        /// </summary>
        public int OrderView { get; set; }
        public UpperLayoutSelector UpperLayoutSelector { get; set; }

        /// <summary>
        /// Draggable content that hosts the icon canvases and handles click and drag&drop
        /// </summary>
        public DraggableContentView ContentIcon { get; set; }
        /// <summary>
        /// Dimension multiplier of the shape's padding - Es: multiplier 0.03 => padding 3% of the shape size
        /// </summary>
        public double PaddingMultiplier { get; set; }
        /// <summary>
        /// Width and Height multiplier of the text
        /// </summary>
        public double ScaleText { get; set; }
        /// <summary>
        /// Layer over the content: when it receives input, a tap shows the cloud unreachable popup
        /// </summary>
        BoxView TopLayer { get; set; }

        #region ON CHANGED BINDING

        /// <summary>
        /// Read only by DrawTopTitle, which suppresses the top title for settings and
        /// video-entryphone view models when this is true.
        /// </summary>
        public static readonly BindableProperty IsLeftItemProperty = BindableProperty.Create(
            propertyName: "IsLeftItem",
            returnType: typeof(bool),
            declaringType: typeof(IconWidgetView),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay);

        public bool IsLeftItem
        {
            get => (bool)GetValue(IsLeftItemProperty);
            set => SetValue(IsLeftItemProperty, value);
        }

        /// <summary>
        /// Tap command
        /// </summary>
        public static readonly BindableProperty TapCmdProperty = BindableProperty.Create(
            propertyName: "TapCmd",
            returnType: typeof(ICommand),
            declaringType: typeof(IconWidgetView),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Executed by OnContentIconClicked with this view as the command parameter.
        /// </summary>
        public ICommand TapCmd
        {
            get => (ICommand)GetValue(TapCmdProperty);
            set => SetValue(TapCmdProperty, value);
        }

        /// <summary>
        /// SetBindings binds this to the view model's CanBeAddedToFavourites. The registered name
        /// string differs from the CLR property name.
        /// </summary>
        public static readonly BindableProperty DragDropEnabledProperty = BindableProperty.Create(
            "DragDropEnabledProperty",
            typeof(bool),
            typeof(IconWidgetView),
            defaultValue: false,
            BindingMode.OneWay,
            propertyChanged: DragDropEnabledChanged
        );

        public bool DragDropEnabled
        {
            get => (bool)GetValue(DragDropEnabledProperty);
            set => SetValue(DragDropEnabledProperty, value);
        }

        /// <summary>
        /// Calls SetUpDragAndDrop only on a real change. The binding's first value therefore does
        /// nothing when it equals the default false.
        /// </summary>
        static void DragDropEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconWidgetView iconWidgetView = (IconWidgetView)bindable;
            bool currentDragDropEnabled = (bool)oldValue;
            bool newDragDropEnabled = (bool)newValue;

            if (newDragDropEnabled != currentDragDropEnabled)
            {
                iconWidgetView.SetUpDragAndDrop(newDragDropEnabled);
            }
        }

        /// <summary>
        /// Defaults to true, which matches the initial state Init builds: TopLayer
        /// input-transparent, full opacity, ContentIcon enabled.
        /// </summary>
        public static readonly BindableProperty EnabledProperty =
            BindableProperty.Create(
            "Enabled",
            typeof(bool),
            typeof(IconWidgetView),
            defaultValue: true,
            BindingMode.OneWay,
            propertyChanged: EnabledPropertyChanged);

        /// <summary>
        /// Each visual change is posted to the main thread, so it runs later than this callback. A
        /// disabled view drops to 40% opacity and ContentIcon is disabled. TopLayer's
        /// InputTransparent follows isEnabled, so TopLayer only accepts taps while the view is
        /// disabled.
        /// </summary>
        private static void EnabledPropertyChanged(BindableObject bindable, object oldVal, object newVal)
        {
            if (bindable is IconWidgetView view)
            {
                bool isEnabled = (bool)newVal;
                LogBroker.Instance.TraceDebug($"ICONWIDGETVIEW: enabled changed - {isEnabled}");
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (view.TopLayer != null)
                        view.TopLayer.InputTransparent = isEnabled;
                    view.Opacity = isEnabled ? 1.0 : 0.4;
                    if (view.ContentIcon != null)
                        view.ContentIcon.IsEnabled = isEnabled;
                    view.InvalidateSurface();
                });
            }
        }

        public bool Enabled
        {
            get => (bool)GetValue(EnabledProperty);
            set => SetValue(EnabledProperty, value);
        }

        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
            "ViewModel",
            typeof(IconWidgetViewModel),
            typeof(IconWidgetView),
            defaultValue: null,
            BindingMode.OneWay,
            propertyChanged: ViewModelPropertyChanged
            );

        public IconWidgetViewModel ViewModel
        {
            get => (IconWidgetViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// The order of steps matters. The old view model's Redraw is detached and the new one's
        /// attached, so only the current model can trigger repaints. The AutomationId is set only
        /// if still empty. Drag-and-drop is re-registered when a Model exists. A repaint is
        /// requested and the title label refreshed. When called from the view-model constructor
        /// before Init, ContentIcon and _title are still null. The drag-and-drop step returns early
        /// then, and the posted title update does nothing.
        /// </summary>
        static void ViewModelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            IconWidgetView iconWidgetView = (IconWidgetView)bindable;
            IconWidgetViewModel curVM = (IconWidgetViewModel)oldValue;
            IconWidgetViewModel newVM = (IconWidgetViewModel)newValue;

            // Unregister old ViewModel
            if (curVM != null)
            {
                curVM.Redraw -= iconWidgetView.Redraw;
            }

            // Register new ViewModel
            if (newVM != null)
            {
                newVM.Redraw += iconWidgetView.Redraw;
            }

            iconWidgetView.SetAutomationId();

            if (iconWidgetView.ViewModel?.Model != null)
            {
                iconWidgetView.UpdateContentIconWithNewViewModel();
            }

            // Redraw

            iconWidgetView.Redraw(iconWidgetView, EventArgs.Empty);

            // Update title

            iconWidgetView.UpdateTitle(newVM?.Title);
        }

        /// <summary>
        /// Posts the update to the main thread and also repositions the label. Its top margin is
        /// the scaled icon radius minus the shape lift plus a text padding, so the text starts just
        /// under the shape.
        /// </summary>
        public void UpdateTitle(string title)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // _title is null when Init skipped it for ambient views or after Dispose.
                if (_title == null)
                {
                    return;
                }

                // Wraps the text in the Unicode right-to-left embedding and
                // pop-directional-formatting marks so the label lays it out right to left.
                if (Languages.CurrentLanguage.TextInfo.IsRightToLeft)
                {
                    title = "\u202B" + title + "\u202C";
                }

                _title.Text = title;
                float textPadding = (float)(UIMeasure.DynamicCellHeight * PaddingMultiplier);
                // Example: DynamicCellHeight 100, PaddingMultiplier 0.03, desktop radius 28,
                // ScaleValue 1 and _percPadd 0.093 give textPadding 3 and a top margin of 28 − 9.3
                // + 3 = 21.7.
                double height = CalculateIconRadius() * UIMeasure.ScaleValue - UIMeasure.DynamicCellHeight * _percPadd + textPadding;
                _title.Margin = new Thickness(textPadding, height, textPadding, 0);
            });
        }

        /// <summary>
        /// Handler for the view model's Redraw event, attached and detached in
        /// ViewModelPropertyChanged and detached again in Dispose.
        /// </summary>
        void Redraw(object sender, EventArgs e)
        {
            InvalidateSurface();
        }

        /// <summary>
        /// The change callback forwards the value to ContentIcon.IsListElement.
        /// </summary>
        public static readonly BindableProperty IsListElementProperty = BindableProperty.Create(
            propertyName: "IsListElement",
            returnType: typeof(bool),
            declaringType: typeof(IconWidgetView),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIsListElementChanged);

        public static BindableProperty BackgroundColorCellProperty = BindableProperty.Create(
                    propertyName: "BackgroundColorCell",
                    returnType: typeof(Xamarin.Forms.Color),
                    declaringType: typeof(IconWidgetView),
                    defaultValue: null,
                        defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Needs ContentIcon to exist, so the value must not change before Init runs or after
        /// Dispose.
        /// </summary>
        private static void OnIsListElementChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as IconWidgetView).ContentIcon.IsListElement = (bool)newValue;
        }

        /// <summary>
        /// The setter also writes ContentIcon directly. That covers setting the same value again,
        /// which raises no change callback.
        /// </summary>
        public bool IsListElement
        {
            get => (bool)GetValue(IsListElementProperty);
            set
            {
                SetValue(IsListElementProperty, value);
                ContentIcon.IsListElement = value;
            }
        }

        public Xamarin.Forms.Color BackgroundColorCell
        {
            get => (Xamarin.Forms.Color)GetValue(BackgroundColorCellProperty);
            set
            {
                SetValue(BackgroundColorCellProperty, value);
            }
        }

        /// <summary>
        /// Guard used only by OnContentIconClicked. It is separate from the Enabled bindable
        /// property.
        /// </summary>
        bool _isEnabled = true;

        #endregion

        #region CTORs

        /// <summary>
        /// Sets no bindings. ViewModel is still null during Init, so both title views are created.
        /// </summary>
        public IconWidgetView()
        {
            _percPadd = UIMeasure.DeviceType == DeviceType.Desktop ? 0.093f : 0.078f;
            _separatorGrayColor = UIHelper.SeparatorGray.ToSKColor();
            Init();
        }

        public IconWidgetView(IconWidgetViewModel viewModel)
        {
            _percPadd = UIMeasure.DeviceType == DeviceType.Desktop ? 0.093f : 0.078f;
            _separatorGrayColor = UIHelper.SeparatorGray.ToSKColor();
            // ViewModel must be set before Init, because Init reads the ambient flags to decide on
            // the title views and GetTextHeightPadding for the center frame margin.
            ViewModel = viewModel;
            Init();
            // Must follow Init, because SetBindings binds _centerText, which Init creates.
            SetBindings();
        }

        #endregion

        #region HELPERs

        /// <summary>
        /// The binding paths resolve against BindingContext, which is set last to ViewModel.
        /// TapCmd, Enabled, CanBeAddedToFavourites and Title are read from the view model. The
        /// Enabled and DragDropEnabled callbacks fire only when the bound value differs from the
        /// current one.
        /// </summary>
        public void SetBindings()
        {
            // Tap Command
            SetBinding(TapCmdProperty, new Binding("TapCmd"));
            // Enabled
            SetBinding(EnabledProperty, new Binding("Enabled"));
            // DragDropEnabled
            SetBinding(DragDropEnabledProperty, new Binding("CanBeAddedToFavourites"));

            // Icon Text
            _centerText.SetBinding(Label.TextProperty, new Binding("Title", BindingMode.OneWay, new RtlConverter()));

            // Binding Context
            BindingContext = ViewModel;
        }

        /// <summary>
        /// Builds the view tree. _topTitle goes in first, then TopLayer (unless the device type is
        /// mts), then ContentIcon. Later children lie above earlier ones. ContentIcon holds
        /// _canvasesLayout with _title, _icon and _centerFrame in that order.
        /// </summary>
        void Init()
        {
            PaddingMultiplier = 0.03;
            ScaleText = 1;

            // Page Layout
            this.VerticalOptions = LayoutOptions.FillAndExpand;
            this.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.BackgroundColor = Xamarin.Forms.Color.Transparent;

            _canvasesLayout = new ByMeAbsoluteLayout();
            AbsoluteLayout.SetLayoutBounds(_canvasesLayout, new Rectangle(0.5, 0.5, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_canvasesLayout, AbsoluteLayoutFlags.All);

            // Title views are skipped only when a view model exists and both IsAmbientViewOption
            // and IsAmbientViewExplore are true. With no view model they are always created.
            if (ViewModel == null || (ViewModel?.IsAmbientViewOption == false || ViewModel?.IsAmbientViewExplore == false))
            {
                _topTitle = new ByMeSkCanvasView();
                _topTitle.PaintSurface += TopTitleAndAggregator_PaintSurface;
                _topTitle.BackgroundColor = Xamarin.Forms.Color.Transparent;
                AbsoluteLayout.SetLayoutBounds(_topTitle, new Rectangle(0.5, 0.5, 1, 1));
                AbsoluteLayout.SetLayoutFlags(_topTitle, AbsoluteLayoutFlags.All);
                Children.Add(_topTitle);
                // Used as a 5 px right padding on desktop and 0 elsewhere.
                int margin = UIMeasure.DeviceType == DeviceType.Desktop ? 5 : 0;
                _title = new Label
                {
                    TextColor = Xamarin.Forms.Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Start,
                    FontSize = UIMeasure.SmallFontSize_Default,
                    MaxLines = 2,
                    LineHeight = DeviceInfoMobile.IsIOS ? 1 : 0.9f,
                    Padding = new Thickness(0, -2, margin, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // Proportional bounds give full width and the bottom half of the layout.
                // UpdateTitle's top margin then sets the exact vertical start.
                AbsoluteLayout.SetLayoutBounds(_title, new Rectangle(1, 1, 1, 0.5));
                AbsoluteLayout.SetLayoutFlags(_title, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
                _canvasesLayout.Children.Add(_title);
            }
            // Added after _title so the shape canvas lies above the title label.
            _icon = new ByMeSkCanvasView();
            _icon.PaintSurface += IconPaintSurface;
            _icon.BackgroundColor = Xamarin.Forms.Color.Transparent;
            AbsoluteLayout.SetLayoutBounds(_icon, new Rectangle(0.5, 0.5, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_icon, AbsoluteLayoutFlags.All);
            _canvasesLayout.Children.Add(_icon);

            // Centered frame, hidden by default
            // It has black with opacity effect and frame text
            _centerFrame = new Frame
            {
                CornerRadius = 8,
                BackgroundColor = Xamarin.Forms.Color.FromRgba(0, 0, 0, 0.8),
                HasShadow = true,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, ViewModel?.GetTextHeightPadding((float)UIMeasure.DynamicCellHeight, (float)UIMeasure.SmallFontSize_Default) ?? 0, 0, 0),
                Padding = new Thickness(0),
            };
            // Its text comes from the Title binding, passed through RtlConverter, in SetBindings.
            // The surrounding frame takes its top margin from the view model and uses 0 when there
            // is none.
            _centerText = new Label
            {
                TextColor = Xamarin.Forms.Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = UIMeasure.SmallFontSize_Default,
                MaxLines = 2,
                LineHeight = 0.9f,
                Margin = new Thickness(0),
                Padding = new Thickness(15, UIMeasure.SmallFontSize_Default / 2),
            };
            _centerFrame.Content = _centerText;
                        
            // Width and height of -1 let the frame size itself to its text. Only X and Y are
            // proportional, which centers it.
            AbsoluteLayout.SetLayoutBounds(_centerFrame, new Rectangle(0.5, 0.5, -1, -1));
            AbsoluteLayout.SetLayoutFlags(_centerFrame, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional);
            _canvasesLayout.Children.Add(_centerFrame);

            // The handlers attached here are the same ones Dispose detaches. Keep both lists in
            // step when adding events.
            ContentIcon = new DraggableContentView("IconWidgetView");
            ContentIcon.StartDrag += OnStartDrag;
            ContentIcon.EndDrag += OnEndDrag;
            ContentIcon.Dropped += OnDrop;
            ContentIcon.Canceled += OnContentIconCanceled;
            ContentIcon.OnClick += OnContentIconClicked;

            AbsoluteLayout.SetLayoutBounds(ContentIcon, new Rectangle(0.5, 0.5, 1, 1));
            AbsoluteLayout.SetLayoutFlags(ContentIcon, AbsoluteLayoutFlags.All);

            // TopLayer exists only when the device type is not mts. Its tap command checks the
            // same condition again before showing the popup.
            if (!UIMeasure.DeviceType.IsMts())
            {
                CreateTopLayer();
                Children.Add(TopLayer);
            }
            // Putting the canvases inside ContentIcon lets drag hide and move them as one unit.
            ContentIcon.Content = _canvasesLayout;
            Children.Add(ContentIcon);
            SetAutomationId();
        }

        /// <summary>
        /// Starts input-transparent to match the default Enabled value of true.
        /// EnabledPropertyChanged switches it afterwards.
        /// </summary>
        void CreateTopLayer()
        {
            TopLayer = new BoxView()
            {
                InputTransparent = true,
            };
            TopLayer.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(_ =>
                {
                    if (!UIMeasure.DeviceType.IsMts())
                        Common.Utils.ShowCloudUnreachablePopup();
                }),
            });
            AbsoluteLayout.SetLayoutBounds(TopLayer, new Rectangle(0.5, 0.5, 1, 1));
            AbsoluteLayout.SetLayoutFlags(TopLayer, AbsoluteLayoutFlags.All);
        }

        public void HideFrame()
        {
            _centerFrame.IsVisible = false;
        }

        public void ShowFrame()
        {
            _centerFrame.IsVisible = true;
        }

        /// <summary>
        /// Posts to the main thread and repaints both canvases. It refreshes the title label only
        /// when a view model exists and both ambient flags are false, because a null ViewModel
        /// makes each comparison with false fail.
        /// </summary>
        public void InvalidateSurface()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _topTitle?.InvalidateSurface();
                _icon?.InvalidateSurface();
                if (ViewModel?.IsAmbientViewOption == false)
                {
                    if (ViewModel?.IsAmbientViewExplore == false)
                    {
                        UpdateTitle(ViewModel?.Title);
                    }
                }
            });
        }

        /// <summary>
        /// Stores the flag on ContentIcon first. Disabling removes the registration. Enabling
        /// re-registers only when a Model exists; otherwise only the flag changes.
        /// </summary>
        void SetUpDragAndDrop(bool enable)
        {
            ContentIcon.EnableClickAndDragAndDrop = enable;
            if (!enable)
            {
                ContentIcon.RemoveDragAndDrop();
                return;
            }

            if (ViewModel?.Model != null)
            {
                UpdateContentIconWithNewViewModel();
            }
        }

        /// <summary>
        /// Registers ContentIcon as a drop zone with a key taken from the model type, and makes it
        /// draggable when DragDropEnabled is true. ViewModel must be non-null. ContentIcon may be
        /// null, which happens before Init.
        /// </summary>
        void UpdateContentIconWithNewViewModel()
        {
            if (ContentIcon == null)
            {
                return;
            }

            // Aggregators are matched before the category switch, so their key is the aggregator
            // category whatever ViewModel.Category says.
            if (ViewModel.Model is AggregatorModel aggregator)
            {
                ContentIcon.SetUpDragAndDrop($"{aggregator.AggregatorCategory}", ViewModel.Id.ToString(), aggregator.Category, isDropZone: true, isDraggable: DragDropEnabled);
            }
            else
            {
                switch (ViewModel.Category)
                {
                    case ItemsCategory.SmartAmbient:

                        if (ViewModel.Model is AmbientDataModel ambient)
                        {
                            ContentIcon.SetUpDragAndDrop($"{ambient.IdAmbient}", ViewModel.Id.ToString(), ambient.Category, isDropZone: true, isDraggable: DragDropEnabled);
                        }
                        break;

                    case ItemsCategory.Scenery:

                        if (ViewModel.Model is SceneryData scene)
                        {
                            ContentIcon.SetUpDragAndDrop($"{scene.Idsf}", ViewModel.Id.ToString(), scene.Category, isDropZone: true, isDraggable: DragDropEnabled);
                        }
                        break;

                    default:

                        if (ViewModel.Category.IsVideoEntryPhone())
                        {
                            if (ViewModel.Model is SfDataVideoEntryphone videoEntryphone)
                            {
                                ContentIcon.SetUpDragAndDrop($"{videoEntryphone.Idsf}", ViewModel.Id.ToString(), videoEntryphone.Category, isDropZone: true, isDraggable: DragDropEnabled);
                            }
                        }
                        else
                        {
                            // Here the Model must implement IPlantObject. The key joins its Id and
                            // GatewayUid, for example Id 12 and gateway "gw1" give "12-gw1".
                            ContentIcon.SetUpDragAndDrop($"{(ViewModel.Model as IPlantObject).Id}-{(ViewModel.Model as IPlantObject).GatewayUid}", ViewModel.Id.ToString(), (ViewModel.Model as IPlantObject).Category, isDropZone: true, isDraggable: DragDropEnabled);
                        }
                        break;

                }
            }
        }
        #endregion HELPERs

        #region IDisposable

        /// <summary>
        /// Call once. It needs ContentIcon and ViewModel to be non-null, and leaves them
        /// null. Setting ViewModel to null re-enters ViewModelPropertyChanged. That posts a redraw,
        /// but _icon and _topTitle are null by the time it runs, so it is a no-op.
        /// </summary>
        public void Dispose()
        {
            ContentIcon.StartDrag -= OnStartDrag;
            ContentIcon.EndDrag -= OnEndDrag;
            ContentIcon.Dropped -= OnDrop;
            ContentIcon.Canceled -= OnContentIconCanceled;
            ContentIcon.OnClick -= OnContentIconClicked;

            // The canvases are detached from their parent before the reference is dropped and
            // ContentIcon's content cleared.
            _canvasesLayout.Children.Clear();

            _canvasesLayout = null;

            ContentIcon.Content = null;
            ContentIcon = null;

            // Detached explicitly before ViewModel is set to null. The property callback detaches
            // the old model again, which has no further effect.
            ViewModel.Redraw -= Redraw;

            ViewModel.TryDispose();
            ViewModel = null;

            this.GestureRecognizers.Clear();

            if (_topTitle != null)
                _topTitle.PaintSurface -= TopTitleAndAggregator_PaintSurface;
            // _icon always exists after Init, unlike _topTitle, so it needs no null check.
            _icon.PaintSurface -= IconPaintSurface;

            Children.Clear();

            _topTitle = null;
            _icon = null;
            _title = null;
            _centerFrame = null;
            _centerText = null;

            // Dropping the event delegates releases outside subscribers that were never detached.
            StartDrag = null;
            EndDrag = null;
            Dropped = null;
        }

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Animates _icon back to DEFAULT_SCALE over 10 ms after a canceled drag.
        /// </summary>
        async void OnContentIconCanceled(object sender, EventArgs args)
        {
            await _icon.ScaleTo(DEFAULT_SCALE, 10);
        }

        /// <summary>
        /// _isEnabled is cleared while TapCmd runs, so a click that arrives during a synchronous
        /// Execute is ignored. It is restored afterwards, so later clicks work again.
        /// </summary>
        void OnContentIconClicked(object sender, EventArgs e)
        {
            if (_isEnabled)
            {
                // Logs the title text on every accepted click.
                LogBroker.Instance.TraceInfo("Performance validation - " + _title?.Text);
                _isEnabled = false;
                TapCmd?.Execute(this);
                _isEnabled = true;
            }
        }

        /// <summary>
        /// Paints only when a view model exists and both ambient flags are false. It clears the
        /// canvas and moves the origin to the center. It picks a device-specific text size and
        /// refreshes the view model's State and, for some categories, its Shape. It then passes a
        /// device-specific width, height and right padding to DrawTopTitle.
        /// </summary>
        void TopTitleAndAggregator_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            if (ViewModel?.IsAmbientViewOption == false && !ViewModel.IsAmbientViewExplore)
            {
                SKCanvas canvas = e.Surface.Canvas;
                SKColor clearColor = SKColors.Transparent;
                canvas.Clear(clearColor);

                SKImageInfo info = e.Info;
                ByMeSkCanvasView sKCanvasViewSender = (ByMeSkCanvasView)sender;

                // After this call (0,0) is the canvas center and negative y points up. Every
                // helper below draws in these coordinates.
                canvas.Translate(info.Width / 2f, info.Height / 2f);

                // Icon effective width on caller view
                double proportion = info.Height / sKCanvasViewSender.Height;

                using (SKPaint paint = new SKPaint())
                {
                    paint.Style = ViewModel.IsFilled ? SKPaintStyle.Fill : SKPaintStyle.Stroke;
                    paint.StrokeWidth = 3;
                    paint.StrokeJoin = SKStrokeJoin.Round;
                    paint.Color = ViewModel.BackgroundColor;
                    paint.IsAntialias = true;
                    paint.IsDither = true;

                    // Title Font Size
                    switch (UIMeasure.DeviceType)
                    {
                        case DeviceType.Desktop:
                            // Desktop divides by ScaleValue. Mobile, iPad and tablet multiply by
                            // pixels per view unit. Example: a 300 px canvas in a 100-unit view
                            // gives proportion 3, so a size of 10 becomes 30. The int cast drops
                            // any fraction, so 10.8 becomes 10.
                            paint.TextSize = (float)(int)(UIMeasure.MicroFontSize_Default / UIMeasure.ScaleValue);
                            break;
                        case DeviceType.mobile:
                        case DeviceType.IPad:
                        case DeviceType.Tablet:
                            paint.TextSize = (float)(int)(UIMeasure.MicroFontSize_Default * proportion);
                            break;
                        default:
                            paint.TextSize = (float)(int)UIMeasure.MicroFontSize_Default;
                            break;
                    }

                    // Both paint handlers write this field, and the last paint pass wins. Every
                    // shape offset reads it.
                    _infoHeight = info.Height;

                    if (ViewModel.Model != null)
                    {
                        // State is recomputed from the Model on every paint, so the border and
                        // text colours follow the latest model values.
                        ViewModel.State = ViewModel.SetState(ViewModel.Model);
                        paint.Color = ViewModel.BackgroundColor;
                    }

                    // Transparent Icon - Color of the border
                    if (ViewModel.IsTrasparent)
                    {
                        // Transparent icons draw the top title in white. Selected ones are also
                        // filled.
                        paint.Style = ViewModel.IsSelected ? SKPaintStyle.StrokeAndFill : SKPaintStyle.Stroke;
                        paint.Color = SKColors.White;
                    }

                    // String text 
                    string text = ViewModel.TopTitle;


                    // Check for Moka/Carpet valves/actuators or Advanced Actuators - We have to imitate a shape (square) for Shape value
                    if (ViewModel.Category == ItemsCategory.ValveRoll
                        || (int)ViewModel.Category == 150) // 150 Is ADVANCED ACTUATOR
                    {
                        ViewModel.Shape = ViewModel.SetShape();
                    }

                    // Only the Last and LastFirtsRow layouts use the height, as the length of
                    // their vertical separator. The right padding is 5 on desktop and tablet and 0
                    // elsewhere.
                    switch (UIMeasure.DeviceType)
                    {
                        case DeviceType.Desktop:
                            DrawTopTitle(canvas, paint, text,
                                CalculateIconRadius(),
                                ViewModel.TopTitlePadding,
                                e.Info.Width,
                                94f,
                                5f);
                            break;
                        case DeviceType.mts7:
                        case DeviceType.mts10:
                            DrawTopTitle(canvas, paint, text,
                            CalculateIconRadius(),
                            ViewModel.TopTitlePadding,
                            e.Info.Width,
                            102f,
                            0f);
                            break;
                        case DeviceType.Tablet:
                            DrawTopTitle(canvas, paint, text,
                            CalculateIconRadius(),
                            ViewModel.TopTitlePadding,
                            e.Info.Width,
                            e.Info.Height,
                            5f);
                            break;
                        default:
                            DrawTopTitle(canvas, paint, text,
                            CalculateIconRadius(),
                            ViewModel.TopTitlePadding,
                            e.Info.Width,
                            e.Info.Height,
                            0f);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draw order: clear, center the origin, size the text, refresh Shape and State, then the
        /// shape background. After that exactly one of application icon, image bytes or SVG is
        /// drawn, then center text, side badge and, last, the red state border on top.
        /// </summary>
        protected virtual void IconPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;
            SKColor clearColor = SKColors.Transparent;
            canvas.Clear(clearColor);

            SKImageInfo info = e.Info;
            ByMeSkCanvasView sKCanvasViewSender = (ByMeSkCanvasView)sender;

            // Icon effective width on caller view
            double proportion = info.Height / sKCanvasViewSender.Height;

            // Translate the center of the canvas at view center
            canvas.Translate(info.Width / 2f, info.Height / 2f);

            // The canvas is cleared before this early return, so a tile without a view model shows
            // as transparent.
            if (ViewModel == null)
            {
                return;
            }

            using (SKPaint paint = new SKPaint())
            {
                paint.Style = ViewModel.IsFilled ? SKPaintStyle.Fill : SKPaintStyle.Stroke;
                paint.StrokeWidth = 3;
                paint.StrokeJoin = SKStrokeJoin.Round;
                paint.Color = ViewModel.BackgroundColor;
                paint.IsAntialias = true;
                paint.IsDither = true;
                paint.TextAlign = SKTextAlign.Center;

                // TEXT SIZE

                if (UIMeasure.DeviceType == DeviceType.mobile)
                {
                    // Mobile scales the font by pixels per view unit. Every other device divides
                    // by ScaleValue, as the top title does on desktop.
                    paint.TextSize = (float)(int)(UIMeasure.SmallFontSize_Default * proportion);
                }
                else
                {
                    paint.TextSize = (float)(int)(UIMeasure.SmallFontSize_Default / UIMeasure.ScaleValue);
                }

                _infoHeight = info.Height;

                // Check for Moka/Carpet valves/actuators or Advanced Actuators - We have to imitate a shape (square) for Shape value
                if (ViewModel.Category == ItemsCategory.ValveRoll
                        || (int)ViewModel.Category == 150) // 150 Is ADVANCED ACTUATOR
                {
                    ViewModel.Shape = ViewModel.SetShape();
                }

                // Computed after SetShape because on desktop the radius depends on whether the
                // shape is a hexagon.
                float radius = CalculateIconRadius();

                // Border of Icon
                if (ViewModel.IsTrasparent)
                {
                    paint.Style = SKPaintStyle.Stroke;
                    // Transparent icons draw only an outline, in BorderColor when one is set and
                    // white otherwise.
                    paint.Color = IsBorderColorSet() ? ViewModel.BorderColor : SKColors.White;
                }

                // Transparent Icon in TileIconWidget - Background
                if (ViewModel.IsTrasparent && ViewModel.IsSelected)
                {
                    paint.Style = SKPaintStyle.StrokeAndFill;
                }


                /// STATE
                if (ViewModel.Model != null)
                {
                    ViewModel.State = ViewModel.SetState(ViewModel.Model);
                }
                // When the view model carries an application icon, the background shape is skipped
                // and the image is stretched over the shape's square.
                bool hasApplicationUri = ViewModel is HomeItemViewModel homeItemViewModel && homeItemViewModel.ApplicationIcon != null;

                /// DRAW BACKGROUND
                if (!hasApplicationUri)
                {
                    DrawBackground(ViewModel.Shape, canvas, paint, radius, e.Info);
                }

                // Application Icon Uri
                if (hasApplicationUri)
                {
                    DrawApplicationIcon(canvas, paint, ((HomeItemViewModel)ViewModel).ApplicationIcon, radius);
                }
                // Image bytes have absolute precedence on BitmapPath and SvgName
                else if (ViewModel.ImgSource != null)
                {
                    // Image bytes are decoded on every paint and drawn at natural pixel size from
                    // the top-left corner of the shape's square.
                    DrawImage(canvas, paint, ViewModel.ImgSource, radius);
                }
                // With a bitmap path set, the svg is drawn in black
                else if (!string.IsNullOrEmpty(ViewModel.BitmapPath))
                {
                    // BitmapPath only picks the black colour. The picture drawn is still SvgName.
                    DrawSvg(canvas, paint, ViewModel.SvgName, SKColors.Black, radius, info);
                }
                // For Transparent IconWidgets icons with SELECTED FLAG set TRUE, requires Black icon
                else if (ViewModel.IsTrasparent && ViewModel.IsSelected)
                {
                    DrawSvg(canvas, paint, ViewModel.SvgName, SKColors.Black, radius, info);
                }
                // Draw Icon
                else
                {
                    // The usual case: SvgName tinted with the view model's SvgColor.
                    DrawSvg(canvas, paint, ViewModel.SvgName, ViewModel.SvgColor, radius, info);
                }

                // Draw center text Icon
                if (!string.IsNullOrEmpty(ViewModel?.Text))
                {
                    // DrawCenterText sets its own typeface and colour filter on this paint, so it
                    // must run after the icon drawing that shares the paint.
                    DrawCenterText(e.Info, canvas, paint);
                }

                /// SIDE ICON
                if (ViewModel.ShowSideIcon)
                {
                    // The badge uses its own paint, so the colour filters set above do not reach
                    // it.
                    DrawSideIcon(canvas, radius);
                }
            }

            // Draw Red Translucent Border
            if (ViewModel.State == IconWidgetState.RedBorderActiveIcon)
            {
                // Black border around Red Icon
                using (SKPaint blackPaint = new SKPaint())
                {
                    // A 6 px black stroke under a 3 px red stroke on the same outline leaves 1.5
                    // px of black showing on each side of the red. DrawCircle, DrawSquare and
                    // DrawHexagon keep these colours, changing only alpha, as long as the icon is
                    // not transparent.
                    float blackRadius = CalculateIconRadius();
                    blackPaint.Style = SKPaintStyle.Stroke;
                    blackPaint.Color = SKColors.Black;
                    blackPaint.StrokeWidth = 6;
                    blackPaint.StrokeJoin = SKStrokeJoin.Round;
                    blackPaint.IsAntialias = true;
                    blackPaint.IsDither = true;

                    DrawBackground(ViewModel.Shape, canvas, blackPaint, blackRadius, e.Info);
                }

                // Actual Red Border Around Icon
                using (SKPaint redPaint = new SKPaint())
                {
                    float borderRadius = CalculateIconRadius();
                    redPaint.Style = SKPaintStyle.Stroke;
                    redPaint.Color = ViewModel.BorderColor;
                    redPaint.StrokeWidth = 3;
                    redPaint.StrokeJoin = SKStrokeJoin.Round;
                    redPaint.IsAntialias = true;
                    redPaint.IsDither = true;

                    DrawBackground(ViewModel.Shape, canvas, redPaint, borderRadius, e.Info);
                }
            }
        }

        /// <summary>
        /// The text turns black only for a filled, selected icon whose paint is currently pure
        /// white, so it stays readable on the white fill. Otherwise it is white. SrcATop replaces
        /// any filter set earlier.
        /// </summary>
        void ChangeCenterTextColor(SKPaint paint)
        {
            SKColor color = ViewModel.IsFilled && ViewModel.IsSelected && paint.Color == SKColors.White
                ? SKColors.Black
                : SKColors.White;
            paint.ColorFilter = SKColorFilter.CreateBlendMode(color, SKBlendMode.SrcATop);
        }

        /// <summary>
        /// Any BorderColor other than fully transparent counts as set.
        /// </summary>
        bool IsBorderColorSet()
        {
            return !ViewModel.BorderColor.Equals(Xamarin.Forms.Color.Transparent.ToSKColor());
        }

        /// <summary>
        /// Tablet, iPad and the default case scale with the device width. Desktop and mts use fixed
        /// values. Example: a default device 400 wide at ScaleValue 1 gives 0.0665 × 400 = 26.6. A
        /// tablet 1000 wide at ScaleValue 2 gives 17.6. Desktop hexagons get 29.5 instead of 28.
        /// </summary>
        float CalculateIconRadius()
        {
            float radius;
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.Tablet:
                    radius = (float)((0.0352f) * UIMeasure.DeviceWidth / UIMeasure.ScaleValue);
                    break;
                case DeviceType.IPad:
                    radius = (float)((0.0281f) * UIMeasure.DeviceWidth / UIMeasure.ScaleValue);
                    break;
                case DeviceType.Desktop:
                    if (ViewModel?.Shape == IconWidgetShape.Hexagon)
                    {
                        radius = 29.5f;
                    }
                    else
                    {
                        radius = 28f;
                    }
                    break;
                case DeviceType.mts7:
                case DeviceType.mts10:
                    radius = 34f;
                    break;
                default:
                    radius = (float)((0.0665f) * UIMeasure.DeviceWidth / UIMeasure.ScaleValue);
                    break;
            }
            return radius;
        }

        void DrawImage(SKCanvas canvas, SKPaint paint, byte[] image, float radius)
        {
            SKImage skImage = SKImage.FromEncodedData(image);
            SKPoint point1 = new SKPoint(-radius, -radius - _infoHeight * _percPadd);
            canvas.DrawImage(skImage, point1, paint);
        }
        /// <summary>
        /// Fills the 2r square lifted by the same offset as the shapes.
        /// </summary>
        void DrawApplicationIcon(SKCanvas canvas, SKPaint paint, SKImage skImage, float radius)
        {
            float left = -radius;
            float top = -radius - _infoHeight * _percPadd;
            float right = radius;
            float bottom = radius - _infoHeight * _percPadd;
            SKRect rect = new SKRect(left, top, right, bottom);
            canvas.DrawImage(skImage, rect, paint);
        }

        /// <summary>
        /// Unlisted shapes draw nothing. RoundedSquare uses the paint colour as given, while the
        /// other three first set a colour with _alpha.
        /// </summary>
        void DrawBackground(IconWidgetShape shape, SKCanvas canvas, SKPaint paint, float radius, SKImageInfo info)
        {
            switch (shape)
            {
                default:
                    break;
                case IconWidgetShape.RoundedSquare:
                    DrawRoundedSquare(canvas, paint, radius);
                    break;
                case IconWidgetShape.Circle:
                    // Circle
                    DrawCircle(canvas, paint, radius, info);
                    break;
                case IconWidgetShape.Square:
                    // Square
                    DrawSquare(canvas, paint, radius);
                    break;
                case IconWidgetShape.Hexagon:
                    // Hexagon
                    DrawHexagon(canvas, paint, radius);
                    break;
            }
        }

        /// <summary>
        /// Chooses the fill colour: border or white for transparent icons, the current paint colour
        /// for the red-border state, BackgroundColor otherwise, each with alpha _alpha. Any
        /// exception while choosing leaves the paint colour unchanged. The circle is centered at
        /// (0, −_infoHeight × _percPadd).
        /// </summary>
        void DrawCircle(SKCanvas canvas, SKPaint paint, float radius, SKImageInfo info)
        {
            try
            {
                if (ViewModel.IsTrasparent)
                {
                    paint.Color = IsBorderColorSet()
                        ? ViewModel.BorderColor.WithAlpha(Convert.ToByte(_alpha))
                        : SKColors.White.WithAlpha(Convert.ToByte(_alpha));
                }
                else if (ViewModel.IsTrasparent && ViewModel.IsSelected)
                {
                    paint.Color = IsBorderColorSet()
                        ? ViewModel.BorderColor.WithAlpha(Convert.ToByte(_alpha))
                        : SKColors.White.WithAlpha(Convert.ToByte(_alpha));
                }
                else if (ViewModel.State == IconWidgetState.RedBorderActiveIcon)
                {
                    paint.Color = paint.Color.WithAlpha(Convert.ToByte(_alpha));
                }
                else
                {
                    paint.Color = ViewModel.BackgroundColor.WithAlpha(Convert.ToByte(_alpha));
                }
            }
            catch (Exception)
            {
            }

            canvas.DrawCircle(0, -_infoHeight * _percPadd, radius, paint);
        }


        /// <summary>
        /// Same colour rules as DrawCircle. The corner radius is 8, against 15 in
        /// DrawRoundedSquare.
        /// </summary>
        void DrawSquare(SKCanvas canvas, SKPaint paint, float radius)
        {
            // Background opacity
            try
            {
                if (ViewModel.IsTrasparent)
                {
                    paint.Color = IsBorderColorSet()
                        ? ViewModel.BorderColor.WithAlpha(Convert.ToByte(_alpha))
                        : SKColors.White.WithAlpha(Convert.ToByte(_alpha));
                }
                else if (ViewModel.IsTrasparent && ViewModel.IsSelected)
                {
                    paint.Color = IsBorderColorSet()
                        ? ViewModel.BorderColor.WithAlpha(Convert.ToByte(_alpha))
                        : SKColors.White.WithAlpha(Convert.ToByte(_alpha));
                }
                else if (ViewModel.State == IconWidgetState.RedBorderActiveIcon)
                {
                    paint.Color = paint.Color.WithAlpha(Convert.ToByte(_alpha));
                }
                else
                {
                    paint.Color = ViewModel.BackgroundColor.WithAlpha(Convert.ToByte(_alpha));
                }
            }
            catch (Exception)
            {
            }

            float left = -radius;
            float top = -radius - _infoHeight * _percPadd;
            float right = radius;
            float bottom = radius - _infoHeight * _percPadd;
            SKRect rect = new SKRect(left, top, right, bottom);
            canvas.DrawRoundRect(rect, 8, 8, paint);
        }

        /// <summary>
        /// Draws a small filled circle on the shape's right edge, x = radius, with its center 0.13
        /// × radius below the shape center. It then tints the loaded SVG white inside it. Example:
        /// radius 28 and a lift of 15.6 put the center at (28, −11.96) with a badge radius of
        /// 12.32. Nothing beyond the circle is drawn if the SVG fails to load.
        /// </summary>
        void DrawSideIcon(SKCanvas canvas, float radius)
        {
            using (SKPaint paint = new SKPaint())
            {
                float halfRadius = radius;
                float canvasYPositionAdapter = radius - _infoHeight * _percPadd;

                paint.Style = SKPaintStyle.Fill;
                paint.Color = UIHelper.SideIconColor.ToSKColor();
                paint.IsAntialias = true;
                paint.IsDither = true;
                float backgroundCircleRadius = radius * 0.44f; // Background circle radius

                // Background circle
                canvas.DrawCircle(halfRadius, canvasYPositionAdapter - radius * 0.87f, backgroundCircleRadius, paint);

                // Svg image scaled based on backgroundCircleRadius

                SKSvg svg = SvgLoader.Instance.Load("Bg_webview", false);
                if (svg == null)
                {
                    return;
                }

                paint.ColorFilter = SKColorFilter.CreateBlendMode(SKColors.White, SKBlendMode.SrcIn);
                float max = Math.Max(svg.Picture.CullRect.Width, svg.Picture.CullRect.Height);
                // The picture is scaled so its longer side equals the badge radius. Its top-left
                // is then placed half that radius up and left of the badge center.
                float ratio = backgroundCircleRadius / max;

                var matrix = SKMatrix.MakeScale(ratio, ratio);
                matrix.TransX = halfRadius - (backgroundCircleRadius / 2);
                matrix.TransY = canvasYPositionAdapter - radius * 0.87f - (backgroundCircleRadius / 2);
                canvas.DrawPicture(svg.Picture, ref matrix, paint);
            }
        }

        /// <summary>
        /// Same colour rules as DrawCircle. Builds a hexagon with a vertex at the top and rounds
        /// every corner with a 10 px tangent arc.
        /// </summary>
        void DrawHexagon(SKCanvas canvas, SKPaint paint, float radius)
        {
            try
            {
                if (ViewModel.IsTrasparent)
                {
                    paint.Color = IsBorderColorSet()
                        ? ViewModel.BorderColor.WithAlpha(Convert.ToByte(_alpha))
                        : SKColors.White.WithAlpha(Convert.ToByte(_alpha));
                }
                else if (ViewModel.IsTrasparent && ViewModel.IsSelected)
                {
                    paint.Color = IsBorderColorSet()
                        ? ViewModel.BorderColor.WithAlpha(Convert.ToByte(_alpha))
                        : SKColors.White.WithAlpha(Convert.ToByte(_alpha));
                }
                else if (ViewModel.State == IconWidgetState.RedBorderActiveIcon)
                {
                    paint.Color = paint.Color.WithAlpha(Convert.ToByte(_alpha));
                }
                else
                {
                    paint.Color = ViewModel.BackgroundColor.WithAlpha(Convert.ToByte(_alpha));
                }
            }
            catch (Exception)
            {
            }

            SKPath path = new SKPath();
            List<SKPoint> points = CalcVertexes(new SKPoint(0, -_infoHeight * _percPadd), radius, 6, 90);
            SKPoint[] middles = new SKPoint[6];

            for (int index = 0; index < 6; index++)
            {
                // prev wraps around, so middles[0] is the midpoint between vertex 5 and vertex 0.
                int prev = (index + 6 - 1) % 6;
                middles[index] = new SKPoint((points[prev].X + points[index].X) / 2, (points[prev].Y + points[index].Y) / 2);
            }

            // Starting at an edge midpoint, not a vertex, lets every corner, including the first,
            // be rounded by ArcTo.
            path.MoveTo(middles[0]);

            for (int index = 0; index < points.Count; index++)
            {
                // middles[index + 1] is the midpoint of the edge leaving vertex index, so each
                // step arcs round vertex index and then runs to the next midpoint.
                SKPoint point = middles[(index + 1) % 6];
                path.ArcTo(points[index], point, 10); // Smooth edges
                path.LineTo(point);
            }

            path.Close();
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Uses the paint colour exactly as the caller set it.
        /// </summary>
        void DrawRoundedSquare(SKCanvas canvas, SKPaint paint, float radius)
        {
            float left = -radius;
            float top = -radius - _infoHeight * _percPadd;
            float right = radius;
            float bottom = radius - _infoHeight * _percPadd;
            SKRect rect = new SKRect(left, top, right, bottom);
            canvas.DrawRoundRect(rect, 15, 15, paint);
        }

        /// <summary>
        /// Places the vertices evenly around the circle. y is subtracted because canvas y grows
        /// downward, and coordinates are rounded to whole pixels. Example: center (0, −15.6),
        /// radius 28, start 90° gives vertex 0 at (0, −44) and vertex 1, at 150°, at (−24, −30).
        /// </summary>
        List<SKPoint> CalcVertexes(SKPoint center, float radius, int sides, int startDegrees)
        {
            List<SKPoint> points = new List<SKPoint>();
            double slice = 2 * Math.PI / sides;
            double startAngle = ToRadians(startDegrees);
            for (int i = 0; i < sides; i++)
            {
                double angle = startAngle + i * slice;
                double pX = Math.Round(center.X + radius * Math.Cos(angle));
                double pY = Math.Round(center.Y - radius * Math.Sin(angle));
                points.Add(new SKPoint((float)pX, (float)pY));
            }
            return points;
        }

        double ToRadians(float deg)
        {
            return (Math.PI * deg) / (180.0);
        }

        /// <summary>
        /// Draw the center text of the icon, splitting it in lines that fit the canvas width
        /// </summary>
        /// <param name="info">Info of the canvas surface</param>
        /// <param name="canvas">Canvas object that allows us to draw</param>
        /// <param name="paint">Paint used to measure and draw the text</param>
        void DrawCenterText(SKImageInfo info, SKCanvas canvas, SKPaint paint)
        {
            // The font manager picks the typeface from the text itself, before any measuring, so
            // that measurements use the same font that draws.
            paint.Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerif(ViewModel.Text);

            // Measured once and passed to SplitLine for every source line.
            float spaceWidth = paint.MeasureTextShaped(" ");

            // Text in each line, each elements is a line splitted at \n
            string[] lines = ViewModel.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Each newline-separated line is wrapped to the canvas width and capped at two lines
            // by SplitLine. N source lines can therefore give up to 2N drawn lines.
            lines = lines.AsEnumerable()
                .SelectMany(l => SplitLine(paint, info.Width, l, spaceWidth))
                .ToArray();

            // Fill this array with the bounds of each measured line
            // With this bounds we can calculate the total height of the text
            SKRect[] bounds = new SKRect[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                // These bounds feed only DrawRoundRect's backdrop size.
                paint.MeasureText(line, ref bounds[i]);
            }

            // Draw background
            DrawRoundRect(info, canvas, paint, bounds);

            // Icon Center Text Color
            // Black in some cases to have enough contrast with white background
            if (!string.IsNullOrEmpty(ViewModel.Text))
            {
                if (ViewModel.IsTrasparent)
                {
                    // Sets white first, then ChangeCenterTextColor replaces it with black or
                    // white.
                    paint.ColorFilter = SKColorFilter.CreateBlendMode(SKColors.White, SKBlendMode.SrcATop);
                    ChangeCenterTextColor(paint);
                }
                else
                {
                    // Active state gives black text, NotAvailable gives the dark bordered colour,
                    // and every other state gives white.
                    paint.ColorFilter = SKColorFilter.CreateBlendMode(ViewModel.State == IconWidgetState.Active
                        ? SKColors.Black
                        : ViewModel.State == IconWidgetState.NotAvailable
                            ? UIHelper.IconDarkBordered.ToSKColor()
                            : SKColors.White, SKBlendMode.SrcATop);
                }

                paint.Style = SKPaintStyle.Fill;

                // Calculate where to draw the first line text
                // After drawing the text, y will be updated to the end of the text
                float y = GetYCenterText(_infoHeight, paint.TextSize);

                // Draw the text
                foreach (string line in lines)
                {
                    // y is the baseline. Each following line moves down by one text size.
                    canvas.DrawShapedCenterText(line, y, paint);
                    y += paint.TextSize;
                }
            }
        }

        /// <summary>
        /// Returns the first baseline relative to the centered origin. iOS devices other than
        /// mobile are handled first. Examples: desktop with text size 12 gives 0. Mobile with
        /// height 300 gives −12. The default case with height 300 and size 15 gives −20.
        /// </summary>
        float GetYCenterText(float height, float textSize)
        {
            if (DeviceInfoMobile.IsIOS && UIMeasure.DeviceType != DeviceType.mobile)
            {
                return -(textSize / 2);
            }

            switch (UIMeasure.DeviceType)
            {
                case DeviceType.Desktop:
                    return 12 - textSize;
                case DeviceType.mts7:
                case DeviceType.mts10:
                    return 15 - textSize;
                case DeviceType.mobile:
                    return -(height * 0.04f);
                default:
                    return -(height / textSize);
            }
        }

        /// <summary>
        /// Draws a dark backdrop behind the center text, only in the ambient option view. Half
        /// height is (TextSize − 8) per line. For example, size 20 with two lines gives a 48 px
        /// tall box. One line gets the text width plus 15 px each side, capped at the canvas width.
        /// Several lines use the full width.
        /// </summary>
        void DrawRoundRect(SKImageInfo info, SKCanvas canvas, SKPaint paint, SKRect[] textBounds)
        {
            if (!ViewModel.IsAmbientViewOption)
            {
                return;
            }

            using (SKPaint backgroundPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                IsDither = true,
                StrokeWidth = 3,
                Color = new Xamarin.Forms.Color(0, 0, 0, 0.8).ToSKColor()
            })
            {
                float halfHeight = (paint.TextSize - 8) * textBounds.Length;
                float halfWidth = info.Width / 2f;
                if (textBounds.Length == 1)
                {
                    halfWidth = textBounds[0].Width / 2f + 15;
                    if (halfWidth > info.Width / 2f)
                    {
                        halfWidth = info.Width / 2f;
                    }
                }

                SKRect rect = new SKRect(-halfWidth, -halfHeight, halfWidth, halfHeight);
                // A single line is shifted up by its full measured height, several lines by half
                // the first line's height.
                if (textBounds.Length == 1)
                {
                    rect.Offset(0, -textBounds[0].Height);
                }
                else
                {
                    rect.Offset(0, -textBounds[0].Height / 2f);
                }
                canvas.DrawRoundRect(rect, 8, 8, backgroundPaint);
            }
        }

        /// <summary>
        /// AmbientTopTitle, when set, takes priority over the passed title. Nothing is drawn for
        /// settings or video-entryphone view models marked IsLeftItem.
        /// </summary>
        void DrawTopTitle(SKCanvas canvas, SKPaint paint, string title, float radius, float padding, float width, float height, float rigthPadding)
        {
            string text = ViewModel.AmbientTopTitle ?? title;
            if ((ViewModel is SettingItemViewModel || ViewModel is SfDataVideoEntryPhoneViewModel) && IsLeftItem)
            {
                return;
            }

            paint.ColorFilter = SKColorFilter.CreateBlendMode(ViewModel.TopTitleColor, SKBlendMode.SrcATop);
            paint.Style = SKPaintStyle.Fill;
            paint.Typeface = LazySingleton<ByMeFontManager>.Instance.MatchSansSerifCondensed(text);

            // Baseline of the title and position of the separator lines
            float y = 0f - radius - paint.TextSize + padding - _infoHeight * 0.02f;
            // Example: radius 28, TextSize 10, padding 4 and _infoHeight 200 give a baseline y =
            // −28 − 10 + 4 − 4 = −38 and a separator at lineY = −38 − 5 + 1 + 2 = −40.
            float lineY = y - paint.TextSize / 2f + 1 + padding / 2f;

            // NoAggregator draws only the title. First draws the title and a line from its right
            // edge. Central draws a line across. Last adds a vertical drop at the right end.
            // LastCentral stops the line before the right padding. LastFirtsRow draws the title, a
            // line and a drop. Any other value shrinks the font to fit.
            switch (ViewModel.UpperLayoutSelector)
            {
                case UpperLayoutSelector.NoAggregator:
                    canvas.DrawShapedCenterText(ShrinkWords(paint, text, width), y, paint);
                    break;
                case UpperLayoutSelector.First:
                    {
                        string shrinked = ShrinkWords(paint, text, width);
                        float titleWidth = !string.IsNullOrEmpty(shrinked) ? paint.MeasureTextShaped(shrinked) : 0f;
                        DrawLineForFirstElement(canvas, titleWidth, width, lineY, 2);
                        canvas.DrawShapedCenterText(shrinked, y, paint);
                    }
                    break;
                case UpperLayoutSelector.Central:
                    DrawLineForCentralElement(canvas, width, lineY, 2);
                    break;
                case UpperLayoutSelector.Last:
                    DrawLineForLastElement(canvas, width, lineY, 2, 2, height, rigthPadding);
                    break;
                case UpperLayoutSelector.LastCentral:
                    DrawLineForLastCentralElement(canvas, width, lineY, 2, rigthPadding);
                    break;
                case UpperLayoutSelector.LastFirtsRow:
                    {
                        string shrinked = ShrinkWords(paint, text, width);
                        float titleWidth = !string.IsNullOrEmpty(shrinked) ? paint.MeasureTextShaped(shrinked) : 0f;
                        DrawLineForLastFirstRowElement(canvas, titleWidth, width, lineY, 2, 2, height);
                        canvas.DrawShapedCenterText(shrinked, y, paint);
                    }
                    break;
                default:
                    if (!string.IsNullOrEmpty(text))
                    {
                        // Reduce the font until the title fits inside the padded width
                        float textWidth = paint.MeasureTextShaped(text);
                        // Reduces TextSize by one until the title fits inside the width minus
                        // padding on both sides. The reduced size stays on the paint afterwards.
                        while (textWidth >= width - padding * 2)
                        {
                            paint.TextSize--;
                            textWidth = paint.MeasureTextShaped(text);
                        }
                        canvas.DrawShapedCenterText(ShrinkWords(paint, text, width), y, paint);
                    }
                    break;
            }
        }


        /// <summary>
        /// Splicts a line into multiple lines, returning a IEnumerable of lines, providing a paint and a maximum width
        /// Fixed line version: https://github.com/mono/SkiaSharp/issues/1281#issuecomment-716701814 
        /// </summary>
        IEnumerable<string> SplitLine(SKPaint paint, float maxWidth, string text, float spaceWidth)
        {
            // Greedy word wrap. Each word is first shortened by ShrinkWords. The line width grows
            // by word plus space, and a new line starts when the next word alone would pass
            // maxWidth. Example: max 100, words 40 wide, space 5: after two words the width is 90,
            // and 90 + 40 > 100 starts a second line.
            List<string> lines = new List<string>();
            string[] words = text.Split(new string[] { " " }, StringSplitOptions.None);
            StringBuilder result = new StringBuilder();
            float width = 0;

            string[] checkedWords = words.Select(word => ShrinkWords(paint, word, maxWidth)).ToArray();
            foreach (string word in checkedWords)
            {
                if (!string.IsNullOrWhiteSpace(word))
                {
                    try
                    {
                        float wordWidth = paint.MeasureTextShaped(word);
                        float wordWithSpaceWidth = wordWidth + spaceWidth;

                        string wordToInsert = word + " ";

                        if (width + wordWidth > maxWidth)
                        {
                            lines.Add(result.ToString());
                            result = new StringBuilder(wordToInsert);
                            width = wordWithSpaceWidth;
                        }
                        else
                        {
                            result.Append(wordToInsert);
                            width += wordWithSpaceWidth;
                        }
                    }
                    catch (Exception e)
                    {
                        Comm.Common.Utils.TraceException(e);
                    }
                }
            }

            // The last line is always added, so blank input gives one empty line.
            lines.Add(result.ToString());

            // With more than two lines, only the first two are kept, and "..." is appended to the
            // second unless it already contains one, for instance from ShrinkWords.
            if (lines.Count > 2)
            {
                lines.RemoveRange(2, lines.Count - 2);

                if (!lines.ElementAt(1).Contains("..."))
                {
                    string text1 = lines.ElementAt(1);
                    text1 = text1.TrimEnd();
                    text1 += "...";
                    // With only two lines left, removing index 1 and adding the new text puts it
                    // back in the same place.
                    lines.RemoveAt(1);
                    lines.Add(text1);
                }
            }

            return lines.ToArray();
        }

        /// <summary>
        /// Because Skia doesn't get hit the maxWidth size, we shrink sum word adding ... at the end
        /// </summary>
        string ShrinkWords(SKPaint paint, string word, float maxWidth)
        {
            // Returns the word unchanged when it is blank, fits, or measuring throws. Otherwise it
            // keeps adding characters while the prefix is narrower than 80% of maxWidth, then
            // appends "...". Example: maxWidth 100 stops growing the prefix once it reaches 80.
            string resultWord = word;
            try
            {
                if (string.IsNullOrWhiteSpace(word))
                {
                    return resultWord;
                }

                float threeDotsWidth = paint.MeasureTextShaped("...");
                float cwWidth = paint.MeasureTextShaped(word);
                float tempWidth = threeDotsWidth;

                if (cwWidth > maxWidth)
                {
                    string subWord = "";
                    char[] chars = word.ToCharArray();
                    foreach (char c in chars)
                    {
                        // Before the first character the test uses the width of "...". After that
                        // it uses the prefix alone. Characters past the limit are skipped,
                        // although the loop keeps running.
                        if (tempWidth < maxWidth - 0.2f * maxWidth)
                        {
                            subWord += c;
                            tempWidth = paint.MeasureTextShaped(subWord);
                        }
                    }
                    subWord += "...";
                    resultWord = subWord;
                }
            }
            catch (Exception e)
            {
                Comm.Common.Utils.TraceException(e);
            }
            return resultWord;
        }

        /// <summary>
        /// The title is centered on x = 0, so the line starts 2 px to the right of the title's
        /// right edge.
        /// </summary>
        void DrawLineForFirstElement(SKCanvas canvas, float titleWidth, float totalWidth, float y, float strokeWidth)
        {
            using (SKPaint paint = new SKPaint
            {
                IsAntialias = true,
                IsDither = true,
                Style = SKPaintStyle.Fill,
                StrokeWidth = strokeWidth,
                StrokeJoin = SKStrokeJoin.Round,
                Color = _separatorGrayColor
            })
            {
                float startX = titleWidth / 2f + 2;
                canvas.DrawLine(startX, y, totalWidth, y, paint);
            }
        }

        /// <summary>
        /// A separator across the whole width, centered on the origin.
        /// </summary>
        void DrawLineForCentralElement(SKCanvas canvas, float totalWidth, float y, float strokeWidth)
        {
            using (SKPaint paint = new SKPaint
            {
                IsAntialias = true,
                IsDither = true,
                Style = SKPaintStyle.Fill,
                StrokeWidth = strokeWidth,
                StrokeJoin = SKStrokeJoin.Round,
                Color = _separatorGrayColor
            })
            {
                float startX = -totalWidth / 2f;
                float startY = y;
                float stopX = totalWidth / 2f;
                canvas.DrawLine(startX, startY, stopX, startY, paint);
            }
        }

        /// <summary>
        /// Like the central line, but it ends rigthPadding short of the right edge.
        /// </summary>
        void DrawLineForLastCentralElement(SKCanvas canvas, float totalWidth, float y, float strokeWidth, float rigthPadding)
        {
            using (SKPaint paint = new SKPaint
            {
                IsAntialias = true,
                IsDither = true,
                Style = SKPaintStyle.Fill,
                StrokeWidth = strokeWidth,
                StrokeJoin = SKStrokeJoin.Round,
                Color = _separatorGrayColor
            })
            {
                float startX = -totalWidth / 2f;
                float startY = y;
                float stopX = totalWidth / 2f - rigthPadding;
                canvas.DrawLine(startX, startY, stopX, startY, paint);
            }
        }

        /// <summary>
        /// A horizontal separator ending rigthPadding short of the right edge, plus a vertical
        /// stroke dropping lineHeigth from its end.
        /// </summary>
        void DrawLineForLastElement(SKCanvas canvas, float totalWidth, float y, float strokeWidth, float strokeWidthHorizontal, float lineHeigth, float rigthPadding)
        {
            using (SKPaint verticalPaint = new SKPaint
            {
                IsAntialias = true,
                IsDither = true,
                Style = SKPaintStyle.Fill,
                StrokeWidth = strokeWidth,
                StrokeJoin = SKStrokeJoin.Round,
                Color = _separatorGrayColor
            })
            {
                float verticalStartX = -totalWidth / 2f;
                float verticalStartY = y;
                float verticalStopX = totalWidth / 2f - rigthPadding;
                canvas.DrawLine(verticalStartX, verticalStartY, verticalStopX, verticalStartY, verticalPaint);
            }

            using (SKPaint horizontalPaint = new SKPaint
            {
                IsAntialias = true,
                IsDither = true,
                Style = SKPaintStyle.Fill,
                StrokeWidth = strokeWidthHorizontal,
                StrokeJoin = SKStrokeJoin.Round,
                Color = _separatorGrayColor
            })
            {
                // Inset by half the stroke so the vertical stroke's outer edge meets the
                // horizontal line's end.
                float horizontalStartX = totalWidth / 2f - strokeWidthHorizontal / 2f - rigthPadding;
                float horizontalStartY = y;
                float horizontalStopX = totalWidth / 2f - strokeWidthHorizontal / 2f - rigthPadding;
                float horizontalStopY = y + lineHeigth;
                canvas.DrawLine(horizontalStartX, horizontalStartY, horizontalStopX, horizontalStopY, horizontalPaint);
            }
        }

        /// <summary>
        /// The First layout's line after the title, plus a vertical drop at the very right edge
        /// with no padding.
        /// </summary>
        void DrawLineForLastFirstRowElement(SKCanvas canvas, float titleWidth, float totalWidth, float y, float strokeWidth, float strokeWidthHorizontal, float lineHeigth)
        {
            float horizontalStartX;
            float horizontalStartY;
            float horizontalStopX;
            float horizontalStopY;

            using (SKPaint horizontalPaint1 = new SKPaint
            {
                IsAntialias = true,
                IsDither = true,
                Style = SKPaintStyle.Fill,
                StrokeWidth = strokeWidth,
                StrokeJoin = SKStrokeJoin.Round,
                Color = _separatorGrayColor
            })
            {
                horizontalStartX = titleWidth / 2f + 2;
                horizontalStartY = y;
                horizontalStopX = totalWidth / 2f;
                horizontalStopY = y;
                canvas.DrawLine(horizontalStartX, horizontalStartY, horizontalStopX, horizontalStopY, horizontalPaint1);
            }

            using (SKPaint horizontalPaint2 = new SKPaint
            {
                IsAntialias = true,
                IsDither = true,
                Style = SKPaintStyle.Fill,
                StrokeWidth = strokeWidthHorizontal,
                StrokeJoin = SKStrokeJoin.Round,
                Color = _separatorGrayColor
            })
            {
                horizontalStartX = totalWidth / 2f - strokeWidthHorizontal / 2f;
                horizontalStartY = y;
                horizontalStopX = totalWidth / 2f - strokeWidthHorizontal / 2f;
                horizontalStopY = y + lineHeigth;
                canvas.DrawLine(horizontalStartX, horizontalStartY, horizontalStopX, horizontalStopY, horizontalPaint2);
            }
        }

        /// <summary>
        /// Loads the named SVG and recolours every opaque pixel to svgColor with SrcIn. It scales
        /// the longer side to 1.2 × radius, or 1.8 × radius with FullDimension, and centers it on
        /// the lifted shape center. A missing SVG draws nothing, and exceptions are logged.
        /// Example: radius 28 and a 24×24 SVG give ratio 1.4, a 33.6 px picture and TransX −16.8.
        /// </summary>
        void DrawSvg(SKCanvas canvas, SKPaint paint, string svgFileName, SKColor svgColor, float radius, SKImageInfo info)
        {
            try
            {
                SKSvg svg = SvgLoader.Instance.Load(svgFileName, false);
                if (svg == null)
                {
                    return;
                }

                paint.ColorFilter = SKColorFilter.CreateBlendMode(svgColor, SKBlendMode.SrcIn);
                float max = Math.Max(svg.Picture.CullRect.Width, svg.Picture.CullRect.Height);
                float scale = ViewModel.FullDimension ? 1.8f : 1.2f;
                float ratio = scale * radius / max;

                var matrix = SKMatrix.MakeScale(ratio, ratio);
                matrix.TransX = -ratio * svg.Picture.CullRect.Width / 2;
                if (svgFileName == "SC_Luci" && ViewModel.Shape != IconWidgetShape.Hexagon)
                {
                    // This one SVG, on shapes other than the hexagon, is raised so two thirds of
                    // its height sit above the shape center instead of half.
                    matrix.TransY = -(ratio * svg.Picture.CullRect.Height * 2 / 3 + _infoHeight * _percPadd);
                }
                else
                {
                    matrix.TransY = -(ratio * svg.Picture.CullRect.Height / 2 + _infoHeight * _percPadd);
                }
                canvas.DrawPicture(svg.Picture, ref matrix, paint);
            }
            catch (Exception e)
            {
                Comm.Common.Utils.TraceException(e);
            }
        }

        #endregion EVVENT HANDLERS

        /// <summary>
        /// Outside subscribers are notified first. The content, which includes _title, and the top
        /// title are hidden only when the drag asks for it.
        /// </summary>
        void OnStartDrag(object sender, StartDragEventArgs e)
        {
            LogBroker.Instance.TraceDebug($"OnStartDrag start");
            StartDrag?.Invoke(this, EventArgs.Empty);
            if (e.ShouldHide)
            {
                ContentIcon.IsVisible = false;
                if (_topTitle != null)
                    _topTitle.IsVisible = false;
            }

            LogBroker.Instance.TraceDebug($"OnStartDrag end");
        }

        /// <summary>
        /// Visibility is restored whether or not the drag hid it.
        /// </summary>
        void OnEndDrag(object sender, EventArgs e)
        {
            LogBroker.Instance.TraceDebug($"OnEndDrag start");
            EndDrag?.Invoke(this, EventArgs.Empty);
            ContentIcon.IsVisible = true;
            if (_topTitle != null)
                _topTitle.IsVisible = true;
            LogBroker.Instance.TraceDebug($"OnEndDrag end");
        }

        /// <summary>
        /// The drop arguments are forwarded unchanged, with this view as sender.
        /// </summary>
        void OnDrop(object sender, EventArgsDragAndDrop e)
        {
            LogBroker.Instance.TraceDebug($"OnDrop start");
            Dropped?.Invoke(this, e);
            ContentIcon.IsVisible = true;
            if (_topTitle != null)
                _topTitle.IsVisible = true;
            LogBroker.Instance.TraceDebug($"OnDrop end");
        }

        /// <summary>
        /// Assigned only once: a non-empty AutomationId returns at once. The value comes from the
        /// Model's IPlantObject category when a Model exists, which requires that interface, and
        /// from the view model's category otherwise. It is copied to the direct children present at
        /// that moment.
        /// </summary>
        void SetAutomationId()
        {
            if (!string.IsNullOrEmpty(AutomationId))
            {
                return;
            }

            if (ViewModel != null)
            {
                if (ViewModel.Model != null)
                {
                    AutomationId = $"{(ViewModel.Model as IPlantObject).Category} ({ViewModel.Title.ToStringId()})";
                    foreach (View child in Children)
                    {
                        child.AutomationId = AutomationId;
                    }
                }
                else
                {
                    AutomationId = $"{ViewModel.Category} ({ViewModel.Title.ToStringId()})";
                    foreach (View child in Children)
                    {
                        child.AutomationId = AutomationId;
                    }
                }
            }
        }
    }
}
