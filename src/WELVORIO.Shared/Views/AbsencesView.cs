/*
 * View model for the user's leave records in one year. LoadLeaves or SetLeaves fills AllLeaves,
 * and FilterData copies into Leaves either the whole set or the records whose description or
 * leave-code text contains SearchText, ignoring case. Leaves is the shown list and AllLeaves the
 * full set, and DeleteItem keeps both in step once the server confirms a delete. NotifyChanged is
 * raised after each refilter or delete. Changing FilterYear does not reload; LoadLeaves must be
 * called again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Models;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class AbsencesView : BaseView
    {
        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        public List<GetUserLeavesResource> Leaves { get; set; }

        /// <summary>
        /// Full unfiltered set from the last load or SetLeaves; it is null until then, and
        /// FilterData does nothing while it is null.
        /// </summary>
        public List<GetUserLeavesResource> AllLeaves;

        private int _filterYear;
        private string _searchText;

        public int FilterYear
        {
            get { return _filterYear; }
            set { Set(ref _filterYear, value); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                Set(ref _searchText, value);
                // The list is refiltered on every change; for example "sick" keeps records whose
                // Descr or LeaveCdText contains "Sick".
                FilterData();
            }
        }

        public event Delegates.NotifyChanges NotifyChanged;

        public AbsencesView()
        {
            Leaves = new List<GetUserLeavesResource>();
            _filterYear = System.DateTime.Now.Year;
        }

        public async Task LoadLeaves()
        {
            await ExceptionHandler(async response =>
            {
                var leaves = await WELVORIOApiService.GetUserLeaves(FilterYear);
                if (leaves.IsSuccess)
                {
                    AllLeaves = leaves.Response;
                    FilterData();
                }
                else
                {
                    ShowMessage(leaves.ErrorMessage);
                }

                return true;
            }, "AbsencesView", "LoadLeaves");
        }

        public async Task<WELVORIOResponse<bool>> DeleteItem(int position)
        {
            return await ExceptionHandler(async response =>
             {
                 // position indexes the filtered Leaves list, not AllLeaves, so the same record is
                 // removed from both lists below.
                 var leave = Leaves[position];
                 var deleteResponse = await WELVORIOApiService.LeaveDelete(leave.RecordId);
                 if (deleteResponse.IsSuccess)
                 {
                     Leaves.RemoveAt(position);
                     AllLeaves.Remove(leave);
                     NotifyChanged?.Invoke();
                     return true;
                 }

                 ShowMessage(deleteResponse.ErrorMessage);
                 return false;
             }, "AbsencesView", "DeleteItem");
        }

        public void FilterData()
        {
            if (AllLeaves == null)
                return;

            List<GetUserLeavesResource> data;
            if (string.IsNullOrEmpty(_searchText))
            {
                data = AllLeaves;
            }
            else
            {
                // A null Descr or LeaveCdText counts as no match instead of throwing.
                data = AllLeaves.Where(j =>
                        (j.Descr?.ToLower().Contains(_searchText.ToLower()) ?? false) ||
                        (j.LeaveCdText?.ToLower().Contains(_searchText.ToLower()) ?? false)).ToList();
            }
            // Leaves is refilled in place rather than replaced, so anyone holding the list
            // reference sees the new contents.
            Leaves.Clear();
            Leaves.AddRange(data);
            NotifyChanged?.Invoke();
        }

        public void SetLeaves(List<GetUserLeavesResource> leaves)
        {
            AllLeaves = leaves;
            FilterData();
        }
    }
}
