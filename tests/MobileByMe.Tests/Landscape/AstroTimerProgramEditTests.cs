using ByMeLib.Database;
using ByMeLib.DataModel;
using Widgets.CommonLandscapeView.LogicPrograms;
using Widgets.CommonLandscapeView.LogicPrograms.Personalizza.AstroTimer;
using Xunit;

namespace MobileByMe.Tests.Landscape
{
    public class AstroTimerProgramEditTests
    {
        [Fact]
        public void ProgramLoadsFromItsAutomationAndAStopAsDurationIsBoundToOneDay()
        {
            var realm = ByMeRealmProvider.GetRealm();
            SystemFunctionData program = null, automation = null;
            realm.Write(() =>
            {
                program = new SystemFunctionData { Uid = "land2-astro", Idsf = 9801, Sftype = "SF_AstroTimerLogicProgram", Name = "Garden lights" };
                program.States.Add(new StateSFData { Uid = "land2-astro-id", Idsf = 9801, Sfetype = "SFE_State_ProgramId", Value = "77" });
                realm.Add(program);
                automation = new SystemFunctionData { Uid = "land2-astro-automation", Idsf = 9802, Sftype = "SF_Automation", Sstype = "SS_Automation_TimerAstronomic" };
                automation.States.Add(new StateSFData { Uid = "land2-astro-automation-id", Idsf = 9802, Sfetype = "SFE_State_ProgramId", Value = "77" });
                automation.States.Add(new StateSFData
                {
                    Uid = "land2-astro-automation-settings", Idsf = 9802, Sfetype = "SFE_State_AstronomicProgramSettings",
                    Value = "{\"start_point\":\"Sunset\",\"start_offset\":\"-30\",\"stop_point\":\"Dawn\",\"stop_offset\":\"-45\",\"duration_value\":\"0\"}"
                });
                realm.Add(automation);
            });

            try
            {
                Check();
            }
            finally
            {
                // The store is shared with the tests after this one (and this program has no subtype).
                realm.Write(() => { realm.Remove(program); realm.Remove(automation); });
            }
        }

        /// <summary>The start/stop key of a program no longer stored (removed while its page is open) is ignored.</summary>
        [Fact]
        public void TheStartStopKeyOfAProgramNoLongerStoredIsIgnored()
        {
            var vm = new StartStopAstroTimerProgramPageViewModel("land2-astro-removed");
            Assert.Null(Record.Exception(() => vm.SendChangeStatusCommand(global::ByMeLib.Constants.ItemsState.NotActive)));
        }

        private static void Check()
        {
            var vm = new AstroTimerLogicProgramDetailsViewModel("land2-astro");
            Assert.Equal("Garden lights", vm.Title);
            Assert.Equal(AstroTimerPoint.Sunset, vm.StartOffsetType);
            Assert.Equal(-30, vm.StartOffset);
            Assert.Equal(-480, vm.EndOffsetMinValue);

            // A duration runs 1 to 1440 minutes: the negative stop offset becomes 1.
            vm.SetOffsetType(true, AstroTimerPoint.Duration);
            Assert.Equal(1, vm.EndOffset);
            vm.EndOffset = 2000;
            vm.SetOffsetType(true, AstroTimerPoint.Duration);
            Assert.Equal(1440, vm.EndOffset);

            // The start cannot be a duration: its type changes but its range stays the sunset one.
            vm.SetOffsetType(false, AstroTimerPoint.Duration);
            Assert.Equal(-480, vm.StartOffsetMinValue);
            Assert.Equal(-30, vm.StartOffset);
        }
    }
}
