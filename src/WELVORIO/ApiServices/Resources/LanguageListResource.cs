/*
 * Returns the session languages: dsSessionLanguages nested twice, then ttLanguage rows of LanCd
 * and Descr. LanCd is the field name that most other request and reply rows also carry.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class LanguageListWapperResource
    {
        public LanguageListWapper2Resource dsSessionLanguages { get; set; }
    }

    public class LanguageListWapper2Resource
    {
        public LanguageListWapper3Resource dsSessionLanguages { get; set; }
    }

    public class LanguageListWapper3Resource
    {
        public List<LanguageListResource> ttLanguage { get; set; }
    }

    public class LanguageListResource
    {
        public string LanCd { get; set; }
        public string Descr { get; set; }
    }
}
