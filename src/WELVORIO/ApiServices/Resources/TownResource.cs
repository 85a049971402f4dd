/*
 * Holds the town list reply: dsTowns nested twice, then ttTown rows of CntryCd, CntryCdText,
 * PostCd and Town. The CntryCd and PostCd field names match those on GetProfileResource.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class TownWapperResource
    {
        public TownWapper2Resource dsTowns { get; set; }
    }

    public class TownWapper2Resource
    {
        public TownWapper3Resource dsTowns { get; set; }
    }

    public class TownWapper3Resource
    {
        public List<TownResource> ttTown { get; set; }
    }

    public class TownResource
    {
        public string CntryCd { get; set; }
        public string CntryCdText { get; set; }
        public string PostCd { get; set; }
        public string Town { get; set; }
    }
}
