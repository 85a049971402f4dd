/*
 * Wraps GetCountryRequest rows in a ttUserData list, which sits under the dsCountries property of
 * the outer class.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class GetCountryWapperRequest{
        public GetCountryWapper2Request dsCountries { get; set; }
    }

    public class GetCountryWapper2Request{
        public List<GetCountryRequest> ttUserData { get; set; }
    }
}
