/*
 * Carries system data: dsSysData nested twice, then ttSysData rows, each pairing a FileName with
 * FileContent held as a string. This is the same field layout as LeaveAttachmentResource.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class SystemDataWapperResource
    {
        public SystemDataWapper1Resource dsSysData { get; set; }
    }

    public class SystemDataWapper1Resource
    {
        public SystemDataWapper2Resource dsSysData { get; set; }
    }

    public class SystemDataWapper2Resource
    {
        public List<SystemDataResource> ttSysData { get; set; }
    }

    public class SystemDataResource
    {
        public string FileName { get; set; }

        public string FileContent { get; set; }
    }
}
