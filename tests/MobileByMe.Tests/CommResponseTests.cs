using Comm.IPConnector;
using Comm.IPConnector.Response;
using Newtonsoft.Json;
using Xunit;

namespace MobileByMe.Tests {
    public class CommResponseTests {
        [Fact]
        public void AttachReplyWithErrorCodeIsAFailure () {
            var ok = JsonConvert.DeserializeObject<AttachResponse> ("{\"type\":\"response\",\"function\":\"" + RequestTypes.RQ_ATTACH + "\",\"error\":0,\"result\":[]}");
            var bad = JsonConvert.DeserializeObject<AttachResponse> ("{\"type\":\"response\",\"error\":12}");
            Assert.False (ok.IsError ());
            Assert.True (bad.IsError ());
            Assert.Equal (RequestTypes.RQ_ATTACH, bad.Function);
        }
    }
}
