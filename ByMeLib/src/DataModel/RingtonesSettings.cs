using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// The ringtone and ring timeout chosen for one kind of call (SettingKey).
    /// </summary>
    [Preserve(AllMembers = true)]
    public class RingtonesSettings : RealmObject
    {
        public enum SoundsSettings
        {
            Call,
            Intercom,
            AnalogFrontDoorIntercom,
            AnalogMainStation
        }

        public enum RingtoneAssociation
        {
            Targa,
            Intercom,
            Fuoriporta,
            Centralino
        }

        [PrimaryKey]
        public int SettingKey { get; set; }

        public string CallRingtonesPath { get; set; }

        public int TimeoutSec { get; set; }
    }
}
