namespace Widgets.ByMeListWidget.ByMeRowWidget.SceneryRow
{
    /// <summary>
    /// Tap on a scenery row's button, naming the scenery by its id.
    /// </summary>
    public class SceneryRowIconTapped : ByMeRowIconTapped
    {
        public int IdSf { get; }

        public SceneryRowIconTapped(RowButton id, int idSf) : base(id)
        {
            IdSf = idSf;
        }
    }
}
