/*
 * Holds the Text1 view of a town row so the adapter can set its text.
 */
using Android.Views;
using Android.Widget;

namespace WELVORIO.Droid.Adapters
{
    public class TownViewHolder
    {
        public readonly TextView TextView;

        public TownViewHolder(View view)
        {
            TextView = view.FindViewById<TextView>(Android.Resource.Id.Text1);
        }
    }
}
