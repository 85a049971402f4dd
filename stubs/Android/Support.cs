/* Stands in for the Android support libraries (Android.Support.V4.App / .Content / .View,
   Android.Support.V7.App) and the AndroidSwipeLayout library. */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }

    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            private string _title, _text;

            public Builder(Context context, string channelId)
            {
            }

            /// <summary>
            /// The icon, auto-cancel, sound and content intent are all dropped in this stub; only
            /// the title and text reach the built Notification.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;

            public Builder SetContentTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _text = text;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetSound(Android.Net.Uri sound) => this;

            public Builder SetContentIntent(PendingIntent intent) => this;

            public Notification Build() => new Notification(_title, _text);
        }
    }

    public class Fragment : Java.Lang.Object
    {
    }

    public class FragmentManager : Java.Lang.Object
    {
    }

    public class FragmentTransaction : Java.Lang.Object
    {
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>The stand-in device grants every permission.</summary>
    public static class PermissionChecker
    {
        public static int CheckSelfPermission(Context context, string permission) => (int)Permission.Granted;
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        /// <summary>Raised by NotifyDataSetChanged; the pager showing the adapter rebuilds its page.</summary>
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) =>
            throw new NotSupportedException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(Android.Views.View container, int position, Java.Lang.Object @object) =>
            throw new NotSupportedException("Required method destroyItem was not overridden");

        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    /// <summary>Keeps the current page instantiated through the adapter.</summary>
    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        private Java.Lang.Object _page;
        private int _pagePosition;

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                DestroyPage();
                if (_adapter != null)
                {
                    _adapter.Changed -= Refresh;
                }
                _adapter = value;
                if (value != null)
                {
                    value.Changed += Refresh;
                }
                ShowPage(0);
            }
        }

        public int CurrentItem
        {
            get => _pagePosition;
            set
            {
                var old = _pagePosition;
                ShowPage(value);
                if (_pagePosition != old)
                {
                    PageSelected?.Invoke(this, new PageSelectedEventArgs(_pagePosition));
                }
            }
        }

        private void Refresh() => ShowPage(_pagePosition);

        private void ShowPage(int position)
        {
            DestroyPage();
            var count = _adapter?.Count ?? 0;
            // Only the current page is instantiated, while Android's ViewPager by default also
            // keeps one page on each side.
            _pagePosition = count == 0 ? 0 : Math.Clamp(position, 0, count - 1);
            if (count > 0)
            {
                _page = _adapter.InstantiateItem(this, _pagePosition);
            }
        }

        private void DestroyPage()
        {
            if (_page != null)
            {
                _adapter.DestroyItem(this, _pagePosition, _page);
                _page = null;
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }

        internal bool ShowTitle { get; private set; } = true;

        public void SetDisplayShowTitleEnabled(bool showTitle) => ShowTitle = showTitle;
    }

    public class AppCompatActivity : Activity
    {
        private ActionBar _actionBar;

        public ActionBar SupportActionBar => _actionBar ??= new ActionBar { Title = Title };
    }
}

namespace AndroidSwipeLayout
{
    /// <summary>A row whose action buttons are shown by swiping; the console reaches them directly.</summary>
    public class SwipeLayout : FrameLayout
    {
        public SwipeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Does nothing in this stub; in the library, Close slides an open row shut.
        /// </summary>
        public void Close(bool smooth)
        {
        }
    }
}

namespace AndroidSwipeLayout.Adapters
{
    public abstract class BaseSwipeAdapter : BaseAdapter
    {
        public abstract Android.Views.View GenerateView(int position, ViewGroup parent);

        public abstract void FillValues(int position, Android.Views.View convertView);

        public abstract int GetSwipeLayoutResourceId(int position);

        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            var view = convertView ?? GenerateView(position, parent);
            FillValues(position, view);
            return view;
        }
    }
}
