/*
 * A confirmation page for a timed forced-on exclusion of a load: the user picks a duration in
 * half-hour steps, and accepting sends that duration and a forced-on command for the function to
 * its gateway. The constructor builds the commands before the view model so the top bar can reuse
 * them, and it seeds the picker from the function's current state. Closing and accepting share one
 * path: raise OnPageClosed, wait briefly, remove the page on the main thread and unhook the button
 * handlers. Shared flags stop repeated taps from running that path twice.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.Connections;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Enum;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadExclusion : ByMeContentPage
    {
        #region Private Members
        /// <summary>
        /// View model used as BindingContext; it holds the top-bar setup and the measured page
        /// size.
        /// </summary>
        private readonly BaseViewModel _model;
        private ICommand _acceptCommand;
        private ICommand _closeCommand;

        /// <summary>
        /// Cast from the constructor argument, so any other ISystemFunction implementation throws
        /// InvalidCastException there.
        /// </summary>
        private readonly SystemFunctionData _sf;
        #endregion

        #region Public Events
        /// <summary>
        /// Raised just before the page is removed, on either the close or the accept path.
        /// </summary>
        public event EventHandler OnPageClosed;
        #endregion

        #region Private Flags
        /// <summary>
        /// The close command runs only while both flags are false, but accept checks only its own
        /// flag.
        /// </summary>
        private bool _isCloseButtonAlreadyClicked;
        private bool _isAcceptButtonAlreadyClicked;
        #endregion

        #region Constructor
        public LoadExclusion(ISystemFunction sfFunctionData)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            _sf = (SystemFunctionData) sfFunctionData;
            // Must run before InitializeVm, which copies both commands into the model; otherwise
            // the top-bar buttons would get null commands.
            CreateCommands();
            _model = new BaseViewModel();

            InitTimePicker();
            InitializeVm();

            InitTitle();

            BindingContext = _model;
        }
        #endregion

        #region Private Methods
        private void InitializeVm()
        {
            _model.TopBarVisibilityMask = "10011";
            _model.TopBarSVGLeftImage = "SS_home_close";
            _model.TopBarSVGRightImage = "SS_home_confirm";
            // The left top-bar button closes the page and the right one accepts, matching the
            // bottom buttons.
            _model.LeftButtonTopBarTapped = _closeCommand;
            _model.RightButtonTopBarTapped = _acceptCommand;
            _model.Title = AppResources.WarningString;

            AcceptButton.Clicked += OnAcceptButtonClicked;
            CloseButton.Clicked += OnCloseButtonClicked;
        }

        private void InitTitle()
        {
            TitleFormattedString.Spans.Add(new Span { Text = AppResources.TempExclusionA, ForegroundColor = Color.White });
            // The function's localized name, padded with spaces and in yellow, sits between the
            // two white text parts.
            TitleFormattedString.Spans.Add(new Span { Text = $" {_sf.TryGetLocalizedName()} ", ForegroundColor = UIHelper.Yellow });
            TitleFormattedString.Spans.Add(new Span { Text = AppResources.TempExclusionB, ForegroundColor = Color.White });

            var devHeight = UIMeasure.DeviceHeight;
            var devWidth = UIMeasure.DeviceWidth;

            // For example, a 800-high, 400-wide device gives margins of 16 and 20, truncated to
            // int below.
            var verticalMargin = devHeight * 0.02;
            var horizontalMargin = devWidth * 0.05;

            TitleLabel.Margin = new Thickness((int)horizontalMargin, (int)verticalMargin, (int)horizontalMargin, 0);

            // Only when IsMts() is false is the title moved to grid row 1.
            if (!UIMeasure.DeviceType.IsMts())
            {
                Grid.SetRow(TitleLabel, 1);
            }
        }

        private void InitTimePicker()
        {
            // Null when the function has no such state, which falls through to the default below.
            var value = _sf.States.FirstOrDefault(s => s.Sfetype == "SFE_State_ForcedOnTime")
                ?.Value;
            TimePicker.Format = ValueFormat.HourFormat;
            TimePicker.MinutesToHours = true;
            TimePicker.IncreaseValue = 30;
            TimePicker.LowerBound = 30;
            TimePicker.UpperBound = 1380;
            // A missing or non-numeric state value gives 30; "90" gives 90 minutes. The range is
            // 30 to 1380 minutes in steps of 30.
            TimePicker.Value = int.TryParse(value, out var minutes) ? minutes : 30;
        }

        private void CreateCommands()
        {
            _closeCommand = new Command(async () =>
            {
                // These flags keep the top bar, the bottom button, the back key and the accept
                // command from closing the page more than once.
                if (!_isCloseButtonAlreadyClicked && !_isAcceptButtonAlreadyClicked)
                {
                    _isCloseButtonAlreadyClicked = true;
                    OnPageClosed?.Invoke(this, EventArgs.Empty);
                    // ConfigureAwait(false) may resume off the UI thread, so the page removal is
                    // posted to the main thread; Dispose runs without waiting for it.
                    await Task.Delay(250).ConfigureAwait(false);
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.RemovePage(this);
                    });
                    Dispose();
                }

            });

            _acceptCommand = new Command(async () =>
            {
                if (!_isAcceptButtonAlreadyClicked)
                {
                    _isAcceptButtonAlreadyClicked = true;
                    // Each command is looked up by type, and its send is skipped when it is
                    // absent.
                    var cmdLoadTimed = _sf.Commands.FirstOrDefault(c => c.Sfetype == "SFE_Cmd_LoadTimed");
                    var cmdForcedOnTime = _sf.Commands.FirstOrDefault(c => c.Sfetype == "SFE_Cmd_ForcedOnTime");
                    if (cmdForcedOnTime != null)
                        ConnectionSetupService.Instance.SendCommand(TimePicker.Value.ToString("F0"), cmdForcedOnTime, _sf.GatewayUid, null, true);
                    // The duration is sent first, with a 50 ms gap before the forced-on command.
                    await Task.Delay(50).ConfigureAwait(true);
                    if (cmdLoadTimed != null)
                        ConnectionSetupService.Instance.SendCommand("Forced on", cmdLoadTimed, _sf.GatewayUid, null, true);
                    OnPageClosed?.Invoke(this, EventArgs.Empty);
                    await Task.Delay(250).ConfigureAwait(false);
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Navigation.RemovePage(this);
                    });
                    Dispose();
                }

            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The size is passed to the model once, and only after both dimensions are positive.
            if (width > 0 && height > 0 && !_model.IsSizeSetted)
                _model.SetSize(width, height);
        }
        #endregion

        #region Event Handlers
        private void OnCloseButtonClicked(object sender, EventArgsButtonClicked e)
        {
            _closeCommand.Execute(null);
        }

        private void OnAcceptButtonClicked(object sender, EventArgsButtonClicked e)
        {
            _acceptCommand.Execute(null);
        }
        #endregion

        #region Overrides

        protected override bool OnBackButtonPressed()
        {
            // Returning true stops the default back navigation, so the page is removed only
            // through the close command.
            _closeCommand.Execute(null);
            return true;
        }
        #endregion

        #region Disposal
        /// <summary>
        /// Only unhooks the two button handlers; the null checks guard against buttons that were
        /// never created.
        /// </summary>
        public override void Dispose()
        {
            if (CloseButton != null)
                CloseButton.Clicked -= OnCloseButtonClicked;

            if (AcceptButton != null)
                AcceptButton.Clicked -= OnAcceptButtonClicked;
        }
        #endregion
    }
}
