/*
 * Holds word translations: dsWord nested twice, then ttWord rows of a numbered word, its text,
 * ShortYN and Extra.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class TranslateWordWapperResource
    {
        public TranslateWordWapper2Resource dsWord { get; set; }
    }

    public class TranslateWordWapper2Resource
    {
        public TranslateWordWapper3Resource dsWord { get; set; }
    }

    public class TranslateWordWapper3Resource
    {
        public List<TranslateWordResource> ttWord { get; set; }
    }

    public class TranslateWordResource
    {
        public string LanCd { get; set; }
        /// <summary>
        /// Read from the JSON key wrdNr rather than the property name. WordDescr below likewise
        /// reads from wrdDescr, while the other fields bind by their own names.
        /// </summary>
        [JsonProperty("wrdNr")]
        public int WordNr { get; set; }
        [JsonProperty("wrdDescr")]
        public string WordDescr { get; set; }
        public bool ShortYN { get; set; }
        public string Extra { get; set; }
    }
}
