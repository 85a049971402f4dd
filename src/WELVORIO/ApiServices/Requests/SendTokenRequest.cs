/*
 * Sends a device registration: dsUserDevice directly holds ttUserDevice, one nesting level fewer
 * than the reply. Rows carry only the five input fields and none of the reply's outcome fields.
 */
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;
using WELVORIO.ApiServices.Requests;

namespace WELVORIO.ApiServices.Requests
{
    public class SendTokenWapperRequest
    {
        public SendTokenWapper1Request dsUserDevice { get; set; }
    }

    public class SendTokenWapper1Request
    {
        public List<SendTokenRequest> ttUserDevice { get; set; }
    }

    public class SendTokenRequest
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }

        public string DeviceId { get; set; }

        public string FireBaseToken { get; set; }
    }
}
