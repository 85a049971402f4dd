/*
 * Lists leave types by Descr in the platform's simple one-line row, reusing convertView when the
 * list provides one.
 */
using Android.App;
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;

namespace WELVORIO.Droid.Adapters
{
    public class LeaveTypeListAdapter : CustomBaseAdapter<GetLeaveTypeResource>
    {
        private readonly Activity _activity;

        public LeaveTypeListAdapter(Activity activity, List<GetLeaveTypeResource> leaveTypes) : base(leaveTypes)
        {
            _activity = activity;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView ?? Android.Views.View.Inflate(_activity, Android.Resource.Layout.SimpleListItem1, null);
            // A new holder is made on each call and only finds Text1.
            LeaveTypeViewHolder viewHolder = new LeaveTypeViewHolder(view);

            viewHolder.TextView.Text = this.Items[position].Descr;
            return view;
        }
    }
}
