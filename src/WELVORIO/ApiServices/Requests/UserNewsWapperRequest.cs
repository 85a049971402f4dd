/*
 * Wraps UserNewsRequest rows in a ttUserData list, nested under dsUserNews in the outer class.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class UserNewsWapperRequest{
        public UserNewsWapper2Request dsUserNews { get; set; }
    }

    public class UserNewsWapper2Request{
        public List<UserNewsRequest> ttUserData { get; set; }
    }
}
