namespace Widgets.ByMeListWidget.ByMeRowWidget.ModifyLabelIntercomRow
{
    /// <summary>
    /// Tap on the edit button of a video entry phone device row, carrying the row's model.
    /// </summary>
    public class ModifyIntercomRowIconTapped : ByMeRowIconTapped
    {
        public ModifyIntercomRowModel SettingModel { get; }

        public ModifyIntercomRowIconTapped(RowButton id, ModifyIntercomRowModel settingModel) : base(id)
        {
            SettingModel = settingModel;
        }
    }
}
