using System.Collections.Generic;
using Comm.Model;
using Xunit;
using Zeroconf;

namespace MobileByMe.Tests.Comm
{
    /// <summary>
    /// A gateway announced on the local network becomes the Gateway the app connects to.
    /// </summary>
    public class GatewayDiscoveryTests
    {
        private const string ServiceName = "_melveto-devctrl._tcp.local.";

        private class Service : IService
        {
            public string Name { get; set; }
            public int Port { get; set; }
            public IReadOnlyList<IReadOnlyDictionary<string, string>> Properties { get; set; }
        }

        private class Host : IZeroconfHost
        {
            public string DisplayName { get; set; }
            public string Id { get; set; }
            public string IPAddress { get; set; }
            public IReadOnlyDictionary<string, IService> Services { get; set; }
        }

        private static Host Announce(Dictionary<string, string> txt, string service = ServiceName) => new Host
        {
            DisplayName = "Casa",
            Id = "192.0.2.7",
            IPAddress = "192.0.2.7",
            Services = new Dictionary<string, IService>
            {
                [service] = new Service
                {
                    Name = "gw-k4194",
                    Port = 8443,
                    Properties = txt == null ? new List<IReadOnlyDictionary<string, string>>() : new List<IReadOnlyDictionary<string, string>> { txt }
                }
            }
        };

        [Fact]
        public void AnnouncedGatewayIsReadFromItsTextRecord()
        {
            var gateway = Gateway.Parse(Announce(new Dictionary<string, string>
            {
                ["model"] = "AG+", ["deviceuid"] = "k4194", ["plantname"] = "Casa al lago", ["plantuid"] = "p1"
            }), ServiceName);

            Assert.Equal("k4194", gateway.DeviceUUID);
            Assert.Equal("AG+", gateway.Model);
            Assert.Equal("Casa al lago", gateway.PlantName);
            Assert.Equal("192.0.2.7", gateway.Address);
            Assert.Equal(8443, gateway.Port);
            Assert.Equal(string.Empty, gateway.MAC);
            // No communication mode announced means the websocket mode.
            Assert.Equal(4, gateway.CommunicationMode);
            Assert.Equal("wss://192.0.2.7:8443/ws", gateway.WssEndpoint);
            Assert.Equal(Gateway.GatewayTypes.Domotica, Gateway.ParseGatewayType("ag+"));
        }

        [Fact]
        public void AModelNamedAfterAGatewayTypeParsesAsThatType()
        {
            Assert.Equal(Gateway.GatewayTypes.HUB, Gateway.ParseGatewayType("HUB"));
            Assert.Equal(Gateway.GatewayTypes.Knx, Gateway.ParseGatewayType("KNX"));
            Assert.Equal(Gateway.GatewayTypes.Philips, Gateway.ParseGatewayType("Philips"));
            Assert.Equal(Gateway.GatewayTypes.NoTypeOfGateway, Gateway.ParseGatewayType("Toaster"));
        }

        [Fact]
        public void UnreadableAnnouncementsGiveNoGateway()
        {
            Assert.Equal(0, Gateway.Parse(Announce(new Dictionary<string, string> { ["communicationmode"] = "tcp" }), ServiceName).CommunicationMode);
            Assert.Null(Gateway.Parse(Announce(null), ServiceName));
            Assert.Null(Gateway.Parse(Announce(new Dictionary<string, string> { ["model"] = "AG" }, "_other._tcp.local."), ServiceName));
        }
    }
}
