namespace Widgets.ByMeListWidget.ByMeRowWidget.EditRow
{
    /// <summary>
    /// Tap on an edit row's button, naming the setting of the row.
    /// </summary>
    public class EditRowIconTapped : ByMeRowIconTapped
    {
        public EditRowCategory EditRowCategory { get; }

        public EditRowIconTapped(RowButton id, EditRowCategory editRowCategory) : base(id)
        {
            EditRowCategory = editRowCategory;
        }
    }
}
