/*
 * Carries only UsrCd and CoCd for one profile lookup.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class GetProfileRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }
    }
}
