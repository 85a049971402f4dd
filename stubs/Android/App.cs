/* Stands in for Xamarin.Android's Android.App (activities, application, services, dialogs,
   notifications, manifest attributes) and the Android.Manifest / Android.Resource constants. */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidHost;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The platform's own resources the app uses (values as on Android).</summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItemSingleChoice = 17367055;
        }

        public static class Id
        {
            public const int Text1 = 16908308;
        }
    }
}

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public class Activity : Context
    {
        private string _title;

        public Activity()
        {
        }

        internal View ContentView { get; private set; }
        internal bool Resumed { get; set; }
        internal bool Destroyed { get; set; }
        internal Activity Requester { get; set; }
        internal int RequestCode { get; set; } = -1;
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }

        public Intent Intent { get; set; }

        public Window Window { get; } = new Window();

        public ScreenOrientation RequestedOrientation { get; set; }

        public View CurrentFocus { get; internal set; }

        public bool IsFinishing { get; private set; }

        public string Title
        {
            get => _title ?? Device.Require().Resources.ResolveText(GetType().GetCustomAttribute<ActivityAttribute>()?.Label) ?? "";
            set => _title = value;
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(this).Inflate(layoutResID, null));

        public void SetContentView(View view) => ContentView = view;

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public View FindViewById(int id) => ContentView?.FindViewById(id);

        public void RunOnUiThread(Action action) => Device.Require().RunOnUi(action);

        public void StartActivityForResult(Intent intent, int requestCode) => Device.Require().StartActivity(this, intent, requestCode);

        public void StartActivityForResult(System.Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            IsFinishing = true;
            Device.Require().Finish(this);
        }

        public void RequestPermissions(string[] permissions, int requestCode) => Device.Require().GrantPermissions(this, permissions, requestCode);

        internal void CallCreate(Bundle state) => OnCreate(state);
        internal void CallResume() => OnResume();
        internal void CallPause() => OnPause();
        internal void CallDestroy() => OnDestroy();
        internal void CallSaveInstanceState(Bundle state) => OnSaveInstanceState(state);
        internal void CallActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    public class Application : Context
    {
        private static Application _last;

        public Application()
        {
            _last = this;
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _last = this;
        }

        /// <summary>The running application (the one the current device was started with).</summary>
        public static Context Context => Device.Current?.App ?? _last;

        public virtual void OnCreate()
        {
        }
    }

    public class Service : Context
    {
    }

    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        internal bool Cancelable { get; private set; } = true;

        /// <summary>Runs when Back cancels the dialog.</summary>
        internal Action CancelCallback { get; set; }

        public void Show()
        {
            if (!IsShowing)
            {
                IsShowing = true;
                Device.Require().DialogShown(this);
            }
        }

        public void Dismiss()
        {
            if (IsShowing)
            {
                IsShowing = false;
                Device.Require().DialogClosed(this);
            }
        }

        /// <summary>
        /// Hide dismisses the dialog just as Dismiss does in this stub, reporting it closed;
        /// Android's Dialog.hide only makes the window invisible and leaves the dialog to be shown
        /// again.
        /// </summary>
        public void Hide() => Dismiss();

        public void Cancel()
        {
            Dismiss();
            CancelCallback?.Invoke();
        }

        public void SetCancelable(bool flag) => Cancelable = flag;

        /// <summary>
        /// Empty in this stub, so the flag is dropped; on Android it sets whether a touch outside
        /// the window cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        /// <summary>One console line describing the dialog.</summary>
        internal virtual string Describe() => "dialog";
    }

    public class AlertDialog : Dialog
    {
        private readonly List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> _buttons = new List<(string, int, EventHandler<DialogClickEventArgs>)>();
        private string _title, _message;
        private string[] _items;
        private EventHandler<DialogClickEventArgs> _itemHandler;

        protected AlertDialog(Context context) : base(context)
        {
        }

        internal override string Describe()
        {
            var parts = new List<string> { _title, _message };
            if (_items != null)
            {
                parts.Add("items: " + string.Join(", ", _items));
            }
            parts.Add(string.Join(" ", _buttons.Select(b => "[" + b.Text + "]")));
            return "dialog: " + string.Join(" | ", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        /// <summary>Presses the button or picks the item with that text; false when there is none.</summary>
        internal bool Press(string text)
        {
            var item = _items == null ? -1 : Array.FindIndex(_items, i => string.Equals(i?.Trim(), text, StringComparison.OrdinalIgnoreCase));
            var button = _buttons.FindIndex(b => string.Equals(b.Text?.Trim(), text, StringComparison.OrdinalIgnoreCase));
            if (item < 0 && button < 0)
            {
                return false;
            }
            Dismiss();
            if (item >= 0)
            {
                _itemHandler?.Invoke(this, new DialogClickEventArgs(item));
            }
            else
            {
                _buttons[button].Handler?.Invoke(this, new DialogClickEventArgs(_buttons[button].Which));
            }
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog;

            public Builder(Context context)
            {
                _dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                _dialog._title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog._message = message;
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog._items = items;
                _dialog._itemHandler = handler;
                return this;
            }

            /// <summary>
            /// Each call appends another button here, so two SetPositiveButton calls give two
            /// buttons; Android's builder keeps one positive button and a later call replaces it.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, -1, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(text, -2, handler);

            /// <summary>
            /// Create returns the single dialog made in the Builder's constructor, so repeated
            /// calls hand back the same object; Android's builder makes a new dialog on each call.
            /// </summary>
            public AlertDialog Create() => _dialog;

            public AlertDialog Show()
            {
                _dialog.Show();
                return _dialog;
            }

            private Builder AddButton(string text, int which, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog._buttons.Add((text, which, handler));
                return this;
            }
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1,
    }

    public class ProgressDialog : Dialog
    {
        private string _message;

        public ProgressDialog(Context context) : base(context)
        {
        }

        /// <summary>
        /// The theme argument is ignored here, unlike Android, which builds the dialog with that
        /// theme.
        /// </summary>
        public ProgressDialog(Context context, int theme) : base(context)
        {
        }

        public bool Indeterminate { get; set; }

        public void SetMessage(string message) => _message = message;

        /// <summary>
        /// Empty in this stub; on Android the style chooses between a spinner and a horizontal bar.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style)
        {
        }

        internal override string Describe() => "progress: " + _message;
    }

    public class DatePickerDialog : Dialog
    {
        private readonly EventHandler<DateSetEventArgs> _callBack;
        private readonly DateTime _date;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            _callBack = callBack;
            _date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }

        internal override string Describe() => $"date picker: {_date:yyyy-MM-dd}";

        internal void Confirm(DateTime date)
        {
            Dismiss();
            _callBack?.Invoke(this, new DateSetEventArgs(date));
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }
        }
    }

    public class TimePickerDialog : Dialog
    {
        private readonly EventHandler<TimeSetEventArgs> _callBack;
        private readonly int _hour, _minute;

        /// <summary>
        /// is24HourView is ignored here; on Android it picks a 24-hour or a 12-hour AM/PM picker.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            _callBack = callBack;
            _hour = hourOfDay;
            _minute = minute;
        }

        internal override string Describe() => $"time picker: {_hour:00}:{_minute:00}";

        internal void Confirm(int hourOfDay, int minute)
        {
            Dismiss();
            _callBack?.Invoke(this, new TimeSetEventArgs(hourOfDay, minute));
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }

            public int Minute { get; }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x08000000,
        OneShot = 0x40000000,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; }

        /// <summary>
        /// The request code and flags are ignored here and each call makes a new object; Android
        /// uses them to decide whether an existing PendingIntent is reused or updated.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
    }

    public class Notification : Java.Lang.Object
    {
        internal Notification(string title, string text)
        {
            Title = title;
            Text = text;
        }

        internal string Title { get; }

        internal string Text { get; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public static NotificationManager FromContext(Context context) => new NotificationManager();

        /// <summary>
        /// The id is dropped in this stub; on Android a later Notify with the same id replaces the
        /// earlier notification.
        /// </summary>
        public void Notify(int id, Notification notification) => Device.Require().Notify(notification.Title, notification.Text);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }
}
