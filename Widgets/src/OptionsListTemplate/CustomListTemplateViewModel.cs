/*
 * View model holding one plain flag, ShouldTruncText, which raises no change notification.
 */
using Widgets.ViewModels;

namespace Widgets.OptionsListTemplate
{
    public class CustomListTemplateViewModel : BaseViewModel
    {
        public bool ShouldTruncText { get; set; }

        public CustomListTemplateViewModel()
        {
        }
    }
}
