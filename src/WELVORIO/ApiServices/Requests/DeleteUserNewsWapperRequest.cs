/*
 * Nests a list of DeleteUserNewsRequest rows under ttUserData, which is held in dsUserNews, giving
 * a two-level envelope.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class DeleteUserNewsWapperRequest
    {
        public DeleteUserNewsWapper1Request dsUserNews { get; set; }
    }

    public class DeleteUserNewsWapper1Request
    {
        public List<DeleteUserNewsRequest> ttUserData { get; set; }
    }
}
