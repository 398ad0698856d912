using Xamarin.Forms;

namespace Widgets.ByMeCollectionView
{
    /// <summary>
    /// CollectionView whose scrolling can be switched off: with IsScrollEnabled false the platform
    /// list does not scroll, while its items still get their touches.
    /// </summary>
    public class ByMeCollectionView : CollectionView
    {
        public static readonly BindableProperty IsScrollEnabledProperty = BindableProperty.Create(
            nameof(IsScrollEnabled), typeof(bool), typeof(ByMeCollectionView), true);

        public bool IsScrollEnabled
        {
            get => (bool)GetValue(IsScrollEnabledProperty);
            set => SetValue(IsScrollEnabledProperty, value);
        }
    }
}
