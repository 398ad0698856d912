// Stand-in for the cloud backend: `dotnet run --project stubs/Cloud`.
namespace CloudStandIn {
    static class Program {
        static int Main (string[] args) => 0;
    }
}
