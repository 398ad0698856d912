using ByMeLib.DataModel;
using SkiaSharp;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// View model of a home screen entry; an app shortcut can carry the app's own icon, which the
    /// widget then draws in place of the shape.
    /// </summary>
    /// <inheritdoc />
    public class HomeItemViewModel : IconWidgetViewModel
    {
        public HomeItemViewModel(HomeItem model, SKImage applicationIcon = null) : base(model)
        {
            ApplicationIcon = applicationIcon;
            Title = model?.Title;
        }

        public SKImage ApplicationIcon { get; }
    }
}
