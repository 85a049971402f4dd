/*
 * Nests SetProfileRequest rows as ttUserData inside dsUserData, and both classes are internal.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    class SetProfileWrapperRequest{
        public SetProfileWrapper2Request dsUserData { get; set; }
    }

    class SetProfileWrapper2Request{
        public List<SetProfileRequest> ttUserData { get; set; }
    }
}
