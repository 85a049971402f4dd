/*
 * Holds TranslateMessRequest rows directly in a ttMess list, with only one nesting level.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class TranslateMessWrapperRequest { 
        public List<TranslateMessRequest> ttMess { get; set; }
    }
}
