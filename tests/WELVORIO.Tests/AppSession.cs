/*
 * Test helper: the app started the way the launcher starts it, on the Android stand-in device,
 * against a fresh HR server stand-in on a free loopback port. The device, the kernel and the log
 * are one per process, as on a phone, so tests run one at a time and share one data folder whose
 * settings each session clears.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using AndroidHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELVORIO.Tests
{
    public sealed class AppSession : IDisposable
    {
        public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "welvorio-tests-" + Guid.NewGuid().ToString("N"));

        public HRServer.Server Server { get; }
        public string Port { get; }
        public Device Device { get; private set; }

        /// <summary>
        /// What the start printed.
        /// </summary>
        public string Output { get; private set; }

        public AppSession()
        {
            Port = FreePort().ToString();
            Server = HRServer.Server.Start("http://127.0.0.1:" + Port);
            var prefs = Path.Combine(DataDir, "shared_prefs");
            if (Directory.Exists(prefs))
            {
                Directory.Delete(prefs, true);
            }
            Restart();
        }

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Closes the app and starts it again on the same device.
        /// </summary>
        public void Restart()
        {
            Device?.Stop();
            Device = Launcher.Program.Start(DataDir, out var output);
            Output = output;
        }

        /// <summary>
        /// Runs console commands in order and returns all they printed.
        /// </summary>
        public string Run(params string[] commands)
        {
            return string.Concat(commands.Select(c => Device.Execute(c)));
        }

        /// <summary>
        /// Server setup and login as anna, from a first start to Home.
        /// </summary>
        public string LogIn()
        {
            return Run("type ipAddress 127.0.0.1", "type port " + Port, "tap connectServices",
                "type loginUsername anna", "type loginPassword Welcome1", "tap login");
        }

        public void Dispose()
        {
            Device.Stop();
            Server.Dispose();
        }
    }
}
