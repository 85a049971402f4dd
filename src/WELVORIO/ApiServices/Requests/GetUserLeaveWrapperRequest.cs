/*
 * Nests GetUserLeaveRequest rows as ttUserData inside dsUserLeaves, and both classes are internal
 * because they have no access modifier.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    class GetUserLeaveWrapperRequest{
        public GetUserLeaveWrapper2Request dsUserLeaves { get; set; }
    }

    class GetUserLeaveWrapper2Request{
        public List<GetUserLeaveRequest> ttUserData { get; set; }
    }
}
