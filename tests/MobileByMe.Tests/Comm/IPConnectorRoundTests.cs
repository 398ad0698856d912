using System;
using System.Collections.Generic;
using System.Linq;
using Comm.Common;
using Comm.IPConnector;
using Comm.IPConnector.Exceptions;
using Comm.IPConnector.Request;
using Comm.IPConnector.Response;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MobileByMe.Tests.Comm
{
    /// <summary>
    /// Requests built by the code's own builder, serialized as sent, and the gateway's replies read
    /// back through the broker the connections hand every message to.
    /// </summary>
    [Collection("IPConnectorBroker")] // the broker is one instance: its event tests run one at a time
    public class IPConnectorRoundTests
    {
        private const string Gateway = "AA:BB:CC:DD:EE:FF";

        public IPConnectorRoundTests()
        {
            Info.DeviceSerial = Mocks.DeviceSerial;
        }

        [Fact]
        public void EachBuiltRequestTakesItsOwnMessageId()
        {
            var builder = new RequestBuilder();
            var first = builder.AmbientDiscovery(Gateway, "token");
            var second = builder.AmbientDiscovery(Gateway, "token");

            Assert.NotEqual(first.Msgid, second.Msgid);
            Assert.Equal(long.Parse(first.Msgid) + 1, long.Parse(second.Msgid));
        }

        [Fact]
        public void AttachReplyHandsOnTheTokenOnlyWhenItIsNoError()
        {
            var received = new List<OnResponseArgs>();
            IPConnectorBroker.IPConnectorBroker_OnAttachResponse handler = (s, e) => received.Add((OnResponseArgs)e);
            IPConnectorBroker.Instance.OnAttach += handler;
            try
            {
                IPConnectorBroker.Instance.HandleResponse(Gateway, Mocks.AttachResponse);
                IPConnectorBroker.Instance.HandleResponse(Gateway,
                    "{\"type\":\"response\",\"function\":\"attach\",\"msgid\":\"1\",\"error\":12,\"result\":[]}");
            }
            finally
            {
                IPConnectorBroker.Instance.OnAttach -= handler;
            }

            Assert.Equal(2, received.Count);
            Assert.Equal("WjJkRkZGRkY=", received[0].StoredToken);
            Assert.Equal("Casa al lago", ((AttachResponse)received[0].Response).Result[0].PlantName);
            Assert.True(received[1].Response.IsError());
            Assert.Null(received[1].StoredToken);
        }

        [Fact]
        public void GatewayChangeStatusRequestIsDispatchedAndAnsweredWithItsMsgId()
        {
            const string changeStatus = "{\"type\":\"request\",\"function\":\"changestatus\",\"source\":\"AA:BB:CC:DD:EE:FF\"," +
                "\"target\":\"k4194\",\"token\":\"WjJkRkZGRkY=\",\"msgid\":\"77\",\"args\":[{\"idsf\":135,\"elements\":" +
                "[{\"sfetype\":\"SFE_State_OnOff\",\"value\":\"On\"}]}],\"params\":[{\"requiredresp\":true}]}";
            var received = new List<OnGatewayRequestArgs>();
            IPConnectorBroker.IPConnectorBroker_OnChangeStatusRequest handler = (s, e) => received.Add((OnGatewayRequestArgs)e);
            IPConnectorBroker.Instance.OnChangeStatus += handler;
            try
            {
                IPConnectorBroker.Instance.HandleResponse(Gateway, changeStatus);
            }
            finally
            {
                IPConnectorBroker.Instance.OnChangeStatus -= handler;
            }

            var request = Assert.IsType<ChangeStatusGatewayRequest>(Assert.Single(received).Request);
            Assert.Equal(135, request.Args[0].Idsf);
            Assert.Equal("On", request.Args[0].Elements[0].Value);
            Assert.True(request.Params[0].Requiredresp);

            var answer = JObject.Parse(JsonKungFoo.SerializeResponse(
                new RequestBuilder().ChangeStatusResponse(request.Source, request.Token, 0, request.Msgid)));
            Assert.Equal("response", (string)answer["type"]);
            Assert.Equal("changestatus", (string)answer["function"]);
            Assert.Equal("77", (string)answer["msgid"]);
            Assert.Equal(Mocks.DeviceSerial, (string)answer["source"]);
        }

        [Fact]
        public void MalformedOrUnknownRepliesAreDropped()
        {
            Assert.Null(JsonKungFoo.ParseResponse("{\"type\":\"response\",\"function\":\"session\",\"result\":[{"));
            Assert.Null(JsonKungFoo.ParseResponse("{\"type\":\"response\",\"function\":\"nosuchfunction\",\"error\":0}"));

            var received = 0;
            IPConnectorBroker.IPConnectorBroker_OnSessionResponse handler = (s, e) => received++;
            IPConnectorBroker.Instance.OnSession += handler;
            try
            {
                IPConnectorBroker.Instance.HandleResponse(Gateway, "{\"type\":\"response\",\"function\":\"session\",\"result\":[{");
            }
            finally
            {
                IPConnectorBroker.Instance.OnSession -= handler;
            }
            Assert.Equal(0, received);
        }

        [Fact]
        public void RequestsWithoutATokenAreRefusedButLogInIsBuilt()
        {
            var builder = new RequestBuilder();

            Assert.Throws<IPConnectorRequestInvalidTokenException>(() => builder.AmbientDiscovery(Gateway, null));
            // Log-in is built before any token exists.
            var attach = RequestBuilder.Attach(Gateway, "user", "uid", "pw", "tag", "it");
            Assert.Equal("user", attach.Args[0].Credential.Username);
        }

        [Fact]
        public void SfDiscoverySendsAmbientIdsOnlyForPlantCategories()
        {
            var builder = new RequestBuilder();
            var plant = IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_PLANT];
            var bigData = IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_BIG_DATA];

            var plantRequest = JObject.Parse(JsonKungFoo.SerializeRequest(builder.SfDiscovery(Gateway, "t", new List<int> { 1, 3 }, plant)));
            var bigDataRequest = JObject.Parse(JsonKungFoo.SerializeRequest(builder.SfDiscovery(Gateway, "t", null, bigData)));

            Assert.Equal(new[] { 1, 3 }, plantRequest["params"][0]["idambient"].Select(t => (int)t));
            Assert.Equal("Plant", (string)plantRequest["args"][0]["sfcategory"]);
            Assert.Empty(bigDataRequest["params"]);
        }
    }
}
