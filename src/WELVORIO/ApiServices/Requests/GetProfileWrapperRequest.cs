/*
 * Nests GetProfileRequest rows as ttUserData inside dsUserData, and both classes are internal
 * because they have no access modifier.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    class GetProfileWrapperRequest{
        public GetProfileWrapper2Request dsUserData { get; set; }
    }

    class GetProfileWrapper2Request{
        public List<GetProfileRequest> ttUserData { get; set; }
    }
}
