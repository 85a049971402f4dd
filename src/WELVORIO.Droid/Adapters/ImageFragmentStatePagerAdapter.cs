/*
 * Pages through a list of image strings. InstantiateItem inflates layout_image_intro_item, passes
 * that page's string to SetImageFromBase64 on its IVManual view, adds the view to the pager and
 * returns the view itself as the page key. For this reason IsViewFromObject compares by reference,
 * and DestroyItem removes that same view.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using WELVORIO.Droid.UI;
using Java.Lang;
using System.Collections.Generic;

namespace WELVORIO.Droid.Adapters
{
    public class ImageFragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly Context _context;
        public List<string> Images;

        /// <summary>
        /// Images must not be null; an empty list gives zero pages.
        /// </summary>
        public override int Count => Images.Count;

        public ImageFragmentStatePagerAdapter(Context context, List<string> images)
        {
            _context = context;
            Images = images;
        }

        public override bool IsViewFromObject(View view, Object @object)
        {
            return view == @object;
        }

        public override Object InstantiateItem(ViewGroup container, int position)
        {
            var view = LayoutInflater.From(_context).Inflate(Resource.Layout.layout_image_intro_item, null);
            view.FindViewById<ImageView>(Resource.Id.IVManual).SetImageFromBase64(Images[position]);
            container.AddView(view, 0);
            return view;
        }

        public override void DestroyItem(View collection, int position, Object view)
        {
            ((Android.Support.V4.View.ViewPager)collection).RemoveView((View)view);
        }
    }
}
