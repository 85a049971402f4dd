/*
 * Sets MetroLog up once it is resolved: every level goes to the daily log file in the device's
 * log folder, formatted by LogLayout and named as FileNamingParameter sets it.
 */
using MetroLog;
using MetroLog.Targets;
using WELVORIO.Logger;
using WELVORIO.Utilities;

namespace WELVORIO.Shared.Logger
{
    public class LogConfiguration
    {
        public LogConfiguration(IPathProvider pathProvider)
        {
            var target = new FileTarget(pathProvider.LogFolderPath, new LogLayout());
            FileNamingParameter.Set(target.FileNamingParameters);

            var configuration = new LoggingConfiguration();
            configuration.AddTarget(LogLevel.Trace, LogLevel.Fatal, target);
            LogManagerFactory.DefaultConfiguration = configuration;
        }
    }
}
