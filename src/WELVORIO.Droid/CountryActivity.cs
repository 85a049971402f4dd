/*
 * Shows a searchable country list and hands the tapped country back to the calling screen as JSON
 * under "ResultIntent" with Result.Ok. The adapter is built from Vm.Countries, and the search box
 * is bound two-way to Vm.SearchValue. When the view model raises NotifyChanged, the adapter is
 * refreshed and the progress dialog hidden on the UI thread. On a fresh start the countries are
 * loaded through the view model; after recreation, the saved full list and search text are put
 * back from the bundle instead.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid.Adapters;
using WELVORIO.Droid.Infrastructure.Utilities;
using WELVORIO.Languages;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "Select Country")]
    public class CountryActivity : BaseActivity
    {
        #region Class Variables

        private TextView _search;
        private ListView _countryList;
        private CountryListAdapter _adapter;

        #endregion

        #region Properties

        [Inject] public SelectCountryView Vm { get; set; }

        protected override int LayoutId => Resource.Layout.activity__search_list;

        #endregion

        #region Methods

        protected override void InitializeUI()
        {
            base.InitializeUI();

            _search = FindViewById<TextView>(Resource.Id.im__common__search);
            _countryList = FindViewById<ListView>(Resource.Id.im__select_list__list_view);
            // Single choice: at most one row is checked at a time.
            _countryList.ChoiceMode = ChoiceMode.Single;
            _adapter = new CountryListAdapter(this, Vm.Countries);
            _countryList.Adapter = _adapter;
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _countryList.ItemClick += CountryListOnItemClick;
            Vm.NotifyChanged += VmOnNotifyChanged;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);

            _search.Hint = language.Search;
            ActionbarTitle = language.SelectCountry;
        }

        protected override void ConfigureBindings()
        {
            base.ConfigureBindings();

            this.Bind(() => Vm.SearchValue, () => _search.Text, BindingMode.TwoWay);
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            // State is restored before base.OnCreate, so the view model already holds the saved
            // countries and search text while the base setup runs.
            if (savedInstanceState != null)
            {
                Vm.SetCountries(JsonHelper.JsonDeserialize<List<CountryResource>>(savedInstanceState.GetString("PageData")));
                Vm.SearchValue = savedInstanceState.GetString("SearchValue");

            }
            base.OnCreate(savedInstanceState);

            // Only a fresh start loads from the view model; a restored screen reuses the saved
            // list.
            if (savedInstanceState == null)
            {
                LoadCountries();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // AllCountries, not Countries, is saved, and OnCreate hands it back through
            // SetCountries; SearchValue is saved alongside.
            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.AllCountries));
            outState.PutString("SearchValue", Vm.SearchValue);
        }

        private void CountryListOnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The tap position indexes the adapter; a null entry leaves the screen open with no
            // result.
            var selectedCountry = _adapter[e.Position];

            if (selectedCountry != null)
            {
                var intent = new Intent();
                // The caller reads the "ResultIntent" extra and deserializes the JSON back into a
                // country.
                intent.PutExtra("ResultIntent", JsonHelper.JsonSerializer(selectedCountry));
                SetResult(Result.Ok, intent);
                Finish();
            }
        }

        private void VmOnNotifyChanged()
        {
            // NotifyChanged may be raised off the UI thread, and the adapter must be refreshed on
            // it.
            RunOnUiThread(() =>
            {
                _adapter.NotifyDataSetChanged();
                HideProgressDialog();
            });
        }

        private void LoadCountries()
        {
            // The dialog shown here is closed by VmOnNotifyChanged, because this method does not
            // wait for the load.
            ShowProgressDialog();
            Vm.LoadCountries();
        }

        #endregion
    }
}
