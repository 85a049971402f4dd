/*
 * Models the password-reset reply: dsForgotPassword nested twice, then ttForgotPassword rows
 * holding UsrCd, LanCd, ErrMess and MailSentSuccesYN.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class ForgotWapperResource
    {
        public ForgotWapper2Resource dsForgotPassword { get; set; }
    }

    public class ForgotWapper2Resource
    {
        public ForgotWapper3Resource dsForgotPassword { get; set; }
    }

    public class ForgotWapper3Resource
    {
        public List<ForgotResource> ttForgotPassword { get; set; }
    }

    public class ForgotResource
    {
        public string UsrCd { get; set; }
        public string LanCd { get; set; }
        public string ErrMess { get; set; }
        /// <summary>
        /// Reads false when the JSON omits it. ForgotRequest declares these same four fields.
        /// </summary>
        public bool MailSentSuccesYN { get; set; }
    }
}
