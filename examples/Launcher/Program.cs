/*
 * The host's part: what Android does when the app is launched. It makes the app's Application,
 * runs its OnCreate on the device stand-in, opens the main launcher activity and hands standard
 * input to the device's console. Usage: dotnet run --project examples/Launcher [-- --data DIR]
 */
using System;
using System.IO;
using Android.Runtime;
using AndroidHost;
using WELVORIO.Droid;

namespace Launcher
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var dataDir = args.Length > 1 && args[0] == "--data" ? args[1] : Path.Combine(AppContext.BaseDirectory, "device");
            var device = Start(dataDir, out var output);
            Console.Write(output);
            device.RunConsole(Console.In, Console.Out);
            device.Stop();
        }

        /// <summary>
        /// Starts the app on a device whose data lives in dataDir; output is what the start
        /// printed. The Application is made once per process, as on a device.
        /// </summary>
        public static Device Start(string dataDir, out string output)
        {
            var created = ApplicationStart.Current == null;
            var app = ApplicationStart.Current ?? new ApplicationStart(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            var device = Device.Start(app, null, dataDir);
            if (created)
            {
                app.OnCreate();
            }
            output = device.Open(typeof(SplashActivity));
            return device;
        }
    }
}
