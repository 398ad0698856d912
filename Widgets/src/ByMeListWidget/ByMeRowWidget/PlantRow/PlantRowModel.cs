namespace Widgets.ByMeListWidget.ByMeRowWidget.PlantRow
{
    /// <summary>
    /// Row data of an item that can be removed from its list (a plant, a SIP user...), tagged
    /// PLANT_ROW. Model is the item itself.
    /// </summary>
    public class PlantRowModel : RowModel
    {
        public object Model { get; }

        public PlantRowModel(object model) : base(RowCategory.PLANT_ROW)
        {
            Model = model;
        }
    }
}
