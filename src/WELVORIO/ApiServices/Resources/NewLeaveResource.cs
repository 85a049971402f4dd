/*
 * Receives the leave-creation reply: dsEmployeeLeave nested twice, then ttUserData rows with CoCd,
 * LanCd, UsrCd and the result in ErrMess and CreateSuccesYN.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class NewLeaveWrapperResource
    {
        public NewLeaveWrapper2Resource dsEmployeeLeave { get; set; }
    }

    public class NewLeaveWrapper2Resource
    {
        public NewLeaveWrapper3Resource dsEmployeeLeave { get; set; }
    }

    public class NewLeaveWrapper3Resource
    {
        public List<NewLeaveResource> ttUserData { get; set; }
    }

    public class NewLeaveResource
    {
        public string CoCd { get; set; }
        /// <summary>
        /// Reads false when the JSON omits it. The row has no RecordId, so this reply does not
        /// identify the leave that was created.
        /// </summary>
        public bool CreateSuccesYN { get; set; }
        public string ErrMess { get; set; }
        public string LanCd { get; set; }
        public string UsrCd { get; set; }
    }
}
