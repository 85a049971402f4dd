/*
 * Carries UsrCd, PassWord and LanCd for one login row.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class LoginRequest
    {
        public string UsrCd { get; set; }

        public string PassWord { get; set; }

        public string LanCd { get; set; }
    }
}
