using ByMeLib.DataModel;

namespace Widgets.ByMeListWidget.ByMeRowWidget.AmbientRow
{
    /// <summary>
    /// Row data of one ambient (room), tagged AMBIENT_ROW.
    /// </summary>
    public class AmbientRowModel : RowModel
    {
        public AmbientDataModel AmbientDataModel { get; set; }

        public AmbientRowModel() : base(RowCategory.AMBIENT_ROW)
        {
        }
    }
}
