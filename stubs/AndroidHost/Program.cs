// Stand-in for Android starting the app: runs the app head MobileByMe.Droid until Ctrl+C, or for
// the number of seconds given as the first argument or in ANDROID_HOST_SECONDS. The user's input is
// read from stdin, one command a line (Commands.cs).
using System;
using System.Reflection;
using System.Threading;

namespace AndroidHost {
    static class Program {
        static int Main (string[] args)
        {
            var seconds = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable ("ANDROID_HOST_SECONDS");
            var host = Host.Launch (Assembly.Load ("MobileByMe.Droid"), Console.WriteLine);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; host.Stop (); };
            if (double.TryParse (seconds, out var s) && s > 0)
                host.StopAfter (TimeSpan.FromSeconds (s));
            new Thread (() => {
                string line;
                while ((line = Console.ReadLine ()) != null)
                    host.Run (line);
            }) { IsBackground = true, Name = "input" }.Start ();
            return host.Wait ();
        }
    }
}
