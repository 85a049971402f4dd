/*
 * Lists leave information for one year in a single-choice ListView whose adapter reads the view
 * model's LeaveInfo list. On a fresh start OnCreate asks the view model to load the data. After
 * recreation it instead restores LeaveInfo from JSON saved under "PageData", doing so before
 * base.OnCreate runs. Whenever the view model raises NotifyChanged, the adapter is refreshed and
 * the progress dialog hidden on the UI thread.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Widget;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid.Adapters;
using WELVORIO.Shared.Delegates;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "Information")]
    public class LeaveInfoActivity : BaseWithBottomTabActivity
    {
        protected override int LayoutId => Resource.Layout.LeaveInfoPage;

        [Inject]
        public LeaveInfoView Vm { get; set; }

        private ListView _leaveInfoList;
        private LeaveInfoListAdapter _adapter;

        protected override void InitializeUI()
        {
            base.InitializeUI();

            // When the caller passes no "FilterYear" extra, the current year is used.
            Vm.FilterYear = Intent.GetIntExtra("FilterYear", System.DateTime.Now.Year);

            AbsencesLayout.Visibility = Android.Views.ViewStates.Gone;

            _leaveInfoList = FindViewById<ListView>(Resource.Id.leaveInfoList);
            _leaveInfoList.ChoiceMode = ChoiceMode.Single;

            // The adapter is built from Vm.LeaveInfo as it stands at this point; later data is
            // shown through NotifyDataSetChanged in VmOnNotifyChanged.
            _adapter = new LeaveInfoListAdapter(this, Vm.LeaveInfo);
            _leaveInfoList.Adapter = _adapter;
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            Vm.NotifyChanged += VmOnNotifyChanged;
        }

        protected override void SetLanguageLabel(Languages.ILanguage language)
        {
            base.SetLanguageLabel(language);

            ActionbarTitle = language.Information;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // Must use the same "PageData" key that OnSaveInstanceState writes.
                Vm.LeaveInfo = JsonHelper.JsonDeserialize<List<LeaveInfoResource>>(savedInstanceState.GetString("PageData"));
            }

            base.OnCreate(savedInstanceState);

            // Only a fresh start loads from the view model; a recreated page reuses the saved
            // list.
            if (savedInstanceState == null)
            {
                LoadLeaveInfo();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.LeaveInfo));
        }

        private void VmOnNotifyChanged()
        {
            // RunOnUiThread keeps the adapter refresh on the UI thread whichever thread raised
            // NotifyChanged.
            RunOnUiThread(() =>
            {
                _adapter.NotifyDataSetChanged();
                HideProgressDialog();
            });
        }

        private async void LoadLeaveInfo()
        {
            ShowProgressDialog();
            await Vm.LoadLeaveInfo();
            HideProgressDialog();
        }
    }
}
