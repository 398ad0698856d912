/*
 * Full-screen page that collects a PIN of up to six digits from keypad buttons, shows it masked
 * with asterisks, and raises OkClicked with the digits joined into one string when OK is tapped
 * while OkEnabled is true. The close button, the top bar's left button and the hardware back
 * button all raise CloseButtonClicked instead of navigating, so the owner decides what happens
 * next. The owner can call SetErrorMessage to show a red message and shake the display, and the
 * next digit press then clears the entered PIN. Layout and font sizes depend on
 * UIMeasure.DeviceType and are applied at construction and again on each size allocation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using Comm.Common;
using Comm.Log;
using Widgets.BlurView;
using Widgets.CommonLandscapeView.ByAlarm.ViewModel;
using Widgets.CustomButton;
using Widgets.TopBar;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ByAlarmPinKeyboard : ByMeContentPage
    {
        /// <summary>
        /// Carries the entered digits concatenated in press order, and is raised only while
        /// OkEnabled is true.
        /// </summary>
        public event EventHandler<OkEventArgs> OkClicked;
        public event EventHandler<EventArgs> CloseButtonClicked;
        public event EventHandler<EventArgs> Disposed;

        /// <summary>
        /// One entry per accepted digit press, in order, at most six, kept in step with the masked
        /// text in DisplayLabel.
        /// </summary>
        private readonly List<string> _pin;

        /// <summary>
        /// Defaults to true, so OK raises OkClicked until the owner sets this to false.
        /// </summary>
        private static readonly BindableProperty OkEnabledProperty = BindableProperty.Create(
            "OkEnabled",
            typeof(bool),
            typeof(ByAlarmPinKeyboard),
            true,
            BindingMode.OneWay,
            propertyChanged: OnOkEnabledPropertyChanged);

        public bool OkEnabled
        {
            get => (bool)this.GetValue(OkEnabledProperty);
            set => this.SetValue(OkEnabledProperty, value);
        }

        private static void OnOkEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ByAlarmPinKeyboard view = (ByAlarmPinKeyboard)bindable;
        }

        private KeyboardViewModel _viewModel;

        public ByAlarmPinKeyboard()
        {
            LogBroker.Instance.TraceInfo("ALARM AGGREGATOR INFO - ByAlarmPinKeyboard INFO - CTR", true);
            // InitializeComponent must run first because InizializeVm reads TopBar.Title and the
            // later setup calls touch the XAML labels.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            InizializeVm();
            _pin = new List<string>();
            SetFontSize();
            SetLayoutProperties();
        }

        private void InizializeVm()
        {
            _viewModel = new KeyboardViewModel();
            BindingContext = _viewModel;

            _viewModel.Title = TopBar.Title;
            _viewModel.TopBarSVGLeftImage = "SS_home_close";
            // The top bar's left button raises the same CloseButtonClicked event as the close
            // button and the back button.
            _viewModel.LeftButtonTopBarTapped = new Command(_ =>
            {
                CloseButtonClicked?.Invoke(this, EventArgs.Empty);
            });

            if(UIMeasure.DeviceType == DeviceType.mobile)
                _viewModel.TitleSize = (int)UIMeasure.LargeFontSize_Default;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ByMeLibUtils.SetImmersiveMode();

            // Subscribing here and unsubscribing in OnDisappearing keeps a single handler attached
            // however many times the page appears, so one tap raises CloseButtonClicked once.
            CloseButton.Clicked += OnCloseClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ByMeLibUtils.ResetImmersiveMode();

            CloseButton.Clicked -= OnCloseClicked;
        }

        private void OnCloseClicked(object s, EventArgsButtonClicked args)
        {
            CloseButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the page is not popped and the
            // owner reacts to CloseButtonClicked instead.
            CloseButtonClicked?.Invoke(this, EventArgs.Empty);
            return true;
        }

        private void SetFontSize()
        {
            ErrorLabel.FontSize = UIMeasure.DeviceType == DeviceType.Desktop ?
                               UIMeasure.SmallFontSize_Default :
                               UIMeasure.MediumFontSize_Default;

            TitleLabel.FontSize = UIMeasure.BigFontSize_Default;

            // Desktop uses the big default size, and every other device type uses a fixed 50.
            DisplayLabel.FontSize = UIMeasure.DeviceType == DeviceType.Desktop ?
                               UIMeasure.BigFontSize_Default :
                               50;
        }

        private void SetLayoutProperties()
        {
            // Tablet and Personal anchor the display at the bottom centre, and other types centre
            // it vertically.
            if (UIMeasure.DeviceType == DeviceType.Tablet || UIMeasure.DeviceType == DeviceType.Personal)
            {
                DisplayLabel.VerticalOptions = LayoutOptions.End;
                DisplayLabel.HorizontalOptions = LayoutOptions.Center;
            }
            else
            {
                DisplayLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            }
        }

        public void SetErrorMessage(string message)
        {
            DisplayLabel.TextColor = Color.Red;
            ErrorLabel.Text = message;
            // ErrorEffect is not awaited, so this method returns while the shake is still running.
            ErrorEffect();
        }

        /// <summary>
        /// Shakes the display three times, moving to -5 and then to +10 at 50 ms each, then returns
        /// to 0 over 100 ms, about 400 ms in all.
        /// </summary>
        private async Task ErrorEffect()
        {
            for (int i = 0; i < 3; i++)
            {
                await DisplayLabel.TranslateTo(-5, 0, 50);
                await DisplayLabel.TranslateTo(10, 0, 50);
            }

            await DisplayLabel.TranslateTo(0, 0, 100);
        }

        private void TappedButton(object sender, NumberButtonEventArgs e)
        {
            // While an error is shown and something has been typed, a digit press first wipes the
            // entered PIN so the retry starts fresh. OK and cancel leave it as it is.
            if (!string.IsNullOrEmpty(ErrorLabel.Text) && !string.IsNullOrEmpty(DisplayLabel.Text) && e.PressedButton != ok.Text && e.PressedButton != cancel.Text)
            {
                DisplayLabel.Text = DisplayLabel.Text.Remove(0, DisplayLabel.Text.Length);
                _pin.RemoveRange(0, _pin.Count);
            }

            // Any key press clears the error colour and message.
            DisplayLabel.TextColor = Color.White;
            ErrorLabel.Text = string.Empty;

            if (e.PressedButton == cancel.Text)
            {
                try
                {
                    // Removing from Length - 2 drops the last " *" pair, so "* * *" (length 5)
                    // becomes "* *". A lone "*" gives Math.Max(0, -1) = 0, which empties the text.
                    // With no digits entered, RemoveAt(-1) throws ArgumentOutOfRangeException,
                    // which is caught and traced.
                    DisplayLabel.Text = DisplayLabel.Text.Remove(Math.Max(0, DisplayLabel.Text.Length - 2));
                    _pin.RemoveAt(_pin.Count - 1);
                }
                catch (Exception ex)
                {
                    Comm.Common.Utils.TraceException(ex);
                }
            }
            else if (e.PressedButton == ok.Text)
            {
                // Joins the digits in press order, so ["1", "2", "3"] becomes "123". An empty list
                // gives an empty string.
                string pin = _pin.Aggregate(string.Empty, (current, c) => current + c);
                if (OkEnabled)
                    OkClicked?.Invoke(this, new OkEventArgs(pin));
            }
            else
            {
                // The first digit adds "*" with no leading space and later digits add " *", so the
                // display reads "* * *". Presses after the sixth digit are ignored.
                if ((_pin.Count <= 0))
                {
                    _pin.Add(e.PressedButton);
                    DisplayLabel.Text += "*";
                }
                else if (_pin.Count < 6)
                {
                    _pin.Add(e.PressedButton);
                    DisplayLabel.Text += " *";
                }
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The view model receives the size only once, on the first positive allocation.
            // SmallTextSize is then scaled to 60%, so 20 becomes 12.
            if (width > 0 && height > 0 && !_viewModel.IsSizeSetted)
            {

                Comm.Common.Utils.IsMethodOnMainThread(Comm.Common.Utils.GetCurrentMethod());
                _viewModel.SetSize(width, height);
                _viewModel.SmallTextSize = (int)(_viewModel.SmallTextSize * 0.6);
            }

            // Runs on every allocation. Non-mobile types pad the keyboard by 6% of the width on
            // each side and 3% at the bottom, so a width of 1000 gives (60, 0, 60, 30).
            if (UIMeasure.DeviceType == DeviceType.mobile)
            {
                SetLayoutForMobile();
                return;
            }
            else
            {
                NumericKeyboardLayout.Padding = new Thickness((0.06) * Width, 0, (0.06) * Width, 
			(0.03) * Width);
            }
        }

        private void SetLayoutForMobile()
        {
            // Star values act as proportions, so the middle column gets 80% of the width and each
            // side column 10%.
            ContainerLayout.ColumnDefinitions[0].Width = new GridLength(0.1, GridUnitType.Star);
            ContainerLayout.ColumnDefinitions[1].Width = new GridLength(0.8, GridUnitType.Star);
            ContainerLayout.ColumnDefinitions[2].Width = new GridLength(0.1, GridUnitType.Star);
            // The rows split the height 16/7/7/60/10 percent, which gives the keypad row the
            // largest share.
            ContainerLayout.RowDefinitions[0].Height = new GridLength(0.16, GridUnitType.Star);
            ContainerLayout.RowDefinitions[1].Height = new GridLength(0.07, GridUnitType.Star);
            ContainerLayout.RowDefinitions[2].Height = new GridLength(0.07, GridUnitType.Star);
            ContainerLayout.RowDefinitions[3].Height = new GridLength(0.6, GridUnitType.Star);
            ContainerLayout.RowDefinitions[4].Height = new GridLength(0.1, GridUnitType.Star);

            ContainerLayout.BackgroundColor = UIHelper.DarkGray;

            // The display grid gives 98% of its height to its first row and 2% to its second, and
            // the 10% side margins are taken from the page width.
            PinDisplay.RowDefinitions[0].Height = new GridLength(0.98, GridUnitType.Star);
            PinDisplay.RowDefinitions[1].Height = new GridLength(0.02, GridUnitType.Star);
            PinDisplay.Margin = new Thickness((0.1) * Width, 0, (0.1) * Width, 0);
            PinDisplay.RowSpacing = 0;

            DisplayLabel.VerticalOptions = LayoutOptions.FillAndExpand;
            DisplayLabel.VerticalTextAlignment = TextAlignment.Center;
            DisplayLabel.FontSize = (int)UIMeasure.BigFontSize_Default;

            NumericKeyboardLayout.ColumnDefinitions[0].Width = new GridLength(0.05, GridUnitType.Star);
            NumericKeyboardLayout.ColumnDefinitions[4].Width = new GridLength(0.05, GridUnitType.Star);
            NumericKeyboardLayout.RowSpacing = 0;
            NumericKeyboardLayout.ColumnSpacing = 0;
            // The padding for each number button is 2% of the page width horizontally and 2% of
            // the page height vertically, applied through the view model.
            _viewModel.PaddingNumber = new Thickness((0.02) * Width, (0.02) * Height, (0.02) * Width, (0.02) * Height);
        }

        /// <summary>
        /// Detaches TappedButton from all twelve keypad buttons and disposes each one, then raises
        /// Disposed with null event args.
        /// </summary>
        public override void Dispose()
        {
            LogBroker.Instance.TraceInfo("ALARM AGGREGATOR INFO - ByAlarmPinKeyboard INFO - Disposed", true);
            one.Tapped -= TappedButton;
            one.Dispose();

            two.Tapped -= TappedButton;
            two.Dispose();

            three.Tapped -= TappedButton;
            three.Dispose();

            four.Tapped -= TappedButton;
            four.Dispose();

            five.Tapped -= TappedButton;
            five.Dispose();

            six.Tapped -= TappedButton;
            six.Dispose();

            seven.Tapped -= TappedButton;
            seven.Dispose();

            eight.Tapped -= TappedButton;
            eight.Dispose();

            nine.Tapped -= TappedButton;
            nine.Dispose();

            zero.Tapped -= TappedButton;
            zero.Dispose();

            cancel.Tapped -= TappedButton;
            cancel.Dispose();

            ok.Tapped -= TappedButton;
            ok.Dispose();

            Disposed?.Invoke(this, null);
        }
    }
}
