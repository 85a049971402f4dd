/*
 * Shows the user's news as a list backed by the injected NewsView. Tapping an item opens a detail
 * screen, and adapter events toggle read state or delete through the view model, each behind the
 * base progress overlay. Setup follows the base OnCreate order, so the adapter is built over
 * Vm.News in InitializeUI and wired up in InitializeEvents. After recreation the list comes from
 * JSON saved under "PageData" instead of a new fetch. Returning from the detail screen always
 * reloads the list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid.Adapters;
using WELVORIO.Languages;
using WELVORIO.Shared.Views;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "News")]
    public class NewsActivity : BaseWithBottomTabActivity
    {
        private ListView _newsList;
        private NewsListAdapter _adapter;
        /// <summary>
        /// BaseActivity.OnCreate inflates this layout before InitializeUI runs, so every view id
        /// looked up below must exist in it.
        /// </summary>
        protected override int LayoutId => Resource.Layout.newsactivity;

        [Inject]
        public NewsView Vm { get; set; }
        protected override void InitializeUI()
        {
            base.InitializeUI();
            CommonDI.Log.Info("1");
            // Hides the News tab in the bottom bar, since this screen is already the news screen.
            NewsLayout.Visibility = ViewStates.Gone;
            _newsList = FindViewById<ListView>(Resource.Id.newsList);
            // The adapter is built over whatever list Vm.News holds at this moment, which is why
            // OnCreate restores saved news before calling base.OnCreate.
            _adapter = new NewsListAdapter(this, Vm.News);
            _newsList.Adapter = _adapter;
            CommonDI.Log.Info("2");
        }

        protected override void InitializeEvents()
        {
            CommonDI.Log.Info("3");
            base.InitializeEvents();
            _newsList.ItemClick += NewsListOnItemClick;
            Vm.NotifyChanged += VmOnNotifyChanged;
            _adapter.MarkRead += MarkRead;
            _adapter.DeleteItem += DeleteItem;
            CommonDI.Log.Info("4");
        }

        private void VmOnNotifyChanged()
        {
            // The adapter refresh and the dialog have to be touched on the UI thread; this also
            // hides any overlay left up by LoadNews, MarkRead or DeleteItem.
            RunOnUiThread(() =>
            {
                CommonDI.Log.Info("8");
                _adapter.NotifyDataSetChanged();
                HideProgressDialog();
            });
        }

        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);
            ActionbarTitle = language.News;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Restored before base.OnCreate so the adapter created during InitializeUI wraps the
            // restored list.
            if (savedInstanceState != null)
                Vm.News = JsonHelper.JsonDeserialize<List<UserNewsResource>>(savedInstanceState.GetString("PageData"));
            
            base.OnCreate(savedInstanceState);
            CommonDI.Log.Info("5");
            // Only a fresh start fetches from the server; a recreated screen keeps the restored
            // list.
            if (savedInstanceState == null)
            {
                LoadNews();
            }
            CommonDI.Log.Info("6");
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("PageData", JsonHelper.JsonSerializer(Vm.News));
        }

        private void NewsListOnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            CommonDI.Log.Info("9");
            var intent = new Intent(this, typeof(DetailNewsActivity));
            // The detail screen receives the item's HTML body and its record id; request code 9 is
            // the one OnActivityResult checks for.
            intent.PutExtra("ResultIntent", _adapter.Items[e.Position].DescrHTML);
            intent.PutExtra("RecordId", _adapter.Items[e.Position].RecordId);
            StartActivityForResult(intent, Infrastructure.RequestCode.NewsDetailRequestCode);
        }
        /// <summary>
        /// async void, started without awaiting from OnCreate and OnActivityResult; the overlay
        /// stays up while Vm.LoadNews runs.
        /// </summary>
        private async void LoadNews()
        {
            CommonDI.Log.Info("10");
            ShowProgressDialog();
            await Vm.LoadNews();
            CommonDI.Log.Info("11");
            HideProgressDialog();
        }

        private async void MarkRead(object sender, EventArgs eventArgs)
        {
            CommonDI.Log.Info("12");
            // The adapter raises MarkRead with the row position as sender, so this cast relies on
            // that convention.
            var position = (int) sender;
            var item = _adapter.Items[position];
            ShowProgressDialog();
            // Sends the inverse of the current flag, e.g. an item with ReadYN true is sent false.
            // The list is redrawn here only when the response reports success.
            var response = await Vm.NewsRead(item.RecordId, !item.ReadYN);
            if (response.Result)
            {
                _adapter.NotifyDataSetChanged();
            }
            HideProgressDialog();
        }

        private async void DeleteItem(object sender, EventArgs eventArgs)
        {
            CommonDI.Log.Info("13");
            // Same convention as MarkRead: the sender is the row position. No adapter refresh is
            // issued here after the delete.
            var position = (int)sender;
            var item = _adapter.Items[position];
            ShowProgressDialog();
            await Vm.DeleteNews(item.RecordId);
            HideProgressDialog();
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Any return from the detail screen reloads, whatever the result code, so changes made
            // there appear in the list.
            if (requestCode == Infrastructure.RequestCode.NewsDetailRequestCode)
            {
                LoadNews();
            }
        }
    }
}
