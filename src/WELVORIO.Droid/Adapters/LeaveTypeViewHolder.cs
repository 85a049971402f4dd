/*
 * Holds the Text1 view of a leave-type row so the adapter can set its text.
 */
using Android.Views;
using Android.Widget;

namespace WELVORIO.Droid.Adapters
{
    public class LeaveTypeViewHolder
    {
        public readonly TextView TextView;

        public LeaveTypeViewHolder(View view)
        {
            TextView = view.FindViewById<TextView>(Android.Resource.Id.Text1);
        }
    }
}
