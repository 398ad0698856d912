/*
 * Shows a pop-up page with an optional title, formatted text, an injected content view, close and
 * accept buttons and an optional blurred backdrop, and closes it by command, by the back key or on
 * a timer. Bindable properties drive the page: each change callback copies the new value onto a
 * named XAML element built by InitializeComponent. The command constructor wraps the close command
 * so it fires once and builds a BaseViewModel for the top bar; the parameterless one leaves
 * ViewModel null. Every close goes through Close, which runs the close command or navigates away
 * on the main thread, then stops the auto-closing timer.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.NavigationManager;
using Widgets.BlurView;
using Widgets.CustomButton;
using Widgets.ViewModels;
using Widgets.TopBar;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExportHistoricalData : ByMeContentPage, ILogoutFromSeldatix
    {
		   /// <summary>
		   /// Captured in the constructor; OnDisappearing restores immersive mode only when it was
		   /// on at that point.
		   /// </summary>
		   private readonly bool _isInImmersiveModeBeforePopUp;
        /// <summary>
        /// Set by the once-only close wrapper and by Close's navigation path; it blocks a second
        /// run of the close command and gates the immersive-mode restore in OnDisappearing.
        /// </summary>
        private bool _closeButtonClicked;
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        /// <summary>
        /// Subscription of the auto-closing interval; null means no timer is running, which
        /// TriggerAutoClosingTimer checks so at most one subscription exists.
        /// </summary>
        private IDisposable _triggerAutoClosingDisposable;
        /// <summary>
        /// When true, the back key is swallowed without closing the pop-up.
        /// </summary>
        private bool _isInNotificationByAlarm;
        public bool SetImmersiveModeOnDisappear;

        #region AcceptContent  
        public static readonly BindableProperty PopUpTitleProperty =
            BindableProperty.Create(nameof(PopUpTitle), typeof(string),
                typeof(ExportHistoricalData), null, BindingMode.TwoWay, null,
                OnTitleChanged);

        public static readonly BindableProperty PopUpTextProperty =
            BindableProperty.Create(nameof(PopUpText), typeof(FormattedString),
                typeof(ExportHistoricalData), null, BindingMode.TwoWay, null,
                OnPopUpTextChanged);

        public static readonly BindableProperty TitleColorProperty =
          BindableProperty.Create(
            nameof(TitleColorProperty),
              typeof(Color),
              typeof(ExportHistoricalData),
              UIHelper.TextColor,
              BindingMode.TwoWay, null, OnTitleColorChanged);

        public static readonly BindableProperty IsAcceptButtonVisibleProperty =
         BindableProperty.Create(
           nameof(IsAcceptButtonVisibleProperty),
             typeof(bool),
             typeof(ExportHistoricalData),
             false,
             BindingMode.TwoWay,
            null, OnAcceptButtonVisibleChanged);

        public static readonly BindableProperty IsCloseButtonVisibleProperty =
         BindableProperty.Create(
           nameof(IsCloseButtonVisibleProperty),
             typeof(bool),
             typeof(ExportHistoricalData),
             true,
             BindingMode.TwoWay,
            null, OnCloseButtonVisibleChanged);

        public static readonly BindableProperty IsBlurredBackgroundProperty =
            BindableProperty.Create(nameof(IsBlurredBackground),
                typeof(bool),
                typeof(ExportHistoricalData), false,
                BindingMode.TwoWay, null, IsBlurredBackgroundChanged);

        public static readonly BindableProperty IsBlurredBgCachedProperty =
            BindableProperty.Create(nameof(IsBlurredBgCached),
                typeof(bool),
                typeof(ExportHistoricalData), false,
                BindingMode.TwoWay, null, IsBlurredBgCachedChanged);

        public static readonly BindableProperty IsAutoClosingEnabledProperty =
            BindableProperty.Create(nameof(IsAutoClosingEnabledProperty),
                typeof(bool),
                typeof(ExportHistoricalData), false,
                BindingMode.TwoWay, null, OnIsAutoClosingEnabledChanged);

        public static BindableProperty ContentElementProperty =
            BindableProperty.Create(nameof(ContentElement),
                typeof(Xamarin.Forms.View),
                typeof(ExportHistoricalData), null,
                BindingMode.TwoWay, null, OnContentPropertyChanged);

        public BaseViewModel ViewModel { get; set; }

        /// <summary>
        /// The setter stores the command as given, replacing the once-only wrapper built by
        /// SetCommands, and points the top bar's left button at it only when a view model already
        /// exists.
        /// </summary>
        public ICommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                _closeCommand = value;
                if (ViewModel != null)
                {
                    ViewModel.LeftButtonTopBarTapped = value;
                }
            }
        }

        static void OnTitleChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;
            var newValueAsString = (string)newValue;
            // Needs ViewModel to be set, which only the command constructor does on its own. A
            // null or empty title hides the label and clears the view model title.
            if (string.IsNullOrEmpty(newValueAsString))
            {
                myContentPage.ViewModel.Title = "";
                myContentPage.TitleLabel.IsVisible = false;
            }
            else
            {
                myContentPage.ViewModel.Title = newValueAsString;
                myContentPage.TitleLabel.IsVisible = true;
                // The label becomes visible but receives the text only on an MTS device; elsewhere
                // it shows an empty string while the view model still gets the title.
                myContentPage.TitleLabel.Text = ByMeLib.Constants.UIMeasure.DeviceType.IsMts() ? newValueAsString: "";
            }
        }

        public string PopUpTitle
        {
            get => (string)GetValue(PopUpTitleProperty);
            set => SetValue(PopUpTitleProperty, value);
        }

        static void OnPopUpTextChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;
            var newValueAsFormattedString = (FormattedString)newValue;
            // Visibility follows the text that ToString returns for the formatted string; when it
            // is empty the label is hidden and keeps its previous FormattedText.
            if (string.IsNullOrEmpty(newValueAsFormattedString.ToString()))
            {
                myContentPage.TextLabel.IsVisible = false;
            }
            else
            {
                myContentPage.TextLabel.IsVisible = true;
                myContentPage.TextLabel.FormattedText = newValueAsFormattedString;
            }
        }

        public FormattedString PopUpText
        {
            get => (FormattedString)GetValue(PopUpTextProperty);
            set => SetValue(PopUpTextProperty, value);
        }

        static void OnTitleColorChanged(BindableObject bindable, object oldValue,
              object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;
            var newValueAsColor = (Color)newValue;
            myContentPage.TitleLabel.TextColor = newValueAsColor;
        }

        public Color TitleColor
        {
            get => (Color)GetValue(TitleColorProperty);
            set => SetValue(TitleColorProperty, value);
        }

        static void OnAcceptButtonVisibleChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;

            // The accept button appears only when the value is true and the device is MTS. On
            // other devices it stays hidden, which also makes the auto-closing timer close the
            // pop-up instead of just stopping.
            myContentPage.AcceptButton.IsVisible = (bool)newValue && ByMeLib.Constants.UIMeasure.DeviceType.IsMts();
        }

        public bool AcceptButtonVisible
        {
            get => (bool)GetValue(IsAcceptButtonVisibleProperty);
            set => SetValue(IsAcceptButtonVisibleProperty, value);
        }

        static void OnCloseButtonVisibleChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;

            myContentPage.CancelButton.IsVisible = (bool)newValue;
        }

        public bool IsCloseButtonVisible
        {
            get => (bool)GetValue(IsCloseButtonVisibleProperty);
            set => SetValue(IsCloseButtonVisibleProperty, value);
        }

        static void IsBlurredBackgroundChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;
            // The blur view and BoxLabel are always shown and hidden together.
            myContentPage.Blur.IsVisible = (bool)newValue;
            myContentPage.BoxLabel.IsVisible = (bool)newValue;
        }

        public bool IsBlurredBackground
        {
            get => (bool)GetValue(IsBlurredBackgroundProperty);
            set => SetValue(IsBlurredBackgroundProperty, value);
        }

        static void IsBlurredBgCachedChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;
            myContentPage.Blur.IsUseCachedScreen = (bool)newValue;
        }

        public bool IsBlurredBgCached
        {
            get => (bool)GetValue(IsBlurredBgCachedProperty);
            set => SetValue(IsBlurredBgCachedProperty, value);
        }

        static void OnIsAutoClosingEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;
            myContentPage.IsAutoClosingEnabled = (bool)newValue;
            // Enabling starts the five-second interval with PopToRootOnPopupClosing as it is at
            // this moment; later changes to that property don't reach a running timer. Disabling
            // cancels the subscription.
            if (myContentPage.IsAutoClosingEnabled)
            {
                myContentPage.TriggerAutoClosingTimer(
                    popToRoot: myContentPage.PopToRootOnPopupClosing);
            }
            else
            {
                myContentPage.DisposeTriggerAutoClosing();
            }
        }

        public bool IsAutoClosingEnabled
        {
            get => (bool)GetValue(IsAutoClosingEnabledProperty);
            set => SetValue(IsAutoClosingEnabledProperty, value);
        }
        public bool PopToRootOnPopupClosing { get; set; }

        static void OnContentPropertyChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            var myContentPage = (ExportHistoricalData)bindable;
            var newValueAsView = (Xamarin.Forms.View)newValue;
            // The new view is appended to ContentLayout; the previous ContentElement isn't removed
            // here, so each assignment adds one more child.
            myContentPage.ContentLayout.Children.Add(newValueAsView);
        }

        public Xamarin.Forms.View ContentElement
        {
            get => (Xamarin.Forms.View)GetValue(ContentElementProperty);
            set => SetValue(ContentElementProperty, value);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves ViewModel and the commands unset, so OnSizeAllocated skips sizing and Close falls
        /// back to navigation unless a caller assigns them.
        /// </summary>
        public ExportHistoricalData()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            PopToRootOnPopupClosing = true;
            _isInImmersiveModeBeforePopUp = ByMeLibUtils.IsCurrentlyInImmersiveMode(); 
            // Container exists only after InitializeComponent, so the tablet background must be
            // set after it.
            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                Container.BackgroundColor = UIHelper.DarkGray;
            }
        }

        public ExportHistoricalData(
            ICommand closeCommand,
            ICommand acceptCommand,
            bool isInNotificationByAlarm = false)
        {
            _isInNotificationByAlarm = isInNotificationByAlarm;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            PopToRootOnPopupClosing = true;
            if (UIMeasure.DeviceType == DeviceType.Tablet)
            {
                Container.BackgroundColor = UIHelper.DarkGray;
            }

            // Read before OnAppearing forces immersive mode on, so it records the state the pop-up
            // was opened from.
            _isInImmersiveModeBeforePopUp = ByMeLibUtils.IsCurrentlyInImmersiveMode();
            // Commands must be set first: InizializeVm copies them onto the view model and derives
            // the top bar mask from whether they are null.
            SetCommands(closeCommand, acceptCommand);
            InizializeVm();
        }
        #endregion
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Paired with the removals in OnDisappearing, so repeated appearances do not attach the
            // handlers more than once.
            CancelButton.Clicked += OnCloseButtonClicked;
            AcceptButton.Clicked += OnAcceptButtonClicked;
            // Immersive mode is forced on every appearance, regardless of the earlier state.
            ByMeLibUtils.SetImmersiveMode();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (this.CancelButton != null)
            {
                CancelButton.Clicked -= OnCloseButtonClicked;
            }
            if (this.AcceptButton != null)
            {
                AcceptButton.Clicked -= OnAcceptButtonClicked;
            }

            var isMts = UIMeasure.DeviceType.IsMts();
            // Immersive mode is reapplied only when the pop-up was closed through the close path,
            // the device is MTS and the mode was on at construction; a pop-up that disappears any
            // other way leaves the mode as it is.
            if (_closeButtonClicked && isMts && _isInImmersiveModeBeforePopUp)
            {
                ByMeLibUtils.SetImmersiveMode();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // The back key is consumed either way; a pop-up shown for an alarm notification cannot
            // be dismissed with it.
            if (!_isInNotificationByAlarm)
            {
                Close();
                // Close removes the pop-up, which is the back's whole work (the default back
                // navigation would then pop the page below too).
                return true;
            }

            return true;
        }

        protected override void OnSizeAllocated(
            double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // safe condition for setting popup size
            if (Width > 0 && Height > 0 && ViewModel != null && !ViewModel.IsSizeSetted)
            {
                // Width and Height are not positive before the first layout, so sizing waits for a
                // real size and then runs only while IsSizeSetted is false. On tablets, grid
                // columns 0 and 2 are set to 0.05 star each before the view model gets the page
                // size.
                if (UIMeasure.DeviceType == DeviceType.Tablet)
                {
                    GridContainer.ColumnDefinitions[0].Width = new GridLength(.05, GridUnitType.Star);
                    GridContainer.ColumnDefinitions[2].Width = new GridLength(.05, GridUnitType.Star);
                }
                ViewModel.SetSize(this.Width, this.Height);
            }
        }

        void SetCommands(
            ICommand closeCommand,
            ICommand acceptCommand)
        {
            // The wrapper runs the caller's close command at most once: a later tap, back press or
            // timer tick finds _closeButtonClicked set and does nothing. The wrapper itself is
            // never null, so with this constructor Close never reaches its navigation branch.
            _closeCommand = new Command(() =>
            {
                if (!_closeButtonClicked)
                {
                    _closeButtonClicked = true;
                    closeCommand.Execute(null);
                }
            });
            // The accept command is stored unwrapped and runs on every tap.
            _acceptCommand = acceptCommand;
        }

        void InizializeVm()
        {
            ViewModel =
                new BaseViewModel();

            BindingContext = ViewModel;
            // A title set after construction reaches the view model through OnTitleChanged.
            ViewModel.Title = PopUpTitle;
            ViewModel.LeftButtonTopBarTapped = _closeCommand;
            ViewModel.RightButtonTopBarTapped = _acceptCommand;
            // Five flags for the top bar. The first is "1" only when a close command exists and
            // the last only when an accept command does, giving "10010" for a close command alone.
            ViewModel.TopBarVisibilityMask = (_closeCommand == null ? "0" : "1") + "001" + (_acceptCommand == null ? "0" : "1");
            ViewModel.TopBarSVGRightImage = "SS_home_confirm";
            ViewModel.TopBarSVGLeftImage = "SS_home_close";
        }

        void OnCloseButtonClicked(object sender, EventArgsButtonClicked e)
        {
            Close();
        }

        void OnAcceptButtonClicked(object sender, EventArgsButtonClicked e)
        {
            // Accept only runs the caller's command; it does not close the pop-up.
            _acceptCommand?.Execute(null);
        }

        void Close(
            bool popToRoot = true)
        {
            // The body is queued to the main thread because Close is also reached from the timer,
            // which runs the action in a thread-pool task.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // A close command takes over the whole close: navigation and setting
                // _closeButtonClicked are left to it, and the wrapper sets the flag itself.
                if (_closeCommand != null)
                {
                    _closeCommand.Execute(null);
                    return;
                }

                if (popToRoot)
                {
                    // Without a command, the default pops the stack to its root; popToRoot false
                    // removes only this page.
                    NavigationManager.PopToRootAsync("Close");
                }
                else
                {
                    Navigation.RemovePage(this);
                }

                _closeButtonClicked = true;
            });
            // Dispose runs right away on the calling thread, usually before the queued body, so
            // the timer stops even while the close is still pending.
            Dispose();
        }

        void TriggerAutoClosingTimer(bool popToRoot = true)
        {
            if (_triggerAutoClosingDisposable == null)
            {
                var triggerAutoClosingAction = new Action(() =>
                {
                    // On each tick, with no visible accept button the pop-up closes itself; with
                    // one visible only the timer is stopped, leaving the decision to the user.
                    // Both paths dispose the subscription, so the first tick ends it and at most
                    // one auto-close happens.
                    if (!AcceptButton.IsVisible)
                    {
                        Close(popToRoot);
                    }
                    else
                    {
                        Dispose();
                    }

                });

                // Observable.Interval first fires after five seconds, not at once; each tick hands
                // the action to Task.Run instead of running it on the timer's thread.
                var timer =
                    Observable.Interval(TimeSpan.FromSeconds(5));
                _triggerAutoClosingDisposable =
                    timer.Subscribe(x => Task.Run(triggerAutoClosingAction));
            }
        }

        public void DisposeTriggerAutoClosing()
        {
            _triggerAutoClosingDisposable.TryDispose();
            // Clearing the field lets TriggerAutoClosingTimer start a fresh subscription later.
            _triggerAutoClosingDisposable = null;
        }

        public override void Dispose()
        {
            // Disposing the page only cancels the auto-closing timer; the buttons, handlers and
            // view model stay as they are.
            DisposeTriggerAutoClosing();
        }
    }
}
