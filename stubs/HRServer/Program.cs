/* Entry of the stand-in for the company's HR server: serves on the --urls address until stopped. */
using System;
using System.Threading;

namespace HRServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var i = Array.IndexOf(args, "--urls");
            var url = i >= 0 && i + 1 < args.Length ? args[i + 1] : "http://127.0.0.1:5080";
            using (var server = Server.Start(url))
            {
                Console.WriteLine($"HR server listening on {server.Url}");
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.Wait();
            }
        }
    }
}
