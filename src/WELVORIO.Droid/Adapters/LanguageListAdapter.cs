/*
 * Lists languages by Descr in the platform's single-choice row layout, reusing convertView when
 * given. The checked mark comes from the list's choice mode, not from this adapter.
 */
using Android.App;
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;

namespace WELVORIO.Droid.Adapters
{
    public class LanguageListAdapter : CustomBaseAdapter<LanguageListResource>
    {
        private readonly Activity _activity;

        public LanguageListAdapter(Activity activity, List<LanguageListResource> languages) : base(languages)
        {
            _activity = activity;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView ?? Android.Views.View.Inflate(_activity, Android.Resource.Layout.SimpleListItemSingleChoice, null);
            // The holder only looks up Text1, which in this layout is the checkable text row.
            LanguageViewHolder viewHolder = new LanguageViewHolder(view);

            viewHolder.TextView.Text = this.Items[position].Descr;
            return view;
        }
    }
}
