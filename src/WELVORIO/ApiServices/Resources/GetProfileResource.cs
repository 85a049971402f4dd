/*
 * Receives the user's personal details: dsUserData nested twice, then ttUserData rows with
 * identity, postal, contact and bank fields. Every field is a plain settable property with no
 * validation, so values pass through exactly as read or assigned.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class GetProfileWapperResource
    {
        public GetProfileWapper2Resource dsUserData { get; set; }
    }

    public class GetProfileWapper2Resource
    {
        public GetProfileWapper3Resource dsUserData { get; set; }
    }

    public class GetProfileWapper3Resource
    {
        public List<GetProfileResource> ttUserData { get; set; }
    }

    public class GetProfileResource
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
        /// <summary>
        /// CntryCd and Country are independent fields; nothing here keeps them consistent when one
        /// changes.
        /// </summary>
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string BankName { get; set; }
        public string IbanNr { get; set; }
        public string BIC { get; set; }
        /// <summary>
        /// ModificationSeqNr and RecordId also appear, with these same names and types, on
        /// SetProfileResource.
        /// </summary>
        public decimal ModificationSeqNr { get; set; }
        public int RecordId { get; set; }
        /// <summary>
        /// A missing or null ErrMess stays null; it is not replaced by an empty string.
        /// </summary>
        public string ErrMess { get; set; }
    }
}
