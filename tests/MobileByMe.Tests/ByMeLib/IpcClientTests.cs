using System;
using System.Threading.Tasks;
using ByMeLib.Connections;
using Comm.Common;
using Comm.IPConnector;
using Comm.Model;
using MobileByMe.Tests.Comm;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.ByMeLib
{
    /// <summary>
    /// The real IpcClient against a gateway stand-in on 127.0.0.1.
    /// </summary>
    [Collection("IPConnectorBroker")] // the broker is one instance: its event tests run one at a time
    public class IpcClientTests : IDisposable
    {
        public IpcClientTests()
        {
            TestGateway.EnsureFormsPlatform();
            Info.DeviceSerial = Mocks.DeviceSerial;
            DependencyService.Register<ICerts, WebSocketRoundTests.TestCerts>();
        }

        /// <summary>The app's own certificates are back for the tests after this one.</summary>
        public void Dispose() => DependencyService.Register<ICerts, AndroidLibrary.DependencyServices.CertsAndroid>();

        private static async Task<bool> Within(Func<bool> condition, int millis = 15000)
        {
            for (var waited = 0; !condition() && waited < millis; waited += 50)
                await Task.Delay(50);
            return condition();
        }

        [Fact]
        public async Task ConnectOpensASessionAndTakesItsToken()
        {
            var port = TestGateway.FreePort();
            var server = TestGateway.Start(port, TestGateway.SelfSigned(Utils.CaCertificate.Subject),
                request => (string)request["function"] == RequestTypes.RQ_SESSION ? TestGateway.SessionReply(request, "c2Vzc2lvbg==") : null);
            var client = new IpcClient(new Gateway { DeviceUUID = "gw-session", Model = "AG+", Address = "127.0.0.1", Port = port });
            try
            {
                client.IpcConnect();

                Assert.True(await Within(() => client.Token != null));
                Assert.Equal("c2Vzc2lvbg==", client.Token);
            }
            finally
            {
                client.Dispose();
                server.Stop();
            }
        }
    }
}
