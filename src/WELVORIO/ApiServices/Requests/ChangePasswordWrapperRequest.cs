/*
 * Builds the password-change request, one level shallower than the reply: dsChangePassword
 * directly holds the ttChangePassword list. The row carries CoCd, which the reply row lacks, and
 * also ErrMess and SetSuccesYN, which go out as null and false unless set.
 */
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;
using WELVORIO.ApiServices.Requests;
namespace WELVORIO.ApiServices.Requests
{
    internal class ChangePasswordWrapperRequest
    {
        public ChangePasswordWrapper2Request dsChangePassword { get; set; }
    }

    internal class ChangePasswordWrapper2Request
    {
        public List<ChangePasswordRequest> ttChangePassword { get; set; }
    }

    public class ChangePasswordRequest
    {
        public string CoCd { get; set; }
        public string UsrCd { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ErrMess { get; set; }
        public bool SetSuccesYN { get; set; }
    }
}
