/*
 * The log's switches and its file: MetroLog set up by LogConfiguration writes through LogLayout
 * into the daily file of the log folder.
 */
using System;
using System.IO;
using MetroLog;
using WELVORIO.Logger;
using WELVORIO.Shared.Logger;
using WELVORIO.Utilities;
using Xunit;

namespace WELVORIO.Tests
{
    public class LogTests
    {
        private class TempPaths : IPathProvider
        {
            public string AppImageFolderPath { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            public string LogFolderPath => Path.Combine(AppImageFolderPath, "Logs");
        }

        [Fact]
        public void Switches_GateTheLevelsAndEntriesReachTheDailyFile()
        {
            var paths = new TempPaths();
            var appConfiguration = LogManagerFactory.DefaultConfiguration;
            new LogConfiguration(paths);
            var log = new Log();
            log.Initialize();

            log.Info("hidden info");
            log.Error("visible error", new InvalidOperationException("boom"));
            log.CanLogInfo = true;
            log.Info("shown info");
            log.CanLogError = false;
            log.Fatal("hidden fatal");
            // The app's own log configuration is one per process: the other tests keep it.
            LogManagerFactory.DefaultConfiguration = appConfiguration;

            var text = File.ReadAllText(Path.Combine(paths.LogFolderPath, "Log - " + DateTime.Now.ToString("yyyyMMdd") + ".log"));
            Assert.DoesNotContain("hidden", text);
            Assert.Contains("LogLevel: Error", text);
            Assert.Contains("Message: visible error", text);
            Assert.Contains("Exception Message: boom", text);
            Assert.Contains("|| Message: Version 1: shown info", text);
        }
    }
}
