/*
 * Loads the available leave types from the API, clears and refills LeaveTypes in place, and raises
 * NotifyChanged after a successful load. On failure the list keeps its previous contents and the
 * server's message is shown in a dialog. Exceptions are logged, and the base class shows a generic
 * crash message.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Models;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class SelectLeaveTypeView : BaseView
    {
        public event Delegates.NotifyChanges NotifyChanged;

        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        public List<GetLeaveTypeResource> LeaveTypes { get; set; }

        public SelectLeaveTypeView()
        {
            LeaveTypes = new List<GetLeaveTypeResource>();
        }

        public async Task LoadLeaveTypes()
        {
            await ExceptionHandler(async response =>
            {
                var leaves = await WELVORIOApiService.GetLeaveTypes();
                if (leaves.IsSuccess)
                {
                    LeaveTypes.Clear();
                    LeaveTypes.AddRange(leaves.Response);
                    NotifyChanged?.Invoke();
                }
                else
                {
                    ShowMessage(leaves.ErrorMessage);
                }

                return true;
            }, nameof(SelectLeaveTypeView), nameof(LoadLeaveTypes));
        }
    }
}
