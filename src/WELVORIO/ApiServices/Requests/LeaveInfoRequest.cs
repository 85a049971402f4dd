/*
 * Holds UsrCd, CoCd, LanCd and ErrMess plus an integer FilterYear, which stays 0 when it is not
 * set.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class LeaveInfoRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }

        public string ErrMess { get; set; }

        public int FilterYear { get; set; }
    }
}
