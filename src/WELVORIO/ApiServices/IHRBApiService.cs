/*
 * Declares the calls the app's views make to the HR server. Each one except CheckApi answers with
 * an ApiResponse whose IsSuccess and ErrorMessage the views check before reading Response.
 * CheckApi gives a plain bool and takes the address and port to try, so a server can be tested
 * before it is stored.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WELVORIO.ApiServices.Requests;
using WELVORIO.ApiServices.Resources;
using WELVORIO.ApiServices.Responses;

namespace WELVORIO.ApiServices
{
    /// <summary>
    /// The HR server's operations as the app calls them.
    /// </summary>
    public interface IHRBApiService
    {
        Task<ApiResponse<LogonUserResource>> Login(string username, string password);
        Task<bool> CheckApi(string ip, string port);
        Task<ApiResponse<ForgotResource>> ForgotPassword(string username);
        Task<ApiResponse<List<TranslateWordResource>>> TranslateWords();
        Task<ApiResponse<List<TranslateMessResource>>> TranslateMessages();
        Task<ApiResponse<List<LanguageListResource>>> GetLanguages();
        Task<ApiResponse<ChangePasswordResource>> ChangePassword(string newPassword);
        Task<ApiResponse<GetProfileResource>> GetProfile();
        Task<ApiResponse<SetProfileResource>> SetProfile(SetProfileRequest profileData);
        Task<ApiResponse<List<GetUserLeavesResource>>> GetUserLeaves(int filterYear);
        Task<ApiResponse<List<LeaveAttachmentResource>>> GetAttachments(int recordId);
        Task<ApiResponse<List<CountryResource>>> GetCountries();
        /// <summary>
        /// SelectTownView passes null for townName and matches names itself.
        /// </summary>
        Task<ApiResponse<List<TownResource>>> GetTowns(string countryCode, string postCode, string townName);
        Task<ApiResponse<List<GetLeaveTypeResource>>> GetLeaveTypes();
        Task<ApiResponse<List<UserNewsResource>>> GetUserNews();
        Task<ApiResponse<LeaveDeleteResource>> LeaveDelete(int recordId);
        /// <summary>
        /// The attachments travel in the same call as the leave, each as a file name and base64
        /// content.
        /// </summary>
        Task<ApiResponse<NewLeaveResource>> NewLeave(NewLeaveRequest newLeave, List<LeaveAttachmentRequest> attachments);
        Task<ApiResponse<List<LeaveInfoResource>>> GetLeaveOverview(int filterYear);
        /// <summary>
        /// The login screen saves the base64 FileContent of this answer as its logo.
        /// </summary>
        Task<ApiResponse<SystemDataResource>> GetSystemDataGet();
        Task<ApiResponse<bool>> SetNewsAsRead(int newsId, bool readStatus);
        Task<ApiResponse<bool>> DeleteNews(int newsId);
        /// <summary>
        /// Sent after sign-in when a push token is already stored, together with the device's
        /// identity.
        /// </summary>
        Task<ApiResponse<bool>> SendToken(string deviceId, string firebaseToken);
    }
}
