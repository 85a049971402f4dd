/* Stands in for Xamarin.Android's Android.Views (View, ViewGroup, LayoutInflater, Window),
   Android.Views.InputMethods, Android.Util, Android.Text and Android.Text.Method. */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidHost;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    public interface IMenu
    {
    }

    public interface IMenuItem
    {
    }

    public class Window : Java.Lang.Object
    {
        internal SoftInput SoftInputMode { get; private set; }

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public Resources Resources => Context.Resources;

        public int Id { get; set; } = -1;

        public ViewStates Visibility { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Focusable { get; set; } = true;

        public bool FocusableInTouchMode { get; set; } = true;

        public bool ClipToOutline { get; set; }

        /// <summary>
        /// A fresh Binder per view in this stub, whereas Android returns null until the view is
        /// attached to a window.
        /// </summary>
        public IBinder WindowToken { get; } = new Binder();

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        internal ViewGroup Parent { get; set; }

        /// <summary>Name of the background resource, for the console.</summary>
        internal string Background { get; private set; }

        public event EventHandler Click;

#pragma warning disable CS0067 // raised by finger touches, which the console does not send
        public event EventHandler<TouchEventArgs> Touch;
#pragma warning restore CS0067

        internal bool HasClick => Click != null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public bool PerformClick()
        {
            if (Click == null)
            {
                return false;
            }
            Click(this, EventArgs.Empty);
            return true;
        }

        public void SetBackgroundResource(int resid) => Background = Device.Require().Resources.NameOf(resid);

        /// <summary>
        /// Padding is discarded in this stub.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        public View FindViewById(int id) => FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal IReadOnlyList<View> Children => _children;

        public void AddView(View child) => AddView(child, -1, null);

        public void AddView(View child, int index) => AddView(child, index, null);

        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
            {
                // Android throws an IllegalStateException with this message; here it is an
                // InvalidOperationException.
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.Parent = this;
            if (@params != null)
            {
                child.LayoutParameters = @params;
            }
            // An index past the end appends the child here, where Android throws
            // IndexOutOfBoundsException.
            _children.Insert(index < 0 || index > _children.Count ? _children.Count : index, child);
        }

        public void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                child.Parent = null;
            }
            _children.Clear();
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _context;

        private LayoutInflater(Context context)
        {
            _context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Layouts.Inflate(_context, resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [Flags]
    public enum ShowFlags
    {
        None = 0,
        Implicit = 1,
        Forced = 2,
    }

    public enum ImeAction
    {
        ImeNull = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }

    /// <summary>The stand-in device has no soft keyboard, so these do nothing.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string GetAttributeValue(string namespaceUri, string name);
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }
}

namespace Android.Text.Method
{
    public class PasswordTransformationMethod : Java.Lang.Object
    {
    }
}
