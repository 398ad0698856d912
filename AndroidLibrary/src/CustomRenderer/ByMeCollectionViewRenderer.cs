/*
 * Android renderer for ByMeCollectionView that can switch scrolling off. It stores the attached
 * element, and both touch overrides check its IsScrollEnabled flag before passing events to the
 * base list view.
 */
using Android.Content;
using Android.Views;
using Widgets.ByMeCollectionView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidLibrary.CustomRenderer;

[assembly: ExportRenderer(typeof(ByMeCollectionView), typeof(ByMeCollectionViewRenderer))]
namespace AndroidLibrary.CustomRenderer
{
    public class ByMeCollectionViewRenderer : CollectionViewRenderer
    {
        ByMeCollectionView _control =  null;
        public ByMeCollectionViewRenderer(Context context)
            : base(context)
        { }

        protected override void SetUpNewElement(GroupableItemsView newElement)
        {
            base.SetUpNewElement(newElement);
            _control = newElement as ByMeCollectionView;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // A missing element, or one that is not a ByMeCollectionView, falls back to true
            // through ?? and scrolls normally. When scrolling is disabled, returning false means
            // the list neither intercepts nor handles the gesture.
            if (_control?.IsScrollEnabled ?? true)
                return base.OnInterceptTouchEvent(ev);

            return false;
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            if (_control?.IsScrollEnabled ?? true)
                return base.OnTouchEvent(ev);

            return false;
        }
    }
}
