/*
 * Binds news items to swipeable rows that offer read/unread and delete actions. GenerateView
 * inflates news_swipe_layout and attaches click handlers to the TVMarkRead text and the IVDelete
 * image once per view. FillValues then builds a NewsViewHolder, which recreates the image and
 * subject views, and fills them from the item. The position is stored in both action views' Tag,
 * so the handlers can raise MarkRead or DeleteItem with it as sender. Binding is logged at
 * numbered checkpoints, and any exception is logged and not rethrown, which leaves the row partly
 * bound.
 */
using AndroidSwipeLayout.Adapters;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Droid.UI;
using WELVORIO.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELVORIO.Droid.Adapters
{
    public class NewsListAdapter : AppBaseAdapter<UserNewsResource>
    {
        private readonly NewsActivity _activity;

        /// <summary>
        /// Both events are raised with the row position as sender and null args, and no item flag
        /// is checked first.
        /// </summary>
        public EventHandler MarkRead;
        public EventHandler DeleteItem;

        public NewsListAdapter(NewsActivity activity, List<UserNewsResource> news) : base(news)
        {
            _activity = activity;
        }

        public override void FillValues(int position, Android.Views.View convertView)
        {
            _activity.CommonDI.Log.Info("15 position: " + position);
            
            try
            {
                _activity.CommonDI.Log.Info("16 position: " + position);
                var userNews = Items[position];
                _activity.CommonDI.Log.Info("position: " + position + "Json : " + JsonHelper.JsonSerializer(userNews));

                // FitToScreenYN lets the holder size the image. The holder also clears and
                // recreates the content views, so nothing from the row's previous item remains.
                var viewHolder = new NewsViewHolder(_activity, convertView, userNews.FitToScreenYN);
                
                // Images that fill the width are shown without the subject line.
                if(userNews.FitToScreenYN)
                {
                    viewHolder.Subject.Visibility = Android.Views.ViewStates.Gone;
                }
                else{
                    viewHolder.Subject.Visibility = Android.Views.ViewStates.Visible;
                }
                _activity.CommonDI.Log.Info("17 position: " + position);
                if (userNews.Attachment != null && userNews.Attachment.Any())
                {
                    // Only the first attachment is shown, so three attachments still give one
                    // image.
                    viewHolder.NewsImage.SetImageFromBase64(userNews.Attachment.FirstOrDefault().FileContent);
                }
                else
                {
                    // The ImageView is new on each bind, so hiding it here does not affect later
                    // items shown in the same row.
                    viewHolder.NewsImage.Visibility = Android.Views.ViewStates.Gone;
                }

                viewHolder.Subject.Text = userNews.Subject;
                viewHolder.CreateDate.Text = userNews.CreDateTime.ToAppDateString(DateTimeFormat.Long);

                viewHolder.SwipeLayout.Close(true);

                _activity.CommonDI.Log.Info("18 position: " + position);
                // A read item offers "Mark as Unread" on red with a white row, and an unread item
                // offers "Mark as Read" on blue with a gray_light row.
                if (userNews.ReadYN)
                {
                    viewHolder.MarkRead.Text = "Mark as Unread";
                    viewHolder.MarkRead.SetBackgroundResource(Resource.Color.swipe_item_red);
                }
                else
                {
                    viewHolder.MarkRead.Text = "Mark as Read";
                    viewHolder.MarkRead.SetBackgroundResource(Resource.Color.swipe_item_blue);
                }


                // Positions are rewritten on every bind because recycled rows keep the handlers
                // attached in GenerateView.
                viewHolder.MarkRead.Tag = viewHolder.Delete.Tag = position;
                viewHolder.NewsViewLayout.SetBackgroundResource(userNews.ReadYN ? Resource.Color.white : Resource.Color.gray_light);
                _activity.CommonDI.Log.Info("19 position: " + position);
            }
            catch (Exception e)
            {
                _activity.CommonDI.Log.Error("News Adapter: ", e);
            }
        }

        public override Android.Views.View GenerateView(int position, Android.Views.ViewGroup parent)
        {
            var view = Android.Views.View.Inflate(_activity, Resource.Layout.news_swipe_layout, null);
            var markRead = view.FindViewById<Android.Widget.TextView>(Resource.Id.TVMarkRead);
            var delete = view.FindViewById<Android.Widget.ImageView>(Resource.Id.IVDelete);
            markRead.Click += MarkReadOnClick;
            delete.Click += DeleteOnClick;
            return view;
        }


        private void MarkReadOnClick(object sender, EventArgs eventArgs)
        {
            var position = (int)((Android.Widget.TextView)sender).Tag;
            // Tapping the first row raises MarkRead with sender 0, and the subscriber looks up the
            // item.
            MarkRead?.Invoke(position, null);
        }

        private void DeleteOnClick(object sender, EventArgs eventArgs)
        {
            var position = (int)((Android.Widget.ImageView)sender).Tag;
            DeleteItem?.Invoke(position, null);
        }

        public override int GetSwipeLayoutResourceId(int position)
        {
            return Resource.Id.NewsSwipeLayout;
        }
    }
}
