/*
 * Carries a leave's detail reply: dsUserLeaveDetail nested twice, then ttEmployeeleaveattach rows
 * that describe attachments by number, name and size, without their contents.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class GetLeaveDetailWapperResource
    {
        public GetLeaveDetailWapper1Resource dsUserLeaveDetail { get; set; }
    }

    public class GetLeaveDetailWapper1Resource
    {
        public GetLeaveDetailWapper2Resource dsUserLeaveDetail { get; set; }
    }

    public class GetLeaveDetailWapper2Resource
    {
        public List<GetLeaveDetailResource> ttEmployeeleaveattach { get; set; }
    }

    public class GetLeaveDetailResource
    {
        /// <summary>
        /// An int, the same type that GetLeaveAttachmentRequest.FilterDocumentSeqNr takes.
        /// </summary>
        public int DocumentSeqNr { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// A string rather than a number, so any arithmetic needs a parse first.
        /// </summary>
        public string FileSize { get; set; }
    }
}
