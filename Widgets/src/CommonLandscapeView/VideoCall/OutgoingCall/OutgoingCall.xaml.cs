/*
 * Runs one full-screen call page for a video entryphone device or a camera, with a left navigation
 * menu, an action panel, a favourites drop zone and a top bar. The constructor picks a mobile or
 * landscape layout and picks camera or call panels from the runtime type of the ICallBehavior.
 * Panel taps come back to the page and are raised again as the page's own events, such as
 * AcceptCall or CloseCall, for the owner to handle. These handlers are attached in OnAppearing and
 * detached in OnDisappearing. Video shows either through a Drataza view or through a LibVLC view:
 * SetDigitalCamera prepares the media, and MediaPlayerPlay plays it once the earlier stops held in
 * _mediaPlayerStop have finished. Dispose closes the call through the behaviour, tears down the
 * widgets and then raises DisposePage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Comm;
using Comm.Common;
using Comm.SIP;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.Helper;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.NavigationManager;
using Newtonsoft.Json;
using Realms;
using Widgets.CommonLandscapeView.Sensors.Weather;
using Widgets.CommonLandscapeView.VideoCall.View;
using Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement;
using Widgets.Common;
using Widgets.Common.CommonBehaviour;
using Widgets.DateTimeWidget;
using Widgets.DragAndDropElements;
using Widgets.LeftTopMenuWidget;
using Widgets.TopBar;
using Widgets.TransparentLayer;
using Comm.Log;
using LibVLCSharp.Shared;
using HarfBuzzSharp;
using Widgets.ByMeGridWidget;
using Widgets.VideoCallElement;
using ConstantsUtils = ByMeLib.Constants;
using MainThread = Xamarin.Essentials.MainThread;

namespace Widgets.CommonLandscapeView.VideoCall.OutgoingCall
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class OutgoingCall : ByMeContentPage
    {
        #region properties

        /// <summary>
        /// Raised by AcceptCall_ButtonTapped after the display has been switched on; the page
        /// accepts nothing itself, so subscribers do the work.
        /// </summary>
        public event EventHandler<EventArgs> AcceptCall;

        /// <summary>
        /// Raised when a right or bottom panel's close-call button is tapped, before the display is
        /// turned off; it does not dispose the page, which only the stop icon and the top bar's
        /// close command do.
        /// </summary>
        public event EventHandler<EventArgs> CloseCall;

        /// <summary>
        /// Raised when the watch-intercom button is tapped; the display is then switched on.
        /// </summary>
        public event EventHandler<EventArgs> WatchIntercom;

        /// <summary>
        /// Forwarded from the panels as is, with no other action on the page.
        /// </summary>
        public event EventHandler<EventArgs> CloseMic;

        /// <summary>
        /// Raised on a single tap on viewToOverlay; the tap handler is attached only between
        /// OnAppearing and OnDisappearing, so taps on a hidden page raise nothing.
        /// </summary>
        public event EventHandler<EventArgs> Clicked;

        /// <summary>
        /// Raised from the first action icon of the right panel or the video-call bottom panel.
        /// </summary>
        public event EventHandler<EventArgs> FirstActionIcon;

        /// <summary>
        /// Besides the second action icon, the sequence icon of both camera panels also raises this
        /// event.
        /// </summary>
        public event EventHandler<EventArgs> SecondActionIcon;

        /// <summary>
        /// Raised from the third action icon of the right panel and of both bottom panels.
        /// </summary>
        public event EventHandler<EventArgs> ThirdActionIcon;

        /// <summary>
        /// Raised by MediaPlayerPlay when LibVLC's Play returns false; it fires on a worker thread,
        /// not the UI thread.
        /// </summary>
        public event EventHandler<EventArgs> LoadFailedAction;

        /// <summary>
        /// Raised as the very last step of Dispose, after all widgets have been released.
        /// </summary>
        public event EventHandler<EventArgs> DisposePage;

        /// <summary>
        /// Created in the constructor and set as BindingContext, so the top bar bindings and the
        /// MTS title label bindings read their paths from this object.
        /// </summary>
        public OutgoingCallViewModel Model { get; set; }

        /// <summary>
        /// Its exact runtime type decides between camera and video-call panels. Dispose calls
        /// CloseCall on it and then sets it to null, so a second Dispose does not close the call
        /// twice.
        /// </summary>
        private ICallBehavior _callBehavior;

        /// <summary>
        /// Built by InitCmds, which runs before InitTopBar, so the top bar's left button is bound
        /// to a non-null command; the stop icons execute it too.
        /// </summary>
        private ICommand _closeCommand;

        /// <summary>
        /// Created in the constructor for both layouts; SetLeftPanelContent later gives it its
        /// NavigationToken.
        /// </summary>
        private readonly LeftTopMenuWidget.LeftTopMenuWidget _leftPanel;

        /// <summary>
        /// Written only inside main-thread callbacks, so it changes when the queued animation
        /// starts, not when the Open or Close method returns.
        /// </summary>
        public bool IsLeftOpen { get; private set; } = false;

        /// <summary>
        /// Created only by InitView, so it stays null on mobile; every use goes through a null
        /// check or ?.
        /// </summary>
        private VideoCallLeftPanel _secondLeftPanel;

        public bool IsRightOpen { get; private set; } = false;

        public bool IsBottomOpen { get; private set; } = false;

        /// <summary>
        /// Read by OpenLeftPanelCircularButton to choose between opening and closing the second
        /// left panel.
        /// </summary>
        public bool IsSecondLeftOpen { get; private set; } = false;

        // Panels

        private CameraRightPanel _cameraRightPanel;

        /// <summary>
        /// Created only on non-mobile layouts and only when the behaviour is not CameraBehaviour;
        /// otherwise _cameraRightPanel is created, so at most one of the two exists.
        /// </summary>
        private VideoCallRightPanel _rightPanel;

        /// <summary>
        /// Exists only on mobile when the behaviour is not CameraBehaviour; OpenAllBottomPanel
        /// reads its grid to work out how far to slide.
        /// </summary>
        private VideoCallBottomPortraitPanel _videoCallBottomPanel;

        /// <summary>
        /// Exists only on mobile when the behaviour is CameraBehaviour.
        /// </summary>
        private CameraBottomPortraitPanel _cameraBottomPanel;

        /// <summary>
        /// Assigned only by InitMtsTopBar; Dispose releases it and sets it to null on MTS devices.
        /// </summary>
        private WeatherStationWidget _weatherStation;

        private DateAndTimeWidget _dateAndTimeWidget;

        /// <summary>
        /// Holds the Id of the constructor's sf argument, or null when sf is null, and is passed to
        /// every panel and to the drag-and-drop handler.
        /// </summary>
        private string SFVG { get; set; }

        /// <summary>
        /// Resolved through DependencyService in the constructor, before InitializeComponent runs.
        /// </summary>
        private readonly IDratazaViewCreator _dratazaViewCreator;

        /// <summary>
        /// May be null when no implementation is registered, so every call goes through ?.
        /// </summary>
        private readonly IDisplay _display;

        /// <summary>
        /// The media prepared by the latest SetDigitalCamera call; MediaPlayerPlay plays this
        /// value.
        /// </summary>
        private LibVLCSharp.Shared.Media _media;

        /// <summary>
        /// Chains every pending Stop on the digital player. It starts completed so the first play
        /// does not wait, and each new stop is joined with Task.WhenAll so an awaiting play waits
        /// for all of them.
        /// </summary>
        private Task _mediaPlayerStop = Task.CompletedTask;

        /// <summary>
        /// Set true by OnDisappearing.
        /// </summary>
        private bool _isDisappeared = false;

        /// <summary>
        /// Created only by InitView; the left menu's SetTransparentLayerOnTop event switches its
        /// visibility, and it slides together with the left panel.
        /// </summary>
        private TransparentLayer.TransparentLayer _transparentLayerTop;

        /// <summary>
        /// Created only by InitView; it slides with the left panel but is never hidden.
        /// </summary>
        private TransparentLayer.TransparentLayer _transparentLayerBottom;

        /// <summary>
        /// Assigned by InitDropZone or InitMobileView, so it is set on every path through the
        /// constructor.
        /// </summary>
        private FavouritesDragDropHandler _favouritesDragDropHandler;

        /// <summary>
        /// Created only on non-MTS devices; Dispose releases it there.
        /// </summary>
        private TopBar.TopBar _topBar;

        /// <summary>
        /// Assigned only by InitMtsTopBar, so TitleLabel returns null on other devices.
        /// </summary>
        private Label _titleLabelView;

        /// <summary>
        /// Cached Drataza view: created once by SetDratazaVideoView and cleared by
        /// ResetDratazaVideoView.
        /// </summary>
        private Xamarin.Forms.View _videoView;

        /// <summary>
        /// Created on the first SetDigitalCamera call with its own MediaPlayer on _libvlc, then
        /// reused for later addresses.
        /// </summary>
        private LibVLCSharp.Forms.Shared.VideoView _videoViewDigital;

        /// <summary>
        /// One LibVLC instance per page, created in the constructor and disposed in Dispose.
        /// </summary>
        private readonly LibVLC _libvlc;

        /// <summary>
        /// Defaults to true, so CallVideo is visible until the property is set to false;
        /// OnIsAnalogCameraPropertyChanged applies each change.
        /// </summary>
        public static readonly BindableProperty IsAnalogCameraProperty = BindableProperty.Create(
            propertyName: "IsAnalogCamera",
            returnType: typeof(bool),
            declaringType: typeof(OutgoingCall),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIsAnalogCameraPropertyChanged);

        public Label TitleLabel => _titleLabelView;

        public bool IsAnalogCamera
        {
            get => (bool)GetValue(IsAnalogCameraProperty);
            set => SetValue(IsAnalogCameraProperty, value);
        }

        /// <summary>
        /// Makes the initial zero-duration closing of the panels in OnSizeAllocated happen only
        /// once.
        /// </summary>
        private bool _isPanelAlreadyClosed = false;

        /// <summary>
        /// Property that allows to access from outside to the
        /// LeftItems property ( the list of items to insert in
        /// the left scrollable panel )
        /// </summary>
        public static readonly BindableProperty LeftItemsSourceProperty =
          BindableProperty.Create("LeftItemsSource", typeof(ObservableCollection<NavigationToken>), typeof(OutgoingCall), null, BindingMode.OneWay);

        public ObservableCollection<NavigationToken> LeftItemsSource
        {
            get => (ObservableCollection<NavigationToken>)GetValue(LeftItemsSourceProperty);
            set => SetValue(LeftItemsSourceProperty, value);
        }

        /// <summary>
        /// Defaults to IncomingCall; OnCategoryChanged pushes each new value to whichever right
        /// panel exists.
        /// </summary>
        public static readonly BindableProperty OutgoingCategoryProperty =
            BindableProperty.Create("OutgoingCategory", typeof(OutgoingCategory),
                typeof(OutgoingCall), OutgoingCategory.IncomingCall, BindingMode.OneWay,
                null, propertyChanged: OnCategoryChanged);

        /// <summary>
        /// Created once in InitCmds and attached to viewToOverlay; only its Tapped handler is
        /// attached and detached with the page lifecycle.
        /// </summary>
        private TapGestureRecognizer _singleTapGesture;

        /// <summary>
        /// Created by InitDropZone or InitMobileView; the constructor raises it above the other
        /// children of Container once the top bar has been added.
        /// </summary>
        private DragAndDropElements.CurtainDropZone _dropZone;

        /// <summary>
        /// Static handler shared by every page; the new visibility is read back through
        /// IsAnalogCamera rather than taken from newValue.
        /// </summary>
        private static void OnIsAnalogCameraPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            OutgoingCall outgoingCall = (OutgoingCall)bindable;
            outgoingCall.CallVideo.IsVisible = outgoingCall.IsAnalogCamera;
        }

        /// <summary>
        /// Xamarin.Forms calls this only when the value actually changes. It updates only the right
        /// panels, without calling Init on them; the bottom panel gets a category only through
        /// SetCategory.
        /// </summary>
        private static void OnCategoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            OutgoingCall outgoingCall = (OutgoingCall)bindable;
            if (outgoingCall._cameraRightPanel != null)
            {
                outgoingCall._cameraRightPanel.RightPanelCategory = (OutgoingCategory)newValue;
            }
            if (outgoingCall._rightPanel != null)
            {
                outgoingCall._rightPanel.RightPanelCategory = (OutgoingCategory)newValue;
            }
        }

        /// <summary>
        /// Assign the Category ( of the element corresponding to the right panel drawer )
        /// It changes the icons and the action when the user tap on them.
        /// Is set on the call from the navigation token stream factory.
        /// See:
        ///         PorterStreamFactoryFactory
        ///         IncomingCallStreamFactoryFactory
        ///         NavigationStreamFactory
        /// for the call assigned values from the main menu ( loose the call value)
        /// </summary>
        public OutgoingCategory OutgoingCategory
        {
            get => (OutgoingCategory)GetValue(OutgoingCategoryProperty);
            set => SetValue(OutgoingCategoryProperty, value);
        }

        #endregion
        #region API

        /// <summary>
        /// The order matters. InitializeComponent must run before InitCmds, which attaches a
        /// gesture to the XAML view viewToOverlay. InitCmds must run before InitTopBar, which binds
        /// _closeCommand. Model and SFVG must be set before the layout methods hand them to the
        /// panels and the drag-and-drop handler.
        /// </summary>
        public OutgoingCall(SfDataVideoEntryphone sf, ICallBehavior callBehavior, ICommand leftTappedCommand, bool isCamera)
        {
            _dratazaViewCreator = DependencyService.Get<IDratazaViewCreator>();
            _display = DependencyService.Get<IDisplay>();

            InitializeComponent();
            // On iOS the page background is black.
            if (ConstantsUtils.DeviceInfoMobile.IsIOS)
                BackgroundColor = Color.Black;

            InitCmds();

            NavigationPage.SetHasNavigationBar(this, false);

            // Created up front so that SetDigitalCamera and Media can share this one instance.
            _libvlc = new LibVLC();

            _callBehavior = callBehavior;
            Model = new OutgoingCallViewModel();

            // Every binding set up later, including the top bar's and the title label's, resolves
            // against Model.
            BindingContext = Model;

            // Must be set before InitView or InitMobileView, which pass it to each panel.
            SFVG = sf?.Id;

            // Uses the same NavigationStreamFactory.OutgoingCall that Dispose invalidates.
            _leftPanel = new LeftTopMenuWidget.LeftTopMenuWidget(NavigationStreamFactory.OutgoingCall)
            {
                BackGroundOpacity = 0.6,
                BackgroundColorToCorrectTransparency = Color.Black,
                IsVisible = true,
                ItemTappedCommand = leftTappedCommand
            };

            // Mobile builds the bottom panels and its own drop zone. Other devices run InitView
            // first, because InitDropZone attaches its handler to the right panel that InitView
            // has just created.
            if (ConstantsUtils.UIMeasure.DeviceType == DeviceType.mobile)
            {
                InitMobileView();
            }
            else
            {
                InitView();
                InitDropZone();
            }

            // MTS devices get a title label with weather and clock instead of the TopBar widget.
            if (!ConstantsUtils.UIMeasure.DeviceType.IsMts())
            {
                InitTopBar();
            }
            else
            {
                InitMtsTopBar();
            }

            // On both layout paths _dropZone is set by now; raising it after the top bar keeps it
            // drawn above the top bar.
            Container.RaiseChild(_dropZone);

            // Runs last because, on MTS, it writes to TitleLabel, which exists only after
            // InitMtsTopBar.
            SetLeftPanelContent(sf, isCamera);
        }

        /// <summary>
        /// Set the left panel parameters and content for the device
        /// </summary>
        /// <param name="args"> is the received sip device </param>
        /// <param name="isCamera"> identify the preferences to set on the left panel</param>
        public void SetLeftPanelContent(SfDataVideoEntryphone args, bool isCamera)
        {
            // Each entry is an expression tree over a Realm returning one query, and the list is
            // handed to the left panel through a NavigationToken. The order of the list is the
            // order of the item groups.
            IEnumerable<Expression<Func<Realm, IQueryable<RealmObject>>>> leftItemsSource;

            // Camera mode lists analog cameras, digital cameras and plates, with no filter on this
            // device.
            if (isCamera)
            {
                leftItemsSource = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>
                {
                    r => Queries.GetVideoentryphoneCamera(r),
                    r => Queries.GetVideoentryphoneDigitalCamera(r),
                    r => Queries.GetVideoentryphonePlates(r)
                };
            }
            else
            {
                // Both values are read once here and captured by the lambdas below, so a later
                // change is not seen when the queries run.
                string sipDeviceName = VG2FHelper.GetSipDeviceName();
                int _sipIdsf = VG2FHelper.GetSipIdsf();

                // When any token on the navigation stack holds an AggregatorModel with
                // AggregatorCategory 151, only intercoms are listed, excluding this device's name
                // and local intercoms.
                if (ByMeLib.NavigationManager.NavigationManager.Instance.Stack.Any(tk =>
                    tk.SelectedItem is AggregatorModel sf && sf.AggregatorCategory == 151))
                {
                    leftItemsSource = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>
                    {
                        r => Queries.GetVideoentryphoneIntercoms(r)
                            .Where(@_ => true)
                            .Where(sf => sf.Name != sipDeviceName)
                            .Where(sf => !sf.IsLocal),
                    };
                }
                else if(VideoGatewayHelper.IsVgip())
                {
                    // On a VGIP gateway the list shows plates, local intercoms other than this
                    // device, condominium data, porters, and mobiles that match this device
                    // neither by name nor by Idsf.
                    leftItemsSource = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>
                    {
                        r => Queries.GetVideoentryphonePlates(r),
                        r => Queries.GetVideoentryphoneIntercoms(r)
                            .Where(sf => sf.Name != sipDeviceName)
                            .Where(sf => sf.IsLocal),
                        r => Queries.GetCondominiumData(r, false),
                        r => Queries.GetVideoentryphonePorters(r),
                        r => Queries.GetVideoentryphoneMobile(r).Where(sf => sf.Name != sipDeviceName && sf.Idsf != _sipIdsf)
                    };
                }
                else
                {
                    // The default list has no condominium data, and intercoms are filtered only by
                    // name, local or not.
                    leftItemsSource = new List<Expression<Func<Realm, IQueryable<RealmObject>>>>
                    {
                        r => Queries.GetVideoentryphonePlates(r),
                        r => Queries.GetVideoentryphoneIntercoms(r).Where(sf => sf.Name != sipDeviceName),
                        r => Queries.GetVideoentryphonePorters(r),
                        r => Queries.GetVideoentryphoneMobile(r).Where(sf => sf.Name != sipDeviceName && sf.Idsf != _sipIdsf),
                    };
                }
            }

            // On MTS the title label's spans are cleared before the plain device name is written
            // into Text.
            if (ConstantsUtils.UIMeasure.DeviceType.IsMts())
            {
                TitleLabel.FormattedText?.Spans?.Clear();
                TitleLabel.Text = args.TryGetLocalizedName();
            }

            // Model.Title feeds the top bar's Title binding, and SetCategory uses it as the called
            // plate label.
            Model.Title = args.TryGetLocalizedName();
            // The token carries the device, its display name and the query list; the last argument
            // is null.
            _leftPanel.NavigationToken = new NavigationToken(args, args.TryGetLocalizedName(), leftItemsSource, null);
        }

        /// <summary>
        /// Size has to be applied for elements that depends on this page size
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        protected override void OnSizeAllocated(double width, double height)
        {
            // Base runs first so the layout is updated before the model receives its size.
            base.OnSizeAllocated(width, height);

            // Avoid zero-division 
            if (width > 0 && height > 0)
            {
                // Runs only while Model.IsSizeSetted is false, and Model.SetSize gets the first
                // non-zero size.
                if (!Model.IsSizeSetted)
                {
                    Model.SetSize(width, height);

                    // The animation is a square whose side is a third of the height: a height of
                    // 600 gives 200 by 200.
                    Model.IncomingCallAnimationHeightRequest = height / 3;
                    Model.IncomingCallAnimationWidthRequest = height / 3;

                    _secondLeftPanel?.SetCircularButtonVisible(false);

                    // The panels are closed with a duration of 0 so they start off already in
                    // place. This is done here because the close methods use the page's Width and
                    // Height, which are not known before the first size allocation.
                    if (!_isPanelAlreadyClosed)
                    {
                        CloseRightPanel(0);
                        CloseBottomPanel(0);
                        CloseSecondLeftPanel(0);

                        _isPanelAlreadyClosed = true;
                    }

                    // The weather widget size is scaled per device: with ScaleValue 1.5, an mts4
                    // gets 75 high and 172.5 wide.
                    if (ConstantsUtils.UIMeasure.DeviceType == DeviceType.mts4)
                    {
                        _weatherStation.HeightRequest = 50 * ConstantsUtils.UIMeasure.ScaleValue;
                        _weatherStation.WidthRequest = 115 * ConstantsUtils.UIMeasure.ScaleValue;
                    }
                    else if (ConstantsUtils.UIMeasure.DeviceType == DeviceType.mts7
                        || ConstantsUtils.UIMeasure.DeviceType == DeviceType.mts10)
                    {
                        // mts7 and mts10 set only the width, for example 128 × 1.5 = 192, and keep
                        // the widget's own height.
                        _weatherStation.WidthRequest = 128 * ConstantsUtils.UIMeasure.ScaleValue;
                    }
                }
            }
        }

        #endregion API
        #region OverrideCallElementMethods

        /// <summary>
        /// Subscribes the page to the panels created for this layout. Every += here has a matching
        /// -= in OnDisappearing, so the two must stay in step, or a reappearing page would raise
        /// each event twice.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The opposite of the SetImmersiveMode call in OnDisappearing.
            ByMeLibUtils.ResetImmersiveMode();

            _singleTapGesture.Tapped += ClickedEvent;

            if (ConstantsUtils.UIMeasure.DeviceType == DeviceType.mobile)
            {
                if (_videoCallBottomPanel != null)
                {
                    _videoCallBottomPanel.OnAppearing();
                    // ButtonTapped opens or closes the bottom panel through
                    // VideoCallBottomPanelButtonTapped.
                    _videoCallBottomPanel.ButtonTapped += VideoCallBottomPanelButtonTapped;
                    _videoCallBottomPanel.AcceptCall += AcceptCall_ButtonTapped;
                    _videoCallBottomPanel.FirstActionIcon += FirstActionIcon_Tapped;
                    _videoCallBottomPanel.SecondActionIcon += SecondActionIcon_Tapped;
                    _videoCallBottomPanel.ThirdActionIcon += ThirdActionIcon_Tapped;
                    _videoCallBottomPanel.CloseCall += CloseCall_Tapped;
                    _videoCallBottomPanel.WatchIntercom += WatchIntercom_Tapped;
                    _videoCallBottomPanel.CloseMic += CloseMic_Tapped;
                }
                if (_cameraBottomPanel != null)
                {
                    _cameraBottomPanel.OnAppearing();
                    // On the camera bottom panel the stop icon closes the page through the close
                    // command, and the sequence icon raises SecondActionIcon.
                    _cameraBottomPanel.ButtonTapped += VideoCallBottomPanelButtonTapped;
                    _cameraBottomPanel.stopIconAction += StopIcon_Tapped;
                    _cameraBottomPanel.sequenceIconAction += SecondActionIcon_Tapped;
                    _cameraBottomPanel.thirdActionIcon += ThirdActionIcon_Tapped;
                }
            }
            else
            {
                if (_leftPanel != null)
                {
                    // The left menu decides whether the top transparent layer is shown.
                    _leftPanel.SetTransparentLayerOnTop += Menu_SetTransparentLayerOnTop;
                }
                if (_secondLeftPanel != null)
                {
                    // The second left panel is created hidden in InitView and becomes visible
                    // here.
                    _secondLeftPanel?.OnAppearing();
                    _secondLeftPanel.CloseButtonTapped += OnCloseLeftButtonTapped;
                    _secondLeftPanel.ButtonTapped += OpenLeftPanelCircularButton;
                    _secondLeftPanel.IsVisible = true;
                }
                if (_cameraRightPanel != null)
                {
                    _cameraRightPanel.OnAppearing();
                    // The camera right panel maps stop to the close command and sequence to
                    // SecondActionIcon, the same as the camera bottom panel.
                    _cameraRightPanel.ButtonTapped += RightPanel_ButtonTapped;
                    _cameraRightPanel.StopIconAction += StopIcon_Tapped;
                    _cameraRightPanel.SequenceIconAction += SecondActionIcon_Tapped;
                }
                if (_rightPanel != null)
                {

                    _rightPanel.OnAppearing();
                    // The right panel's action events use lowercase names, unlike the bottom
                    // panel's.
                    _rightPanel.ButtonTapped += RightPanel_ButtonTapped;
                    _rightPanel.AcceptCall += AcceptCall_ButtonTapped;
                    _rightPanel.firstActionIcon += FirstActionIcon_Tapped;
                    _rightPanel.secondActionIcon += SecondActionIcon_Tapped;
                    _rightPanel.thirdActionIcon += ThirdActionIcon_Tapped;
                    _rightPanel.CloseCall += CloseCall_Tapped;
                    _rightPanel.WatchIntercom += WatchIntercom_Tapped;
                    _rightPanel.CloseMic += CloseMic_Tapped;
                }
            }

            if (_isDisappeared)
            {
                _isDisappeared = true;
            }
        }

        /// <summary>
        /// Undoes OnAppearing in the same grouping, so the handlers are not left attached to a
        /// hidden page.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ByMeLibUtils.SetImmersiveMode();

            // The display is switched off whenever the page goes away, whatever the call state.
            _display?.SetDisplayOn(false);

            // The tap recognizer stays on viewToOverlay; only the handler is removed.
            _singleTapGesture.Tapped -= ClickedEvent;

            if (ConstantsUtils.UIMeasure.DeviceType == DeviceType.mobile)
            {
                if (_videoCallBottomPanel != null)
                {
                    _videoCallBottomPanel.OnDisappearing();
                    _videoCallBottomPanel.ButtonTapped -= VideoCallBottomPanelButtonTapped;
                    _videoCallBottomPanel.AcceptCall -= AcceptCall_ButtonTapped;
                    _videoCallBottomPanel.FirstActionIcon -= FirstActionIcon_Tapped;
                    _videoCallBottomPanel.SecondActionIcon -= SecondActionIcon_Tapped;
                    _videoCallBottomPanel.ThirdActionIcon -= ThirdActionIcon_Tapped;
                    _videoCallBottomPanel.CloseCall -= CloseCall_Tapped;
                    _videoCallBottomPanel.WatchIntercom -= WatchIntercom_Tapped;
                    _videoCallBottomPanel.CloseMic -= CloseMic_Tapped;
                }
                if (_cameraBottomPanel != null)
                {
                    _cameraBottomPanel.OnDisappearing();
                    _cameraBottomPanel.ButtonTapped -= VideoCallBottomPanelButtonTapped;
                    _cameraBottomPanel.stopIconAction -= StopIcon_Tapped;
                    _cameraBottomPanel.sequenceIconAction -= SecondActionIcon_Tapped;
                    _cameraBottomPanel.thirdActionIcon -= ThirdActionIcon_Tapped;
                }
            }
            else
            {
                if (_leftPanel != null)
                {
                    _leftPanel.SetTransparentLayerOnTop -= Menu_SetTransparentLayerOnTop;
                }
                _secondLeftPanel?.OnDisappearing();
                if (_cameraRightPanel != null)
                {
                    _cameraRightPanel?.OnDisappearing();
                    _cameraRightPanel.ButtonTapped -= RightPanel_ButtonTapped;
                    _cameraRightPanel.StopIconAction -= StopIcon_Tapped;
                    _cameraRightPanel.SequenceIconAction -= SecondActionIcon_Tapped;
                }
                if (_rightPanel != null)
                {
                    _rightPanel?.OnDisappearing();
                    _rightPanel.ButtonTapped -= RightPanel_ButtonTapped;
                    _rightPanel.AcceptCall -= AcceptCall_ButtonTapped;
                    _rightPanel.firstActionIcon -= FirstActionIcon_Tapped;
                    _rightPanel.secondActionIcon -= SecondActionIcon_Tapped;
                    _rightPanel.thirdActionIcon -= ThirdActionIcon_Tapped;
                    _rightPanel.CloseCall -= CloseCall_Tapped;
                    _rightPanel.WatchIntercom -= WatchIntercom_Tapped;
                    _rightPanel.CloseMic -= CloseMic_Tapped;
                }
                if (_secondLeftPanel != null)
                {
                    _secondLeftPanel.CloseButtonTapped -= OnCloseLeftButtonTapped;
                    _secondLeftPanel.ButtonTapped -= OpenLeftPanelCircularButton;
                }
            }

            // Set true on every disappearance.
            _isDisappeared = true;
        }

        /// <summary>
        /// The callback related to when the user press the back Android button.
        /// It have to close the call from the hardware side.
        /// </summary>
        /// <returns></returns>
        protected override bool OnBackButtonPressed()
        {
            // Dispose closes the call through the behaviour and clears the layout before base
            // back-navigation runs; unlike the close command, the page is not removed from
            // Navigation here.
            Dispose();
            return base.OnBackButtonPressed();
        }

        #endregion OverrideCallElementMethods
        #region UIManagement

        /// <summary>
        /// Used only on the non-mobile path. With proportional flags and a negative y, the zone
        /// starts above the top edge: on an 800-high page the zone is 0.125 × 800 = 100 high, and y
        /// = (800 − 100) × −0.145 = −101.5, fully off-screen.
        /// </summary>
        private void InitDropZone()
        {
            _dropZone = new CurtainDropZone { IsDropZone = true };
            _dropZone.BackgroundColor = Color.Black;
            Rectangle rectangle;
            if (ConstantsUtils.DeviceInfoMobile.IsIOS && ConstantsUtils.UIMeasure.DeviceType == DeviceType.mobile)
            {
                rectangle = new Rectangle(0.5, -0.215, 1, 0.175);
            }
            else
            {
                rectangle = new Rectangle(0.5, -0.145, 1, 0.125);
            }
            AbsoluteLayout.SetLayoutBounds(_dropZone, rectangle);
            AbsoluteLayout.SetLayoutFlags(_dropZone, AbsoluteLayoutFlags.All);
            Container.Children.Add(_dropZone);

            // InitView creates only one of the two right panels, so exactly one branch runs and
            // the handler is always set before SetupInteractions.
            if (_cameraRightPanel != null)
            {
                _favouritesDragDropHandler =
                    new FavouritesDragDropHandler(_dropZone, _cameraRightPanel, this, Model, SFVG);
            }
            if (_rightPanel != null)
            {
                _favouritesDragDropHandler =
                    new FavouritesDragDropHandler(_dropZone, _rightPanel, this, Model, SFVG);
            }
            // MTS devices use the big default font, other devices the large one.
            _dropZone.FontSize = ConstantsUtils.UIMeasure.DeviceType.IsMts() ? ConstantsUtils.UIMeasure.BigFontSize_Default : ConstantsUtils.UIMeasure.LargeFontSize_Default;
            // Called after the handler and the font size are in place.
            _favouritesDragDropHandler.SetupInteractions();
        }

        private void InitTopBar()
        {
            // The mask string is passed unchanged to the top bar through the TopBarVisibilityMask
            // binding.
            Model.TopBarVisibilityMask = "10100";
            Model.TopBarSVGLeftImage = "SS_home_back";
            // Binds the left button to _closeCommand, which InitCmds must already have built.
            Model.LeftButtonTopBarTapped = _closeCommand;

            // The weather widget is created and shown inside the top bar only on non-mobile
            // devices.
            _topBar = new Widgets.TopBar.TopBar
            {
                InitWeatherStationWidget = ConstantsUtils.UIMeasure.DeviceType != DeviceType.mobile,
                IsWeatherWidgetVisible = ConstantsUtils.UIMeasure.DeviceType != DeviceType.mobile
            };

            // Each binding has only a Path, so it resolves against the BindingContext the top bar
            // inherits from the page, which is Model.
            _topBar.SetBinding(TopBar.TopBar.LeftButtonTappedCommandProperty, new Binding { Path = "LeftButtonTopBarTapped" });
            _topBar.SetBinding(TopBar.TopBar.RightButtonTappedCommandProperty, new Binding { Path = "RightButtonTopBarTapped" });
            _topBar.SetBinding(TopBar.TopBar.SVGLeftImageProperty, new Binding { Path = "TopBarSVGLeftImage" });
            _topBar.SetBinding(TopBar.TopBar.TitleProperty, new Binding { Path = "Title" });
            _topBar.SetBinding(TopBar.TopBar.VisibilityMaskProperty, new Binding { Path = "TopBarVisibilityMask" });

            // The bar takes the full width and 16% of the height on mobile, 11% elsewhere.
            AbsoluteLayout.SetLayoutBounds(_topBar,
                ConstantsUtils.UIMeasure.DeviceType == DeviceType.mobile
                    ? new Rectangle(0, 0, 1, 0.16)
                    : new Rectangle(0, 0, 1, 0.11));
            AbsoluteLayout.SetLayoutFlags(_topBar, AbsoluteLayoutFlags.All);
            Container.Children.Add(_topBar);
        }

        /// <summary>
        /// Initialize Mts version of topbar
        /// </summary>
        private void InitMtsTopBar()
        {
            // InputTransparent lets taps on the title go through to the views underneath.
            var mtsTopBar = new Label
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                InputTransparent = true,
                Style = UIHelper.TitleStyle
            };

            // Stored so that TitleLabel exposes it and the left panel methods can slide it along
            // with the menu.
            _titleLabelView = mtsTopBar;

            // Proportional x places a 0.6-wide label at (W − 0.6W) × 0.65: on a 1000-wide page it
            // starts at 260 and is 600 wide.
            AbsoluteLayout.SetLayoutBounds(_titleLabelView, new Rectangle(0.65, 0, 0.6, 0.3));
            AbsoluteLayout.SetLayoutFlags(_titleLabelView, AbsoluteLayoutFlags.All);
            // Font size and margin come from Model through the TitleSize and Margin paths.
            _titleLabelView.SetBinding(Label.FontSizeProperty, new Binding("TitleSize"));
            _titleLabelView.SetBinding(Xamarin.Forms.View.MarginProperty, new Binding("Margin"));

            Container.Children.Add(_titleLabelView);

            // A horizontal row with the weather widget first and the date and time after it.
            var topBarRightPanel = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };

            _dateAndTimeWidget = new DateAndTimeWidget()
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End
            };

            _weatherStation = new WeatherStationWidget
            {
                IsWeatherWidgetVisible = true,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = 0.0,
                Padding = 0.0,
            };

            topBarRightPanel.Children.Add(_weatherStation);
            topBarRightPanel.Children.Add(_dateAndTimeWidget);

            AbsoluteLayout.SetLayoutFlags(topBarRightPanel, AbsoluteLayoutFlags.All);
            // The row takes 25% of the width and 15% of the height, pinned to the right edge by x
            // = 1.
            AbsoluteLayout.SetLayoutBounds(topBarRightPanel, new Rectangle(1, 0, 0.25, 0.15));

            Container.Children.Add(topBarRightPanel);
        }

        /// <summary>
        /// Landscape layout: left menu, hidden second left panel, one right panel and two gradient
        /// layers, added in drawing order.
        /// </summary>
        private void InitView()
        {
            // Add left panel
            AbsoluteLayout.SetLayoutBounds(_leftPanel, ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension);
            AbsoluteLayout.SetLayoutFlags(_leftPanel, AbsoluteLayoutFlags.All);
            Container.Children.Add(_leftPanel);

            // Starts hidden; OnAppearing makes it visible.
            _secondLeftPanel = new VideoCallLeftPanel
            {
                BackgroundColor = Color.Black,
                BackGroundOpacity = 0.8,
                IsVisible = false
            };
            AbsoluteLayout.SetLayoutBounds(_secondLeftPanel, ConstantsUtils.UIMeasure.VideoCallMeasures.SecondLeftPanelDimension);
            AbsoluteLayout.SetLayoutFlags(_secondLeftPanel, AbsoluteLayoutFlags.All);
            Container.Children.Add(_secondLeftPanel);

            // This is an exact type comparison, so a subclass of CameraBehaviour gets the
            // video-call right panel.
            if (_callBehavior.GetType() == typeof(CameraBehaviour))
            {
                _cameraRightPanel = new CameraRightPanel(SFVG)
                {
                    CanOpenPannel = true,
                    IsVisible = true
                };
                AbsoluteLayout.SetLayoutBounds(_cameraRightPanel, ConstantsUtils.UIMeasure.VideoCallMeasures.RightPanelDimension);
                AbsoluteLayout.SetLayoutFlags(_cameraRightPanel, AbsoluteLayoutFlags.All);
                Container.Children.Add(_cameraRightPanel);
            }
            else
            {
                _rightPanel = new VideoCallRightPanel(SFVG)
                {
                    CanOpenPannel = true,
                    IsVisible = true
                };
                AbsoluteLayout.SetLayoutBounds(_rightPanel, ConstantsUtils.UIMeasure.VideoCallMeasures.RightPanelDimension);
                AbsoluteLayout.SetLayoutFlags(_rightPanel, AbsoluteLayoutFlags.All);
                Container.Children.Add(_rightPanel);
            }

            // Add transparent Layout for landscape
            _transparentLayerTop = new TransparentLayer.TransparentLayer
            {
                StartColor = Color.Black,
                EndColor = UIHelper.TransparentLayerStartColor,
            };
            // Only the position is proportional, so y = 0 keeps the top layer at the top edge.
            AbsoluteLayout.SetLayoutBounds(_transparentLayerTop, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_transparentLayerTop, AbsoluteLayoutFlags.PositionProportional);
            Container.Children.Add(_transparentLayerTop);

            _transparentLayerBottom = new TransparentLayer.TransparentLayer
            {
                StartColor = UIHelper.TransparentLayerStartColor,
                EndColor = Color.Black,
            };

            // The bottom layer's height covers the footer plus the grid's bottom margin, and its
            // width copies the left panel's Width at construction time.
            _transparentLayerBottom.HeightRequest = ConstantsUtils.UIMeasure.FooterHeight + ConstantsUtils.UIMeasure.MarginBottomGrid;
            _transparentLayerBottom.WidthRequest = _leftPanel.Width;

            _transparentLayerTop.HeightRequest = ConstantsUtils.UIMeasure.HeaderHeight;
            _transparentLayerTop.WidthRequest = _leftPanel.Width;

            // y = 1 with a position-only proportional flag pins the bottom layer to the bottom
            // edge.
            AbsoluteLayout.SetLayoutBounds(_transparentLayerBottom, new Rectangle(0, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(_transparentLayerBottom, AbsoluteLayoutFlags.PositionProportional);
            Container.Children.Add(_transparentLayerBottom);
        }

        /// <summary>
        /// Mobile layout: left menu, one bottom panel chosen by the behaviour type, and a drop zone
        /// built here rather than in InitDropZone.
        /// </summary>
        private void InitMobileView()
        {
            // Add left panel
            AbsoluteLayout.SetLayoutBounds(_leftPanel, ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension);
            AbsoluteLayout.SetLayoutFlags(_leftPanel, AbsoluteLayoutFlags.All);
            Container.Children.Add(_leftPanel);

            // Add bottom panel
            var callBehaviourIsCamera = _callBehavior.GetType() == typeof(CameraBehaviour);
            if (callBehaviourIsCamera)
            {
                _cameraBottomPanel = new CameraBottomPortraitPanel(SFVG)
                {
                    CanOpenPannel = true,
                    ViewSettingsPanel = true,
                    IsVisible = true
                };

                // The camera bottom panel reuses the right panel's proportional bounds.
                AbsoluteLayout.SetLayoutBounds(
                    _cameraBottomPanel, ConstantsUtils.UIMeasure.VideoCallMeasures.RightPanelDimension);
                AbsoluteLayout.SetLayoutFlags(_cameraBottomPanel, AbsoluteLayoutFlags.All);
                Container.Children.Add(_cameraBottomPanel);
            }
            else
            {
                _videoCallBottomPanel = new VideoCallBottomPortraitPanel(SFVG)
                {
                    CanOpenPannel = true,
                    ViewSettingsPanel = true,
                    IsVisible = true
                };

                // Anchored at the bottom and 88% high: on an 800-high page it spans from y 96 to
                // 800.
                AbsoluteLayout.SetLayoutBounds(_videoCallBottomPanel, new Rectangle(0, 1, 1, 0.88));
                AbsoluteLayout.SetLayoutFlags(_videoCallBottomPanel, AbsoluteLayoutFlags.All);

                Container.Children.Add(_videoCallBottomPanel);
            }

            _dropZone = new CurtainDropZone { IsDropZone = true };
            _dropZone.BackgroundColor = Color.Black;
            Rectangle rectangle;
            // On iOS mobile the zone is taller and higher: 0.175 × 800 = 140 high at y = 660 ×
            // −0.215 ≈ −141.9, still above the top edge.
            if (ConstantsUtils.DeviceInfoMobile.IsIOS && ConstantsUtils.UIMeasure.DeviceType == DeviceType.mobile)
            {
                rectangle = new Rectangle(0.5, -0.215, 1, 0.175);
            }
            else
            {
                rectangle = new Rectangle(0.5, -0.145, 1, 0.125);
            }
            AbsoluteLayout.SetLayoutBounds(_dropZone, rectangle);
            AbsoluteLayout.SetLayoutFlags(_dropZone, AbsoluteLayoutFlags.All);
            Container.Children.Add(_dropZone);

            // The drag-and-drop handler works with whichever bottom panel was created above.
            if (callBehaviourIsCamera)
            {
                _favouritesDragDropHandler =
                    new FavouritesDragDropHandler(_dropZone, _cameraBottomPanel, this, Model, SFVG);
            }
            else
            {
                _favouritesDragDropHandler =
                    new FavouritesDragDropHandler(_dropZone, _videoCallBottomPanel, this, Model, SFVG);
            }
            // Same font choice as InitDropZone.
            _dropZone.FontSize = ConstantsUtils.UIMeasure.DeviceType.IsMts() ? ConstantsUtils.UIMeasure.BigFontSize_Default : ConstantsUtils.UIMeasure.LargeFontSize_Default;
            _favouritesDragDropHandler.SetupInteractions();
        }

        private void InitCmds()
        {
            // Closes the page: Dispose ends the call and queues the container clear, the left
            // panels are removed right away, and the page leaves the navigation stack.
            _closeCommand = new Command(_ =>
            {
                Dispose();

                if (_leftPanel != null)
                {
                    Container.Children.Remove(_leftPanel);
                }

                if (_secondLeftPanel != null)
                {
                    Container.Children.Remove(_secondLeftPanel);
                }

                Navigation.RemovePage(this);
            });

            // A single-tap recognizer on the XAML view viewToOverlay; ClickedEvent is attached to
            // it in OnAppearing.
            _singleTapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            viewToOverlay.GestureRecognizers.Add(_singleTapGesture);
        }

        /// <summary>
        /// The stop icon shuts the whole page through the close command, not just the video.
        /// </summary>
        private void StopIcon_Tapped(object sender, EventArgs e)
        {
            _closeCommand.Execute(null);
        }

        private void CloseMic_Tapped(object sender, EventArgs e)
        {
            CloseMic?.Invoke(this, EventArgs.Empty);
        }

        private void WatchIntercom_Tapped(object sender, EventArgs e)
        {
            // The event is raised first and the display switched on afterwards.
            WatchIntercom?.Invoke(this, EventArgs.Empty);
            _display?.SetDisplayOn(true);
        }

        private void CloseCall_Tapped(object sender, EventArgs e)
        {
            // The display goes off after subscribers have handled the close.
            CloseCall?.Invoke(this, EventArgs.Empty);
            _display?.SetDisplayOn(false);
        }

        private void ThirdActionIcon_Tapped(object sender, EventArgs e)
        {
            ThirdActionIcon?.Invoke(this, EventArgs.Empty);
        }

        private void SecondActionIcon_Tapped(object sender, EventArgs e)
        {
            SecondActionIcon?.Invoke(this, EventArgs.Empty);
        }

        private void FirstActionIcon_Tapped(object sender, EventArgs e)
        {
            FirstActionIcon?.Invoke(this, EventArgs.Empty);
        }

        private void AcceptCall_ButtonTapped(object sender, EventArgs e)
        {
            // The display is switched on before subscribers run, so the screen is already lit when
            // the call is accepted.
            _display?.SetDisplayOn(true);
            AcceptCall?.Invoke(this, EventArgs.Empty);
        }

        private void ClickedEvent(object sender, EventArgs e)
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Turns off the digital layout first, so only the Drataza view shows. The Drataza view
        /// is created once and kept until ResetDratazaVideoView clears it.
        /// </summary>
        public void SetDratazaVideoView()
        {
            // Hides the digital layout and shows the call video area.
            IsDigitalVideoViewVisible(false);
            if (_videoView == null)
            {
                _videoView = _dratazaViewCreator.CreateDratazaView();
            }
            // The view reaches the screen through Model.CallVideoContent.
            Model.CallVideoContent = _videoView;

            // Speakerphone is enabled on every call; ResetDratazaVideoView disables it again.
            var dratazaEngine = DependencyService.Get<IDratazaManager>().GetDratazaEngine();
            dratazaEngine.EnableSpeakerPhone();
        }

        /// <summary>
        /// Any exception is traced and swallowed so that Dispose and SetDigitalCamera can carry on;
        /// if it throws early, _videoView keeps its old value.
        /// </summary>
        public void ResetDratazaVideoView()
        {
            try
            {
                var dratazaEngine = DependencyService.Get<IDratazaManager>().GetDratazaEngine();
                dratazaEngine.DisableSpeakerPhone();

                // The call video is hidden before its view is reset.
                Model.IsCallVideoVisible = false;
                _dratazaViewCreator.ResetLinphonVideoView();
                // Cleared so the next SetDratazaVideoView creates a fresh view.
                _videoView = null;
            }
            catch (Exception e)
            {
                Comm.Common.Utils.TraceException(e);
            }
        }

        public void SetDigitalCamera(string address)
        {
            LogBroker.Instance.TraceDebug("Check address - " + (address ?? "sono null!"));

            // A null address returns at once and leaves the current video untouched.
            if (address == null) { return; }

            // The Drataza view is torn down and replaced by an empty view, so only the digital
            // layout shows camera video.
            ResetDratazaVideoView();
            // An empty view replaces the Drataza content so nothing stale stays in the call video
            // area.
            Model.CallVideoContent = new ByMeContentView();
            Model.IsCallVideoVisible = false;

            // Queues a stop if the player is playing and hides the digital layout until it is
            // shown again below.
            ClearDigitalCameraLayout();
            if (_videoViewDigital == null)
            {
                _videoViewDigital = new LibVLCSharp.Forms.Shared.VideoView
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    IsVisible = true,
                    MediaPlayer = new MediaPlayer(_libvlc)
                };

                // On mobile the layout is centred, full width and half high, at y = 0.7: an
                // 800-high page places it from 280 to 680.
                if (ConstantsUtils.UIMeasure.DeviceType == DeviceType.mobile)
                {
                    AbsoluteLayout.SetLayoutBounds(LayoutDigitalCamera, new Rectangle(0.5, 0.7, 1, 0.5));
                }

                // The view is added only once; later calls reuse it.
                LayoutDigitalCamera.Children.Add(_videoViewDigital);
            }

            else if (_videoViewDigital?.MediaPlayer != null
                && _videoViewDigital.MediaPlayer.IsPlaying)
            {
                // Stop runs on a worker thread so libVLC does not block the UI thread while it
                // stops. The new media below can be prepared before the stop finishes;
                // MediaPlayerPlay waits for it before it plays.
                _mediaPlayerStop = Task.WhenAll(_mediaPlayerStop, Task.Run(() =>
                {
                    _videoViewDigital.MediaPlayer.Stop();
                }));
            }

            // Shows the digital layout and hides the call video area.
            IsDigitalVideoViewVisible(true);

            // The address is opened as a location (a URL or path). The media is only prepared
            // here; MediaPlayerPlay must be called to start it.
            _media = new LibVLCSharp.Shared.Media(_libvlc, address, FromType.FromLocation);
            // LibVLC's network-caching value is in milliseconds, so 2000 ms of stream is buffered
            // before playback.
            _media.AddOption(":network-caching=2000");
            _media.AddOption(":clock-jitter=0");
            _media.AddOption(":clock-synchro=0");
        }

        /// <summary>
        /// Called from MediaPlayerPlay's worker task, so LoadFailedAction subscribers run off the
        /// UI thread.
        /// </summary>
        private void MediaPlayerOnEncounteredError()
        {
            LoadFailedAction?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs on the worker thread; the animation's play and pause calls are sent to the main
        /// thread, but the model flags are set from here.
        /// </summary>
        private void MediaPlayerOnPlaying()
        {
            HideSpinnerAndCallAnimation();
            IsDigitalVideoViewVisible(true);
        }

        /// <summary>
        /// Returns at once; the play runs on a thread-pool task, and the result is reported only
        /// through events and logs.
        /// </summary>
        public void MediaPlayerPlay()
        {
            Task.Run(async () =>
            {
                // The stops still running for the previous media end first, so none of them
                // stops this one.
                await _mediaPlayerStop;
                // Plays whatever _media holds when this line runs, which is the media from the
                // latest SetDigitalCamera call.
                bool isSuccessfull = _videoViewDigital.MediaPlayer.Play(_media);
                // The outcome is decided by Play's return value alone; the 200 ms wait only delays
                // the report and the IsPlaying log.
                await Task.Delay(200);

                if (isSuccessfull)
                {
                    MediaPlayerOnPlaying();
                    LogBroker.Instance.TraceDebug($"Camera media is playing {_videoViewDigital.MediaPlayer.IsPlaying}");
                }
                else
                {
                    MediaPlayerOnEncounteredError();
                    LogBroker.Instance.TraceDebug($"Camera media failed playing");
                }
            });
        }

        /// <summary>
        /// It is the minimum action to do to leave the layout clear.
        /// </summary>
        public void ClearDigitalCameraLayout()
        {
            // Stops the player only while it is playing; the stop is queued on a worker task and
            // chained into _mediaPlayerStop. The view and the media are kept for reuse.
            if (_videoViewDigital?.MediaPlayer != null
            && _videoViewDigital.MediaPlayer.IsPlaying)
            {
                _mediaPlayerStop = Task.WhenAll(_mediaPlayerStop, Task.Run(() =>
                {
                    _videoViewDigital.MediaPlayer.Stop();
                }));
            }
            // The layout is hidden whether or not a stop was queued.
            Model.IsLayoutDigitalCameraVisible = false;
        }

        private void Menu_SetTransparentLayerOnTop(object sender, TransparentLayerArgs e)
        {
            // Only non-mobile layouts have this layer.
            if (_transparentLayerTop != null)
            {
                _transparentLayerTop.IsVisible = e.Active;
            }
        }

        /// <summary>
        /// Closes the left panel and closes the right and bottom panels fully, all over 250 ms.
        /// </summary>
        public void CloseAll()
        {
            CloseLeftPanel(250);
            CompleteCloseRightPanel(250);
            CompleteCloseBottomPanel(250);
        }

        /// <summary>
        /// The right panel's target is worked out at call time from the current widths, before the
        /// animations are queued.
        /// </summary>
        public void OpenAll()
        {
            OpenLeftPanel(250);
            OpenRightPanel(250);
            OpenBottomPanel(250);
        }

        public void OpenLeftPanel(uint timer)
        {
            // The left panel and its layers move only when the panel is visible; the title label
            // always moves back to 0.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _secondLeftPanel?.SetCircularButtonVisible(false);

                if (_leftPanel?.IsVisible ?? false)
                {
                    _leftPanel?.TranslateTo(0, 0, timer);
                    _transparentLayerTop?.TranslateTo(0, 0, timer);
                    _transparentLayerBottom?.TranslateTo(0, 0, timer);
                }

                _titleLabelView?.TranslateTo(0, 0, timer);
                IsLeftOpen = true;
            });
        }

        /// <summary>
        /// Slides out by the page width times the panel's proportional width: at a page width of
        /// 1280 and a width of 0.25, everything moves by −320, exactly the panel's width.
        /// </summary>
        public void CloseLeftPanel(uint timer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _leftPanel?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);
                _transparentLayerBottom?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);
                _transparentLayerTop?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);
                _titleLabelView?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);

                IsLeftOpen = false;
            });
        }

        /// <summary>
        /// Same slide as CloseLeftPanel, but it also shows the second left panel's circular button
        /// so the menu can be reopened from there.
        /// </summary>
        public void CloseLeftPanelAndAbilitateOtherPanel(uint timer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _secondLeftPanel?.SetCircularButtonVisible(true);

                _transparentLayerBottom?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);
                _transparentLayerTop?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);
                _leftPanel?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);
                
                _titleLabelView?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);

                IsLeftOpen = false;
            });
        }

        /// <summary>
        /// Open secondLeftPanel when an element of the main left menu is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenLeftPanelCircularButton(object sender, PanelEventArgs e)
        {
            // IsSecondLeftOpen changes only when the queued animation runs, so the toggle reads
            // the state as of the last completed dispatch.
            if (IsSecondLeftOpen)
            {
                CloseSecondLeftPanel(250);
            }
            else
            {
                OpenSecondLeftPanel(250);
            }
        }

        private void OnCloseLeftButtonTapped(object sender, EventArgs e)
        {
            // Leaving the second panel brings the main menu back.
            CloseSecondLeftPanel(250);
            OpenLeftPanel(250);
        }

        /// <summary>
        /// Close secondLeftPanel when an element of the main left menu is pressed
        /// </summary>
        /// <param name="timer"></param>
        public void CloseSecondLeftPanel(uint timer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // On tablet16_9 the slide uses a fixed 0.23 of the page width, for example −368 at
                // 1600, instead of the left panel's width.
                if (ConstantsUtils.UIMeasure.DeviceType == DeviceType.tablet16_9)
                {
                    _secondLeftPanel?.TranslateTo(-Width * 0.23, 0, timer);
                }
                else
                {
                    _secondLeftPanel?.TranslateTo(-Width * ConstantsUtils.UIMeasure.VideoCallMeasures.LeftPanelDimension.Width, 0, timer);
                }

                IsSecondLeftOpen = false;
            });
        }

        public void OpenSecondLeftPanel(uint timer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _secondLeftPanel?.TranslateTo(0, 0, timer);
                IsSecondLeftOpen = true;
            });
        }

        /// <summary>
        /// Open right panel relatively to the grid available space
        /// </summary>
        /// <param name="timer"></param>
        private void OpenRightPanel(uint timer)
        {
            // Slides the right panel so that only the used grid columns show. With 7 items: 7 / 3
            // = 2, remainder 1, so 3 columns. With a panel width of 600, a grid width of 560
            // (margin 40) and an element width of 100, translate = 600 − (300 + 40) = 260.
            var translate = 0.0;
            if (_rightPanel != null)
            {
                var columns = _rightPanel.GetGridElementsCount() / 3;

                if (_rightPanel.GetGridElementsCount() % 3 != 0)
                {
                    columns++;
                }

                var marginGrid = _rightPanel.Width - _rightPanel.GetGridWidth();
                var columnWidth = _rightPanel.GetGridElementWidth() * columns;
                translate = _rightPanel.Width - (columnWidth + marginGrid);
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                IsRightOpen = true;
                if (_cameraRightPanel != null)
                {
                    // The camera panel goes to the same x that CloseRightPanel gives it, so
                    // opening and partly closing it end in the same place.
                    _cameraRightPanel.TranslateTo(GetCameraRightPanelXPosition(), 0, timer);
                }
                _rightPanel?.TranslateTo(translate, 0, timer);
            });
        }

        /// <summary>
        /// For a camera right panel 400 wide, tablet4_3 gives 400 − 100.8 = 299.2, and MTS devices
        /// give 0.71 × 400 = 284. Device types not listed get 0, so the panel stays fully in view.
        /// </summary>
        private double GetCameraRightPanelXPosition()
        {
            switch (ConstantsUtils.UIMeasure.DeviceType)
            {
                case DeviceType.mts4:
                case DeviceType.mts7:
                case DeviceType.mts10:
                    return _cameraRightPanel.Width * 0.71;

                case DeviceType.tablet4_3:
                    return _cameraRightPanel.Width - (_cameraRightPanel.Width * 0.252);

                case DeviceType.tablet16_9:
                    return _cameraRightPanel.Width - (_cameraRightPanel.Width * 0.258);
            }
            return 0;
        }

        /// <summary>
        /// Close right panel completely
        /// </summary>
        /// <param name="timer"></param>
        private void CompleteCloseRightPanel(uint timer)
        {
            // mts7 and mts10 push the panels by the page width, other listed types by the panel's
            // own width; unlisted types such as mobile do not move them, but IsRightOpen is still
            // cleared.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (_cameraRightPanel != null)
                {
                    switch (ConstantsUtils.UIMeasure.DeviceType)
                    {
                        case DeviceType.mts4:
                            _cameraRightPanel?.TranslateTo(_cameraRightPanel.Width, 0, timer);
                            break;

                        case DeviceType.mts7:
                        case DeviceType.mts10:
                            _cameraRightPanel?.TranslateTo(this.Width, 0, timer);
                            break;

                        case DeviceType.tablet4_3:
                        case DeviceType.tablet16_9:
                            _cameraRightPanel?.TranslateTo(_cameraRightPanel.Width, 0, timer);
                            break;
                    }
                }

                if (_rightPanel != null)
                {
                    switch (ConstantsUtils.UIMeasure.DeviceType)
                    {
                        case DeviceType.mts4:
                            _rightPanel?.TranslateTo(_rightPanel.Width, 0, timer);
                            break;

                        case DeviceType.mts7:
                        case DeviceType.mts10:
                            _rightPanel?.TranslateTo(this.Width, 0, timer);
                            break;

                        case DeviceType.tablet4_3:
                        case DeviceType.tablet16_9:
                            _rightPanel?.TranslateTo(_rightPanel.Width, 0, timer);
                            break;
                    }
                }
                IsRightOpen = false;
            });
        }

        private void RightPanel_ButtonTapped(object sender, PanelEventArgs e)
        {
            // Decided by the panel's own IsPanelOpen flag, not by IsRightOpen.
            if (e.IsPanelOpen)
            {
                CloseRightPanel(250);
            }
            else
            {
                OpenRightPanel(250);
            }
        }

        /// <summary>
        /// Close right panel partially to leave some space to the right panel icon.
        /// It use the heavy calculation to have a correct translation for the panel
        /// </summary>
        /// <param name="timer"></param>
        public void CloseRightPanel(uint timer)
        {
            // Leaves a strip with the opening icon on screen. For a 500-wide right panel on mts4,
            // the offset is 500 − 156 = 344; mts7 and mts10 use 0.448 of the page width instead.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                
                if (_cameraRightPanel != null)
                {
                    var translate = GetCameraRightPanelXPosition();
                    _cameraRightPanel?.TranslateTo(translate, 0, timer);
                }

                if (_rightPanel != null)
                {
                    switch (ConstantsUtils.UIMeasure.DeviceType)
                    {
                        case DeviceType.mts4:
                            _rightPanel?.TranslateTo(_rightPanel.Width - (_rightPanel.Width * 0.312), 0, timer);
                            break;

                        case DeviceType.mts7:
                        case DeviceType.mts10:
                            _rightPanel?.TranslateTo(this.Width * 0.448, 0, timer);
                            break;

                        case DeviceType.tablet4_3:
                            _rightPanel?.TranslateTo(_rightPanel.Width * 0.72, 0, timer);
                            break;

                        case DeviceType.tablet16_9:
                            _rightPanel?.TranslateTo(_rightPanel.Width * 0.714, 0, timer);
                            break;
                    }
                }

                IsRightOpen = false;
            });          
        }

        /// <summary>
        /// Dispose the existing right panel and open a new one on the top of
        /// the list.
        /// </summary>
        public void ResetRightPanel()
        {
            // The same instance is disposed and then initialised again; the panel is not replaced.
            if (_cameraRightPanel != null)
            {
                _cameraRightPanel?.TryDispose();
                _cameraRightPanel?.Init();
            }
            if (_rightPanel != null)
            {
                _rightPanel?.TryDispose();
                _rightPanel?.Init();
            }
        }

        /// <summary>
        /// The camera bottom panel does not take the Idsf.
        /// </summary>
        public void UpdateRightPanelIdsf(string idsf)
        {
            _cameraRightPanel?.UpdateIdSfPlate(idsf);
            _rightPanel?.UpdateIdSfPlate(idsf);
            _videoCallBottomPanel?.UpdateIdSfPlate(idsf);
        }

        /// <summary>
        /// The camera bottom panel colours its sequence icon, and the right panels colour their
        /// first icon.
        /// </summary>
        public void ColorSequenceButton()
        {
            _cameraBottomPanel?.ColorSequenceIcon();
            _cameraRightPanel?.ColorFirstIcon();
            _rightPanel?.ColorFirstIcon();
        }

        /// <summary>
        /// Open all bottom panel
        /// </summary>
        /// <param name="timer"></param>
        private void OpenBottomPanel(uint timer)
        {
            // Used only by OpenAll: both bottom panels slide to 26% of the page height, 208 on an
            // 800-high page.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                IsBottomOpen = true;
                _videoCallBottomPanel?.TranslateTo(0, Height * 0.26, timer);
                _cameraBottomPanel?.TranslateTo(0, Height * 0.26, timer);
            });
        }

        /// <summary>
        /// Open all bottompanel and it relatively to the grid element available
        /// </summary>
        /// <param name="timer"></param>
        /// <param name="isSettingPanelClicked"></param>
        public void OpenAllBottomPanel(uint timer, bool isSettingPanelClicked = false)
        {
            // The translation is read from _videoCallBottomPanel, which exists only on mobile when
            // the behaviour is not CameraBehaviour; the camera bottom panel opens to 0 instead.
            double translation = 0.0;
            // With the settings panel, it slides by one icon-row height. Otherwise, with 8 items:
            // 8 / 3 = 2, remainder 2, so 3 rows, plus one; with a panel height of 700 and a row
            // height of 120, translation = 700 − 480 = 220.
            if (isSettingPanelClicked)
            {
                translation = _videoCallBottomPanel?.GetGridIconWidgetHeight() ?? 0.0;
            }
            else if (_videoCallBottomPanel != null)
            {
                var rows = _videoCallBottomPanel.GetGridElementsCount() / 3;
                if (_videoCallBottomPanel.GetGridElementsCount() % 3 != 0) { rows++; }
                translation = _videoCallBottomPanel.Height - (_videoCallBottomPanel.GetGridIconWidgetHeight() * (rows + 1));
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                IsBottomOpen = true;
                _videoCallBottomPanel?.TranslateTo(0, translation, timer);
                _cameraBottomPanel?.TranslateTo(0, 0, timer);
            });
        }

        private void VideoCallBottomPanelButtonTapped(object sender, PanelEventArgs e)
        {
            // The panel's own IsPanelOpen flag chooses the action, and the settings flag is passed
            // on to OpenAllBottomPanel.
            if (e.IsPanelOpen)
            {
                CloseBottomPanel(250);
            }
            else
            {
                OpenAllBottomPanel(250, e.IsSettingPanelClicked);
            }
        }

        /// <summary>
        /// It close all bottom panel leaving to display the button needed to reopen them.
        /// Is call for right/bottom panel button and not for the panel car
        /// </summary>
        /// <param name="timer"></param>
        public void CloseBottomPanel(uint timer)
        {
            // Close all panel, from the camera button is not needed, because can use the option
            // on the top right corner
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Partial close: on an 800-high page the video-call panel goes to 416 and the
                // camera panel to 320, so their reopen buttons stay visible.
                _videoCallBottomPanel?.TranslateTo(0, Height * 0.52, timer);
                _cameraBottomPanel?.TranslateTo(0, Height * 0.40, timer);
                IsBottomOpen = false;
            });
        }

        public void VisibleFirstCommand(bool isVisible)
        {
            // Only the video-call bottom panel has this command; the call is sent to the main
            // thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _videoCallBottomPanel?.VisibleFirstCommand(isVisible);
            });
        }

        /// <summary>
        /// Completely close bottom panel
        /// </summary>
        /// <param name="timer"></param>
        public void CompleteCloseBottomPanel(uint timer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Both panels go to 56% of the height, past the partial-close positions of 52% and
                // 40%.
                _videoCallBottomPanel?.TranslateTo(0, Height * 0.56, timer);
                _cameraBottomPanel?.TranslateTo(0, Height * 0.56, timer);

                IsBottomOpen = false;
            });
        }

        /// <summary>
        /// Reset the actual panel
        /// </summary>
        public void ResetBottomPanel()
        {
            // Unlike ResetRightPanel, the bottom panels are initialised again without being
            // disposed first.
            if (_videoCallBottomPanel != null)
            {
                _videoCallBottomPanel?.Init();
            }
            if (_cameraBottomPanel != null)
            {
                _cameraBottomPanel?.Init();
            }
        }

        /// <summary>
        /// Update the animation visibility
        /// </summary>
        /// <param name="isVisible">is the new animation status</param>
        public void ChangeIncomingCallAnimationVisiblity(bool isVisible)
        {
            // The model flags change on the caller's thread, while playback control is sent to the
            // main thread.
            Model.IsIncomingCallAnimationLayoutVisible = isVisible;
            Model.IsIncomingCallAnimationVisible = isVisible;
            Model.IsIncomingCallAnimationLooping = isVisible;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (isVisible)
                {
                    IncomingCallAnimation.Play();
                }
                else
                {
                    // When hiding, the animation is paused and then marked finished.
                    IncomingCallAnimation.Pause();
                    IncomingCallAnimation.PlaybackFinished();
                }
            });
        }

        /// <summary>
        /// Update indicator visibility
        /// </summary>
        /// <param name="isVisible">is the ndicator visibility</param>
        public void ChangeActivityIndicatorVisibility(bool isVisible)
        {
            // The layout, the visibility and the spinning state always change together.
            Model.IsActivityIndicatorLayoutVisible = isVisible;
            Model.IsActivityIndicatorVisible = isVisible;
            Model.IsActivityIndicatorRunning = isVisible;
        }

        /// <summary>
        /// Set the right panel category, use to update the action onClick for
        /// each element managed.
        /// If Outgoing plate use the stream factory sf title as panel title.
        /// </summary> 
        /// <param name="category"></param>
        public void SetCategory(OutgoingCategory category)
        {
            // Unlike setting OutgoingCategory, this also calls Init on each panel. It does not
            // change the OutgoingCategory property, and the camera bottom panel is not updated.
            if (_cameraRightPanel != null)
            {
                _cameraRightPanel.RightPanelCategory = category;
                _cameraRightPanel.Init();
            }
            if (_rightPanel != null)
            {
                _rightPanel.RightPanelCategory = category;
                _rightPanel.Init();
            }
            if (_videoCallBottomPanel != null)
            {
                _videoCallBottomPanel.RightPanelCategory = category;
                // Only outgoing plate calls show Model.Title as the called plate label; every
                // other category clears it.
                if (category == OutgoingCategory.OutgoingCallPlate)
                {
                    _videoCallBottomPanel.CalledPlateLabel = Model.Title;
                }
                else
                {
                    _videoCallBottomPanel.CalledPlateLabel = null;
                }
                _videoCallBottomPanel.Init();
            }
        }

        #endregion UIManagement
        #region HelperMethods

        public FavouritesDragDropHandler GetDragDropHandler()
        {
            // Set by the layout code in the constructor, so it holds a handler once construction
            // is done.
            return _favouritesDragDropHandler;
        }

        /// <summary>
        /// Can run more than once, from the close command or the back button. The behaviour is
        /// nulled after its first CloseCall, so a repeat skips closing the call but runs the
        /// TryDispose calls again.
        /// </summary>
        public override void Dispose()
        {
            // Dispose of the api element
            NavigationStreamFactory.OutgoingCall.InvalidateAll();
            _callBehavior?.CloseCall();
            _callBehavior = null;

            // The Drataza view is reset and the digital player's stop queued before the widgets
            // go.
            ResetDratazaVideoView();
            ClearDigitalCameraLayout();

            // MTS widgets are released and set to null; the top bar is only released.
            if (ConstantsUtils.UIMeasure.DeviceType.IsMts())
            {
                _weatherStation?.TryDispose();
                _weatherStation = null;
                _dateAndTimeWidget?.TryDispose();
                _dateAndTimeWidget = null;
            }
            else
            {
                _topBar?.TryDispose();
            }
            _leftPanel?.TryDispose();
            _favouritesDragDropHandler?.TryDispose();
            _dropZone?.TryDispose();
            _cameraRightPanel?.TryDispose();
            _rightPanel?.TryDispose();

            // The loop flag is cleared before the animation is paused and finished.
            if(IncomingCallAnimation != null)
            {
                Model.IsIncomingCallAnimationLooping = false;
                IncomingCallAnimation?.Pause();
                IncomingCallAnimation?.PlaybackFinished(); 
            }

            // The clear is queued on the main thread, so the removals in the close command, which
            // run synchronously, happen before it.
            MainThread.BeginInvokeOnMainThread(() => {
                Container.Children.Clear();
            });

            // LibVLC is released after the stop has been queued.
            _libvlc?.TryDispose();

            // Invoke this.Dispose() of the main activity
            DisposePage?.Invoke(this, EventArgs.Empty);
        }

        private void HideSpinnerAndCallAnimation()
        {
            // Called once the digital stream reports playing.
            ChangeActivityIndicatorVisibility(false);
            ChangeIncomingCallAnimationVisiblity(false);
        }

        public void HideVideoViews()
        {
            // Hides both video areas together, unlike IsDigitalVideoViewVisible, which always
            // shows one of them.
            Model.IsCallVideoVisible = false;
            Model.IsLayoutDigitalCameraVisible = false;
        }

        public void IsDigitalVideoViewVisible(bool isVisible)
        {
            // The two views are exclusive: true shows the digital layout and hides the call video,
            // and false does the opposite.
            Model.IsCallVideoVisible = !isVisible;
            Model.IsLayoutDigitalCameraVisible = isVisible;
        }

        public void ResetPanels()
        {
            // Only the video-call bottom panel has a reset.
            _videoCallBottomPanel?.ResetPanel();
        }

        #endregion HelperMethods
    }
}
