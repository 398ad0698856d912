namespace Widgets.ByMeListWidget.ByMeRowWidget.PlantRow
{
    /// <summary>
    /// Tap on a plant row's remove button, carrying the row's model.
    /// </summary>
    public class PlantRowIconTapped : ByMeRowIconTapped
    {
        public PlantRowModel Model { get; }

        public PlantRowIconTapped(RowButton id, PlantRowModel model) : base(id)
        {
            Model = model;
        }
    }
}
