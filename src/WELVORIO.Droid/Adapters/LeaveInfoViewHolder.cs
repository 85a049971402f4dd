/*
 * Looks up the TVLeave name label and the TVBalance text of a leave-balance row so the adapter can
 * fill them.
 */
using Android.Views;
using Android.Widget;

namespace WELVORIO.Droid.Adapters
{
    public class LeaveInfoViewHolder
    {
        public readonly TextView LeaveTypeLabel;
        public readonly TextView Balance;

        public LeaveInfoViewHolder(View view)
        {
            LeaveTypeLabel = view.FindViewById<TextView>(Resource.Id.TVLeave);
            Balance = view.FindViewById<TextView>(Resource.Id.TVBalance);
        }
    }
}
