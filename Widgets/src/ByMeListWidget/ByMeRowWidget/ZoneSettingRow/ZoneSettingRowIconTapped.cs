namespace Widgets.ByMeListWidget.ByMeRowWidget.ZoneSettingRow
{
    /// <summary>
    /// Tap on a zone setting row's button, naming the zone by its id.
    /// </summary>
    public class ZoneSettingRowIconTapped : ByMeRowIconTapped
    {
        public int ZoneIdsf { get; }

        public ZoneSettingRowIconTapped(RowButton id, int zoneIdsf) : base(id)
        {
            ZoneIdsf = zoneIdsf;
        }
    }
}
