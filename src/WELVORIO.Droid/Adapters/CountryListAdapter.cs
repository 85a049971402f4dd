/*
 * Fills a one-line list row with each country's Descr. It reuses convertView when the list offers
 * one and otherwise inflates the platform's simple_list_item_1 layout.
 */
using Android.App;
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;

namespace WELVORIO.Droid.Adapters
{
    public class CountryListAdapter : CustomBaseAdapter<CountryResource>
    {
        private readonly Activity _activity;

        public CountryListAdapter(Activity activity, List<CountryResource> countries) : base(countries)
        {
            _activity = activity;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView ?? Android.Views.View.Inflate(_activity, Android.Resource.Layout.SimpleListItem1, null);
            // A new holder is made on each call, and it only looks up the row's Text1 view.
            CountryViewHolder viewHolder = new CountryViewHolder(view);

            viewHolder.TextView.Text = this.Items[position].Descr;
            return view;
        }
    }
}
