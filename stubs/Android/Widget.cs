/* Stands in for Xamarin.Android's Android.Widget (text views, images, layouts, lists, adapters,
   Toast) and Android.Webkit.WebView. */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using AndroidHost;

namespace Android.Widget
{
    /// <summary>
    /// Keeps what each widget is given in plain properties; a ListView builds one row per adapter
    /// item when its adapter is set, and again whenever a BaseAdapter it holds calls
    /// NotifyDataSetChanged.
    /// </summary>
    public class TextView : View
    {
        private string _text = "";

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// This constructor drops the style attribute, and the four-argument one below also drops
        /// the style resource, while Android applies both to the view.
        /// </summary>
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Setting a different text raises TextChanged, as Android's text watchers do.</summary>
        public string Text
        {
            get => _text;
            set
            {
                var text = value ?? "";
                // Setting the same text again raises nothing in this stub, while Android's
                // TextView notifies its text watchers on every SetText call.
                if (text == _text)
                {
                    return;
                }
                var before = _text.Length;
                _text = text;
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before, text.Length));
            }
        }

        public string Hint { get; set; }

        public Typeface Typeface { get; private set; }

        internal Color? TextColor { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

#pragma warning disable CS0067 // raised by the soft keyboard, which the stand-in device lacks
        public event EventHandler<EditorActionEventArgs> EditorAction;
#pragma warning restore CS0067

        public void SetTextColor(Color color) => TextColor = color;

        /// <summary>
        /// Only the typeface is kept, and the style argument is ignored, while Android's TextView
        /// applies that style to the text.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(ImeAction actionId)
            {
                ActionId = actionId;
            }

            public ImeAction ActionId { get; }

            public bool Handled { get; set; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>What the view shows, for the console: a resource name or "bitmap WxH".</summary>
        internal string Image { get; set; }

        public void SetImageResource(int resId) => Image = Device.Require().Resources.NameOf(resId);

        public void SetImageBitmap(Bitmap bm) => Image = bm == null ? null : $"bitmap {bm.Width}x{bm.Height}";

        /// <summary>
        /// Scale type and adjust-view-bounds are ignored in this stub, while Android's ImageView
        /// uses them to size and fit the image.
        /// </summary>
        public void SetScaleType(ScaleType scaleType)
        {
        }

        public void SetAdjustViewBounds(bool adjustViewBounds)
        {
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            public static ScaleType FitCenter { get; } = new ScaleType();
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
    }

    public interface IListAdapter
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        /// <summary>Raised by NotifyDataSetChanged; the list showing the adapter rebuilds its rows.</summary>
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => new Java.Lang.Object(this[position]);
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal void RaiseItemClick(View view, int position, long id) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    /// <summary>Builds one row per adapter item whenever the adapter is set or reports a change.</summary>
    public class ListView : AdapterView
    {
        private readonly List<View> _rows = new List<View>();
        private IListAdapter _adapter;
        private int _checked = -1;

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal IReadOnlyList<View> Rows => _rows;

        public IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter old)
                {
                    old.Changed -= Refresh;
                }
                _adapter = value;
                if (value is BaseAdapter adapter)
                {
                    adapter.Changed += Refresh;
                }
                Refresh();
            }
        }

        public ChoiceMode ChoiceMode { get; set; }

        public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single ? _checked : -1;

        public void SetItemChecked(int position, bool value)
        {
            if (value)
            {
                _checked = position;
            }
            else if (_checked == position)
            {
                _checked = -1;
            }
        }

        /// <summary>A tap on a row: checks it in single choice mode, then raises ItemClick.</summary>
        internal void ClickRow(int position)
        {
            if (ChoiceMode == ChoiceMode.Single)
            {
                _checked = position;
            }
            RaiseItemClick(_rows[position], position, _adapter.GetItemId(position));
        }

        /// <summary>
        /// Every row is built at once with no view to reuse, while Android's ListView builds only
        /// the visible rows and passes recycled views as convertView.
        /// </summary>
        private void Refresh()
        {
            _rows.Clear();
            for (var i = 0; _adapter != null && i < _adapter.Count; i++)
            {
                _rows.Add(_adapter.GetView(i, null, this));
            }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        /// <summary>
        /// The duration is ignored in this stub, whereas an Android toast stays up for a short or a
        /// long time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Device.Require().ShowToast(_text);
    }
}

namespace Android.Webkit
{
    public class WebView : Android.Views.View
    {
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The HTML last loaded, for the console.</summary>
        internal string Html { get; private set; }

        /// <summary>Loads the data as a plain string.</summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Html = data;
    }
}
