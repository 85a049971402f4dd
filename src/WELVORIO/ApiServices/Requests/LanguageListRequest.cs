/*
 * Carries UsrCd, CoCd and LanCd for one language list row.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class LanguageListRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }
    }
}
