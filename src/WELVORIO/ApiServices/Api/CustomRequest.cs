using System.Net.Http;

namespace WELVORIO.ApiServices.Api
{
    /// <summary>
    /// One call to the HR server: a server-relative path, the HTTP method and an optional body
    /// that is sent as JSON.
    /// </summary>
    public class CustomRequest
    {
        public string Path { get; }
        public HttpMethod Method { get; }
        public object Body { get; private set; }

        public CustomRequest(string path, HttpMethod method)
        {
            Path = path;
            Method = method;
        }

        public void AddBody(object body)
        {
            Body = body;
        }
    }
}
