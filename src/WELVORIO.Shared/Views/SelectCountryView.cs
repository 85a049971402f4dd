/*
 * Country picker view model. LoadCountries fetches all countries into AllCountries, and FilterData
 * fills Countries with those whose description contains SearchValue, ignoring case, and raises
 * NotifyChanged after each refill. LoadCountries is async void, so callers cannot await it and
 * learn that it finished only through NotifyChanged. SetCountries replaces the full set without
 * refiltering, so the shown list changes only on the next FilterData call or SearchValue change.
 */
using System.Collections.Generic;
using System.Linq;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Models;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class SelectCountryView : BaseView
    {
        public event Delegates.NotifyChanges NotifyChanged;

        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        public List<CountryResource> Countries { get; set; }

        /// <summary>
        /// Full unfiltered set; it is null until a load or SetCountries, and FilterData does
        /// nothing while it is null.
        /// </summary>
        public List<CountryResource> AllCountries;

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

        public SelectCountryView()
        {
            Countries = new List<CountryResource>();
        }

        public async void LoadCountries()
        {
            await ExceptionHandler(async response =>
            {
                var countries = await WELVORIOApiService.GetCountries();
                if (countries.IsSuccess)
                {
                    AllCountries = countries.Response.ToList();
                    FilterData();
                }
                else
                {
                    ShowMessage(countries.ErrorMessage);
                }

                return true;
            }, "SelectLanguageView", nameof(LoadCountries));
            // Raised whatever the outcome (after FilterData's on success), so the screen's
            // progress dialog also goes once a load fails.
            NotifyChanged?.Invoke();
        }

        public void FilterData()
        {
            if (AllCountries == null)
                return;

            List<CountryResource> data;
            if (string.IsNullOrEmpty(_searchValue))
            {
                data = AllCountries;
            }
            else
            {
                // A null Descr throws here. ExceptionHandler catches it during LoadCountries, but
                // when the SearchValue setter triggers the filter, the exception reaches the
                // setter's caller.
                data = AllCountries.Where(j => j.Descr.ToLower().Contains(_searchValue.ToLower())).ToList();
            }
            Countries.Clear();
            Countries.AddRange(data);
            NotifyChanged?.Invoke();
        }

        public void SetCountries(List<CountryResource> countries)
        {
            AllCountries = countries;
        }
    }
}
