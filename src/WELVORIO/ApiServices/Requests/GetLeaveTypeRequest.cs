/*
 * Holds UsrCd, CoCd, LanCd and ErrMess strings for one leave type lookup row.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class GetLeaveTypeRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }

        public string ErrMess { get; set; }
    }
}
