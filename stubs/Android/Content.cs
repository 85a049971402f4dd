/* Stands in for Xamarin.Android's Android.Content (Context, Intent, shared preferences),
   Android.Content.PM, Android.Content.Res and Android.Database. Every context hands storage and
   services to the current stand-in device. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views.InputMethods;
using AndroidHost;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";

        protected Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public Resources Resources => new Resources();

        public AssetManager Assets => new AssetManager();

        public Java.IO.File FilesDir => Device.Require().FilesDir;

        public Looper MainLooper => Looper.MainLooper;

        public ContentResolver ContentResolver => new ContentResolver();

        public PackageManager PackageManager => new PackageManager();

        public Context ApplicationContext => Application.Context;

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            new SharedPreferences(Device.Require().PreferencesPath(name));

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new InputMethodManager();
                case ConnectivityService:
                    return new ConnectivityManager();
                case NotificationService:
                    return new NotificationManager();
                default:
                    return null;
            }
        }

        public void StartActivity(Intent intent) => Device.Require().StartActivity(this, intent, -1);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>
        /// Broadcasts are dropped here, so nothing receives them and a media-scanner scan request
        /// has no effect. Android delivers the intent to every receiver registered for it.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x00008000,
        ClearTop = 0x04000000,
        NewTask = 0x10000000,
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(Context packageContext, System.Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>The activity class this intent names, if any.</summary>
        internal System.Type Component { get; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// The title is ignored here. Android's createChooser stores a non-null title as the
        /// chooser's EXTRA_TITLE.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target);

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>
        /// Setting a type leaves Data as it is, and SetData leaves Type as it is. On Android,
        /// setType clears any data set before, and setData clears any type.
        /// </summary>
        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value as string : null;

        public int GetIntExtra(string name, int defaultValue) => _extras.TryGetValue(name, out var value) && value is int number ? number : defaultValue;

        public Java.Lang.Object GetParcelableExtra(string name) => _extras.TryGetValue(name, out var value) ? value as Java.Lang.Object : null;

        private Intent Put(string name, object value)
        {
            _extras[name] = value;
            return this;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);

        int GetInt(string key, int defValue);

        bool GetBoolean(string key, bool defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        bool Commit();

        void Apply();
    }

    /// <summary>One preferences file, kept as JSON in the device's shared_prefs folder.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly object _fileLock = new object();
        private readonly string _path;

        internal SharedPreferences(string path)
        {
            _path = path;
        }

        public string GetString(string key, string defValue) => Read().TryGetValue(key, out var value) ? (string)value : defValue;

        public int GetInt(string key, int defValue) => Read().TryGetValue(key, out var value) ? (int)value : defValue;

        public bool GetBoolean(string key, bool defValue) => Read().TryGetValue(key, out var value) ? (bool)value : defValue;

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            lock (_fileLock)
            {
                if (!File.Exists(_path))
                {
                    return values;
                }
                using (var document = JsonDocument.Parse(File.ReadAllText(_path)))
                {
                    foreach (var property in document.RootElement.EnumerateObject())
                    {
                        var element = property.Value;
                        values[property.Name] = element.ValueKind == JsonValueKind.String ? element.GetString()
                            : element.ValueKind == JsonValueKind.Number ? element.GetInt32()
                            : (object)(element.ValueKind == JsonValueKind.True);
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Unlike Android's SharedPreferences.Editor, this editor has no Remove or Clear. A key can
        /// only be removed by putting a null string.
        /// </summary>
        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _preferences;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(SharedPreferences preferences)
            {
                _preferences = preferences;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public bool Commit()
            {
                lock (_fileLock)
                {
                    var values = _preferences.Read();
                    foreach (var change in _changes)
                    {
                        // As on Android, putting a null string removes the key.
                        if (change.Value == null)
                        {
                            values.Remove(change.Key);
                        }
                        else
                        {
                            values[change.Key] = change.Value;
                        }
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(_preferences._path));
                    File.WriteAllText(_preferences._path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
                }
                return true;
            }

            /// <summary>
            /// Apply writes the file at once, exactly as Commit does. On Android, apply updates the
            /// in-memory values at once and writes to disk in the background.
            /// </summary>
            public void Apply() => Commit();

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value;
                return this;
            }
        }
    }

    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>No content provider backs the stand-in's file URIs, so a query finds none, as on Android.</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        Sensor = 4,
        Locked = 14,
    }

    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 32,
        Orientation = 128,
        ScreenSize = 1024,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 65536,
    }

    [Flags]
    public enum ApplicationInfoFlags
    {
        Debuggable = 2,
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The stand-in device has a camera app and a gallery app, answered from the console.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            // The flags, type and data are not looked at, only the action. Android instead matches
            // each installed app's intent filters against the whole intent.
            var found = intent.Action == MediaStore.ActionImageCapture || intent.Action == Intent.ActionPick;
            return found ? new List<ResolveInfo> { new ResolveInfo() } : new List<ResolveInfo>();
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public string GetString(int id) => Device.Require().Resources.GetString(id);

        public int GetDimensionPixelSize(int id) => Device.Require().Resources.GetDimensionPixelSize(id);
    }

    public class AssetManager : Java.Lang.Object
    {
        internal string Root => Path.Combine(AppContext.BaseDirectory, "Assets");
    }
}

namespace Android.Database
{
    public interface ICursor
    {
        bool MoveToFirst();

        int GetColumnIndex(string columnName);

        string GetString(int columnIndex);

        void Close();
    }
}
