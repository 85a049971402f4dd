/*
 * Pairs an integer WrdNr with a LanCd for one translation row.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class TranslateWordRequest
    {
        public int WrdNr { get; set; }

        public string LanCd { get; set; }
    }
}
