using ByMeLib.Helper;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.AlarmRow
{
    /// <summary>
    /// Row of an alarm or anomaly entry: an alarm icon coloured by its AlarmStatus (red current,
    /// yellow in memory, white otherwise) and its texts. It has no buttons.
    /// </summary>
    public class AlarmRow : Row
    {
        static void OnAlarmStatusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (AlarmRow)bindable;
            var color = (AlarmStatus)newValue switch
            {
                AlarmStatus.Red => Color.Red,
                AlarmStatus.Yellow => UIHelper.Yellow,
                _ => Color.White
            };
            row.LeftIcon.ColorSvg = color.ToSKColor();
        }

        static readonly BindableProperty AlarmStatusProperty = BindableProperty.Create(
            propertyName: nameof(AlarmStatus),
            returnType: typeof(AlarmStatus),
            declaringType: typeof(AlarmRow),
            defaultValue: AlarmStatus.White,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnAlarmStatusChanged);

        AlarmStatus AlarmStatus
        {
            get => (AlarmStatus)GetValue(AlarmStatusProperty);
            set => SetValue(AlarmStatusProperty, value);
        }

        protected override void InitializeCell()
        {
            base.InitializeCell();

            LeftIcon.Image = "SS_Alarm";
            LeftIcon.IsVisible = true;
            SetBinding(AlarmStatusProperty, new Binding(nameof(AlarmRowModel.AlarmStatus)));
            Grid.SetColumnSpan(TestiLayout, 5);
        }
    }
}
