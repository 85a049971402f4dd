/*
 * Lists the user's leaves: dsUserLeaves nested twice, then ttEmployeeleave rows, one per leave,
 * with dates, type and status codes plus their texts, and two flags.
 */
using System;
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class GetUserLeavesWapperResource
    {
        public GetUserLeavesWapper2Resource dsUserLeaves { get; set; }
    }

    public class GetUserLeavesWapper2Resource
    {
        public GetUserLeavesWapper3Resource dsUserLeaves { get; set; }
    }

    public class GetUserLeavesWapper3Resource
    {
        public List<GetUserLeavesResource> ttEmployeeleave { get; set; }
    }

    public class GetUserLeavesResource
    {
        public string Descr { get; set; }
        /// <summary>
        /// Held as a string, so it is not computed here from the start and stop times.
        /// </summary>
        public string Duration { get; set; }
        public int EmployeeleaveSeqNr { get; set; }
        /// <summary>
        /// Non-nullable, so a missing field leaves DateTime.MinValue, and a JSON null makes
        /// Newtonsoft throw while deserializing.
        /// </summary>
        public DateTime StartDateTime { get; set; }
        public DateTime StopDateTime { get; set; }
        public string LeaveCd { get; set; }
        public string LeaveCdText { get; set; }
        public string StatusCd { get; set; }
        public string StatusCdText { get; set; }
        public int RecordId { get; set; }
        public bool AttachmentsYN { get; set; }
        /// <summary>
        /// Each row carries its own flag, and a missing field reads as false.
        /// </summary>
        public bool CanDeleteYN { get; set; }
    }
}
