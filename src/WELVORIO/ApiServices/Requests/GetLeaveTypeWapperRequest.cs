/*
 * Wraps GetLeaveTypeRequest rows in a ttUserData list, nested under dsLeaveTypes in the outer
 * class.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class GetLeaveTypeWapperRequest{
        public GetLeaveTypeWapper2Request dsLeaveTypes { get; set; }
    }

    public class GetLeaveTypeWapper2Request{
        public List<GetLeaveTypeRequest> ttUserData { get; set; }
    }
}
