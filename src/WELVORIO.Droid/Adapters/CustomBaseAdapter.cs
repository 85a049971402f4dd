/*
 * Base for simple list adapters over a List<T>. The position is the item id, the indexer reads
 * Items directly, and dependencies are injected while the object is constructed.
 */
using WELVORIO.Shared.DependencyResolver;
using System.Collections.Generic;

namespace WELVORIO.Droid.Adapters
{
    public abstract class CustomBaseAdapter<T> : Android.Widget.BaseAdapter<T>
    {
        public List<T> Items { get; set; }

        protected CustomBaseAdapter(List<T> items)
        {
            Items = items;
            Dependencies.Container.Inject(this);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count => Items.Count;

        public override T this[int position] => Items[position];
    }
}
