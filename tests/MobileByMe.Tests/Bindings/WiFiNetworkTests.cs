using MelsaRel.Provisioning;
using Xunit;

namespace MobileByMe.Tests.Bindings {
    public class WiFiNetworkTests {
        [Theory]
        [InlineData (-49, WiFiSecurity.OPEN, RssiLevel.Max, "SS_list_W3")]
        [InlineData (-50, WiFiSecurity.WPA2PSK, RssiLevel.High, "SS_list_W2P")]
        [InlineData (-67, WiFiSecurity.WEP, RssiLevel.Medium, "SS_list_W1P")]
        [InlineData (-68, WiFiSecurity.OPEN, RssiLevel.Low, "SS_list_W0")]
        public void SignalLevelPicksTheListImage (int rssi, WiFiSecurity security, RssiLevel level, string image) {
            var network = new WiFiNetwork { Rssi = rssi, Security = security };
            Assert.Equal (level, network.RssiLevel);
            Assert.Equal (image, network.Image);
        }
    }
}
