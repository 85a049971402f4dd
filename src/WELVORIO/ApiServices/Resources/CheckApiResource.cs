/*
 * Ping reply: AppServerStatus holds PingStatus and ABLReturnVal, both kept as received.
 */
namespace WELVORIO.ApiServices.Resources
{
    public class CheckApiResource
    {
        public CheckApi2Resource AppServerStatus { get; set; }
    }

    public class CheckApi2Resource
    {
        public bool PingStatus { get; set; }
        public string ABLReturnVal { get; set; }
    }
}
