/*
 * Requests the leave overview: dsUserLeavesOverview directly holds a ttUserData list of
 * LeaveInfoRequest rows.
 */
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;
using WELVORIO.ApiServices.Requests;
namespace WELVORIO.ApiServices.Requests
{
    public class LeaveInfoWapperRequest
    {
        public LeaveInfoWapper2Request dsUserLeavesOverview { get; set; }
    }

    public class LeaveInfoWapper2Request
    {
        public List<LeaveInfoRequest> ttUserData { get; set; }
    }
}
