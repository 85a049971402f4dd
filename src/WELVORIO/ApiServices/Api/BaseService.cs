namespace WELVORIO.ApiServices.Api
{
    /// <summary>
    /// Base of the API services: holds the transport the calls go through.
    /// </summary>
    public abstract class BaseService
    {
        protected WELVORIOApi Api { get; }

        protected BaseService(WELVORIOApi api)
        {
            Api = api;
        }
    }
}
