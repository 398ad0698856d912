using System;
using ByMeLib.Helper;
using Widgets.CustomButton;
using Widgets.VideoCallElement;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.VideoCall.View.VideoCallElement
{
    /// <summary>
    /// Second left panel of the call page, over a shaded background: its round button opens or
    /// closes it (ButtonTapped, with the state before the tap) and the close button hides it
    /// (CloseButtonTapped).
    /// </summary>
    public class VideoCallLeftPanel : ByMeContentView
    {
        public static readonly BindableProperty BackGroundOpacityProperty = BindableProperty.Create(
            nameof(BackGroundOpacity), typeof(double), typeof(VideoCallLeftPanel), 1.0,
            propertyChanged: (b, o, n) => ((VideoCallLeftPanel)b)._background.Opacity = (double)n);

        private readonly BoxView _background = new BoxView { Color = Color.Black };
        private readonly CircularButton _circularButton = new CircularButton { IconCategory = "SFE_pannelloESP", IsVisible = false };
        private readonly CloseButton _closeButton = new CloseButton();
        private bool _isOpen;

        public event EventHandler<PanelEventArgs> ButtonTapped;
        public event EventHandler CloseButtonTapped;

        public double BackGroundOpacity
        {
            get => (double)GetValue(BackGroundOpacityProperty);
            set => SetValue(BackGroundOpacityProperty, value);
        }

        public VideoCallLeftPanel()
        {
            var layout = new AbsoluteLayout();
            layout.Children.Add(_background, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            layout.Children.Add(_closeButton, new Rectangle(0.5, 1, 0.3, 0.1), AbsoluteLayoutFlags.All);
            layout.Children.Add(_circularButton, new Rectangle(1, 0.46, 0.2, 0.08), AbsoluteLayoutFlags.All);
            Content = layout;
        }

        public void OnAppearing()
        {
            _circularButton.Tapped += OnCircularButtonTapped;
            _closeButton.Clicked += OnCloseButtonClicked;
        }

        public void OnDisappearing()
        {
            _circularButton.Tapped -= OnCircularButtonTapped;
            _closeButton.Clicked -= OnCloseButtonClicked;
            _isOpen = false;
        }

        public void SetCircularButtonVisible(bool isVisible)
        {
            _circularButton.IsVisible = isVisible;
        }

        private void OnCircularButtonTapped(object sender, EventArgsButtonClicked e)
        {
            ButtonTapped?.Invoke(this, new PanelEventArgs(_isOpen));
            _isOpen = !_isOpen;
            _circularButton.IconBackgroundColor = _isOpen ? UIHelper.Yellow : UIHelper.DarkGray;
        }

        private void OnCloseButtonClicked(object sender, EventArgsButtonClicked e)
        {
            _isOpen = false;
            _circularButton.IconBackgroundColor = UIHelper.DarkGray;
            CloseButtonTapped?.Invoke(this, EventArgs.Empty);
        }
    }
}
