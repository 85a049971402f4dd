/*
 * Stand-in for MetroLog's file target: writes each entry, formatted by the given layout, to a
 * file in the given folder named "Log" plus the entry's date (when IncludeTimestamp is Date).
 * With ReplaceIfExisting a file left from an earlier run is replaced the first time it is used.
 */
using System.Collections.Generic;
using System.IO;
using MetroLog.Layouts;

namespace MetroLog.Targets
{
    public class FileTarget : Target
    {
        private readonly string _folder;
        private readonly Layout _layout;
        private readonly HashSet<string> _opened = new HashSet<string>();

        public FileNamingParameters FileNamingParameters { get; } = new FileNamingParameters();

        public FileTarget(string folder, Layout layout)
        {
            _folder = folder;
            _layout = layout;
        }

        public override void Write(LogWriteContext context, LogEventInfo info)
        {
            var name = "Log";
            if (FileNamingParameters.IncludeTimestamp == FileTimestampMode.Date)
            {
                name += " - " + info.TimeStamp.ToString("yyyyMMdd");
            }
            if (FileNamingParameters.IncludeLevel)
            {
                name += " - " + info.Level;
            }

            var path = Path.Combine(_folder, name + ".log");
            lock (_opened)
            {
                Directory.CreateDirectory(_folder);
                if (_opened.Add(path) && FileNamingParameters.CreationMode == FileCreationMode.ReplaceIfExisting)
                {
                    File.Delete(path);
                }
                File.AppendAllText(path, _layout.GetFormattedString(context, info) + System.Environment.NewLine);
            }
        }
    }
}
