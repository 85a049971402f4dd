/*
 * Sets up MetroLog log file naming so each file name carries only the date, and an existing file
 * of that name is replaced.
 */
using MetroLog.Targets;

namespace WELVORIO.Logger
{
    public static class FileNamingParameter
    {
        public static void Set(FileNamingParameters fileNamingParameter)
        {
            fileNamingParameter.IncludeLevel = false;
            fileNamingParameter.CreationMode = FileCreationMode.ReplaceIfExisting;
            fileNamingParameter.IncludeSequence = false;
            fileNamingParameter.IncludeSession = false;
            fileNamingParameter.IncludeTimestamp = FileTimestampMode.Date;
        }
    }
}
