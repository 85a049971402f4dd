/*
 * Holds the Text1 view of a language row so the adapter can set its text.
 */
using Android.Views;
using Android.Widget;

namespace WELVORIO.Droid.Adapters
{
    public class LanguageViewHolder
    {
        public readonly TextView TextView;

        public LanguageViewHolder(View view)
        {
            TextView = view.FindViewById<TextView>(Android.Resource.Id.Text1);
        }
    }
}
