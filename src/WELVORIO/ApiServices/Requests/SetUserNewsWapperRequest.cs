/*
 * Puts two lists side by side under dsUserNews: ttUserData holds SetUserNewsRequest rows and
 * ttEmployeenews holds EmployeeNewsRequest rows.
 */
using System.Collections.Generic;

namespace WELVORIO.ApiServices.Requests
{
    public class SetUserNewsWapperRequest
    {
        public SetUserNewsWapper1Request dsUserNews { get; set; }
    }

    public class SetUserNewsWapper1Request
    {
        public List<SetUserNewsRequest> ttUserData { get; set; }

        public List<EmployeeNewsRequest> ttEmployeenews { get; set; }
    }
}
