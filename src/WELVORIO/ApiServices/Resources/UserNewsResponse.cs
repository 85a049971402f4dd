/*
 * Carries news: dsUserNews nested twice, then news rows in ttEmployeenews and attachment rows in a
 * separate ttEmployeenewsattach list. Each attachment carries EmployeenewsSeqNr, the field every
 * news row also has, and this is the only field that can relate the two lists.
 */
using System;
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class UserNewsWapperResource
    {
        public UserNewsWapper2Resource dsUserNews { get; set; }
    }

    public class UserNewsWapper2Resource
    {
        public UserNewsWapper3Resource dsUserNews { get; set; }
    }

    public class UserNewsWapper3Resource
    {
        public List<UserNewsResource> ttEmployeenews { get; set; }
        public List<NewsAttachmentResource> ttEmployeenewsattach { get; set; }
    }

    public class UserNewsResource
    {
        public DateTime CreDateTime { get; set; }
        public string DescrHTML { get; set; }

        public int EmployeenewsSeqNr { get; set; }

        public bool FitToScreenYN { get; set; }
        public bool ReadYN { get; set; }
        public int RecordId { get; set; }
        public string Subject { get; set; }

        /// <summary>
        /// Nothing in these types fills this from ttEmployeenewsattach; it stays null unless the
        /// JSON row has an Attachment key or other code assigns it.
        /// </summary>
        public List<NewsAttachmentResource> Attachment { get; set; }
    }

    public class NewsAttachmentResource
    {
        public int EmployeenewsSeqNr { get; set; }
        public string FileName { get; set; }
        public string FileContent { get; set; }
    }
}
