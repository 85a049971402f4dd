/*
 * Carries UsrCd, CoCd, LanCd and a RecordId for one delete, alongside ErrMess and DeleteSuccesYN
 * fields.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class DeleteUserNewsRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }

        public string ErrMess { get; set; }

        public bool DeleteSuccesYN { get; set; }

        public int RecordId { get; set; }
    }
}
