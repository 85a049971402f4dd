/*
 * Pairs an integer MessNr with a LanCd for one translation row.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class TranslateMessRequest
    {
        public int MessNr { get; set; }

        public string LanCd { get; set; }
    }
}
