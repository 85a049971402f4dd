/*
 * Holds the Text1 view of a country row so the adapter can set its text.
 */
using Android.Views;
using Android.Widget;

namespace WELVORIO.Droid.Adapters
{
    public class CountryViewHolder
    {
        public readonly TextView TextView;

        public CountryViewHolder(View view)
        {
            TextView = view.FindViewById<TextView>(Android.Resource.Id.Text1);
        }
    }
}
