/*
 * Adds the shared bottom tab bar (Home, Back, News, Absences, Profile) to the base screen. It
 * finds the tab layouts and labels, localizes the labels, and turns each tap into navigation.
 * Subclasses must call the base InitializeUI before using the protected layouts, as NewsActivity
 * and AbsencesActivity do when they hide their own tab.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using WELVORIO.Languages;

namespace WELVORIO.Droid
{
    public abstract class BaseWithBottomTabActivity : BaseActivity
    {
        /// <summary>
        /// Protected so a subclass can hide the tab of the screen it is.
        /// </summary>
        protected LinearLayout HomeLayout, BackLayout, NewsLayout, AbsencesLayout, ProfileLayout;

        protected override void InitializeUI()
        {
            // Runs after the base creates the progress dialog; the subclass layout must contain
            // all five tab ids and their labels.
            base.InitializeUI();
            HomeLayout = FindViewById<LinearLayout>(Resource.Id.homeLayout);
            BackLayout = FindViewById<LinearLayout>(Resource.Id.backLayout);
            ProfileLayout = FindViewById<LinearLayout>(Resource.Id.profileLayout);
            NewsLayout = FindViewById<LinearLayout>(Resource.Id.newsLayout);
            AbsencesLayout = FindViewById<LinearLayout>(Resource.Id.absencesLayout);
            _homeLabel = FindViewById<TextView>(Resource.Id.homelabel);
            _backLabel = FindViewById<TextView>(Resource.Id.backLabel);
            _newsLabel = FindViewById<TextView>(Resource.Id.newslabel);
            _absencesLabel = FindViewById<TextView>(Resource.Id.absenceslabel);
            _myProfileLabel = FindViewById<TextView>(Resource.Id.profilelabel);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            HomeLayout.Click += HomeLayoutOnClick;
            NewsLayout.Click += NewsLayoutOnClick;
            BackLayout.Click += BackLayoutOnClick;
            AbsencesLayout.Click += AbsencesLayoutOnClick;
            ProfileLayout.Click += ProfileLayoutOnClick;
        }

        /// <summary>
        /// Set in InitializeUI. SetLanguageLabel first runs from OnResume, after OnCreate, so these
        /// are set by then.
        /// </summary>
        private TextView _homeLabel, _backLabel, _newsLabel, _absencesLabel, _myProfileLabel;
        protected override void SetLanguageLabel(ILanguage language)
        {
            base.SetLanguageLabel(language);
            _homeLabel.Text = language.Home;
            _backLabel.Text = language.Back;
            _newsLabel.Text = language.News;
            _absencesLabel.Text = language.Absences;
            _myProfileLabel.Text = language.MyProfile;
        }
        private void HomeLayoutOnClick(object sender, System.EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(HomeActivity));
            // ClearTop closes the activities above the target when it is already in the task,
            // instead of stacking another copy of it.
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void NewsLayoutOnClick(object sender, System.EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(NewsActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void AbsencesLayoutOnClick(object sender, System.EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(AbsencesActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void ProfileLayoutOnClick(object sender, System.EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(ProfileActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void BackLayoutOnClick(object sender, System.EventArgs eventArgs)
        {
            // Back closes only this screen and returns to whatever is beneath it in the stack.
            this.Finish();
        }
    }
}
