/*
 * Maps a password-change reply: two nested objects both named dsChangePassword, then a
 * ttChangePassword list of ChangePasswordResource rows whose outcome sits in ErrMess and
 * SetSuccesYN.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class ChangePasswordWapperResource
    {
        public ChangePasswordWapper2Resource dsChangePassword { get; set; }
    }

    public class ChangePasswordWapper2Resource
    {
        public ChangePasswordWapper3Resource dsChangePassword { get; set; }
    }

    public class ChangePasswordWapper3Resource
    {
        public List<ChangePasswordResource> ttChangePassword { get; set; }
    }

    public class ChangePasswordResource
    {
        public string UsrCd { get; set; }
        public string NewPassword { get; set; }
        public string OldPassword { get; set; }
        public string ErrMess { get; set; }
        /// <summary>
        /// Reads false when the JSON omits the field.
        /// </summary>
        public bool SetSuccesYN { get; set; }
    }
}
