/*
 * Nests LoginRequest rows as ttLogonUser inside dsLogonUser, and both classes are internal.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    class LoginWrapperRequest{
        public LoginWrapper2Request dsLogonUser { get; set; }
    }

	class LoginWrapper2Request{
        public List<LoginRequest> ttLogonUser { get; set; }
    }
}
