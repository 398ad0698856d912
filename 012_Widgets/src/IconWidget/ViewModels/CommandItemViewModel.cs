using ByMeLib.DataModel;

namespace Widgets.IconWidget.ViewModels
{
    /// <summary>
    /// View model of a command tile (call keys, all-on/all-off and the like): the command's
    /// category decides icon, shape and state; its status is set by whoever runs the command.
    /// </summary>
    /// <inheritdoc />
    public class CommandItemViewModel : IconWidgetViewModel
    {
        public CommandItemViewModel(CommandItemModel model) : base(model)
        {
        }
    }
}
