/*
 * A bindable content view that shows one colored icon widget, set through the Item property, as
 * its own content.
 */
using static ByMeLib.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets.CommonLandscapeView.Energy.View
{
    public class BottomPanelItem : ByMeContentView
    {
        public static readonly BindableProperty ItemProperty =
            BindableProperty.Create("Item", typeof(IconWidgetColored), typeof(BottomPanelItem), null, BindingMode.OneWay, null,
            new BindableProperty.BindingPropertyChangedDelegate(OnSourceChanged));

        public IconWidgetColored Item
        {
            get
            {
                return (IconWidgetColored)GetValue(ItemProperty);
            }

            set
            {
                SetValue(ItemProperty, value);
            }
        }

        /// <summary>
        /// Runs on each Item change and reads the value back through Item instead of using
        /// newValue.
        /// </summary>
        static void OnSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is BottomPanelItem controlBottom)
            {
                if (controlBottom.Item != null)
                {
                    // The height is 18% of the device height, e.g. 180 for a height of 1000. It is
                    // set only when an item exists, so clearing Item keeps the last height.
                    controlBottom.HeightRequest = UIMeasure.DeviceHeight * 0.18;
                    controlBottom.Content = controlBottom.Item;
                }
                else
                {
                    controlBottom.Content = null;
                }
            }
        }
    }
}
