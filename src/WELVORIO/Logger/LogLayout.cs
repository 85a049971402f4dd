/*
 * Formats each MetroLog entry as text: one line for Info, and a block that includes the level for
 * other levels. Exception details follow when an exception is attached.
 */
using WELVORIO.Utilities;
using MetroLog;
using MetroLog.Layouts;
using System.Text;

namespace WELVORIO.Logger
{
    public class LogLayout : Layout
    {
        public override string GetFormattedString(LogWriteContext context, LogEventInfo info)
        {

            // The null-coalescing fallback leaves the time empty if the conversion returns null.
            var logTime = info.TimeStamp.ToAppDateString(DateTimeFormat.DateTime) ?? "";
            var log = new StringBuilder(); ;
            if (info.Level == LogLevel.Info)
            {
                log.Append(@"Log Time: " + logTime + " || Message: " + info.Message);
            }
            else
            {
                log.AppendLine("QUAVOVIK mobile HR | Log Time: " + logTime);
                log.AppendLine(string.Format("LogLevel: {0}", info.Level));
                log.AppendLine("Message: " + info.Message);                
            }
            // An Info message has no trailing line break, so the first exception line follows it
            // on the same line.
            if (info.Exception != null)
            {
                log.AppendLine("Exception Message: " + info.Exception.Message);
                log.AppendLine("StackTrace: " + info.Exception.StackTrace);
                // A null inner exception prints as empty text.
                log.AppendLine(string.Format("{0}: {1}", "InnerException",info.Exception.InnerException));
                log.AppendLine("Exception JSON: " + JsonHelper.JsonSerializer(info.Exception));
            }

            return log.ToString();
        }
    }
}
