/*
 * Draws a horizontal scrollbar whose handle follows either a selected item index or a continuous
 * scroll offset. The Color and ShowHandle bindable properties push their new values onto the
 * MobileBar and Handle children through change callbacks. The Scroll overloads move the handle by
 * setting its left margin; the index overload also resizes it.
 */
using static ByMeLib.Constants;
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
namespace Widgets.TopBar {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopScrollbar : Grid {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(TopScrollbar), Color.Transparent, BindingMode.TwoWay, (BindableProperty.ValidateValueDelegate)null, new BindableProperty.BindingPropertyChangedDelegate(OnColorChanged), (BindableProperty.BindingPropertyChangingDelegate)null, (BindableProperty.CoerceValueDelegate)null, (BindableProperty.CreateDefaultValueDelegate)null);
        /// <summary>
        /// Defaults to false, but the callback runs only on a change, so the handle keeps its XAML
        /// visibility until ShowHandle is set.
        /// </summary>
        public static readonly BindableProperty ShowHandleProperty = BindableProperty.Create("ShowHandle", typeof(bool), typeof(TopScrollbar), (object)false, BindingMode.TwoWay, (BindableProperty.ValidateValueDelegate)null, new BindableProperty.BindingPropertyChangedDelegate(OnShowHandleChanged), (BindableProperty.BindingPropertyChangingDelegate)null, (BindableProperty.CoerceValueDelegate)null, (BindableProperty.CreateDefaultValueDelegate)null);

        private static void OnColorChanged(BindableObject bindable, object oldvalue, object newvalue) {
            Color color = (Color)newvalue;
            TopScrollbar scrollbar = (TopScrollbar)bindable;
            scrollbar.MobileBar.Color = color;
            scrollbar.Handle.Color = color;
        }
        public Color Color {
            get {
                return (Color)this.GetValue(TopScrollbar.ColorProperty);
            }
            set {
                this.SetValue(TopScrollbar.ColorProperty, (object)value);
            }
        }
        private static void OnShowHandleChanged(BindableObject bindable, object oldvalue, object newvalue) {
            bool flag = (bool)newvalue;
            TopScrollbar topScrollbar = (TopScrollbar)bindable;
            topScrollbar.Handle.IsVisible = flag;
        }
        public bool ShowHandle {
            get {
                return (bool)this.GetValue(TopScrollbar.ShowHandleProperty);
            }
            set {
                this.SetValue(TopScrollbar.ShowHandleProperty, (object)value);
            }
        }
        /// <summary>
        /// InitializeComponent creates Handle, MobileBar and AbsoluteLayout, which the property
        /// callbacks and Scroll use.
        /// </summary>
        public TopScrollbar() {
            this.InitializeComponent();
        }
        public void Scroll(int itemIndex, int numerOfItems) {
            // The handle takes an equal share of the layout width, rounded down: 300 wide with 4
            // items gives 75.
            this.Handle.WidthRequest = Math.Floor(this.AbsoluteLayout.Width / (double)numerOfItems);
            // Item 1 of 4 in a 300-wide layout gives a left offset of 75.
            double x = (double)itemIndex / (double)numerOfItems * this.AbsoluteLayout.Width;
            this.Handle.Margin = new Thickness(x, 0.0, 0.0, 0.0);
        }
        public void Scroll(double scrolledX, double viewSize) {
            // Uses the laid-out Width, not WidthRequest, so the handle must already be measured.
            double width = this.Handle.Width;
            double deviceWidth = viewSize - UIMeasure.DeviceWidth;
            // Fraction of the maximum scroll range: view 1000, device 400, scrolled 300 gives 0.5.
            double num = scrolledX / deviceWidth;
            // Continuing that example, with handle 100 and margin 10: 0.5 × (400 − 100 − 20) =
            // 140.
            this.Handle.Margin = new Thickness(num * (UIMeasure.DeviceWidth - width - 2.0f * UIMeasure.HorizontalMarginGrid), 0.0, 0.0, 0.0);
        }
    }
}
