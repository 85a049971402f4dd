/*
 * Holds UsrCd, CoCd, LanCd and ErrMess with a SetSuccesYN flag, which defaults to false.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class SetUserNewsRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }

        public string ErrMess { get; set; }

        public bool SetSuccesYN { get; set; }
    }
}
