using Xamarin.Forms;

namespace Widgets
{
    /// <summary>
    /// Value picker of the sensors' set points: the time picker's steps and bounds on a plain
    /// value. Unless AllowNegativeTime, a step never goes below zero. The arrows can be drawn
    /// bordered (DrawArrowBorders) and filled (ArrowsFilled).
    /// </summary>
    public class ValueSelector : TimePicker.TimePicker
    {
        public static readonly BindableProperty AllowNegativeTimeProperty = BindableProperty.Create(nameof(AllowNegativeTime), typeof(bool), typeof(ValueSelector), false);
        public static readonly BindableProperty DrawArrowBordersProperty = BindableProperty.Create(nameof(DrawArrowBorders), typeof(bool), typeof(ValueSelector), true,
            propertyChanged: (b, o, n) => ((ValueSelector)b).UpdateButtons());
        public static readonly BindableProperty ArrowsFilledProperty = BindableProperty.Create(nameof(ArrowsFilled), typeof(bool), typeof(ValueSelector), false,
            propertyChanged: (b, o, n) => ((ValueSelector)b).UpdateButtons());

        public bool AllowNegativeTime { get => (bool)GetValue(AllowNegativeTimeProperty); set => SetValue(AllowNegativeTimeProperty, value); }
        public bool DrawArrowBorders { get => (bool)GetValue(DrawArrowBordersProperty); set => SetValue(DrawArrowBordersProperty, value); }
        public bool ArrowsFilled { get => (bool)GetValue(ArrowsFilledProperty); set => SetValue(ArrowsFilledProperty, value); }

        protected override double StepFloor => AllowNegativeTime ? LowerBound : System.Math.Max(LowerBound, 0);

        protected override void UpdateButtons()
        {
            base.UpdateButtons();
            foreach (var button in Arrows)
            {
                button.DrawBorder = DrawArrowBorders;
                button.IconBackgroundColorFill = ArrowsFilled;
            }
        }
    }
}
