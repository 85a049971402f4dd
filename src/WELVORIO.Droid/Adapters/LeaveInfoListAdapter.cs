/*
 * Shows each leave type's name and balance in list_item_leave_info. The name in the row at
 * position 1 gets one color and every other row gets another.
 */
using Android.App;
using WELVORIO.ApiServices.Resources;
using System.Collections.Generic;

namespace WELVORIO.Droid.Adapters
{
    public class LeaveInfoListAdapter : CustomBaseAdapter<LeaveInfoResource>
    {
        private readonly Activity _activity;

        public LeaveInfoListAdapter(Activity activity, List<LeaveInfoResource> leaveTypes) : base(leaveTypes)
        {
            _activity = activity;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView ?? Android.Views.View.Inflate(_activity, Resource.Layout.list_item_leave_info, null);
            LeaveInfoViewHolder viewHolder = new LeaveInfoViewHolder(view);
            // The color is set in both branches because convertView may have been used for the
            // other kind of row.
            if (position == 1)
            {
                viewHolder.LeaveTypeLabel.SetTextColor(new Android.Graphics.Color(189, 91, 163));
            }
            else{
                viewHolder.LeaveTypeLabel.SetTextColor(new Android.Graphics.Color(89, 118, 168));
            }

            viewHolder.LeaveTypeLabel.Text = this.Items[position].LeaveCdText;
            // G29 is the general format with up to 29 significant digits; for a decimal it drops
            // trailing zeros, so 2.50 shows as 2.5.
            viewHolder.Balance.Text = this.Items[position].NbrOfDays.ToString("G29");
            return view;
        }

    }
}
