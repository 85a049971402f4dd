/*
 * Base for swipe-list adapters over a List<T>, where a position serves as both the item id and the
 * item object, and Count follows Items, which must not be null.
 */
using AndroidSwipeLayout.Adapters;
using WELVORIO.Shared.DependencyResolver;
using Java.Lang;
using System.Collections.Generic;

namespace WELVORIO.Droid.Adapters
{
    public abstract class AppBaseAdapter<T> : BaseSwipeAdapter
    {
        public List<T> Items { get; set; }

        protected AppBaseAdapter(List<T> items)
        {
            Items = items;
            // Runs in the base constructor, so injection is done before the subclass constructor
            // body runs.
            Dependencies.Container.Inject(this);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count => Items.Count;

        public override Object GetItem(int position)
        {
            return position;
        }
    }
}
