using System;
using ByMeLib;
using ByMeLib.Helper;
using ByMeLib.Resx;
using Widgets.BlurView;
using Widgets.CustomButton;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.PopUps
{
    /// <summary>
    /// Error page pushed over the current one: a title (ET1), a text (ET2), an optional
    /// suggestion, and up to two text buttons (B1, B2) raising B1Cliked and B2Cliked. The round
    /// close and accept buttons at the bottom are shown on request; close raises CloseClicked,
    /// accept B1Cliked. The page below shows blurred behind it. Whoever pushed the page removes it.
    /// </summary>
    public class ErrorPopUp : ByMeContentPage
    {
        readonly Label _title;
        readonly Label _text;
        readonly Label _suggestion;
        readonly Button _b1;
        readonly Button _b2;
        readonly CloseButton _closeButton;
        readonly AcceptButton _acceptButton;

        public event EventHandler B1Cliked;
        public event EventHandler B2Cliked;
        public event EventHandler CloseClicked;

        /// <param name="isBlurredBgCached">Blur the screen the screenshot service last stored instead of taking a new one.</param>
        public ErrorPopUp(bool isBlurredBgCached)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = UIHelper.DarkGray;
            _title = new Label { Style = UIHelper.TitleStyle, HorizontalTextAlignment = TextAlignment.Center };
            _text = new Label { Style = UIHelper.TextStyle, HorizontalTextAlignment = TextAlignment.Center };
            _suggestion = new Label
            {
                Style = UIHelper.TextStyle,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = UIMeasure.DeviceType == DeviceType.mobile ? AppResources.PopUpSuggestion_Mobile : AppResources.PoupUpSuggestion
            };
            _b1 = new Button { TextColor = UIHelper.Yellow, BackgroundColor = Color.Transparent, AutomationId = "ErrorPopUpB1" };
            _b2 = new Button { TextColor = UIHelper.Yellow, BackgroundColor = Color.Transparent, AutomationId = "ErrorPopUpB2" };
            _b1.Clicked += (s, e) => B1Cliked?.Invoke(this, EventArgs.Empty);
            _b2.Clicked += (s, e) => B2Cliked?.Invoke(this, EventArgs.Empty);
            _closeButton = new CloseButton { Style = UIHelper.PoupUpButtonStyle, IsVisible = false };
            _acceptButton = new AcceptButton { Style = UIHelper.PoupUpButtonStyle, IsVisible = false };
            _closeButton.Clicked += (s, e) => CloseClicked?.Invoke(this, EventArgs.Empty);
            _acceptButton.Clicked += (s, e) => B1Cliked?.Invoke(this, EventArgs.Empty);

            var layout = new AbsoluteLayout();
            var blur = new BlurredBackground { IsUseCachedScreen = isBlurredBgCached };
            AbsoluteLayout.SetLayoutFlags(blur, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(blur, new Rectangle(0, 0, 1, 1));
            layout.Children.Add(blur);
            var body = new StackLayout
            {
                Padding = new Thickness(UIMeasure.DeviceWidth * 0.05, 0),
                VerticalOptions = LayoutOptions.Center,
                Children = { _title, _text, _suggestion, new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Children = { _b2, _b1 } } }
            };
            AbsoluteLayout.SetLayoutFlags(body, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(body, new Rectangle(0.5, 0.4, 1, 0.7));
            layout.Children.Add(body);
            AbsoluteLayout.SetLayoutFlags(_closeButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(_closeButton, new Rectangle(0, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            layout.Children.Add(_closeButton);
            AbsoluteLayout.SetLayoutFlags(_acceptButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(_acceptButton, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            layout.Children.Add(_acceptButton);
            Content = layout;
            B1Text = AppResources.Ok;
        }

        public string ErrorPopUpTitle_ET1 { get => _title.Text; set => _title.Text = value; }
        public string PopUp_ET2_Text { get => _text.Text; set => _text.Text = value; }
        public bool IsSuggestionVisible { get => _suggestion.IsVisible; set => _suggestion.IsVisible = value; }
        /// <summary>This page counts no time down; the flag is kept as callers set it.</summary>
        public bool IsTimeOutVisible { get; set; }
        public string B1Text { get => _b1.Text; set => _b1.Text = value; }
        public string B2Text { get => _b2.Text; set => _b2.Text = value; }
        public bool B2IsVisible { get => _b2.IsVisible; set => _b2.IsVisible = value; }
        public bool IsCloseButtonVisible { get => _closeButton.IsVisible; set => _closeButton.IsVisible = value; }
        public bool IsAcceptButtonVisible { get => _acceptButton.IsVisible; set => _acceptButton.IsVisible = value; }

        public override void Dispose()
        {
            B1Cliked = null;
            B2Cliked = null;
            CloseClicked = null;
        }
    }
}
