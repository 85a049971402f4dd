/*
 * Receives the reply to saving personal details: dsUserData nested twice, then ttUserData rows
 * carrying ModificationSeqNr, RecordId, ErrMess and SetSuccesYN, but none of the address or bank
 * fields.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class SetProfileWapperResource
    {
        public SetProfileWapper2Resource dsUserData { get; set; }
    }

    public class SetProfileWapper2Resource
    {
        public SetProfileWapper3Resource dsUserData { get; set; }
    }

    public class SetProfileWapper3Resource
    {
        public List<SetProfileResource> ttUserData { get; set; }
    }

    public class SetProfileResource
    {
        /// <summary>
        /// A decimal, matching GetProfileResource.ModificationSeqNr.
        /// </summary>
        public decimal ModificationSeqNr { get; set; }
        public int RecordId { get; set; }
        public string ErrMess { get; set; }
        public bool SetSuccesYN { get; set; }
    }
}
