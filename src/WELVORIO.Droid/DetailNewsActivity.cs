/*
 * Shows one news item as HTML in a WebView and then marks it as read through the injected view
 * model. InitializeUI hides NewsLayout, finds the WebView and calls SetData, which loads the
 * "ResultIntent" extra and then starts SetRead.
 */
using Android.App;
using Android.Webkit;
using WELVORIO.Shared.Views;
using Ninject;

namespace WELVORIO.Droid
{
    [Activity(Label = "News")]
    public class DetailNewsActivity : BaseWithBottomTabActivity
    {
        protected override int LayoutId => Resource.Layout.NewsDetailPage;

        [Inject]
        public NewsDetailView Vm { get; set; }

        private WebView _newsWebView;

        protected override void InitializeUI()
        {
            base.InitializeUI();

            _newsWebView = FindViewById<WebView>(Resource.Id.newsText);
            NewsLayout.Visibility = Android.Views.ViewStates.Gone;

            // SetData must run after _newsWebView is assigned above, or LoadDataWithBaseURL would
            // be called on null.
            SetData();
        }

        protected override void SetLanguageLabel(Languages.ILanguage language)
        {
            base.SetLanguageLabel(language);

            ActionbarTitle = language.News;
        }

        private void SetData()
        {
            var message = Intent.GetStringExtra("ResultIntent");
            // Loaded as a plain string, so a '#' or '%' in the news is not read as part of a URL.
            _newsWebView.LoadDataWithBaseURL(null, message, "text/html", "UTF-8", null);

            SetRead();
        }

        /// <summary>
        /// async void, so InitializeUI returns at once; the progress dialog stays up until NewsRead
        /// finishes.
        /// </summary>
        private async void SetRead()
        {
            // A missing "RecordId" extra gives 0, which is passed to NewsRead unchanged.
            var recordId = Intent.GetIntExtra("RecordId", 0);

            ShowProgressDialog();
            await Vm.NewsRead(recordId, true);
            HideProgressDialog();
        }
    }
}
