/*
 * Requests a leave's details: dsUserLeaveDetail directly holds a ttUserData list whose rows name
 * UsrCd, CoCd and RecordId.
 */
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;
using WELVORIO.ApiServices.Requests;
namespace WELVORIO.ApiServices.Requests
{
    internal class GetLeaveDetailWrapperRequest
    {
        public GetLeaveDetailWrapper2Request dsUserLeaveDetail { get; set; }
    }

    internal class GetLeaveDetailWrapper2Request
    {
        public List<GetLeaveDetailRequest> ttUserData { get;  set; }
    }

    public class GetLeaveDetailRequest
    {
        public string UsrCd { get; set; }
        public string CoCd { get; set; }
        /// <summary>
        /// Same name and int type as GetUserLeavesResource.RecordId; left unset, it sends 0.
        /// </summary>
        public int RecordId { get; set; }
        public string ErrMess { get; set; }
    }
}
