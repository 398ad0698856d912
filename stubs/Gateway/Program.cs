// Stand-in for the home gateway: `dotnet run --project stubs/Gateway -- <plant file>` (default: the
// plant.json beside it), on the port GATEWAY_PORT names (default 30931). Lines on stdin stand for
// what happens at the plant itself:
//   set <idsf> <sfetype> <value>   an element changes (pushed to the attached clients as changestatus)
//   expire <reason> <seconds>      the gateway ends its clients' attach
using System;
using System.IO;
using System.Threading;

namespace GatewayStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            var plantFile = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "plant.json");
            var port = int.TryParse(Environment.GetEnvironmentVariable("GATEWAY_PORT"), out var p) ? p : 30931;
            using var gateway = GatewayServer.FromFile(plantFile, port);
            gateway.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 4 && words[0] == "set" && int.TryParse(words[1], out var idsf))
                    Console.WriteLine(gateway.Set(idsf, words[2], words[3]) ? $"sf {idsf}: {words[2]} = {words[3]}" : $"sf {idsf} has no {words[2]}");
                else if (words.Length == 3 && words[0] == "expire" && int.TryParse(words[1], out var reason) && int.TryParse(words[2], out var seconds))
                    gateway.Expire(reason, seconds);
                else if (words.Length > 0)
                    Console.WriteLine("commands: set <idsf> <sfetype> <value> | expire <reason> <seconds>");
            }
            // No more input (e.g. started in the background): serve until stopped.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
