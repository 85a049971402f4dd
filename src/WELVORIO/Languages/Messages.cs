using System.ComponentModel;

namespace WELVORIO.Languages
{
    /// <summary>
    /// Message numbers the HR server translates (HR_TranslateMess); each Description is the English
    /// text shown until a translation arrives.
    /// </summary>
    public enum Messages
    {
        [Description("Something went wrong, please try again")]
        AppCrashException = 1,
        [Description("Please enter $1")]
        PleaseEnterData = 2,
        [Description("Please select $1")]
        PleaseSelect = 3,
        [Description("Reading data, please wait...")]
        ReadingDataPleaseWait = 4,
        [Description("Are you sure you want to log out?")]
        LogoutMessage = 5,
        [Description("Unable to connect to $1")]
        UnableToConnect = 6,
        [Description("Leave applied successfully")]
        LeaveApplySuccessfully = 7,
        [Description("The passwords do not match")]
        MismatchPassword = 8
    }
}
