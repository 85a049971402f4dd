/*
 * Lists leave types and hands the tapped one back to the calling screen as JSON under
 * "ResultIntent" with Result.Ok. The adapter is built from Vm.LeaveTypes. When the view model
 * raises NotifyChanged, the adapter is refreshed and the progress dialog hidden on the UI thread.
 * A fresh start awaits Vm.LoadLeaveTypes behind a progress dialog; after recreation, the list
 * saved under "PageData" is deserialized into Vm.LeaveTypes before base.OnCreate runs.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid.Adapters;
using WELVORIO.Languages;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "Select leave type")]
    public class SelectLeaveTypeActivity : BaseActivity
    {
        #region Class Variables

        private ListView _leaveTypeList;
        private LeaveTypeListAdapter _adapter;

        #endregion

        #region Properties

        [Inject] public SelectLeaveTypeView Vm { get; set; }

        protected override int LayoutId => Resource.Layout.activity__select_list;

        #endregion

        #region Methods

        protected override void InitializeUI()
        {
            base.InitializeUI();

            _leaveTypeList = FindViewById<ListView>(Resource.Id.im__select_list__list_view);
            // Single choice: at most one row is checked at a time.
            _leaveTypeList.ChoiceMode = ChoiceMode.Single;
            _adapter = new LeaveTypeListAdapter(this, Vm.LeaveTypes);
            _leaveTypeList.Adapter = _adapter;
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _leaveTypeList.ItemClick += LeaveTypeListOnItemClick;
            Vm.NotifyChanged += VmOnNotifyChanged;
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);

            ActionbarTitle = language.SelectType;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // Set before base.OnCreate, so the view model holds the saved types while the base
                // setup runs.
                Vm.LeaveTypes = JsonHelper.JsonDeserialize<List<GetLeaveTypeResource>>(savedInstanceState.GetString("PageData"));
            }

            base.OnCreate(savedInstanceState);

            // Only a fresh start loads; a restored screen reuses the saved list.
            if (savedInstanceState == null)
            {
                LoadLeaveTypes();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The whole current list is stored as JSON and read back under the same "PageData" key
            // in OnCreate.
            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.LeaveTypes));
        }

        private void LeaveTypeListOnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The null check lets a tap on an empty row do nothing.
            var selectedLeaveType = _adapter[e.Position];

            if (selectedLeaveType != null)
            {
                var intent = new Intent();
                // The caller reads the "ResultIntent" extra and deserializes the JSON back into a
                // leave type.
                intent.PutExtra("ResultIntent", JsonHelper.JsonSerializer(selectedLeaveType));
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
        private async void LoadLeaveTypes()
        {
            ShowProgressDialog();
            await Vm.LoadLeaveTypes();
            HideProgressDialog();
        }

        #endregion
    }
}
