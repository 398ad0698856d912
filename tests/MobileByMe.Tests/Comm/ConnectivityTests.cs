using System.Net;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Comm.Connectivity;
using Xunit;

namespace MobileByMe.Tests.Comm
{
    /// <summary>
    /// The reachability check the connection setup asks before going through the cloud.
    /// </summary>
    public class ConnectivityTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public async Task ServerIsReachableOnlyWhenItAnswersWithSuccess()
        {
            var port = FreePort();
            using var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            var answers = Task.Run(async () =>
            {
                foreach (var status in new[] { 200, 503 })
                {
                    var context = await server.GetContextAsync();
                    Assert.Equal("HEAD", context.Request.HttpMethod);
                    context.Response.StatusCode = status;
                    context.Response.Close();
                }
            });

            Assert.True(await ConnectivityMonitor.CheckServerIsReachable($"http://127.0.0.1:{port}/"));
            Assert.False(await ConnectivityMonitor.CheckServerIsReachable($"http://127.0.0.1:{port}/"));
            await answers;
            server.Stop();

            // Nobody listening: an error, reported as unreachable rather than thrown.
            Assert.False(await ConnectivityMonitor.CheckServerIsReachable($"http://127.0.0.1:{FreePort()}/"));
        }
    }
}
