using ByMeLib.DataModel;

namespace Widgets.ByMeListWidget.ByMeRowWidget.AmbientRow
{
    /// <summary>
    /// Tap on an ambient row, naming the ambient.
    /// </summary>
    public class AmbientRowIconTapped : ByMeRowIconTapped
    {
        public AmbientDataModel AmbientDataModel { get; }

        public AmbientRowIconTapped(RowButton id, AmbientDataModel ambientDataModel) : base(id)
        {
            AmbientDataModel = ambientDataModel;
        }
    }
}
