/*
 * A confirmation pop-up page whose title, body text, buttons, blur, spinner and extra content are
 * set through bindable properties; each change callback pushes the new value straight into named
 * XAML elements or into the BaseViewModel that drives the top bar. When
 * UIMeasure.DeviceType.IsMts() is true, the title and buttons appear inside the page (TitleLabel,
 * AcceptButton, CancelButton). Otherwise the title goes to the top bar's centered text and the
 * buttons are shown through the TopBarVisibilityMask string. Commands given to the constructor are
 * wrapped so accept and close share a 500 ms click guard, with an internal fallback that pops to
 * root or removes the page. An optional repeating 5-second timer closes the page while the accept
 * button is hidden.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Syncfusion.DataSource.Extensions;
using Widgets.CustomButton;
using Widgets.TopBar;
using Widgets.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using StackLayout = Xamarin.Forms.StackLayout;

namespace Widgets.PopUps {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class ConfirmationPopUp : ByMeContentPage, ILogoutFromSeldatix {

        /// <summary>
        /// The change callback sends the title to the top bar or to TitleLabel depending on device
        /// type, so ViewModel must already be set when this property changes.
        /// </summary>
        public static readonly BindableProperty PopUpTitleProperty = BindableProperty.Create(
            "PopUpTitle", typeof(string), typeof(ConfirmationPopUp), default(string), BindingMode.OneWay,
            propertyChanged: OnTitleChanged);

        public static readonly BindableProperty PopUpColoredTitleProperty = BindableProperty.Create(
            "PopUpTopTitle",typeof(List<(string Text, Color TextColor)>),typeof(ConfirmationPopUp),default(List<(string Text, Color TextColor)>),BindingMode.OneWay, 
            propertyChanged: OnColoredTitleChanged);

        public static readonly BindableProperty PopUpTextProperty = BindableProperty.Create(
            "PopUpText", typeof(FormattedString), typeof(ConfirmationPopUp), default(FormattedString),
            BindingMode.OneWay, propertyChanged: OnPopUpTextChanged);

        /// <summary>
        /// The callback writes straight into TextLabel.Margin, replacing the 2% side margin the
        /// command constructor applies.
        /// </summary>
        public static readonly BindableProperty PopUpTextMarginProperty = BindableProperty.Create(
            "PopUpTextMargin", typeof(Thickness), typeof(ConfirmationPopUp), null,
            BindingMode.OneWay, propertyChanged: OnPopUpTextMarginChanged);

        public static readonly BindableProperty PopUpTextAlignmentProperty = BindableProperty.Create(
            "PopUpTextAlignment", typeof(TextAlignment), typeof(ConfirmationPopUp), TextAlignment.Center,
            BindingMode.OneWay, propertyChanged: OnPopUpTextAlignmentChanged);

        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(
            "TitleColorProperty", typeof(Color), typeof(ConfirmationPopUp), UIHelper.TextColor, BindingMode.OneWay,
            propertyChanged: OnTitleColorChanged);

        /// <summary>
        /// Defaults to false; the in-page AcceptButton is only ever made visible on devices where
        /// IsMts() is true, while the top bar mask is updated on every device.
        /// </summary>
        public static readonly BindableProperty IsAcceptButtonVisibleProperty = BindableProperty.Create(
            "IsAcceptButtonVisibleProperty", typeof(bool), typeof(ConfirmationPopUp), false, BindingMode.OneWay,
            propertyChanged: OnAcceptButtonVisibleChanged);
        
        /// <summary>
        /// Defaults to true, unlike the accept flag, so the close position of the top bar mask
        /// starts as "1".
        /// </summary>
        public static readonly BindableProperty IsCloseButtonVisibleProperty = BindableProperty.Create(
            "IsCloseButtonVisibleProperty", typeof(bool), typeof(ConfirmationPopUp), true, BindingMode.OneWay, propertyChanged: OnCloseButtonVisibleChanged);
        
        public static readonly BindableProperty IsBlurredBackgroundProperty = BindableProperty.Create(
            "IsBlurredBackground", typeof(bool), typeof(ConfirmationPopUp), false, BindingMode.OneWay,
            propertyChanged: IsBlurredBackgroundChanged);

        public static readonly BindableProperty IsBlurredBgCachedProperty = BindableProperty.Create(
            "IsBlurredBgCached", typeof(bool), typeof(ConfirmationPopUp), false, BindingMode.OneWay,
            propertyChanged: IsBlurredBgCachedChanged);
        
        /// <summary>
        /// Starts or stops the repeating auto-close timer from its change callback.
        /// </summary>
        public static readonly BindableProperty IsAutoClosingEnabledProperty = BindableProperty.Create(
            "IsAutoClosingEnabledProperty", typeof(bool), typeof(ConfirmationPopUp), false, BindingMode.OneWay,
            propertyChanged: OnIsAutoClosingEnabledChanged);

        /// <summary>
        /// Click-guard flag for accept, set when the wrapped accept command runs and cleared 500 ms
        /// later; OnDisappearing also reads it to decide how to restore immersive mode.
        /// </summary>
        private bool _acceptButtonClicked;
        /// <summary>
        /// Click-guard flag for close; while either flag is set, both wrapped commands return
        /// without doing anything.
        /// </summary>
        private bool _closeButtonClicked;
        /// <summary>
        /// Holds either the guarded wrapper built in SetCommands or a command assigned directly
        /// through CloseCommand, which bypasses the guard.
        /// </summary>
        private ICommand _closeCommand;
        private ICommand _acceptCommand;
        /// <summary>
        /// Fallback close command taking a bool: true pops to root, false removes only this page;
        /// the top bar receives PopToRootOnPopupClosing as its parameter.
        /// </summary>
        private ICommand _alternativeCloseCommand;
        /// <summary>
        /// Subscription of the 5-second auto-close timer; a non-null value means a timer is running
        /// and blocks a second one from starting.
        /// </summary>
        private IDisposable _triggerAutoClosingDisposable;
        /// <summary>
        /// Set only by the command constructor; when true, the hardware back button does nothing.
        /// </summary>
        private readonly bool _isInNotificationByAlarm;
        /// <summary>
        /// Subscription that clears the click-guard flag; accept and close share it, and the guard
        /// keeps them from overlapping.
        /// </summary>
        private IDisposable _timerDisposable;
        /// <summary>
        /// Immersive-mode state captured in the constructor, before OnAppearing forces immersive
        /// mode on, so a close can restore it.
        /// </summary>
        private readonly bool _isInImmersiveModeBeforePopUp;
        private bool _forceTopBar;

        public bool SetImmersiveModeOnDisappear { get; set; }

        public BaseViewModel ViewModel { get; set; }

        /// <summary>
        /// Setting true shows the TopBar; setting false leaves its visibility unchanged.
        /// </summary>
        public bool ForceTopBar {
            get => _forceTopBar;
            set {
                _forceTopBar = value;
                if (_forceTopBar) {
                    TopBar.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Replaces the close command without the click guard and, if a view model exists, rewires
        /// the top bar's left button to the same command.
        /// </summary>
        public ICommand CloseCommand {
            get => _closeCommand;
            set {
                _closeCommand = value;
                if (this.ViewModel != null!)
                    ViewModel.LeftButtonTopBarTapped = value;
            }
        }

        /// <summary>
        /// Replaces the accept command without the click guard and, if a view model exists, rewires
        /// the top bar's right button to match.
        /// </summary>
        public ICommand AcceptCommand {
            get => _acceptCommand;
            set {
                _acceptCommand = value;
                if (this.ViewModel != null!)
                    ViewModel.RightButtonTopBarTapped = value;
            }
        }

        /// <summary>
        /// Empty or null titles hide the in-page label or clear the top bar text. A non-empty title
        /// either fills TitleLabel or becomes a single white segment, e.g. "Delete?" becomes
        /// [("Delete?", White)].
        /// </summary>
        private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            var value = (string)newValue;
            if (string.IsNullOrEmpty(value)) {
                if (UIMeasure.DeviceType.IsMts()) {
                    popUp.ViewModel.Title = "";
                    popUp.TitleLabel.IsVisible = false;
                }
                else {
                    popUp.ViewModel.TopBarFormattedCenteredText = null;
                }
            }
            else {
                if (UIMeasure.DeviceType.IsMts()) {
                    popUp.ViewModel.Title = value;
                    popUp.TitleLabel.IsVisible = true;
                    popUp.TitleLabel.Text = value;
                }
                else {
                    popUp.ViewModel.TopBarFormattedCenteredText =
                        new List<(string Text, Color TextColor)> { (value, Color.White) };
                }
            }
        }

        public string PopUpTitle {
            get => (string)GetValue(PopUpTitleProperty);
            set => SetValue(PopUpTitleProperty, value);
        }
        
        /// <summary>
        /// A null or empty list hides the title. Otherwise the segments become a multicolor title,
        /// either as spans in TitleLabel or as the top bar's FormattedCenteredText.
        /// </summary>
        private static void OnColoredTitleChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp) bindable;
            var isMts = UIMeasure.DeviceType.IsMts();
            if (newValue is not List<(string Text, Color TextColor)> value || value.Count == 0) {
                if (isMts) {
                    popUp.TitleLabel.IsVisible = false;
                }
                else {
                    popUp.ViewModel.TopBarFormattedCenteredText = null;
                }
                return;
            }
            
            if (isMts) {
                var desiredTitle = new FormattedString();
                // A white single-space span goes between segments, so [("A", Red), ("B", Blue)]
                // becomes the spans "A", " ", "B". IndexOf finds the first equal tuple, so an
                // entry that equals an earlier one is placed as if it were at the earlier
                // position.
                foreach (var textSection in value) {
                    desiredTitle.Spans.Add(new Span {Text = textSection.Text, ForegroundColor = textSection.TextColor});
                    if(value.IndexOf(textSection) < value.Count - 1)
                        desiredTitle.Spans.Add(new Span {Text = " ", ForegroundColor = Color.White});
                }
                popUp.TitleLabel.FormattedText = desiredTitle;
                popUp.TitleLabel.IsVisible = true;
            }
            else {
                // Unlike the empty case above, this path writes to the TopBar control directly
                // rather than through the view model.
                popUp.TopBar.FormattedCenteredText = value;
            }
        }
        
        public List<(string Text, Color TextColor)> PopUpColoredTitle {
            get => (List<(string Text, Color TextColor)>) GetValue(PopUpColoredTitleProperty);
            set => SetValue(PopUpColoredTitleProperty, value);
        }

        /// <summary>
        /// The label is hidden when the formatted string renders as empty text and shown with the
        /// new spans otherwise.
        /// </summary>
        private static void OnPopUpTextChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            var value = (FormattedString)newValue;
            if (string.IsNullOrEmpty(value.ToString()!)) {
                popUp.TextLabel.IsVisible = false;
            }
            else {
                popUp.TextLabel.IsVisible = true;
                popUp.TextLabel.FormattedText = value;
            }
        }

        public FormattedString PopUpText {
            get => (FormattedString)GetValue(PopUpTextProperty);
            set => SetValue(PopUpTextProperty, value);
        }

        private static void OnPopUpTextMarginChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            popUp.TextLabel.Margin = (Thickness)newValue;
        }

        public Thickness PopUpTextMargin {
            get => (Thickness)GetValue(PopUpTextMarginProperty);
            set => SetValue(PopUpTextMarginProperty, value);
        }

        private static void OnPopUpTextAlignmentChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            popUp.TextLabel.HorizontalTextAlignment = (TextAlignment)newValue;
        }

        public TextAlignment PopUpTextAlignment {
            get => (TextAlignment)GetValue(PopUpTextAlignmentProperty);
            set => SetValue(PopUpTextAlignmentProperty, value);
        }

        private static void OnTitleColorChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            popUp.TitleLabel.TextColor = (Color)newValue;
        }

        public Color TitleColor {
            get => (Color)GetValue(TitleColorProperty);
            set => SetValue(TitleColorProperty, value);
        }

        private static void OnAcceptButtonVisibleChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            // The in-page button appears only on IsMts() devices. The five-character mask is
            // rebuilt from the current close flag, a fixed "001" middle and the new accept flag:
            // with close visible and accept true it becomes "10011".
            var isVisible = (bool)newValue && UIMeasure.DeviceType.IsMts();
            popUp.AcceptButton.IsVisible = isVisible;
            popUp.ViewModel.TopBarVisibilityMask = (popUp.IsCloseButtonVisible ? "1" : "0") + "001" +
                                                   ((bool) newValue ? "1" : "0");
        }

        public bool AcceptButtonVisible {
            get => (bool)GetValue(IsAcceptButtonVisibleProperty);
            set => SetValue(IsAcceptButtonVisibleProperty, value);
        }
        
        private static void OnCloseButtonVisibleChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            // Mirrors the accept callback: with close hidden and accept visible, the mask becomes
            // "00011".
            var isVisible = (bool)newValue && UIMeasure.DeviceType.IsMts();
            popUp.CancelButton.IsVisible = isVisible;
            popUp.ViewModel.TopBarVisibilityMask = ((bool) newValue ? "1" : "0") + "001" +
                                                   (popUp.AcceptButtonVisible ? "1" : "0");
        }

        public bool IsCloseButtonVisible {
            get => (bool)GetValue(IsCloseButtonVisibleProperty);
            set => SetValue(IsCloseButtonVisibleProperty, value);
        }

        /// <summary>
        /// The blur layer and BoxLabel are always shown or hidden together.
        /// </summary>
        private static void IsBlurredBackgroundChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp) bindable;
            popUp.Blur.IsVisible = (bool) newValue;
            popUp.BoxLabel.IsVisible = (bool)newValue;
        }

        public bool IsBlurredBackground {
            get => (bool)GetValue(IsBlurredBackgroundProperty);
            set => SetValue(IsBlurredBackgroundProperty, value);
        }

        private static void IsBlurredBgCachedChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp) bindable;
            popUp.Blur.IsUseCachedScreen = (bool) newValue;
        }

        public bool IsBlurredBgCached {
            get => (bool) GetValue(IsBlurredBgCachedProperty);
            set => SetValue(IsBlurredBgCachedProperty, value);
        }

        /// <summary>
        /// This re-sets the same value from inside its own callback, which raises no further
        /// change. The timer receives PopToRootOnPopupClosing as it stands at this moment, so later
        /// changes to that flag do not reach a timer already running.
        /// </summary>
        private static void OnIsAutoClosingEnabledChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            popUp.IsAutoClosingEnabled = (bool)newValue;
            if (popUp.IsAutoClosingEnabled) {
                popUp.TriggerAutoClosingTimer(popUp.PopToRootOnPopupClosing);
            }
            else {
                popUp.DisposeTriggerAutoClosing();
            }
        }

        public bool IsAutoClosingEnabled {
            get => (bool) GetValue(IsAutoClosingEnabledProperty);
            set => SetValue(IsAutoClosingEnabledProperty, value);
        }

        private bool _popToRootOnPopupClosing;

        /// <summary>
        /// The value is also passed to the top bar as the left button's command parameter, which
        /// the bool-typed fallback close command receives. Both constructors set it to true after
        /// InitializeComponent, because the setter needs TopBar to exist.
        /// </summary>
        public bool PopToRootOnPopupClosing {
            get => _popToRootOnPopupClosing;
            set {
                _popToRootOnPopupClosing = value;
                TopBar.LeftButtonCommandParameter = _popToRootOnPopupClosing;
            }
        }

        public static readonly BindableProperty ContentElementProperty = BindableProperty.Create(
            "ContentElement", typeof(View), typeof(ConfirmationPopUp), default(View), BindingMode.OneWay,
            propertyChanged: OnContentPropertyChanged);

        /// <summary>
        /// Each new view is appended to ContentLayout and the previous one is not removed, so
        /// assigning twice leaves both views in the layout.
        /// </summary>
        private static void OnContentPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            var value = (View)newValue;
            popUp.ContentLayout.Children.Add(value);
        }

        public View ContentElement {
            get => (View)GetValue(ContentElementProperty);
            set => SetValue(ContentElementProperty, value);
        }

        public static readonly BindableProperty IsSpinnerVisibleProperty = BindableProperty.Create(
            "IsSpinnerVisibleProperty", typeof(bool), typeof(ConfirmationPopUp), false,
            BindingMode.OneWay,
            propertyChanged: OnSpinnerVisibleChanged);

        /// <summary>
        /// Visibility and animation are switched together so a hidden spinner does not keep
        /// running.
        /// </summary>
        private static void OnSpinnerVisibleChanged(BindableObject bindable, object oldValue, object newValue) {
            var popUp = (ConfirmationPopUp)bindable;
            popUp.Spinner.IsVisible = (bool)newValue;
            popUp.Spinner.IsRunning = (bool)newValue;
        }

        public bool IsSpinnerVisible {
            get => (bool)GetValue(IsSpinnerVisibleProperty);
            set => SetValue(IsSpinnerVisibleProperty, value);
        }

        public static readonly BindableProperty PageContentRowsHeightProperty = BindableProperty.Create(
            "PageContentRowsHeight", typeof(List<GridLength>),typeof(ConfirmationPopUp), null, BindingMode.OneWay,
            propertyChanged: PageContentRowsHeightPropertyChanged
        );

        /// <summary>
        /// Null is ignored. The row definitions are rebuilt on the main thread, but GridContainer's
        /// row is set at once to the last index: three heights give rows 0 to 2, with GridContainer
        /// placed in row 2.
        /// </summary>
        private static void PageContentRowsHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)  {
            var self = (ConfirmationPopUp) bindable;
            var value = (List<GridLength>)newValue;
            if (value != null){
                MainThread.BeginInvokeOnMainThread(() => {
                                                        self.PageContent.RowDefinitions.Clear();
                                                        foreach (var item in value) {
                                                            self.PageContent.RowDefinitions.Add(new RowDefinition {Height = item});
                                                        }
                                                   });
                Grid.SetRow(self.GridContainer, value.Count - 1);
            }
        }

        public List<GridLength> PageContentRowsHeight {
            get => (List<GridLength>)GetValue(PageContentRowsHeightProperty);
            set => SetValue(PageContentRowsHeightProperty, value);
        }

        /// <summary>
        /// Builds no view model and no commands, so callers must assign ViewModel before setting
        /// properties whose callbacks use it; this includes the title and button-visibility
        /// callbacks.
        /// </summary>
        public ConfirmationPopUp() {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            PopToRootOnPopupClosing = true;
            // Captured here, before OnAppearing switches immersive mode on.
            _isInImmersiveModeBeforePopUp = ByMeLibUtils.IsCurrentlyInImmersiveMode();
            if (UIMeasure.DeviceType == DeviceType.Phone) {
                Container.BackgroundColor = UIHelper.DarkGray;
            }
        }

        /// <summary>
        /// SetCommands must run before InizializeVm, because the view model reads the wrapped
        /// commands and the fallback command to wire the top bar buttons.
        /// </summary>
        public ConfirmationPopUp(ICommand closeCommand, ICommand acceptCommand, bool isInNotificationByAlarm = false) {
            _isInNotificationByAlarm = isInNotificationByAlarm;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            this.SetCommands(closeCommand, acceptCommand);
            InizializeVm();
            PopToRootOnPopupClosing = true;
            // The side margin is 2% of device width; on a 1080-unit-wide device that is 21.6 on
            // each side of both labels.
            var margin = UIMeasure.DeviceWidth * 0.02;

            TextLabel.Margin = TitleLabel.Margin = new Thickness(margin, 0, margin, 0);
            if (UIMeasure.DeviceType == DeviceType.Phone) {
                Container.BackgroundColor = UIHelper.DarkGray;
                TextLabel.VerticalOptions = LayoutOptions.Start;
                // Phones allow up to four title lines in the top bar, other devices two.
                TopBar.MaxLines = 4;
            }
            else {
                TopBar.MaxLines = 2;
            }

            _isInImmersiveModeBeforePopUp = ByMeLibUtils.IsCurrentlyInImmersiveMode();
        }
        
        /// <summary>
        /// Handlers are attached here and detached in OnDisappearing, so repeated appear and
        /// disappear cycles do not stack subscriptions.
        /// </summary>
        protected override void OnAppearing() {
            base.OnAppearing();
            AcceptButton.Clicked += OnAcceptButtonClicked;
            CancelButton.Clicked += OnCloseButtonClicked;
            ByMeLibUtils.SetImmersiveMode();
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            if (AcceptButton != null) AcceptButton.Clicked -= OnAcceptButtonClicked;
            if(CancelButton != null) CancelButton.Clicked -= OnCloseButtonClicked;
            var isMts = UIMeasure.DeviceType.IsMts();
            // After an accept on an IsMts() device, SetImmersiveModeOnDisappear picks between
            // forcing and resetting immersive mode. After a close, immersive mode is restored only
            // if it was on before the pop-up. In every other case the mode is left as it is.
            switch (_acceptButtonClicked) {
                case true when isMts: {
                        if (SetImmersiveModeOnDisappear) {
                            ByMeLibUtils.SetImmersiveMode();
                        } else {
                            ByMeLibUtils.ResetImmersiveMode();
                        }

                        break;
                    }
                default:
                {
                    if (_closeButtonClicked && isMts && _isInImmersiveModeBeforePopUp) ByMeLibUtils.SetImmersiveMode();
                    break;
                }
            }
        }
        
        /// <summary>
        /// Returns true so the system never handles back itself; the pop-up closes unless it was
        /// opened as an alarm notification.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            if (!_isInNotificationByAlarm) Close();
            return true;
        }

        /// <summary>
        /// Layout is adjusted only once: sizes of zero or less are skipped, and after
        /// ViewModel.SetSize the view model's IsSizeSetted flag short-circuits later calls.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            if (width <= 0 || height <= 0 || this.ViewModel.IsSizeSetted) return;
            if (UIMeasure.DeviceType == DeviceType.Phone) {
                // On phones the outer columns become 0.05 star each, which narrows the side
                // gutters around the middle column.
                GridContainer.ColumnDefinitions[0].Width = new GridLength(0.05, GridUnitType.Star);
                GridContainer.ColumnDefinitions[2].Width = new GridLength(0.05, GridUnitType.Star);
            }
            else if (UIMeasure.DeviceType == DeviceType.Tablet) {
                // On tablets the first container row gets a fixed height of 70 scaled units.
                Container.RowDefinitions[0].Height = new GridLength(70 * UIMeasure.ScaleValue);
            }

            ViewModel.SetSize(width, height);
        }

        /// <summary>
        /// The caller's commands are wrapped, not stored as given, so every execution goes through
        /// the shared click guard.
        /// </summary>
        private void SetCommands(ICommand closeCommand, ICommand acceptCommand) {
            if(closeCommand != null) {
                // The wrapper calls the guard with popToRoot left at its default of false, so the
                // caller's close command receives false as its parameter.
                _closeCommand = new Command(() => {
                                                ExecuteCloseCommandWithTimer(closeCommand);
                                            });
            }
            // Always created, even when a close command is supplied, because Close and the top bar
            // fall back to it when _closeCommand is null.
            _alternativeCloseCommand = new Command<bool>(popToRootInAction => {
                                                             if (popToRootInAction) {
                                                                 ByMeLib.NavigationManager.NavigationManager.PopToRootAsync(
                                                                         "SetCommands");
                                                             }
                                                             else {
                                                                 Navigation.RemovePage(this);
                                                             }
                                                         });
            if (acceptCommand != null!)
            {
                // The caller's accept command runs with a null parameter once the guard lets it
                // through.
                _acceptCommand = new Command(() => {
                                                 this.ExecuteAcceptCommandWithTimer(acceptCommand);
                                             });
            }
        }

        /// <summary>
        /// Reads the bindable properties as they are at construction time, which are still their
        /// defaults. With close visible by default, the mask is "10011" when an accept command
        /// exists and "10010" otherwise.
        /// </summary>
        private void InizializeVm() {
            ViewModel = new BaseViewModel();
            BindingContext = ViewModel;
            ViewModel.Title = PopUpTitle;
            ViewModel.ColoredTitle = PopUpColoredTitle;
            ViewModel.LeftButtonTopBarTapped = _closeCommand ?? _alternativeCloseCommand;
            ViewModel.RightButtonTopBarTapped = _acceptCommand;
            ViewModel.TopBarVisibilityMask = (IsCloseButtonVisible ? "1" : "0") + "001" +
                                             (_acceptCommand == null ? "0" : "1");
            // The top bar buttons use these image keys for confirm and close.
            ViewModel.TopBarSVGRightImage = "SS_home_confirm";
            ViewModel.TopBarSVGLeftImage = "SS_home_close";
        }

        /// <summary>
        /// Runs the wrapped accept command, so the in-page button and the top bar share the same
        /// guard.
        /// </summary>
        private void OnAcceptButtonClicked(object sender, EventArgsButtonClicked e) {
            this._acceptCommand?.Execute(null);
        }

        private void OnCloseButtonClicked(object sender, EventArgsButtonClicked e) {
            this.Close();
        }

        /// <summary>
        /// The close itself is queued to the main thread, while the auto-close timer is disposed at
        /// once on the calling thread. When _closeCommand is set, popToRoot is ignored and that
        /// command decides how to close.
        /// </summary>
        private void Close(bool popToRoot = true) {
            MainThread.BeginInvokeOnMainThread(() => {
                        if(_closeCommand != null) {
                            _closeCommand.Execute(null);
                        }
                        else {
                            ExecuteCloseCommandWithTimer(_alternativeCloseCommand, popToRoot);        
                        }
                    });
            DisposeTriggerAutoClosing();
        }
        
        /// <summary>
        /// A close is ignored while either guard flag is set. The flag is held for 500 ms, so a
        /// double tap on close, or a close right after accept, runs only once.
        /// </summary>
        private void ExecuteCloseCommandWithTimer(ICommand closeCommand, bool popToRoot = false) {
            if (_closeButtonClicked || _acceptButtonClicked) {
                return;
            }

            _closeButtonClicked = true;
            if(closeCommand != null) {
                closeCommand.Execute(popToRoot);
            }
            // Observable.Interval first fires after 500 ms; the first tick clears the flag and
            // disposes its own subscription, so it behaves as a one-shot timer.
            _timerDisposable = Observable.Interval(TimeSpan.FromMilliseconds(500))
                .Subscribe(_ => {
                    _closeButtonClicked = false;
                    _timerDisposable.TryDispose();
                });
        }

        /// <summary>
        /// Uses the same guard as close; an accept tapped within 500 ms of a close, or of another
        /// accept, is dropped.
        /// </summary>
        private void ExecuteAcceptCommandWithTimer(ICommand acceptCommand) {
            if (_closeButtonClicked || _acceptButtonClicked) {
                return;
            }
            _acceptButtonClicked = true;
            if (acceptCommand != null) {
                acceptCommand.Execute(null);
            }
            _timerDisposable = Observable.Interval(TimeSpan.FromMilliseconds(500))
                                         .Subscribe(_ => {
                                                        _acceptButtonClicked = false;
                                                        _timerDisposable.TryDispose();
                                                    });
        }

        /// <summary>
        /// At most one auto-close timer runs, because an existing subscription makes this return
        /// early. Every 5 seconds the check runs on the thread pool: a hidden accept button leads
        /// to Close, which also stops the timer, and a visible one stops the timer without closing.
        /// </summary>
        private void TriggerAutoClosingTimer(bool popToRoot = true) {
            if (_triggerAutoClosingDisposable != null!) return;
            var triggerAutoClosingAction = new Action(() => {
                    if(!AcceptButton.IsVisible) {
                        Close(popToRoot);    
                    }
                    else {
                        DisposeTriggerAutoClosing();
                    }    
                });

            var interval = Observable.Interval(TimeSpan.FromSeconds(5));

            _triggerAutoClosingDisposable = interval.Subscribe(_ => {
                    Task.Run(triggerAutoClosingAction);
                });
        }

        /// <summary>
        /// Clearing the field after disposal lets a later TriggerAutoClosingTimer call start a new
        /// timer.
        /// </summary>
        public void DisposeTriggerAutoClosing() {
            _triggerAutoClosingDisposable.TryDispose();
            _triggerAutoClosingDisposable = null;
        }

        /// <summary>
        /// Stops both the auto-close timer and any pending click-guard reset.
        /// </summary>
        public override void Dispose() {
            DisposeTriggerAutoClosing();
            _timerDisposable.TryDispose();
        }
    }
}
