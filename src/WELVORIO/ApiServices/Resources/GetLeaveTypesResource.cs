/*
 * Describes the leave-type list reply: dsLeaveTypes nested twice, then ttLeaveType rows of
 * LeaveCd, Descr and CanCreateYN.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class GetLeaveTypeWapperResource
    {
        public GetLeaveTypeWapper2Resource dsLeaveTypes { get; set; }
    }

    public class GetLeaveTypeWapper2Resource
    {
        public GetLeaveTypeWapper3Resource dsLeaveTypes { get; set; }
    }

    public class GetLeaveTypeWapper3Resource
    {
        public List<GetLeaveTypeResource> ttLeaveType { get; set; }
    }

    public class GetLeaveTypeResource
    {
        /// <summary>
        /// Set per row, so one list can mix types with true and false here; a missing field reads
        /// as false.
        /// </summary>
        public bool CanCreateYN { get; set; }

        public string LeaveCd { get; set; }
        public string Descr { get; set; }
    }
}
