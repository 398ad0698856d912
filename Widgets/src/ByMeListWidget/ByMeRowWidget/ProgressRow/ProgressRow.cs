using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.ProgressRow
{
    /// <summary>
    /// Row of an operation in progress: the loading spinner stands in the left column while the
    /// bound ProgressState is Running. It has no buttons.
    /// </summary>
    public class ProgressRow : Row
    {
        static void OnProgressStateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (ProgressRow)bindable;
            row.FastCellReusableRowView.LeftLoadingSpinner.IsVisible = (ProgressState)newValue == ProgressState.Running;
        }

        static readonly BindableProperty ProgressStateProperty = BindableProperty.Create(
            propertyName: nameof(ProgressState),
            returnType: typeof(ProgressState),
            declaringType: typeof(ProgressRow),
            defaultValue: ProgressState.Undefined,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnProgressStateChanged);

        ProgressState ProgressState
        {
            get => (ProgressState)GetValue(ProgressStateProperty);
            set => SetValue(ProgressStateProperty, value);
        }

        protected override void InitializeCell()
        {
            base.InitializeCell();

            SetBinding(ProgressStateProperty, new Binding(nameof(ProgressState)));
            Grid.SetColumnSpan(TestiLayout, 5);
        }
    }
}
