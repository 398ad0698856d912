using ByMeLib.DataModel;

namespace Widgets.ByMeListWidget.ByMeRowWidget.ModifyLabelIntercomRow
{
    /// <summary>
    /// Row data of a video entry phone device whose label can be changed, tagged
    /// MODIFY_INTERCOM_LABEL.
    /// </summary>
    public class ModifyIntercomRowModel : RowModel
    {
        public ISystemFunctionData VideoentryohoneSF { get; set; }

        public ModifyIntercomRowModel() : base(RowCategory.MODIFY_INTERCOM_LABEL)
        {
            IsRightButtonVisible = true;
        }
    }
}
