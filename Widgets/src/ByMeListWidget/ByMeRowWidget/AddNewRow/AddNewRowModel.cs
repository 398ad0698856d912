namespace Widgets.ByMeListWidget.ByMeRowWidget.AddNewRow
{
    /// <summary>
    /// Row data of the "create new" row heading a list, tagged ADD_NEW_ROW.
    /// </summary>
    public class AddNewRowModel : RowModel
    {
        public AddNewRowModel() : base(RowCategory.ADD_NEW_ROW)
        {
            IsRightButtonVisible = true;
        }
    }
}
