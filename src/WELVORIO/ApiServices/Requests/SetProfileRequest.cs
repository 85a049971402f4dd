/*
 * Carries the profile strings for one user, from Name through BIC, keyed by CoCd and UsrCd,
 * alongside ModificationSeqNr, RecordId and ErrMess.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class SetProfileRequest
    {
        public string CoCd { get; set; }

        public string UsrCd { get; set; }

        public string LanCd { get; set; }

        public string Name { get; set; }

        public string NameExtra { get; set; }

        public string Street { get; set; }

        public string StreetExtra { get; set; }

        public string HouseNr { get; set; }

        public string PostCd { get; set; }

        public string Town { get; set; }

        public string CntryCd { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string BankName { get; set; }

        public string IbanNr { get; set; }

        public string BIC { get; set; }

        /// <summary>
        /// This is typed as decimal, unlike the int RecordId, and both stay zero when they are not
        /// set.
        /// </summary>
        public decimal ModificationSeqNr { get; set; }

        public int RecordId { get; set; }

        public string ErrMess { get; set; }
    }
}
