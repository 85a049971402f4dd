/*
 * Maps the leave-deletion reply: dsEmployeeLeave nested twice, then ttUserData rows with CoCd,
 * LanCd, UsrCd and RecordId next to ErrMess and DeleteSuccesYN.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class LeaveDeleteWapperResource
    {
        public LeaveDeleteWapper2Resource dsEmployeeLeave { get; set; }
    }

    public class LeaveDeleteWapper2Resource
    {
        public LeaveDeleteWapper3Resource dsEmployeeLeave { get; set; }
    }

    public class LeaveDeleteWapper3Resource
    {
        public List<LeaveDeleteResource> ttUserData { get; set; }
    }

    public class LeaveDeleteResource
    {
        public string CoCd { get; set; }
        public int RecordId { get; set; }
        public string ErrMess { get; set; }
        /// <summary>
        /// Reads false when the JSON omits it.
        /// </summary>
        public bool DeleteSuccesYN { get; set; }
        public string LanCd { get; set; }
        public string UsrCd { get; set; }
    }
}
