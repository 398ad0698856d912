/*
 * Shows the live camera linked to an alarm zone, under a header row that gives the zone's name,
 * number, area and alarm state. The constructor reads the zone and area from Realm to build that
 * header. OnAppearing then registers for Drataza call events, and GetCamera looks up the zone's
 * camera association: a digital camera's address is played through LibVLC, and any other camera
 * type is reached by a SIP call. When that call's streams run, OnCall puts the shared Drataza
 * video view into the page. Close ends the call this page placed, removes the page, raises
 * OnPageClosed and calls Dispose, which resets the shared video view, removes the listener and
 * stops the player.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Widgets.CustomButton;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Comm.SIP;
using Widgets.Common;
using Comm.Common;
using Comm.Log;
using ByMeLib.DataModel;
using Realms;
using Widgets.ByMeListWidget.ByMeRowWidget.AlarmRow;
using LibVLCSharp.Shared;
using ByMeLib.Database;
using System.Linq;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZoneCameraView : ByMeContentPage, IDratazaListener, ILogoutFromSeldatix
    {
        /// <summary>
        /// Static, so one Drataza video view is shared by every instance of this page; Dispose
        /// resets it through the creator and clears it, so the next call builds a new one.
        /// </summary>
        static View _videoView;
        /// <summary>
        /// View model for the top bar and sizes; it also supplies every localized string the page
        /// shows, read as _model.LocalizedStrings[key].
        /// </summary>
        readonly ZoneCameraViewModel _model;
        /// <summary>
        /// Idsf of the zone whose camera is shown; matched against zone Idsf in the constructor and
        /// against the associations' ZoneIdsf in GetCamera.
        /// </summary>
        readonly int _zoneIdsf;
        readonly IDratazaManager DratazaManager;
        readonly IDratazaViewCreator dratazaViewCreator;

        readonly ICommand _closeCommand;
        /// <summary>
        /// Id returned by CallSip for the call this page placed; null when no call was placed, and
        /// cleared by Close after the call is terminated.
        /// </summary>
        string? _currentCallId;

        /// <summary>
        /// Makes the close command act once, so a second tap doesn't remove the page or raise
        /// OnPageClosed again.
        /// </summary>
        bool _isCloseButtonAlreadyClicked;
        /// <summary>
        /// Set on the first allocation with positive width and height, so the setup in
        /// OnSizeAllocated runs only once.
        /// </summary>
        bool _isAlreadySetted;

        public event EventHandler OnPageClosed;

        /// <summary>
        /// One LibVLC instance per page; each MediaPlayer and Media created in GetCamera is built
        /// from it.
        /// </summary>
        readonly LibVLC libVlc;

        public ZoneCameraView(int areaIdsf, int zoneIdsf, AlarmStatus status, bool memory)
        {
            DratazaManager = DependencyService.Get<IDratazaManager>();
            dratazaViewCreator = DependencyService.Get<IDratazaViewCreator>();
            libVlc = new LibVLC();

            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            _zoneIdsf = zoneIdsf;
            // The model is given TopBar, so it can only be built after InitializeComponent has
            // created the page's named elements.
            _model = new ZoneCameraViewModel(TopBar);

            _closeCommand = new Command(OnCloseButtonTap);

            // The zone and area are read here, and the realm is disposed once the title and icon
            // below have been built from them.
            Realm realm = ByMeRealmProvider.GetRealm();
            var sfZone = Queries.GetZones(realm).FirstOrDefault(sf => sf.Idsf == _zoneIdsf);
            var sfArea = Queries.GetAreas(realm).FirstOrDefault(sf => sf.Idsf == areaIdsf);
            // The title is built only when the zone exists; a missing area shows in the
            // description as area 0 with no name.
            if (sfZone != null)
                SetMainTitleAndDescription(sfZone, sfArea, status, memory);

            CellContainer.LeftIconFullSize.IsVisible = true;
            CellContainer.LeftIconFullSize.Image = AlarmUtils.GetIconFromManageZoneStatus(AlarmUtils.GetManageZoneIconState(sfZone), AlarmUtils.IsTechnicalZone(sfZone));
            realm.TryDispose();
            // Icon size scales with the list row height; with a row height of 100 it is 40 wide
            // and 45 high.
            CellContainer.LeftIconFullSize.WidthRequest = 0.4 * UIMeasure.ListRowsHeight;
            CellContainer.LeftIconFullSize.HeightRequest = 0.45 * UIMeasure.ListRowsHeight;

            CellContainer.RightButton.IconCategory = "SFE_AllarmeLive_ON";
            CellContainer.RightButton.SvgDimension = 0.5f;
            CellContainer.RightButton.ColorFilterDisabled = true;
            CellContainer.RightButton.IsVisible = true;

            PartialLine.Color = Colors.GetMainColor();

            InitializeVm();

            BindingContext = _model;
        }

        private void SetMainTitleAndDescription(SystemFunctionData zonesf, SystemFunctionData areasf, AlarmStatus status, bool memory)
        {
            // Zone and area numbers shown to the user come from state entries, not from Idsf; a
            // missing entry becomes 0 below, and int.Parse throws if a value is not a number.
            var zoneIdForUser = zonesf.States.FirstOrDefault(z => z.Sfetype == "SFE_State_ZoneId")?.Value;
            var areaIdForUser = areasf?.States.FirstOrDefault(a => a.Sfetype == "SFE_State_AreaId")?.Value;

            string title = memory ? _model.LocalizedStrings["ZoneMemoryAlarmTitle"] : _model.LocalizedStrings["ZoneAlarmTitle"];
            // Only the first character is upper-cased, and only for titles longer than two
            // characters; for example "abc" becomes "Abc: " once the colon is added.
            if (title.Length > 2)
            {
                var firstChar = title.FirstOrDefault();
                title = firstChar.ToString().ToUpper() + title.Substring(1);
            }
            title += ": ";

            var intZoneId = zoneIdForUser != null ? int.Parse(zoneIdForUser) : 0;
            var intAreaId = areaIdForUser != null ? int.Parse(areaIdForUser) : 0;

            // The title block spans 4 grid columns on phones, 2 on desktop and 3 on any other
            // device type.
            switch (UIMeasure.DeviceType)
            {
                case DeviceType.Phone:
                    Grid.SetColumnSpan(CellContainer.TestiLayout, 4);
                    break;
                default:
                    Grid.SetColumnSpan(CellContainer.TestiLayout, 3);
                    break;
                case DeviceType.Desktop:
                    Grid.SetColumnSpan(CellContainer.TestiLayout, 2);
                    break;
            }

            _model.IsDisabled = false;
            CellContainer.BorderView.IsVisible = false;
            CellContainer.IsVisible = true;
            CellContainer.Title.IsVisible = false;
            CellContainer.TitleHtml.IsVisible = true;
            CellContainer.DescriptionText.IsVisible = false;
            CellContainer.DescriptionTextHtml.IsVisible = true;
            // With zone number 5 and area number 2, this reads as the upper-cased Zone string, 5,
            // the Area string, 2, then the area name, which is empty when the area was not found.
            CellContainer.DescriptionTextHtml.Text = Colors.HtmlLightGrayFont($"{_model.LocalizedStrings["Zone"].ToUpper()} {intZoneId} - " +
                                                                          $"{_model.LocalizedStrings["Area"]} {intAreaId} - {areasf?.Name}");

            // A red alarm shows the capitalized title in white and the zone name in red. Any other
            // status replaces the title with the ByAlarmNotInsertableZone string and shows the
            // name in yellow. Both pass their two parts through WrapTextIfNecessary with 45 and
            // "...", and a missing part renders as an empty string.
            switch (status)
            {
                case AlarmStatus.Red:
                    var x = StringUtils.WrapTextIfNecessary(new() { title, zonesf.Name }, 45, "...");
                    CellContainer.TitleHtml.Text = Colors.HtmlWhiteFont(x?.ElementAtOrDefault(0) ?? "") + Colors.HtmlRedFont(x?.ElementAtOrDefault(1) ?? "");
                    break;
                default:
                    x = StringUtils.WrapTextIfNecessary(new() { _model.LocalizedStrings["ByAlarmNotInsertableZone"], zonesf.Name }, 45, "...");
                    CellContainer.TitleHtml.Text = Colors.HtmlWhiteFont(x?.ElementAtOrDefault(0) ?? "") + Colors.HtmlYellowFont(x?.ElementAtOrDefault(1) ?? "");
                    break;
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            LogBroker.Instance.TraceVerbose($"width -> {width}");
            // Size can be allocated several times, and with zero before layout; the flag limits
            // the setup to the first real size.
            if (width > 0 && height > 0 && _isAlreadySetted == false)
            {
                Comm.Common.Utils.IsMethodOnMainThread(Comm.Common.Utils.GetCurrentMethod());
                _isAlreadySetted = true;
                _model.SetSize(width, height);
                CellContainer.LeftIcon.ColorFilterDisabled = true;

                CellContainer.RightButton.IconBackgroundColor = UIHelper.Yellow;

                // Only phones get these bounds for the container and the partial line; other
                // devices keep what the layout declares.
                if (UIMeasure.DeviceType == DeviceType.Phone)
                {
                    AbsoluteLayout.SetLayoutBounds(SLContainer, new Rectangle(0, 0, 1, 1));
                    AbsoluteLayout.SetLayoutBounds(PartialLine, new Rectangle(0, .16, 1, .01));
                }

            }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Registered on every appearance; Dispose removes it, OnDisappearing does not.
            DratazaManager.GetDratazaEngine().AddDratazaListener(this);
            // The close button is wired only when the model reports a non-mobile device.
            // OnDisappearing unhooks it under the same test, so it is not subscribed twice across
            // appear cycles while that test gives the same answer.
            if (CloseButton != null && _model.NotIsMobile)
            {
                CloseButton.Clicked += CloseButton_Clicked;
            }

            // Runs on each appearance, so the stream or call is started again whenever the page
            // comes back.
            GetCamera(_zoneIdsf);

        }

        private void GetCamera(int zoneIdsf)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            // Only the first association for the zone is used; with none, both video views are
            // hidden and the error layout is shown.
            var association = Queries.GetAllZoneCameraAssociation(realm).FirstOrDefault(z => z.ZoneIdsf == zoneIdsf);

            if (association != null)
            {
                var camera = Queries.GetAllCameraVideoentryphone(realm).FirstOrDefault(c => c.Idsf == association.CameraIdsf);
                if (camera != null)
                {
                    // Digital cameras are played directly from their Address through LibVLC; every
                    // other camera type goes through a SIP call.
                    if (camera.Sftype == "SF_Digital_Camera")
                    {
                        DigitalCameraView.VerticalOptions = LayoutOptions.FillAndExpand;
                        DigitalCameraView.HorizontalOptions = LayoutOptions.FillAndExpand;
                        DigitalCameraView.IsVisible = true;
                        DratazaCameraView.IsVisible = false;
                        ErrorLayout.IsVisible = false;
                        // A new MediaPlayer is created each time the page appears. The one it
                        // replaces is stopped, unsubscribed and disposed here.
                        var previousPlayer = DigitalCameraView.MediaPlayer;
                        // The handler is removed and the player stopped before the view takes the
                        // new one. The old player is disposed only after the swap, so the view is
                        // never left holding a disposed player.
                        if (previousPlayer != null)
                        {
                            previousPlayer.EncounteredError -= MediaPlayerOnEncounteredError;
                            previousPlayer.Stop();
                        }
                        DigitalCameraView.MediaPlayer = new MediaPlayer(libVlc);
                        previousPlayer?.Dispose();
                        DigitalCameraView.MediaPlayer.EncounteredError += MediaPlayerOnEncounteredError;
                        var media = new LibVLCSharp.Shared.Media(libVlc, camera.Address, FromType.FromLocation);
                        // network-caching is in milliseconds, so the stream is buffered for 2
                        // seconds; the other two options set clock jitter and clock
                        // synchronisation to 0.
                        media.AddOption(":network-caching=2000");
                        media.AddOption(":clock-jitter=0");
                        media.AddOption(":clock-synchro=0");
                        DigitalCameraView.MediaPlayer.Play(media);
                    }
                    else
                    {
                        DigitalCameraView.IsVisible = false;
                        // Any LibVLC player is stopped and detached from the view before the SIP
                        // call is placed.
                        DigitalCameraView.MediaPlayer?.Stop();
                        DigitalCameraView.MediaPlayer = null;
                        DratazaCameraView.IsVisible = true;
                        ErrorLayout.IsVisible = false;
                        CallCamera((SfDataVideoEntryphone)camera.ToUnmanaged());
                    }
                }
                else
                {
                    // Here the error layout is shown without changing the visibility of the two
                    // video views.
                    LogBroker.Instance.TraceDebug("Camera not found in realm", true, false);
                    ErrorLayout.IsVisible = true;
                }
            }
            else
            {
                DigitalCameraView.IsVisible = false;
                DratazaCameraView.IsVisible = false;
                ErrorLayout.IsVisible = true;
            }
            realm.TryDispose();
        }

        private void MediaPlayerOnEncounteredError(object? sender, EventArgs e)
        {
            // LibVLC may raise this event off the UI thread, so the view changes are posted to the
            // main thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                DigitalCameraView.IsVisible = false;
                ErrorLayout.IsVisible = true;
                ErrorLabel.Text = _model.LocalizedStrings["CameraVideoError"];
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (CloseButton != null && _model.NotIsMobile)
            {
                CloseButton.Clicked -= CloseButton_Clicked;

            }
            // Cleared here and set again by OnCall when a call's streams are running.
            Widgets.Common.CommonBehaviour.SFVideoentryphoneBehaviour.IsActive = false;
        }

        void InitializeVm()
        {
            _model.TopBarVisibilityMask = "10010";
            _model.TopBarSVGLeftImage = "SS_home_close";

            // The top bar's left button runs the same once-only close command as the desktop
            // CloseButton.
            _model.LeftButtonTopBarTapped = _closeCommand;
        }

        void OnCloseButtonTap()
        {
            if(_isCloseButtonAlreadyClicked == false)
            {
                _isCloseButtonAlreadyClicked = true;
                Close();
            }
        }

        void CloseButton_Clicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // The back button calls Close directly, without the once-only flag; returning true
            // tells Xamarin.Forms the press was handled.
            Close();
            return true;
        }

        void Close()
        {
            // Only the call this page placed is ended, since only _currentCallId is used; calls
            // placed elsewhere are left alone.
            if (_currentCallId != null)
            {
                DratazaManager.GetDratazaEngine().TerminateCallWithId(_currentCallId);
                _currentCallId = null;
            }

            Navigation.RemovePage(this);
            OnPageClosed?.Invoke(this, EventArgs.Empty);

            // Dispose runs last, after handlers of OnPageClosed have been told.
            Dispose();
        }

        public override void Dispose()
        {
            // The static view is reset through the creator only when this or another instance has
            // built it.
            if (_videoView != null)
            {
                dratazaViewCreator.ResetLinphonVideoView();
                _videoView = null;
            }

            DratazaManager.GetDratazaEngine().RemoveDratazaListener(this);

            // The player is stopped only if it is playing, and its error handler is removed so a
            // late error no longer changes this page's views.
            if (DigitalCameraView?.MediaPlayer != null)
            {
                if (DigitalCameraView.MediaPlayer.IsPlaying)
                {
                    DigitalCameraView.MediaPlayer.Stop();
                }

                DigitalCameraView.MediaPlayer.EncounteredError -= MediaPlayerOnEncounteredError;
            }
        }

        private void CallCamera(SfDataVideoEntryphone camera)
        {
            try
            {
                // A call is placed only when the engine has no calls and the camera has a
                // non-empty SIP value; otherwise nothing is dialled and only a debug trace is
                // written.
                if (camera != null && DratazaManager.GetDratazaEngine().CallsNb() == 0 && !DratazaManager.GetDratazaEngine().IsInCall() && !String.IsNullOrEmpty(camera.SipData.Value))
                {
                    _currentCallId = DratazaManager.GetDratazaEngine().CallSip(camera.SipData.Value);
                }
                else
                {
                    LogBroker.Instance.TraceDebug("Not valid value", true);
                }
            }
            catch (Exception ex)
            {
                Comm.Common.Utils.TraceException(ex);
            }
        }

        public void OnCall(CallArgs e)
        {
            CallStatePCL callState = e.CallState;
            // Only StreamsRunning and Error are handled; other call states are ignored.
            if (callState == CallStatePCL.StreamsRunning)
            {
                Widgets.Common.CommonBehaviour.SFVideoentryphoneBehaviour.IsActive = true;
                // The shared view is created once and reused while it lives, including by other
                // instances of this page.
                if (_videoView == null)
                {
                    _videoView = dratazaViewCreator.CreateDratazaView();
                    _videoView.VerticalOptions = LayoutOptions.FillAndExpand;
                    _videoView.HorizontalOptions = LayoutOptions.FillAndExpand;
                }
                DratazaCameraView.Content = _videoView;
                DratazaCameraView.VerticalOptions = LayoutOptions.FillAndExpand;
                DratazaCameraView.HorizontalOptions = LayoutOptions.FillAndExpand;
            }
            if (callState == CallStatePCL.Error)
            {
                LogBroker.Instance.TraceDebug(e.Message, true);
            }
        }



        public void OnRegistration(RegistrationStatePcl statePCL, string message)
        {
            //Metodo non utilizzato nella versione landscape
        }

        public void OnError(ErrorTypes type)
        {
            //Metodo non utilizzato nella versione landscape
        }
    }
}
