/*
 * Holds LanguageListRequest rows directly in ttUserData, with no second nesting level.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class LanguageListWapperRequest{
        public List<LanguageListRequest> ttUserData { get; set; }
    }

}
