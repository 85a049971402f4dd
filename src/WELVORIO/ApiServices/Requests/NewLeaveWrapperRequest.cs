/*
 * Packs a new leave into one request: dsEmployeeLeave holds three lists sent together, ttUserData
 * for the user, ttEmployeeleave for the leave and ttEmployeeleaveattach for files. An attachment
 * row has only FileName and FileContent, with no field naming which leave row it belongs to.
 */
using WELVORIO.ApiServices.Resources;
using System;
using System.Collections.Generic;
using WELVORIO.ApiServices.Requests;
namespace WELVORIO.ApiServices.Requests
{
    internal class NewLeaveWrapperRequest
    {
        public NewLeaveWrapper2Request dsEmployeeLeave { get; set; }
    }

    internal class NewLeaveWrapper2Request
    {
        public List<NewLeaveUserRequest> ttUserData { get; set; }
        public List<NewLeaveRequest> ttEmployeeleave { get; set; }
        public List<LeaveAttachmentRequest> ttEmployeeleaveattach { get; set; }
    }

    public class LeaveAttachmentRequest
    {
        public string FileName { get; set; }

        public string FileContent { get; set; }
    }

    public class NewLeaveRequest
    {
        /// <summary>
        /// Nullable, unlike the reply's dates, so an unset date is written as JSON null under
        /// Newtonsoft's default null handling.
        /// </summary>
        public DateTime? StartDateTime { get; set; }

        public DateTime? StopDateTime { get; set; }

        public string Descr { get; set; }

        public string LeaveCd { get; set; }
    }

    public class NewLeaveUserRequest
    {
        public string CoCd { get; set; }

        public string UsrCd { get; set; }

        public string LanCd { get; set; }
        public string ErrMess { get; set; }
        /// <summary>
        /// Goes out as false unless set, together with a null ErrMess.
        /// </summary>
        public bool CreateSuccesYN { get; set; }
    }
}
