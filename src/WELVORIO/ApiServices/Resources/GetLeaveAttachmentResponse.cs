/*
 * Receives attachment content: dsEmployeeleaveattach nested twice, then ttEmployeeleaveattach rows
 * pairing a FileName with its FileContent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class LeaveAttachmentWapperResource
    {
        public LeaveAttachmentWapper2Resource dsEmployeeleaveattach { get; set; }
    }

    public class LeaveAttachmentWapper2Resource
    {
        public LeaveAttachmentWapper3Resource dsEmployeeleaveattach { get; set; }
    }

    public class LeaveAttachmentWapper3Resource
    {
        public List<LeaveAttachmentResource> ttEmployeeleaveattach { get; set; }
    }

    public class LeaveAttachmentResource
    {
        public string FileName { get; set; }
        /// <summary>
        /// Held as a string, so a binary file must arrive in some text encoding; this type does not
        /// decode it.
        /// </summary>
        public string FileContent { get; set; }
    }
}
