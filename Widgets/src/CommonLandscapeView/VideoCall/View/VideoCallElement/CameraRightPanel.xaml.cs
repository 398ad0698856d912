/*
 * Builds a camera side panel for a call screen. Depending on the device type, it sizes the rows
 * and columns of its Grid and places that Grid inside the parent AbsoluteLayout. It then adds a
 * Stop icon, a Sequence icon and any favourite icons. Init clears the Grid on each call and
 * re-adds icon views that are created only once, so it can be called repeatedly. Taps on the two
 * fixed icons are raised as the StopIconAction and SequenceIconAction events, and ColorFirstIcon
 * switches the Sequence icon between a highlighted and a normal look.
 */
using System;
using System.Linq;
using ByMeLib;
using ByMeLib.Helper;
using ByMeLib.Resx;
using SkiaSharp.Views.Forms;
using Widgets.IconWidget;
using Widgets.IconWidget.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraRightPanel : CameraPanel
    {
        /// <summary>
        /// Defaults to NoCall and binds two-way by default, so a binding writes panel-side changes
        /// back to its source.
        /// </summary>
        public static readonly BindableProperty RightPanelCategoryProperty =
            BindableProperty.Create(nameof(RightPanelCategory), typeof(OutgoingCategory), typeof(CameraRightPanel),
                OutgoingCategory.NoCall, BindingMode.TwoWay);

        /// <summary>
        /// Defaults to true and, like RightPanelCategory, binds two-way by default.
        /// </summary>
        public static readonly BindableProperty CanOpenPannelProperty =
            BindableProperty.Create(nameof(CanOpenPannel), typeof(bool), typeof(CameraRightPanel),
                true, BindingMode.TwoWay);

        /// <summary>
        /// Starts false and is flipped on each ColorFirstIcon call, so the first call turns the
        /// highlight on.
        /// </summary>
        public bool IsSecondButtonClicked { get; private set; }
        /// <summary>
        /// Created on the first AddCommandStop call and reused after that, so repeated Init calls
        /// keep the same view and tap command.
        /// </summary>
        private IconWidgetView _stopIcon;

        private IconWidgetView _sequenceIcon;

        public event EventHandler<EventArgs> StopIconAction;
        public event EventHandler<EventArgs> SequenceIconAction;

        public OutgoingCategory RightPanelCategory
        {
            get => (OutgoingCategory) GetValue(RightPanelCategoryProperty);
            set => SetValue(RightPanelCategoryProperty, value);
        }

        public bool CanOpenPannel
        {
            get => (bool) GetValue(CanOpenPannelProperty);
            set => SetValue(CanOpenPannelProperty, value);
        }

        /// <summary>
        /// InitializeComponent must run first so the XAML-defined Grid exists before it is passed
        /// with idSF to the base Init.
        /// </summary>
        public CameraRightPanel(string idSF)
        {
            InitializeComponent();
            Init(Grid, idSF);
        }

        public void OnAppearing()
        {
        }

        public void OnDisappearing()
        {
        }

        /// <summary>
        /// Rebuilds the layout for the current Constants.UIMeasure.DeviceType, positions the Grid,
        /// then re-adds the two fixed icons.
        /// </summary>
        public void Init()
        {
            // Clearing first keeps repeated Init calls from adding the cached icons to the Grid
            // twice.
            Grid.Children.Clear();

            // Any device type the switch below does not match keeps this empty rectangle as the
            // Grid's bounds.
            var defaultVisibleArea = new Rectangle();
            var col0 = new ColumnDefinition();
            var col1 = new ColumnDefinition();
            var col2 = new ColumnDefinition();
            var col3 = new ColumnDefinition();
            var col4 = new ColumnDefinition();

            var row0 = new RowDefinition();
            var row1 = new RowDefinition();
            var row2 = new RowDefinition();
            var row3 = new RowDefinition();
            var row4 = new RowDefinition();

            // The mts cases only set the visible area, so the Grid keeps the row and column sizes
            // defined in XAML; the tablet and mobile cases also resize them.
            switch (Constants.UIMeasure.DeviceType)
            {
                case DeviceType.mts4:
                    // These values are proportional because of AbsoluteLayoutFlags.All set below:
                    // X = 1 aligns the Grid to the right edge, and it takes 93.8% of the parent
                    // width at full height.
                    defaultVisibleArea = new Rectangle
                    {
                        X = 1,
                        Y = 0,
                        Width = 0.938,
                        Height = 1
                    };
                    break;
                case DeviceType.mts7:
                case DeviceType.mts10:
                    defaultVisibleArea = new Rectangle
                    {
                        X = 1,
                        Y = 0,
                        Width = 0.905,
                        Height = 1
                    };
                    break;
                case DeviceType.tablet4_3:
                    defaultVisibleArea = new Rectangle
                    {
                        X = 1,
                        Y = 0,
                        Width = 0.946,
                        Height = 1
                    };
                    // Star sizes are relative weights, so four columns of 0.25 are equal. Rows are
                    // a short top row of 0.137, three rows of 0.25 and a bottom row of 0.111.
                    col0.Width =
                        col1.Width =
                            col2.Width =
                                col3.Width = new GridLength(0.25, GridUnitType.Star);
                    row0.Height = new GridLength(0.137, GridUnitType.Star);
                    row1.Height =
                        row2.Height =
                            row3.Height = new GridLength(0.25, GridUnitType.Star);
                    row4.Height = new GridLength(0.111, GridUnitType.Star);

                    if (Grid != null)
                    {
                        // Rows past the fifth fall to the default arm and get row4's height, and a
                        // Grid with fewer rows uses only the first matching sizes.
                        for (var i = 0; i < Grid.RowDefinitions.Count; i++)
                        {
                            var def = Grid.RowDefinitions[i];
                            def.Height = i switch
                            {
                                0 => row0.Height,
                                1 => row1.Height,
                                2 => row2.Height,
                                3 => row3.Height,
                                _ => row4.Height
                            };
                        }

                        // Only four column sizes are defined for tablets, so every column from
                        // index 3 onward gets col3's width.
                        for (var i = 0; i < Grid.ColumnDefinitions.Count; i++)
                        {
                            var def = Grid.ColumnDefinitions[i];
                            def.Width = i switch
                            {
                                0 => col0.Width,
                                1 => col1.Width,
                                2 => col2.Width,
                                _ => col3.Width
                            };
                        }
                    }

                    break;
                case DeviceType.tablet16_9:
                    defaultVisibleArea = new Rectangle
                    {
                        X = 1,
                        Y = 0,
                        Width = 0.949,
                        Height = 1
                    };
                    col0.Width =
                        col1.Width =
                            col2.Width =
                                col3.Width = new GridLength(0.252, GridUnitType.Star);

                    row0.Height = new GridLength(0.1329, GridUnitType.Star);
                    row1.Height =
                        row2.Height =
                            row3.Height = new GridLength(0.252, GridUnitType.Star);
                    row4.Height = new GridLength(0.1109, GridUnitType.Star);

                    if (Grid != null)
                    {
                        for (var i = 0; i < Grid.RowDefinitions.Count; i++)
                        {
                            var def = Grid.RowDefinitions[i];
                            def.Height = i switch
                            {
                                0 => row0.Height,
                                1 => row1.Height,
                                2 => row2.Height,
                                3 => row3.Height,
                                _ => row4.Height
                            };
                        }

                        for (var i = 0; i < Grid.ColumnDefinitions.Count; i++)
                        {
                            var def = Grid.ColumnDefinitions[i];
                            def.Width = i switch
                            {
                                0 => col0.Width,
                                1 => col1.Width,
                                2 => col2.Width,
                                _ => col3.Width
                            };
                        }
                    }

                    break;
                case DeviceType.mobile:
                    // On mobile the Grid spans the full width and the top 95% of the parent
                    // height, instead of sitting on the right edge.
                    defaultVisibleArea = new Rectangle
                    {
                        X = 0,
                        Y = 0,
                        Width = 1,
                        Height = 0.95
                    };
                    // Mobile uses five columns: narrow 0.122 margins on each side of three 0.252
                    // columns. The weights sum to 1.0, and the icons occupy columns 1 to 3.
                    col0.Width =
                        col4.Width = new GridLength(0.122, GridUnitType.Star);

                    col1.Width =
                        col2.Width =
                            col3.Width = new GridLength(0.252, GridUnitType.Star);

                    row0.Height = new GridLength(0.122, GridUnitType.Star);
                    row1.Height =
                        row2.Height =
                            row3.Height = new GridLength(0.252, GridUnitType.Star);
                    row4.Height = new GridLength(0.1109, GridUnitType.Star);

                    if (Grid != null)
                    {
                        for (var i = 0; i < Grid.RowDefinitions.Count; i++)
                        {
                            var def = Grid.RowDefinitions[i];
                            def.Height = i switch
                            {
                                0 => row0.Height,
                                1 => row1.Height,
                                2 => row2.Height,
                                3 => row3.Height,
                                _ => row4.Height
                            };
                        }

                        for (var i = 0; i < Grid.ColumnDefinitions.Count; i++)
                        {
                            var def = Grid.ColumnDefinitions[i];
                            def.Width = i switch
                            {
                                0 => col0.Width,
                                1 => col1.Width,
                                2 => col2.Width,
                                3 => col3.Width,
                                _ => col4.Width
                            };
                        }
                    }

                    break;
            }

            // The flags make the bounds below proportional to the parent's size rather than device
            // units.
            AbsoluteLayout.SetLayoutFlags(Grid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(Grid, defaultVisibleArea);

            // The Stop icon takes slot 1 and the Sequence icon takes slot 2; favourite icons start
            // after these two.
            AddCommandStop();
            AddCommandOutgoingCallCamera();
        }
        
        //Stop
        void AddCommandStop()
        {
            if (_stopIcon == null)
            {
                var stopWidgetViewModel = new IconWidgetViewModel
                {
                    Title = AppResources.StopLabel,
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SS_Audio_Stop_Cmd_STOP"
                };
                _stopIcon = new IconWidgetView
                {
                    ViewModel = stopWidgetViewModel,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The panel itself is passed as the sender. If nothing is subscribed, a tap has no
                // effect.
                _stopIcon.TapCmd = new Command(_ =>
                {
                    StopIconAction?.Invoke(this, EventArgs.Empty);
                });
    
            }

            AddItemGrid(_stopIcon, 1);
        }

        //OutgoingCall Camera
        void AddCommandOutgoingCallCamera()
        {
            if (_sequenceIcon == null)
            {
                var sequenceWidgetViewModel = new IconWidgetViewModel
                {
                    Title = AppResources.SequenceKey,
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SFE_Cmd_sequenza"
                };
                _sequenceIcon = new IconWidgetView
                {
                    ViewModel = sequenceWidgetViewModel,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // Raised with the panel as the sender. A subscriber may call ColorFirstIcon to
                // show the toggled state.
                _sequenceIcon.TapCmd = new Command(_ =>
                {
                    SequenceIconAction?.Invoke(this, EventArgs.Empty);
                });
            }

            AddItemGrid(_sequenceIcon, 2);
        }

        /// <summary>
        /// On mobile, icons run along row 1 using nItem as the column; on other devices they run
        /// down column 0 using nItem as the row.
        /// </summary>
        void AddItemGrid(IconWidgetView widgetView, int nItem)
        {
            if (Constants.UIMeasure.DeviceType == DeviceType.mobile)
                Grid.Children.Add(widgetView, nItem, 1);
            else
                Grid.Children.Add(widgetView, 0, nItem);
        }

        /// <summary>
        /// Shifts the favourite index past the two fixed icons and wraps it every three slots. For
        /// example, nItem 0 gives index 2, so row 0 and column 2; nItem 1 gives index 3, so row 1
        /// and column 0.
        /// </summary>
        protected override void AddItemFavouriteGrid(IconWidgetView widgetView, int nItem)
        {
            base.AddItemFavouriteGrid(widgetView, nItem);
            var index = nItem + 2;
            var rowPosition = index / 3;
            var colPosition = index % 3;
            // Mobile maps the slot to column colPosition + 1 and row rowPosition + 1, so nItem 0
            // lands at column 3, row 1, next to the Sequence icon. Other devices swap the axes, so
            // nItem 0 lands at column 0, row 3.
            if (Constants.UIMeasure.DeviceType == DeviceType.mobile)
                Grid.Children.Add(widgetView, colPosition + 1, rowPosition + 1);
            else
                Grid.Children.Add(widgetView, rowPosition, colPosition + 1);
        }

        
        /// <summary>
        /// Toggles IsSecondButtonClicked and recolours the Sequence icon to match. It needs Init to
        /// have run first, because _sequenceIcon is created there.
        /// </summary>
        public void ColorFirstIcon()
        {
            IsSecondButtonClicked = !IsSecondButtonClicked;
            if (_sequenceIcon.ViewModel != null)
            {
                if (IsSecondButtonClicked)
                {
                    // Highlighted state: a yellow background with a dark glyph. The else branch
                    // restores a gray background with a light glyph.
                    _sequenceIcon.ViewModel.BackgroundColor = UIHelper.Yellow.ToSKColor();
                    _sequenceIcon.ViewModel.SvgColor = UIHelper.IconDarkSvg.ToSKColor();
                }
                else
                {
                    _sequenceIcon.ViewModel.BackgroundColor = UIHelper.IconGrayBackground.ToSKColor();
                    _sequenceIcon.ViewModel.SvgColor = UIHelper.IconLightSvg.ToSKColor();
                }
            }
            // Forces the SkiaSharp surface to redraw so the new colours appear. The flag toggles
            // even when ViewModel is null.
            _sequenceIcon.InvalidateSurface();
        }
    }
}
