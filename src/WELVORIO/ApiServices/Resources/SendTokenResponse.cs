/*
 * Models the device-registration reply: dsUserDevice is nested twice before the ttUserDevice list,
 * whose rows carry CoCd, LanCd, UsrCd, FireBaseToken and DeviceId alongside the outcome fields.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class SendTokenWapperResource
    {
        public SendTokenWapper2Resource dsUserDevice { get; set; }
    }

    public class SendTokenWapper2Resource
    {
        public SendTokenWapper3Resource dsUserDevice { get; set; }
    }

    public class SendTokenWapper3Resource
    {
        public List<SendTokenResource> ttUserDevice { get; set; }
    }

    public class SendTokenResource
    {
        public string CoCd { get; set; }
        public string LanCd { get; set; }
        public string UsrCd { get; set; }
        public string FireBaseToken { get; set; }
        public string DeviceId { get; set; }
        /// <summary>
        /// Reads false whenever the JSON omits it; ErrMess is a separate string, and this type does
        /// not tie it to the flag.
        /// </summary>
        public bool SetSuccesYN { get; set; }
        public string ErrMess { get; set; }
    }
}
