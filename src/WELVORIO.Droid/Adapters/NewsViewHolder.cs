/*
 * Rebuilds the dynamic part of a news row each time the row is bound. The constructor finds the
 * fixed views, empties LNewsContent, then adds a fresh ImageView followed by a subject UITextView,
 * so the content area holds just these two views in that order. Because the views are replaced
 * rather than reused, visibility or image state set for a previous item never carries over.
 */
using Android.App;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using AndroidSwipeLayout;
using WELVORIO.Droid.UI;

namespace WELVORIO.Droid.Adapters
{
    public class NewsViewHolder
    {
        private readonly Activity _activity;
        public readonly TextView MarkRead;
        public ImageView Delete;
        public readonly SwipeLayout SwipeLayout;
        public readonly LinearLayout NewsContent;
        public readonly RelativeLayout NewsViewLayout;
        public ImageView NewsImage { get; private set; }
        public TextView Subject { get; private set; }
        public TextView CreateDate { get; }

        public NewsViewHolder(Activity activity, View view, bool fitToScreenYN)
        {
            _activity = activity;
            NewsContent = view.FindViewById<LinearLayout>(Resource.Id.LNewsContent);
            // Removes every child, including any declared in the layout, before the new views are
            // added.
            NewsContent.RemoveAllViews();
            MarkRead = view.FindViewById<TextView>(Resource.Id.TVMarkRead);
            Delete = view.FindViewById<ImageView>(Resource.Id.IVDelete);
            // Uses the same id the adapter returns from GetSwipeLayoutResourceId.
            SwipeLayout = view.FindViewById<SwipeLayout>(Resource.Id.NewsSwipeLayout);
            CreateDate = view.FindViewById<TextView>(Resource.Id.NewsTVDate);
            NewsViewLayout = view.FindViewById<RelativeLayout>(Resource.Id.NewsLayout);



            SetImage(fitToScreenYN);
            SetSubject();
        }

        private void SetImage(bool fitToScreenYN)
        {
            NewsImage = new ImageView(_activity);
            NewsImage.SetScaleType(ImageView.ScaleType.FitCenter);
            NewsImage.SetAdjustViewBounds(true);
            var height = _activity.Resources.GetDimensionPixelSize(Resource.Dimension.shortHeight);
            // When fitToScreenYN is false, the shortHeight size is used as the width; otherwise
            // the width is MatchParent. The height wraps the content, which AdjustViewBounds keeps
            // in the image's aspect ratio.
            var layoutParams = new LinearLayout.LayoutParams(fitToScreenYN ? ViewGroup.LayoutParams.MatchParent : height , ViewGroup.LayoutParams.WrapContent);
            NewsContent.AddView(NewsImage, layoutParams);
        }

        private void SetSubject()
        {
            // UITextView applies the app font in its constructor.
            Subject = new UITextView(_activity)
            {
            };
            var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) { Gravity = GravityFlags.Top };
            var paddingMedium = _activity.Resources.GetDimensionPixelSize(Resource.Dimension.paddingMedium);
            // Applies the same paddingMedium pixels on all four sides.
            Subject.SetPadding(paddingMedium, paddingMedium, paddingMedium, paddingMedium); ;
            NewsContent.AddView(Subject, layoutParams);
        }
    }
}
