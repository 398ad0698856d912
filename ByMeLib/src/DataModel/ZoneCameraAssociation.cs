using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// An alarm zone linked to the camera that films it, in a plant.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ZoneCameraAssociation : RealmObject
    {
        public int ZoneIdsf { get; set; }

        public int CameraIdsf { get; set; }

        public string PlantUid { get; set; }
    }
}
