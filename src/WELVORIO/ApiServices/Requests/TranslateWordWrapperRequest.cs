/*
 * Holds TranslateWordRequest rows directly in a ttWord list, with only one nesting level.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class TranslateWordWrapperRequest{
        public List<TranslateWordRequest> ttWord { get; set; }
    }
}
