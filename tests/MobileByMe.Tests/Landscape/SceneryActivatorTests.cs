using System.Collections.Generic;
using System.Linq;
using Comm.IPConnector.RequestArgs;
using ByMeLib.Resx;
using Widgets.CommonLandscapeView.SceneryWizardLandscape;
using Widgets.CommonLandscapeView.SceneryWizardLandscape.Phases.ViewModel;
using Xunit;

namespace MobileByMe.Tests.Landscape
{
    public class SceneryActivatorTests
    {
        [Fact]
        public void ActivatorsRepeatOnlyWhenIdTypeAndValueAllMatch()
        {
            var activators = new List<ActivatorArgs>
            {
                new ActivatorArgs { Idsf = 5, Sfetype = "SFE_Cmd_UpKey_ActiveScene", Value = "Execute" },
                new ActivatorArgs { Idsf = 5, Sfetype = "SFE_Cmd_UpKey_ActiveScene", Value = "Execute" },
                new ActivatorArgs { Idsf = 5, Sfetype = "SFE_Cmd_DownKey_ActiveScene", Value = "Execute" },
                new ActivatorArgs { Idsf = 6, Sfetype = "SFE_Cmd_UpKey_ActiveScene", Value = "Execute" },
                new ActivatorArgs { Idsf = 6, Sfetype = null, Value = null },
                new ActivatorArgs { Idsf = 6, Sfetype = null, Value = null },
            };
            var comparer = new ActivatorArgsEqualityComparer();

            Assert.Equal(4, activators.Distinct(comparer).Count());
            Assert.False(comparer.Equals(activators[0], null));
        }

        [Fact]
        public void EntryphoneButtonsAreNamedByCommandAndMarkedWhenAnotherSceneryHasThem()
        {
            var start = new VideoentryphoneControlButton(3, "SFE_Cmd_CallStart_ActiveScene", VideoentryphoneButtonType.CallType, "Evening");
            var none = new VideoentryphoneControlButton(0, string.Empty, VideoentryphoneButtonType.NoButtonType);

            Assert.Equal(AppResources.VideoentryPhoneCommandScene_1, start.Name);
            Assert.True(start.AlreadyChecked);
            Assert.Equal(AppResources.NoWantPhysicButton, none.Name);
            Assert.False(none.AlreadyChecked);
        }
    }
}
