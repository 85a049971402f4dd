/*
 * Describes the news-update reply: dsUserNews nested twice, then ttUserData rows holding CoCd,
 * LanCd and UsrCd with SetSuccesYN.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class SetUserNewsWapperResource
    {
        public SetUserNewsWapper2Resource dsUserNews { get; set; }
    }

    public class SetUserNewsWapper2Resource
    {
        public SetUserNewsWapper3Resource dsUserNews { get; set; }
    }

    public class SetUserNewsWapper3Resource
    {
        public List<SetUserNewsResource> ttUserData { get; set; }
    }

    public class SetUserNewsResource
    {
        public string CoCd { get; set; }
        public string LanCd { get; set; }
        public string UsrCd { get; set; }
        /// <summary>
        /// Unlike most reply rows here, this one has no ErrMess or RecordId, so this flag alone
        /// carries the result.
        /// </summary>
        public bool SetSuccesYN { get; set; }
    }
}
