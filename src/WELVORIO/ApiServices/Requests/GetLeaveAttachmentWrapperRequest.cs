/*
 * Asks for one attachment's content: dsEmployeeleaveattach holds a ttUserData list, while the
 * reply returns its rows under ttEmployeeleaveattach instead.
 */
using WELVORIO.ApiServices.Resources;
using Newtonsoft.Json;
using System.Collections.Generic;
using WELVORIO.ApiServices.Requests;
namespace WELVORIO.ApiServices.Requests
{
    internal class GetLeaveAttachmentWapperRequest
    {
        public GetLeaveAttachmentWapper1Request dsEmployeeleaveattach { get; set; }
    }

    internal class GetLeaveAttachmentWapper1Request
    {
        public List<GetLeaveAttachmentRequest> ttUserData { get; set; }
    }

    public class GetLeaveAttachmentRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }

        /// <summary>
        /// Same int type as GetLeaveDetailResource.DocumentSeqNr; left unset, it sends 0.
        /// </summary>
        public int FilterDocumentSeqNr { get; set; }
    }
}
