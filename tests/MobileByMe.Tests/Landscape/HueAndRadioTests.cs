using ByMeLib.Models.Audio;
using Widgets.CommonLandscapeView.Audio;
using Xunit;

namespace MobileByMe.Tests.Landscape
{
    public class HueAndRadioTests
    {
        [Fact]
        public void MemorisedStationNamesGoBackInMemoryOrderUnderTheRadiosKeys()
        {
            var names = EditMemorizedFrequencyPage.GetNames(FrequencyList.Parse("{\"freq1_name\":\"Rai\",\"freq3_name\":\"Jazz\"}"));
            Assert.Equal(new[] { "Rai", null, "Jazz", null, null, null, null, null }, names);

            names[1] = "News";
            var json = EditMemorizedFrequencyPage.ToFrequencyList(names).Serialize();
            Assert.Contains("\"freq2_name\":\"News\"", json);
            Assert.Contains("\"freq3_name\":\"Jazz\"", json);
        }
    }
}
