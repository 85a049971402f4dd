/*
 * Holds the UsrCd, CoCd, LanCd and ErrMess context plus three filter strings, FilterCntryCd,
 * FilterPostCd and FilterTown, for one town lookup.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class GetTownRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }

        public string ErrMess { get; set; }

        public string FilterCntryCd { get; set; }

        public string FilterPostCd { get; set; }

        public string FilterTown { get; set; }
    }
}
