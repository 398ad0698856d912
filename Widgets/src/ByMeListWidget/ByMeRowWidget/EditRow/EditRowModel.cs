namespace Widgets.ByMeListWidget.ByMeRowWidget.EditRow
{
    /// <summary>
    /// Row data of a setting opened by the row's edit button, tagged EDIT_ROW. EditCategory names the
    /// setting, so one handler can tell the rows of a list apart.
    /// </summary>
    public class EditRowModel : RowModel
    {
        private EditRowCategory _editCategory;
        public EditRowCategory EditCategory
        {
            get => _editCategory;
            set => SetProperty(ref _editCategory, value);
        }

        public EditRowModel(bool isRightButtonVisible = true) : base(RowCategory.EDIT_ROW)
        {
            IsRightButtonVisible = isRightButtonVisible;
        }
    }
}
