/*
 * Carries UsrCd, CoCd and LanCd plus an integer FilterYear for one leave lookup.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class GetUserLeaveRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        /// <summary>
        /// If this is never set, it stays 0, the default for int.
        /// </summary>
        public int FilterYear { get; set; }

        public string LanCd { get; set; }
    }
}
