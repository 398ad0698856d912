using Xamarin.Forms;

namespace Widgets.ByMeListWidget.ByMeRowWidget.EnergyRow
{
    /// <summary>
    /// Row of a monitored energy line: left icon, name and the line's reading at the right end. It
    /// has no buttons.
    /// </summary>
    public class EnergyRow : Row
    {
        protected override void InitializeCell()
        {
            base.InitializeCell();

            LeftIcon.IsVisible = true;
            LeftIcon.SetBinding(CustomButton.SvgButton.ImageProperty, nameof(EnergyRowModel.LeftIconImage));
            Grid.SetColumnSpan(TestiLayout, 2);
        }
    }
}
