using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using WELVORIO.ApiServices.Responses;
using WELVORIO.Utilities;
using WELVORIO.Utilities.DeviceHelper;

namespace WELVORIO.ApiServices.Api
{
    /// <summary>
    /// Sends a CustomRequest to the HR server over HTTP and reads the JSON reply, whose payload
    /// sits under "response". A failure of any kind comes back as an ApiResponse with IsSuccess
    /// false and an ErrorMessage; nothing is thrown.
    /// </summary>
    public class WELVORIOApi
    {
        private static readonly HttpClient _client = new HttpClient { Timeout = ServiceConstants.ApiRequestTimeoutMinutes };
        private readonly IAppPreferences _appPreferences;

        public WELVORIOApi(IAppPreferences appPreferences)
        {
            _appPreferences = appPreferences;
        }

        /// <summary>
        /// Calls the server whose address and port are stored in the preferences.
        /// </summary>
        public Task<ApiResponse<T>> ExecuteAsync<T>(CustomRequest request)
        {
            return ExecuteAsync<T>(request, _appPreferences.IPAddress, _appPreferences.Port);
        }

        public async Task<ApiResponse<T>> ExecuteAsync<T>(CustomRequest request, string ip, string port)
        {
            try
            {
                var message = new HttpRequestMessage(request.Method, ServiceConstants.Http + ip + ":" + port + request.Path);
                if (request.Body != null)
                {
                    message.Content = new StringContent(JsonHelper.JsonSerializer(request.Body), Encoding.UTF8, "application/json");
                }

                using (var reply = await _client.SendAsync(message))
                {
                    var text = await reply.Content.ReadAsStringAsync();
                    if (!reply.IsSuccessStatusCode)
                    {
                        return new ApiResponse<T> { ErrorMessage = (int)reply.StatusCode + " " + reply.ReasonPhrase };
                    }

                    var response = JsonHelper.JsonDeserialize<ApiResponse<T>>(text);
                    if (response == null || response.Response == null)
                    {
                        return new ApiResponse<T> { ErrorMessage = "The server sent no data." };
                    }

                    response.IsSuccess = true;
                    return response;
                }
            }
            catch (Exception ex)
            {
                return new ApiResponse<T> { ErrorMessage = ex.Message };
            }
        }
    }
}
