using Widgets.CustomButton;
using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.SceneryRow
{
    /// <summary>
    /// Row for one scenery. RightButton deletes it and SecondRightButton edits it; both are disabled
    /// while the scenery is locked. The third column holds the icon of a scenery started by a
    /// physical button; it is kept on every row as soon as any scenery of the list has one, so the
    /// rows stay aligned.
    /// </summary>
    public class SceneryRow : Row
    {
        static void OnIsLockedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (SceneryRow)bindable;
            row.RightButton.IsEnabled = !(bool)newValue;
            row.SecondRightButton.IsEnabled = !(bool)newValue;
        }

        static readonly BindableProperty IsLockedProperty = BindableProperty.Create(
            propertyName: nameof(IsLocked),
            returnType: typeof(bool),
            declaringType: typeof(SceneryRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIsLockedChanged);

        bool IsLocked
        {
            get => (bool)GetValue(IsLockedProperty);
            set => SetValue(IsLockedProperty, value);
        }

        static void OnIsThirdSceneryButtonVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (SceneryRow)bindable;
            Grid.SetColumnSpan(row.TestiLayout, (bool)newValue ? 2 : 3);
        }

        static readonly BindableProperty IsThirdSceneryButtonVisibleProperty = BindableProperty.Create(
            propertyName: nameof(IsThirdSceneryButtonVisible),
            returnType: typeof(bool),
            declaringType: typeof(SceneryRow),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIsThirdSceneryButtonVisibleChanged);

        bool IsThirdSceneryButtonVisible
        {
            get => (bool)GetValue(IsThirdSceneryButtonVisibleProperty);
            set => SetValue(IsThirdSceneryButtonVisibleProperty, value);
        }

        protected override void InitializeCell()
        {
            base.InitializeCell();

            RightButton.IconCategory = "delete";
            SecondRightButton.IconCategory = "SS_list_modify";
            ThirdRightIcon.Image = "SS_list_raggiungi";
            ThirdRightIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(SceneryRowModel.IsButtonAssociated));
            Grid.SetColumnSpan(TestiLayout, 3);

            SetBinding(IsLockedProperty, new Binding(nameof(SceneryRowModel.IsLocked)));
            SetBinding(IsThirdSceneryButtonVisibleProperty, new Binding(nameof(SceneryRowModel.IsThirdSceneryButtonVisible)));
        }

        protected override void RightButton_Clicked(object sender, EventArgsButtonClicked e) => TappedScenery(sender, RowButton.RightButton);

        protected override void SecondRightButton_Clicked(object sender, EventArgsButtonClicked e) => TappedScenery(sender, RowButton.SecondRightButton);

        void TappedScenery(object sender, RowButton button)
        {
            if (BindingContext is SceneryRowModel model)
                Tapped(sender, new SceneryRowIconTapped(button, model.IdSf));
        }
    }
}
