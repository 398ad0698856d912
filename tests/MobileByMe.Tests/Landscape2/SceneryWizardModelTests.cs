using System.Linq;
using ByMeLib.DataModel;
using Widgets.CommonLandscapeView.SceneryWizardLandscape;
using Widgets.IconWidget.ViewModels;
using Xunit;

namespace MobileByMe.Tests.Landscape2
{
    public class SceneryWizardModelTests
    {
        private static SystemFunctionDataViewModel Function(int idsf, string sftype) =>
            new SystemFunctionDataViewModel(new SystemFunctionData { Uid = $"land2-wizard-{idsf}", Idsf = idsf, Sftype = sftype, Name = $"f{idsf}" });

        [Fact]
        public void ASceneryIsSentWithEachChosenFunctionOnceAndItsKeysWithoutRepeats()
        {
            var model = new SceneryWizardModel(null);
            model.SelectedLights.Add(Function(11, "SF_Light"));
            model.SelectedShutters.Add(Function(12, "SF_Shutter"));
            model.SelectedShutters.Add(Function(11, "SF_Light"));

            Assert.Equal(new[] { 11, 12 }, model.GetSfIds());

            model.SetPhysicActivator(5, "SFE_Cmd_UpKey_ActiveScene", true);
            model.SetPhysicActivator(5, "SFE_Cmd_DownKey_ActiveScene", true);
            model.SetPhysicActivator(5, "SFE_Cmd_UpKey_ActiveScene", true);
            model.SetPhysicActivator(5, "SFE_Cmd_UpKey_ActiveScene", false);
            var key = Assert.Single(model.GetAllActivators());
            Assert.Equal("SFE_Cmd_DownKey_ActiveScene", key.Sfetype);
            Assert.Equal("Execute", key.Value);
            Assert.True(model.CanGoAhead);

            // "No key" (id 0) drops every key chosen before.
            model.SetPhysicActivator(0, string.Empty, true);
            Assert.Empty(model.GetAllActivators());
        }

        [Fact]
        public void ByAlarmAreasNoneAndAllStandAloneAndAllMeansEveryAreaForEachEvent()
        {
            var model = new SceneryWizardModel(null);
            model.SetSaiArea(3, true);
            model.SetSaiArea(4, true);
            model.SetSaiEvent("SFE_Cmd_Armed_ActiveScene", true);

            // Picking "all" replaces the single areas and the events chosen for them.
            model.SetSaiArea(1, true);
            Assert.Equal(new[] { 1 }, model.SelectedSaiAreas);
            Assert.Empty(model.SelectedSaiEvents);
            Assert.True(model.CanGoAhead);

            model.SetSaiEvent("SFE_Cmd_Armed_ActiveScene", true);
            model.SetSaiEvent("SFE_Cmd_Disarmed_ActiveScene", true);
            model.BuildSaiActivators(new[] { 3, 4, 7 });
            Assert.Equal(6, model.Scenario.SelectedSaiActivators.Count);
            Assert.Equal(new[] { 3, 4, 7 }, model.Scenario.SelectedSaiActivators.Select(a => a.Idsf).Distinct());

            // A single area after "all" drops "all".
            model.SetSaiArea(4, true);
            Assert.Equal(new[] { 4 }, model.SelectedSaiAreas);
        }
    }
}
