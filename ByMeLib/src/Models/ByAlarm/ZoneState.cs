/*
 * Holds the status flags of one zone plus its alarm state as text; no JSON mapping or parsing is
 * attached.
 */
namespace ByMeLib.Models.ByAlarm
{
    public class ZoneState
    {
        public bool IsExcluded { get; set; }

        public bool IsOpened { get; set; }

        public bool IsActive { get; set; }

        public string AlarmState { get; set; }

        public bool IsTamper { get; set; }

        public bool IsMasked { get; set; }

        public bool IsTimed { get; set; }

        public bool IsInMemory { get; set; }
    }
}
