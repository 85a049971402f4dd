/*
 * Base of the app's screens for the action bar: the title shown on top and its setup.
 */
using Android.Support.V7.App;

namespace WELVORIO.Droid
{
    public abstract class ExtendedActionBarBase : AppCompatActivity
    {
        protected string ActionbarTitle
        {
            get => SupportActionBar.Title;
            set => SupportActionBar.Title = value;
        }

        protected void SetCustomActionBar()
        {
            SupportActionBar.SetDisplayShowTitleEnabled(true);
        }
    }
}
