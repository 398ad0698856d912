using Widgets.HeaderFilter;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.LogRow
{
    /// <summary>
    /// Row of one notification: the icon of its filter category (the SVG named after the category)
    /// in the model's colour, its text and its date. It has no buttons.
    /// </summary>
    public class LogRow : Row
    {
        static void OnLogCategoriesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (LogRow)bindable;
            row.LeftIcon.Image = ((Filter)newValue).ToString();
        }

        static readonly BindableProperty LogCategoriesProperty = BindableProperty.Create(
            propertyName: nameof(LogCategories),
            returnType: typeof(Filter),
            declaringType: typeof(LogRow),
            defaultValue: Filter.FilterNoSelected,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnLogCategoriesChanged);

        Filter LogCategories
        {
            get => (Filter)GetValue(LogCategoriesProperty);
            set => SetValue(LogCategoriesProperty, value);
        }

        protected override void InitializeCell()
        {
            base.InitializeCell();

            LeftIcon.IsVisible = true;
            LeftIcon.SetBinding(CustomButton.SvgButton.ColorSvgProperty, nameof(LogRowModel.LeftIconColor));
            SetBinding(LogCategoriesProperty, new Binding(nameof(LogRowModel.LogCategories)));
            Grid.SetColumnSpan(TestiLayout, 5);
        }
    }
}
