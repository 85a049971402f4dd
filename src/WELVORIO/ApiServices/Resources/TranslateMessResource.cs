/*
 * Message translations: dsMess nested twice, then ttMess rows that pair a numeric MessNr with its
 * Descr and LanCd.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class TranslateMessWapperResource
    {
        public TranslateMessWapper2Resource dsMess { get; set; }
    }

    public class TranslateMessWapper2Resource
    {
        public TranslateMessWapper3Resource dsMess { get; set; }
    }

    public class TranslateMessWapper3Resource
    {
        public List<TranslateMessResource> ttMess { get; set; }
    }

    public class TranslateMessResource
    {
        public string LanCd { get; set; }
        /// <summary>
        /// An int, so a missing value reads as 0.
        /// </summary>
        public int MessNr { get; set; }
        public string Descr { get; set; }
    }
}
