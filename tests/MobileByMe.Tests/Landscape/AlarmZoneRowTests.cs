using ByMeLib.DataModel;
using ByMeLib.Models.ByAlarm;
using Xunit;
using static ByMeLib.Constants;

namespace MobileByMe.Tests.Landscape
{
    public class AlarmZoneRowTests
    {
        private static SystemFunctionData Zone(string alarmInfo, string opened, string excluded)
        {
            var zone = new SystemFunctionData { Uid = "land1b-zone", Sftype = "SF_Zone", Sstype = "SS_Zone" };
            zone.States.Add(new StateSFData { Sfetype = "SFE_State_AlarmInfo", Value = alarmInfo });
            zone.States.Add(new StateSFData { Sfetype = "SFE_State_Opened", Value = opened });
            zone.States.Add(new StateSFData { Sfetype = "SFE_State_Excluded", Value = excluded });
            return zone;
        }

        [Fact]
        public void AZoneRowShowsAlarmOrMemoryAndWhetherTheZoneIsOpenedAndExcluded()
        {
            Assert.Equal(PersonalizeAlarmZoneStatus.Idle, Zone("Idle", "False", "False").GetPersonalizeZoneIconState());
            Assert.Equal(PersonalizeAlarmZoneStatus.IdleExcluded, Zone("Idle", "False", "True").GetPersonalizeZoneIconState());
            Assert.Equal(PersonalizeAlarmZoneStatus.MemoryOrAlarmOpened, Zone("Alarm", "True", "False").GetPersonalizeZoneIconState());
            Assert.Equal(PersonalizeAlarmZoneStatus.MemoryOrAlarmOpenedExcluded, Zone("Memory", "True", "True").GetPersonalizeZoneIconState());
        }
    }
}
