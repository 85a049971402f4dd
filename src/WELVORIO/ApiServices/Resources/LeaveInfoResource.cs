/*
 * Shapes the leave-overview reply: dsUserLeavesOverview nested twice, then one level that holds
 * two separate lists. Per-user totals for a FilterYear go in ttUserData, and per-type day counts
 * go in ttEmployeeleavesOverview.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class LeaveInfoWapperResource
    {
        public LeaveInfoWapper2Resource dsUserLeavesOverview { get; set; }
    }

    public class LeaveInfoWapper2Resource
    {
        public LeaveInfoWapper3Resource dsUserLeavesOverview { get; set; }
    }

    public class LeaveInfoWapper3Resource
    {
        public List<UserLeaveInfoResource> ttUserData { get; set; }

        /// <summary>
        /// Either list stays null when its key is missing from the JSON, so each needs its own null
        /// check.
        /// </summary>
        public List<LeaveInfoResource> ttEmployeeleavesOverview { get; set; }
    }

    public class LeaveInfoResource
    {
        public string LeaveCd { get; set; }
        public string LeaveCdText { get; set; }
        /// <summary>
        /// A decimal, so part days such as 2.5 come through intact.
        /// </summary>
        public decimal NbrOfDays { get; set; }
    }

    public class UserLeaveInfoResource
    {
        public string UsrCd { get; set; }

        public string CoCd { get; set; }

        public string LanCd { get; set; }
        public string ErrMess { get; set; }
        public string FilterYear { get; set; }
        /// <summary>
        /// The three totals are stored as received; nothing here derives NbrOfHollidaysLeft from
        /// the other two.
        /// </summary>
        public decimal NbrOfHollidaysYear { get; set; }
        public decimal NbrOfHollidaysTaken { get; set; }
        public decimal NbrOfHollidaysLeft { get; set; }
    }
}
