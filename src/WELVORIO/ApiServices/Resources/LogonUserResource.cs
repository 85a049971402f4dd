/*
 * Maps the login reply: dsLogonUser nested twice, then ttLogonUser rows with UsrCd, PassWord,
 * LanCd, LogonCoCd, LogonCoName, ErrMess and LoginSuccesYN.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class LogonUserWapperResource
    {
        public LogonUserWapper2Resource dsLogonUser { get; set; }
    }

    public class LogonUserWapper2Resource
    {
        public LogonUserWapper3Resource dsLogonUser { get; set; }
    }

    public class LogonUserWapper3Resource
    {
        public List<LogonUserResource> ttLogonUser { get; set; }
    }

    public class LogonUserResource
    {
        public string UsrCd { get; set; }
        public string PassWord { get; set; }
        public string LanCd { get; set; }
        public string LogonCoCd { get; set; }
        public string LogonCoName { get; set; }
        public string ErrMess { get; set; }
        /// <summary>
        /// Reads false when the JSON omits the field, so an incomplete reply looks the same as a
        /// false flag to any check on it.
        /// </summary>
        public bool LoginSuccesYN { get; set; }
    }
}
