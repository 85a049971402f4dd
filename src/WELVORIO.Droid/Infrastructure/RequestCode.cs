/*
 * Request codes for permissions (100 and 101) and for activity results (1 to 10). Each value is
 * distinct, so a result callback can tell which request it answers.
 */
namespace WELVORIO.Droid.Infrastructure
{
    public class RequestCode
    {
        public const int StoragePermissionRequestCode = 100;
        public const int CameraPermissionRequestCode = 101;
        public const int DashboardRequestCode = 1;
        public const int ResultRequestCode = 2;
        public const int TakePictureRequestCode = 3;
        public const int SelectCountryRequestCode = 4;
        public const int SelectTownRequestCode = 5;
        public const int SelectLeaveTypeRequestCode = 6;
        public const int LeaveAppyRequestCode = 7;
        public const int SelectFileRequestCode = 8;
        public const int NewsDetailRequestCode = 9;
        public const int SelectLanguageRequestCode = 10;
    }
}
