/*
 * Lists towns as "Town, PostCd", reusing convertView when given, so Northfield with 1234 shows as
 * "Northfield, 1234".
 */
using Android.App;
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;

namespace WELVORIO.Droid.Adapters
{
    public class TownListAdapter : CustomBaseAdapter<TownResource>
    {
        private readonly Activity _activity;

        public TownListAdapter(Activity activity, List<TownResource> towns) : base(towns)
        {
            _activity = activity;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView ?? Android.Views.View.Inflate(_activity, Android.Resource.Layout.SimpleListItem1, null);
            TownViewHolder viewHolder = new TownViewHolder(view);

            viewHolder.TextView.Text = this.Items[position].Town+", "+this.Items[position].PostCd;
            return view;
        }
    }
}
