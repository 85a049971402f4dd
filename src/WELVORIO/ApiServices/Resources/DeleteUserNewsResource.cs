/*
 * Maps the reply to deleting a news item: dsUserNews nested twice, then ttUserData rows holding
 * CoCd, LanCd, UsrCd and RecordId with ErrMess and DeleteSuccesYN.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class DeleteUserNewsWapperResource
    {
        public DeleteUserNewsWapper2Resource dsUserNews { get; set; }
    }

    public class DeleteUserNewsWapper2Resource
    {
        public DeleteUserNewsWapper3Resource dsUserNews { get; set; }
    }

    public class DeleteUserNewsWapper3Resource
    {
        public List<DeleteUserNewsResource> ttUserData { get; set; }
    }

    public class DeleteUserNewsResource
    {
        public string CoCd { get; set; }
        public string LanCd { get; set; }
        public string UsrCd { get; set; }
        public string ErrMess { get; set; }
        public bool DeleteSuccesYN { get; set; }
        /// <summary>
        /// Same name and int type as RecordId on UserNewsResource; a missing value reads as 0.
        /// </summary>
        public int RecordId { get; set; }
    }
}
