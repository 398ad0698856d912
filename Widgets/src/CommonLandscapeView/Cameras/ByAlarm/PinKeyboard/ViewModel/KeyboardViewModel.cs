using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.ByAlarm.ViewModel
{
    /// <summary>
    /// The PIN keyboard binds only the shared page values (sizes, paddings, top bar, colours).
    /// </summary>
    public class KeyboardViewModel : BaseViewModel
    {
    }
}
