using ByMeLib.Helper;
using Xamarin.Forms;

namespace Widgets
{
    /// <summary>
    /// Busy overlay: a dim layer over the page with a spinner in its middle, running while the
    /// view is visible. The dim layer takes the touches meant for the page below.
    /// </summary>
    public class SpinnerView : ByMeContentView
    {
        readonly ActivityIndicator _indicator;

        public SpinnerView()
        {
            _indicator = new ActivityIndicator
            {
                Color = UIHelper.Yellow,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            BackgroundColor = Color.Black.MultiplyAlpha(0.5);
            Content = _indicator;
            _indicator.IsRunning = IsVisible;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsVisibleProperty.PropertyName && _indicator != null)
                _indicator.IsRunning = IsVisible;
        }
    }
}
