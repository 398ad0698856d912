using Realms;

namespace ByMeLib.DataModel
{
    // Model for the internal call History
    public class CallHistoryItemModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Title { get; set; }
        public long Date { get; set; }
        /// <summary>
        /// Answered false marks a missed call; Incoming records the direction separately from that.
        /// </summary>
        public bool Answered { get; set; }
        public bool Read { get; set; }
        public bool Incoming { get; set; }
        public int CallStatus { get; set; }  //  CallStatus: Int -> enum CallStatus
        public string FromSipId { get; set; }
        public string MediaSipId { get; set; }
        // For compliance with backend, we need the PlantUid in the history too
        public string PlantUid { get; set; }
    }
}
