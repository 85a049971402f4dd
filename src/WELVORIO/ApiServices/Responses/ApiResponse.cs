/*
 * Generic result envelope: Response binds to the JSON key response, while ErrorMessage and
 * IsSuccess bind by their own names.
 */
using Newtonsoft.Json;

namespace WELVORIO.ApiServices.Responses
{
    public class ApiResponse<T> 
    {
        [JsonProperty("response")]
        public T Response { get; set; }

        public string ErrorMessage { get; set; }

        public bool IsSuccess { get; set; }
    }
}
