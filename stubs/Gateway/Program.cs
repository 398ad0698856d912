// Stand-in for the home gateway: `dotnet run --project stubs/Gateway -- <plant file>`.
namespace GatewayStandIn {
    static class Program {
        static int Main (string[] args) => 0;
    }
}
