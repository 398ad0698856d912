using ByMeLib.Connections;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.Audio;
using Comm.Model;
using Widgets.CommonLandscapeView.Audio;
using Xunit;

namespace MobileByMe.Tests.Landscape1
{
    public class HueAndRadioTests
    {
        [Fact]
        public void HuePagesSendOnlyToTheLightsGatewayWhileItIsConnected()
        {
            var client = new IpcClient(new Gateway { DeviceUUID = "land1b-hue-gw", Model = "AG+", Address = "127.0.0.1" });
            ConnectionSetupService.Instance.ConnectedGateways.Add(client);
            try
            {
                Assert.Same(client, "land1b-hue-gw".GetConnectedDomoticGw());
                Assert.Null("land1b-other-gw".GetConnectedDomoticGw());
            }
            finally
            {
                ConnectionSetupService.Instance.ConnectedGateways.Remove(client);
            }
        }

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
