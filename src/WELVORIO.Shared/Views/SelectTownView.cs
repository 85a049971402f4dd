/*
 * Backs the town picker: LoadTowns fetches the towns of CountryCode and PostCode into AllTowns,
 * and FilterData copies the ones matching SearchValue into Towns and raises NotifyChanged. Setting
 * SearchValue refilters at once, so the shown list follows typing without another server call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Resources;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class SelectTownView : BaseView
    {
        public event Delegates.NotifyChanges NotifyChanged;

        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        public List<TownResource> Towns { get; set; }

        /// <summary>
        /// Null until a load or SetTowns; while it is null, FilterData returns at once, so a search
        /// typed early leaves Towns as it was.
        /// </summary>
        public List<TownResource> AllTowns;

        public string CountryCode { get; set; }

        public string PostCode { get; set; }

        private string _searchValue;

        public string SearchValue
        {
            get { return _searchValue; }
            set
            {
                Set(ref _searchValue, value);
                FilterData();
            }
        }

        public SelectTownView()
        {
            Towns = new List<TownResource>();
        }

        /// <summary>
        /// Asks the server for the towns of CountryCode and PostCode; the search text then
        /// narrows them here.
        /// </summary>
        public async Task LoadTowns()
        {
            await ExceptionHandler(async response =>
            {
                // No town name goes to the server; names are matched locally by FilterData.
                var towns = await WELVORIOApiService.GetTowns(CountryCode, PostCode, null);
                if (towns.IsSuccess)
                {
                    AllTowns = towns.Response;
                    FilterData();
                }
                else
                {
                    ShowMessage(towns.ErrorMessage);
                }
                return true;
            }, nameof(SelectTownView), nameof(LoadTowns));
        }

        /// <summary>
        /// Keeps the towns whose name or post code holds the search text, ignoring case.
        /// </summary>
        public void FilterData()
        {
            if (AllTowns == null)
                return;

            List<TownResource> data;
            if (string.IsNullOrEmpty(_searchValue))
            {
                data = AllTowns;
            }
            else
            {
                // Both sides are lowered, so a search of "Ab" matches a town named "Cabo", and a
                // search of "12" matches the post code "1234".
                var search = _searchValue.ToLower();
                data = AllTowns.Where(j => (j.Town?.ToLower().Contains(search) ?? false) ||
                                           (j.PostCd?.ToLower().Contains(search) ?? false)).ToList();
            }
            // Towns is refilled in place, so a holder of the list sees the change; AllTowns is
            // left untouched.
            Towns.Clear();
            Towns.AddRange(data);
            NotifyChanged?.Invoke();
        }

        public void SetTowns(List<TownResource> towns)
        {
            // Only replaces the source; Towns changes at the next FilterData.
            AllTowns = towns;
        }
    }
}
