/*
 * Wraps GetTownRequest rows in a ttUserData list, nested under dsTowns in the outer class.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class GetTownWapperRequest{
        public GetTownWapper2Request dsTowns { get; set; }
    }

    public class GetTownWapper2Request{
        public List<GetTownRequest> ttUserData { get; set; }
    }
}
