/*
 * Lets the user pick one language from a single-choice list and returns the chosen code to the
 * caller. Vm.Languages is loaded on a fresh start or restored from the bundle, and the adapter is
 * built over it in InitializeUI. When the view model raises NotifyChanged, the list is refreshed
 * and the stored preference is checked again on the UI thread. Done passes the checked row to
 * Vm.SetLanguage and, on success, sends Vm.Preferences.Language back under "ResultIntent" with
 * Result.Ok.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using WELVORIO.Droid.Adapters;
using WELVORIO.Models;
using WELVORIO.Shared.Delegates;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "Select Language")]
    public class SelectLanguageActivity : BaseWithBottomTabActivity
    {
        private Button _done;
        private ListView _languageList;

        private LanguageListAdapter _adapter;

        protected override int LayoutId => Resource.Layout.Profile_SelectLanguage_layout;

        [Inject]
        public SelectLanguageView Vm { get; set; }

        protected override void InitializeUI()
        {
            base.InitializeUI();

            ProfileLayout.Visibility = Android.Views.ViewStates.Gone;
           
            _done = FindViewById<Button>(Resource.Id.Bottom_btn_done);
            _languageList = FindViewById<ListView>(Resource.Id.Profile_lv_SelectLanguage);

            // Single choice lets CheckedItemPosition hold exactly one row, which DoneOnClick sends
            // to the view model.
            _languageList.ChoiceMode = ChoiceMode.Single;

            _adapter = new LanguageListAdapter(this, Vm.Languages);
            _languageList.Adapter = _adapter;

            // Marks the stored preference at once when Vm.Languages is already filled, as after a
            // restore.
            SetSelectLanguage();
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _done.Click += DoneOnClick;
            Vm.NotifyChanged += VmOnNotifyChanged;
        }

        protected override void SetLanguageLabel(Languages.ILanguage language)
        {
            base.SetLanguageLabel(language);

            _done.Text = language.Done;

            ActionbarTitle = language.SelectLanguage;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // Restored before base.OnCreate so the language list is in place before the base
                // setup builds the adapter, and LoadLanguages is skipped.
                Vm.Languages = JsonHelper.JsonDeserialize<List<ApiServices.Resources.LanguageListResource>>(savedInstanceState.GetString("PageData"));
            }

            base.OnCreate(savedInstanceState);

            if (savedInstanceState == null)
            {
                LoadLanguages();
            }
        }

        protected override void OnSaveInstanceState(Android.OS.Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.Languages));
        }

        private void DoneOnClick(object sender, EventArgs e)
        {
            ShowProgressDialog();

            System.Threading.Tasks.Task.Run(async () =>
            {
                // CheckedItemPosition is the index of the checked row in the adapter, passed to
                // SetLanguage as-is.
                var resultSave = await Vm.SetLanguage(_languageList.CheckedItemPosition);
                if (resultSave.IsSuccess)
                {
                    Android.Content.Intent result = new Android.Content.Intent();
                    result.PutExtra("ResultIntent", Vm.Preferences.Language);
                    SetResult(Result.Ok, result);
                    this.Finish();
                }

                HideProgressDialog();
            });
        }

        /// <summary>
        /// NotifyChanged may be raised off the UI thread, so adapter refresh, re-checking and
        /// hiding the dialog are posted to it.
        /// </summary>
        void VmOnNotifyChanged()
        {
            RunOnUiThread(() =>
            {
                _adapter.NotifyDataSetChanged();
                SetSelectLanguage();
                HideProgressDialog();
            });
        }

        /// <summary>
        /// Checks the row whose LanCd equals the stored preference; with items de, en, fr and
        /// preference "en", FirstOrDefault finds the en item and IndexOf gives 1, so row 1 is
        /// checked.
        /// </summary>
        private void SetSelectLanguage()
        {
            // With no items there is nothing to check, so the method returns before searching.
            if (!_adapter.Items.Any())
            {
                return;
            }

            var selectedPosition =
                _adapter.Items.IndexOf(_adapter.Items.FirstOrDefault(j => j.LanCd == Vm.Preferences.Language));
            _languageList.SetItemChecked(selectedPosition, true);
        }

        async void LoadLanguages()
        {
            ShowProgressDialog();

            await Vm.LoadLanguages();

            HideProgressDialog();
        }
    }
}
