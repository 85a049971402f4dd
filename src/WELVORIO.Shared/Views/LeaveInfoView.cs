/*
 * Loads the leave overview for FilterYear from the API into LeaveInfo and raises NotifyChanged.
 * The constructor does not set FilterYear, so it is 0 until the caller sets it. When the API call
 * fails, the list keeps its previous contents and the server's message is shown, yet the result is
 * still true.
 */
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Models;
using Ninject;
using System.Collections.Generic;

namespace WELVORIO.Shared.Views
{
    public class LeaveInfoView : BaseView
    {
        public event Delegates.NotifyChanges NotifyChanged;

        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        public List<LeaveInfoResource> LeaveInfo { get; set; }

        public int FilterYear { get; set; }

        public LeaveInfoView()
        {
            LeaveInfo = new List<LeaveInfoResource>();
        }

        public async Task<WELVORIOResponse<bool>> LoadLeaveInfo()
        {
            return await ExceptionHandler(async response =>
            {
                var resource = await WELVORIOApiService.GetLeaveOverview(FilterYear);

                if (resource.IsSuccess)
                {
                    LeaveInfo.Clear();
                    LeaveInfo.AddRange(resource.Response);
                    NotifyChanged?.Invoke();
                }
                else
                {
                    ShowMessage(resource.ErrorMessage);
                }
                return true;
            }, nameof(LeaveInfoView), nameof(LoadLeaveInfo));
        }
    }
}
