/*
 * Builds a portrait bottom panel for a video call on a Grid. Init sizes the rows and columns and
 * places a stop icon and a sequence icon in row 1, at columns 1 and 2. Favourite icons from the
 * base class fill the remaining cells. Icon taps are forwarded as events for the owner to handle,
 * and ColorSequenceIcon toggles the sequence icon's highlight. The constructor reads the first
 * call's Uid from the realm, and OnAppearing later uses it to fetch system function data for
 * ConnectionSetupService.GetStatus.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Widgets.IconWidget;
using ByMeLib;
using static ByMeLib.Constants;
using System.Windows.Input;
using Widgets.IconWidget.ViewModels;
using ByMeLib.Resx;
using ByMeLib.DataModel;
using ByMeLib.Connections;
using ByMeLib.Helper;
using Widgets.VideoCallElement;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using SkiaSharp.Views.Forms;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraBottomPortraitPanel : CameraPanel
    {
        private IconWidgetView _stopIcon;
        private IconWidgetView _sequenceIcon;

        /// <summary>
        /// Uid of the first record from Queries.GetCalls, captured once in the constructor; it is
        /// null when there are no calls, and OnAppearing passes it to the query as is.
        /// </summary>
        private readonly string _callItem;

        public event EventHandler<PanelEventArgs> ButtonSettingsTapped;
        public string CalledPlateLabel { get; set; }

        public event EventHandler<EventArgs> stopIconAction;
        public event EventHandler<EventArgs> sequenceIconAction;
      
        public event EventHandler<EventArgs> thirdActionIcon;

        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.Create(
                nameof(ItemTappedCommand),
                typeof(ICommand),
                typeof(CameraBottomPortraitPanel),
                default(ICommand),
                BindingMode.TwoWay);

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        /// <summary>
        /// Any change of RightPanelCategory empties the grid and runs Init, which re-adds only the
        /// stop and sequence icons; icons placed through AddItemFavouriteGrid are not put back by
        /// Init.
        /// </summary>
        private static void OnCategoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var camera = (CameraBottomPortraitPanel)bindable;
            camera.Grid.Children?.Clear();
            camera.Init();
        }

        /// <summary>
        /// The default IncomingCall does not fire OnCategoryChanged, so only an explicit set or
        /// binding that changes the value triggers a rebuild.
        /// </summary>
        public static readonly BindableProperty RightPanelCategoryProperty = BindableProperty.Create(
            nameof(RightPanelCategory),
            typeof(OutgoingCategory),
            typeof(CameraBottomPortraitPanel),
            OutgoingCategory.IncomingCall,
            BindingMode.TwoWay,
            propertyChanged: OnCategoryChanged);

        public OutgoingCategory RightPanelCategory
        {
            get => (OutgoingCategory)GetValue(RightPanelCategoryProperty);
            set => SetValue(RightPanelCategoryProperty, value);
        }

        private static void OnCanOpenPannel(BindableObject bindable, object oldValue, object newValue)
        {
        }

        public static readonly BindableProperty CanOpenPannelProperty = BindableProperty.Create(
            nameof(CanOpenPannel),
            typeof(bool),
            typeof(CameraBottomPortraitPanel),
            true,
            BindingMode.TwoWay,
            propertyChanged: OnCanOpenPannel);

        public bool CanOpenPannel
        {
            get => (bool)GetValue(CanOpenPannelProperty);
            set => SetValue(CanOpenPannelProperty, value);
        }

        private static void OnViewSettingsPanel(BindableObject bindable, object oldValue, object newValue)
        {
          
        }

        public static readonly BindableProperty ViewSettingsPanelProperty = BindableProperty.Create(
            nameof(ViewSettingsPanel),
            typeof(bool),
            typeof(CameraBottomPortraitPanel),
            true,
            BindingMode.TwoWay,
            propertyChanged: OnViewSettingsPanel);

        public bool ViewSettingsPanel
        {
            get => (bool)GetValue(ViewSettingsPanelProperty);
            set => SetValue(ViewSettingsPanelProperty, value);
        }

        /// <summary>
        /// Starts false, so the first ColorSequenceIcon call switches the sequence icon to its
        /// highlighted colours.
        /// </summary>
        private bool IsSecondButtonClicked { get; set; }

        /// <summary>
        /// InitializeComponent must run first so that Grid exists before the base Init and the
        /// layout Init use it.
        /// </summary>
        public CameraBottomPortraitPanel(string idSfPlate)
        {
            InitializeComponent();
            Init(Grid, idSfPlate);

            var realm = ByMeRealmProvider.GetRealm();
            // The realm is opened only for this lookup and disposed right after; FirstOrDefault
            // with ?. yields null rather than throwing when the call list is empty.
            _callItem = Queries.GetCalls(realm).FirstOrDefault()?.Uid;
            realm.TryDispose();

            Init();
        }

        public void OnAppearing()
        {
            var realm = ByMeRealmProvider.GetRealm();

            var response = Queries.GetSystemFunctionDataByUid(realm, _callItem);

            ConnectionSetupService.Instance.GetStatus(response);

            realm.TryDispose();
        }

        public void OnDisappearing()
        {
        }

        public void Init()
        {
            Grid.Children?.Clear();

            if (Grid != null)
            {
                // Heights are star weights: row 0 gets 0.01, rows 1–4 get 0.34 each, and row 5
                // gets 0. With six rows the total is 1.37, so row 1 takes about 0.34/1.37 ≈ 24.8%
                // of the height. Any row past index 5 keeps its XAML height.
                for (int i = 0; i < Grid.RowDefinitions.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            Grid.RowDefinitions[i].Height = new GridLength(0.01, GridUnitType.Star);
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            Grid.RowDefinitions[i].Height = new GridLength(0.34, GridUnitType.Star);
                            break;
                        case 5:
                            Grid.RowDefinitions[i].Height = new GridLength(0, GridUnitType.Star);
                            break;
                    }
                }

                // Column weights are 0.02 at each edge and 0.32 for columns 1–3, summing to 1.0
                // with five columns. Each inner column therefore gets 32% of the width, with thin
                // margins on both sides.
                for (int i = 0; i < Grid.ColumnDefinitions.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            Grid.ColumnDefinitions[i].Width = new GridLength(0.02, GridUnitType.Star);
                            break;
                        case 1:
                        case 2:
                        case 3:
                            Grid.ColumnDefinitions[i].Width = new GridLength(0.32, GridUnitType.Star);
                            break;
                        case 4:
                            Grid.ColumnDefinitions[i].Width = new GridLength(0.02, GridUnitType.Star);
                            break;
                    }
                }
            }

            // The stop icon goes to column 1 and the sequence icon to column 2; AddSettingsCommand
            // currently adds nothing.
            AddCommandStop();
            AddCommandOutgoingCallCamera();
            AddSettingsCommand();
        }

        private void AddCommandStop()
        {
            // The view is created only on the first Init. Later rebuilds re-add the same instance,
            // so its ViewModel and tap command are kept.
            if (_stopIcon == null)
            {

                IconWidgetViewModel iconWidgetViewModel = new IconWidgetViewModel()
                {
                    Title = AppResources.StopLabel,
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SS_Audio_Stop_Cmd_STOP"
                };

                _stopIcon = new IconWidgetView
                {
                    ViewModel = iconWidgetViewModel,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };


                // The tap only raises stopIconAction; with no subscriber, nothing happens.
                _stopIcon.TapCmd = new Command(_ =>
                {
                    stopIconAction?.Invoke(this, EventArgs.Empty);
                });
            }

            AddItemGrid(_stopIcon, 1);
        }

        private void AddCommandOutgoingCallCamera()
        {
            // Same lazy creation as the stop icon. Because the view and its ViewModel survive
            // rebuilds, colours set by ColorSequenceIcon remain after a category change.
            if (_sequenceIcon == null)
            {

                IconWidgetViewModel iconWidgetViewModel = new IconWidgetViewModel()
                {
                    Title = AppResources.SequenceKey,
                    State = IconWidgetState.NotActive,
                    Shape = IconWidgetShape.Circle,
                    SvgName = "SFE_Cmd_sequenza"
                };

                _sequenceIcon = new IconWidgetView
                {
                    ViewModel = iconWidgetViewModel,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };


                _sequenceIcon.TapCmd = new Command(_ =>
                {
                    sequenceIconAction?.Invoke(this, EventArgs.Empty);
                });
            }

            AddItemGrid(_sequenceIcon, 2);
        }

        private void AddSettingsCommand()
        {
        }

        /// <summary>
        /// Every icon added here lands in row 1; nItem selects the column.
        /// </summary>
        private void AddItemGrid(IconWidgetView widgetView, int nItem)
        {
            Grid.Children.Add(widgetView, nItem, 1);
        }

        /// <summary>
        /// Each call flips IsSecondButtonClicked. On the first call it becomes true and sets a
        /// yellow background with a dark SVG; the second call restores the gray background and
        /// light SVG. InvalidateSurface forces the icon to redraw with the new colours. The
        /// constructor's Init creates _sequenceIcon, so it is set by the time this runs.
        /// </summary>
        public void ColorSequenceIcon()
        {
            IsSecondButtonClicked = !IsSecondButtonClicked;
            if (_sequenceIcon.ViewModel != null)
            {
                if (IsSecondButtonClicked)
                {
                    _sequenceIcon.ViewModel.BackgroundColor = UIHelper.Yellow.ToSKColor();
                    _sequenceIcon.ViewModel.SvgColor = UIHelper.IconDarkSvg.ToSKColor();
                }
                else
                {
                    _sequenceIcon.ViewModel.BackgroundColor = UIHelper.IconGrayBackground.ToSKColor();
                    _sequenceIcon.ViewModel.SvgColor = UIHelper.IconLightSvg.ToSKColor();
                }
            }

            _sequenceIcon.InvalidateSurface();
        }

        protected override void AddItemFavouriteGrid(IconWidgetView widgetView, int i)
        {
            base.AddItemFavouriteGrid(widgetView, i);

            // Offsetting by 2 skips the two cells already taken by stop and sequence in row 1.
            // Favourites then fill a three-column layout: i=0 gives add=2, mod=2, div=0, so column
            // 3, row 1; i=1 gives add=3, so column 1, row 2; i=2 gives column 2, row 2.
            var add = i + 2;
            int mod = add % 3;
            int div = add / 3;
            // Only on mobile devices is the icon placed in this grid; otherwise only the base
            // class handles it.
            if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                Grid.Children.Add(widgetView, mod + 1, div + 1);
            }
        }

        public double GetGridElementHeight()
        {
            double height = 0;
            if (Grid.Children.Count > 0)
            {
                // Uses the first IconWidgetView child as the reference height. The result is 0
                // when the grid is empty or holds no IconWidgetView.
                height = Grid.Children.FirstOrDefault(x => x != null && x is IconWidgetView)?.Height ?? 0;
            }
            return height;
        }
    }
}
