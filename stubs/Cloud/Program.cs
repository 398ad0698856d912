// Stand-in for the cloud backend (a sign-in and relay service, not rebuilt here): the console
// program `dotnet run --project stubs/Cloud -- <user> <password>`. It serves CloudStandIn.Cloud on the
// BYME_CLOUD_SERVER host:port the app uses and reads commands on stdin: `log on`, `log off` (the
// cloud log config sent to the devices seen on the broker), `revoke` (the user's refresh tokens are
// refused from then on), `quit`.
using System;
using System.IO;

namespace CloudStandIn {
    public static class Program {
        static int Main (string[] args)
        {
            if (args.Length < 2) {
                Console.Error.WriteLine ("usage: dotnet run --project stubs/Cloud -- <user> <password>");
                return 2;
            }
            var data = Environment.GetEnvironmentVariable ("CLOUD_DATA") ?? Path.Combine (Path.GetTempPath (), "cloud");
            var tokenSeconds = int.TryParse (Environment.GetEnvironmentVariable ("CLOUD_TOKEN_SECONDS"), out var s) ? s : 3600;
            using var cloud = Cloud.Start (Environment.GetEnvironmentVariable ("BYME_CLOUD_SERVER") ?? "localhost:18400", args[0], args[1], data,
                Environment.GetEnvironmentVariable ("CLOUD_GATEWAY_URL"), Environment.GetEnvironmentVariable ("CLOUD_CA_DIR"), TimeSpan.FromSeconds (tokenSeconds),
                Environment.GetEnvironmentVariable ("CLOUD_REPO") ?? Path.Combine (AppContext.BaseDirectory, "repo"));
            Console.WriteLine ($"cloud on {cloud.Url} for {args[0]}; CA in {cloud.CaPath}");
            var account = Cloud.LeaveAccount (Environment.GetEnvironmentVariable ("ANDROID_DATA"), cloud.SignIn ());
            if (account != null)
                Console.WriteLine ($"signed in: oauth2_account written to {account}");
            // Commands are read beside the server, which serves until quit, Ctrl+C or the end of the process.
            new System.Threading.Thread (() => {
                string line;
                while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
                    switch (line.Trim ()) {
                    case "log on": Console.WriteLine (cloud.SetCloudLog (true)); break;
                    case "log off": Console.WriteLine (cloud.SetCloudLog (false)); break;
                    case "revoke": Console.WriteLine ($"refresh tokens revoked: {cloud.Revoke ()}"); break;
                    case "": break;
                    default: Console.WriteLine ("commands: log on | log off | revoke | quit"); break;
                    }
                }
                if (line != null)
                    cloud.Stop ();
            }) { IsBackground = true }.Start ();
            cloud.Stopping.WaitHandle.WaitOne ();
            return 0;
        }
    }
}
