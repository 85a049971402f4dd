/*
 * Holds fixed settings for reaching the HR backend: a one-minute request timeout, a URL scheme
 * prefix and the server-relative path of every REST operation. All members are static or const, so
 * callers read them without an instance, and the class is internal to its assembly. Every path
 * starts with a slash and spells out the full service prefix rather than being built from Base, so
 * moving the service root means editing each path string.
 */
using System;
using WELVORIO.ApiServices;

namespace WELVORIO.ApiServices
{
    internal class ServiceConstants
    {
        /// <summary>
        /// Built from the const TimeoutMinutes below. A const is a compile-time value, so declaring
        /// it later does not matter, and this yields exactly one minute.
        /// </summary>
        public static readonly TimeSpan ApiRequestTimeoutMinutes = TimeSpan.FromMinutes(TimeoutMinutes);
        /// <summary>
        /// This is the only mutable member; it starts as null, and nothing in this class assigns
        /// it.
        /// </summary>
        public static string CheckAPICurrent = null;
        public const double TimeoutMinutes = 1;

        /// <summary>
        /// Holds only the scheme and its separator with no host, while the paths below start at the
        /// server root.
        /// </summary>
        public const string Http = "http://";

        public const string Base = "/QuavovikMobileHR/rest/QuavovikMobileHRService/";

        //Service Status
        public const string CheckApi = @"/QuavovikMobileHR/rest/_oeping";
        /// <summary>
        /// Unlike CheckApi, this ping path sits under the service prefix held in Base.
        /// </summary>
        public const string CheckApi2 = "/QuavovikMobileHR/rest/QuavovikMobileHRService/_oeping";

        //User Authentication
        public const string UserLogin = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserLogin";
        public const string ForgotPassword = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_ForgotPassword";
        public const string ChangePassword = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserChangePassword";

        //Translations
        public const string TranslateWords = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_TranslateWord";
        public const string TranslateMessages = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_TranslateMess";
        public const string GetLanguages = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_SessionLanguagesGet";
        
        //MY Personal
        public const string GetProfile = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserDataGet";
        public const string SetProfile = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserDataSet";
        
        public const string GetUserLeaves = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserLeavesGet";
        public const string GetLeaveDetail = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserLeaveDeailGet";
        public const string GetLeaveAttachment = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserLeaveDeailAttachContentGet";

        public const string GetCountries = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_CountriesGet";
        public const string GetTowns = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_TownsGet";

        public const string GetLeaveTypes = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_LeaveTypesGet";
        public const string GetUserNews = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserNewsGet";

        public const string LeaveDelete = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserLeaveDelete";
        public const string NewLeave = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserLeaveCreate";
        public const string GetLeaveOverview = @"/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserLeavesOverviewGet";
        public const string SystemDataGet = "/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_SystemDataGet";
        public const string SetUserNews = "/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserNewsSet";
        public const string DeleteNews = "/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserNewsDelete";
        public const string SendToken = "/QuavovikMobileHR/rest/QuavovikMobileHRService/HR_UserDeviceSet";
    }
}
