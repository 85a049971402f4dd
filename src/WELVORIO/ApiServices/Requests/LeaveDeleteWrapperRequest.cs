/*
 * Builds the leave-deletion request: dsEmployeeLeave directly holds ttUserData, whose rows name
 * the leave by RecordId. The row also holds ErrMess and DeleteSuccesYN, which serialize as null
 * and false unless set.
 */
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;
using WELVORIO.ApiServices.Requests;
namespace WELVORIO.ApiServices.Requests
{
    internal class LeaveDeleteWrapperRequest
    {
        public LeaveDeleteWrapper2Request dsEmployeeLeave { get; set; }
    }

    internal class LeaveDeleteWrapper2Request
    {
        public List<LeaveDeleteRequest> ttUserData { get; set; }
    }

    public class LeaveDeleteRequest
    {
        public string CoCd { get; set; }
        public string UsrCd { get; set; }
        public string LanCd { get; set; }
        public string ErrMess { get; set; }

        public bool DeleteSuccesYN { get; set; }

        public int RecordId { get; set; }
    }
}
