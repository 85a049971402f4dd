/*
 * Shows a searchable town list for the country code and post code passed in the starting intent,
 * and hands the tapped town back as JSON under "ResultIntent" with Result.Ok. The intent extras
 * are copied into Vm.CountryCode and Vm.PostCode during UI setup, and the search box is bound
 * two-way to Vm.SearchValue. When the view model raises NotifyChanged, the adapter is refreshed
 * and the dialog hidden on the UI thread. A fresh start awaits Vm.LoadTowns; after recreation, the
 * saved full list and search text come back from the bundle.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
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
    [Activity(Label = "Select Town")]
    public class TownActivity : BaseActivity
    {
        #region Class Variables

        private TextView _search;
        private ListView _townList;
        private TownListAdapter _adapter;

        #endregion

        #region Properties

        [Inject] public SelectTownView Vm { get; set; }

        protected override int LayoutId => Resource.Layout.activity__search_list;

        #endregion

        #region Methods

        protected override void InitializeUI()
        {
            base.InitializeUI();

            _search = FindViewById<TextView>(Resource.Id.im__common__search);
            _townList = FindViewById<ListView>(Resource.Id.im__select_list__list_view);
            // Single choice: at most one row is checked at a time.
            _townList.ChoiceMode = ChoiceMode.Single;
            _adapter = new TownListAdapter(this, Vm.Towns);
            _townList.Adapter = _adapter;
            // GetStringExtra returns null for an extra the caller did not put, so either value may
            // be null here.
            Vm.CountryCode = Intent.GetStringExtra("CountryCode");
            Vm.PostCode = Intent.GetStringExtra("PostCode");
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _townList.ItemClick += TownListOnItemClick;
            Vm.NotifyChanged += VmOnNotifyChanged;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);

            _search.Hint = language.Search;
            ActionbarTitle = language.SelectTown;
        }

        protected override void ConfigureBindings()
        {
            base.ConfigureBindings();

            this.Bind(() => Vm.SearchValue, () => _search.Text, BindingMode.TwoWay);
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // Restored before base.OnCreate, so the view model holds the saved towns and
                // search text while the base setup runs.
                Vm.SetTowns(JsonHelper.JsonDeserialize<List<TownResource>>(savedInstanceState.GetString("PageData")));
                Vm.SearchValue = savedInstanceState.GetString("SearchValue");

            }
            base.OnCreate(savedInstanceState);

            // Only a fresh start loads; a restored screen reuses the saved list.
            if (savedInstanceState == null)
            {
                LoadTowns();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // AllTowns, not Towns, is saved, and OnCreate hands it back through SetTowns;
            // SearchValue is saved alongside.
            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.AllTowns));
            outState.PutString("SearchValue", Vm.SearchValue);
        }

        private void TownListOnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The tap position indexes the adapter; a null entry leaves the screen open with no
            // result.
            var selectedTown = _adapter[e.Position];

            if (selectedTown != null)
            {
                var intent = new Intent();
                // The caller reads the "ResultIntent" extra and deserializes the JSON back into a
                // town.
                intent.PutExtra("ResultIntent", JsonHelper.JsonSerializer(selectedTown));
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

        /// <summary>
        /// The load is awaited, so the dialog closes when it finishes even if NotifyChanged is
        /// never raised.
        /// </summary>
        private async void LoadTowns()
        {
            ShowProgressDialog();
            await Vm.LoadTowns();
            HideProgressDialog();
        }

        #endregion
    }
}
