/*
 * Password-reset request: dsForgotPassword directly holds ttForgotPassword. The row repeats the
 * reply's ErrMess and MailSentSuccesYN, which serialize as null and false unless set.
 */
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;
using WELVORIO.ApiServices.Requests;
namespace WELVORIO.ApiServices.Requests
{
    internal class ForgotWrapperRequest
    {
        public ForgotWrapper2Request dsForgotPassword { get; set; }
    }

    internal class ForgotWrapper2Request
    {
        public List<ForgotRequest> ttForgotPassword { get; set; }
    }

    public class ForgotRequest
    {
        public string UsrCd { get; set; }
        public string LanCd { get; set; }
        public string ErrMess { get; set; }
        public bool MailSentSuccesYN { get; set; }
    }
}
