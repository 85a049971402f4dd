/*
 * Shows a user's leave requests as swipeable rows and turns taps on a row's delete icon or
 * document label into actions. GenerateView inflates the row layout and attaches both click
 * handlers once per view. FillValues makes a view holder, closes the swipe and lets BindData copy
 * the item's fields. BindData also stores the position in the Tag of both clickable views, which
 * is how the handlers find the item in Items when a recycled row is tapped. Deletion is reported
 * through DeleteItem, while opening a document starts ViewDocumentActivity directly.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidSwipeLayout.Adapters;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid;
using System.Collections.Generic;
using WELVORIO.Utilities;

namespace WELVORIO.Droid.Adapters
{
    public class AbsencesListAdapter : AppBaseAdapter<GetUserLeavesResource>
    {
        private readonly BaseActivity _activity;

        /// <summary>
        /// Raised with the row position as sender and null args, and only for items whose
        /// CanDeleteYN is true.
        /// </summary>
        public EventHandler DeleteItem;

        public AbsencesListAdapter(BaseActivity activity, List<GetUserLeavesResource> leaves) : base(leaves)
        {
            _activity = activity;
        }

        public override void FillValues(int position, Android.Views.View convertView)
        {
            var viewHolder = new AbsenceViewHolder(convertView,_activity.CommonDI);
            // A recycled row may still be swiped open from its previous item, so it is closed
            // before new data is shown.
            viewHolder.SwipeLayout.Close(true);
            BindData(viewHolder, Items[position], position);
        }

        private void BindData(AbsenceViewHolder viewHolder, GetUserLeavesResource data, int position)
        {
            viewHolder.LeaveTypeValue.Text = data.LeaveCdText;
            viewHolder.StatusValue.Text = data.StatusCdText;
            viewHolder.FromDateValue.Text = data.StartDateTime.ToAppDateString();
            viewHolder.ToDateValue.Text = data.StopDateTime.ToAppDateString();
            viewHolder.DurationValue.Text = data.Duration;
            viewHolder.ReasonValue.Text = data.Descr;
            // The label is shown only for leaves with attachments, and ViewDocumentLabelOnClick
            // checks the same flag again.
            viewHolder.ViewDocumentLabel.Visibility = data.AttachmentsYN ? ViewStates.Visible : ViewStates.Gone;

            // The delete icon stays clickable in both cases; the dark icon on gray marks rows that
            // DeleteButtonOnClick will ignore.
            if (data.CanDeleteYN)
            {
                viewHolder.Delete.SetImageResource(Resource.Drawable.delete);
                viewHolder.Delete.SetBackgroundResource(Resource.Color.swipe_item_red);
            }
            else
            {
                viewHolder.Delete.SetImageResource(Resource.Drawable.delete_dark);
                viewHolder.Delete.SetBackgroundResource(Resource.Color.gray_light);
            }


            // Tags are rewritten on every bind because the handlers were attached once in
            // GenerateView and read the position only from Tag.
            viewHolder.ViewDocumentLabel.Tag = viewHolder.Delete.Tag = position;
        }


        public override Android.Views.View GenerateView(int position, ViewGroup parent)
        {
            var view = Android.Views.View.Inflate(_activity, Resource.Layout.absence_swipe_layout, null);
            var delete = view.FindViewById<ImageView>(Resource.Id.itemAbsenceDeleteImageView);
            var viewDocumentLabel = view.FindViewById<Android.Widget.TextView>(Resource.Id.itemAbsenceViewDocumentLabel);
            delete.Click += DeleteButtonOnClick;
            viewDocumentLabel.Click += ViewDocumentLabelOnClick;
            return view;
        }

        private void ViewDocumentLabelOnClick(object sender, EventArgs eventArgs)
        {
            // Reads the position BindData stored, so Items must still be the list the row was
            // bound from.
            var position = (int)((Android.Widget.TextView)sender).Tag;
            var leave = Items[position];
            if (leave.AttachmentsYN)
            {
                Intent intent = new Intent(_activity, typeof(ViewDocumentActivity));
                // Passes the leave's RecordId under the ResultIntent key.
                intent.PutExtra(Infrastructure.IntentContants.ResultIntent, leave.RecordId);
                _activity.StartActivity(intent);
            }
        }

        private void DeleteButtonOnClick(object sender, EventArgs e)
        {
            var position = (int)((ImageView)sender).Tag;
            var absence = Items[position];
            if(absence.CanDeleteYN)
            {
                // Subscribers get the position as sender; tapping the third row gives 2.
                DeleteItem?.Invoke(position, null);
            }
        }

        public override int GetSwipeLayoutResourceId(int position)
        {
            // Tells the swipe base class which view in absence_swipe_layout is the swipe
            // container.
            return Resource.Id.absenceSwipeLayout;
        }
    }
}
