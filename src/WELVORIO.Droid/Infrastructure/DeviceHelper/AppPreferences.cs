/*
 * Stores the app's settings as key/value pairs in a private SharedPreferences file named
 * "AppPreferences". Each property uses its own name as the key and goes through the overloaded
 * GetValue and PutValue, chosen by the type of the default or new value. Every read and write
 * opens the preferences again, and every write commits at once. Nothing is cached, so a read
 * always sees the latest value stored in that file.
 */
using Android.Content;
using WELVORIO.Utilities.DeviceHelper;

namespace WELVORIO.Droid.Infrastructure.DeviceHelper
{
    public class AppPreferences : IAppPreferences
    {
        private readonly Context _context;
        /// <summary>
        /// nameof gives "AppPreferences", the file used when GetSharedPreferences receives no name.
        /// </summary>
        private const string SharedPrefName = nameof(AppPreferences);

        public AppPreferences(Context context)
        {
            _context = context;
        }

        public string IPAddress { get => GetValue(nameof(IPAddress), string.Empty); set => PutValue(nameof(IPAddress), value); }
        public string Port { get => GetValue(nameof(Port), string.Empty); set => PutValue(nameof(Port), value); }
        /// <summary>
        /// These are the defaults when a key was never stored: "ENG" for Language, null for
        /// CompanyCode, false for RememberMe, and an empty string for the rest.
        /// </summary>
        public string Language { get => GetValue(nameof(Language), "ENG"); set => PutValue(nameof(Language), value); }
        public string Username { get => GetValue(nameof(Username), string.Empty); set => PutValue(nameof(Username), value); }
        public string Password { get => GetValue(nameof(Password), string.Empty); set => PutValue(nameof(Password), value); }
        public string CompanyCode { get => GetValue(nameof(CompanyCode), (string)null); set => PutValue(nameof(CompanyCode), value); }
        public bool RememberMe { get => GetValue(nameof(RememberMe), false); set => PutValue(nameof(RememberMe), value); }
        public string DeviceIdentity { get => GetValue(nameof(DeviceIdentity), string.Empty); set => PutValue(nameof(DeviceIdentity), value); }
        public string FCMToken { get => GetValue(nameof(FCMToken), string.Empty); set => PutValue(nameof(FCMToken), value); }

        private ISharedPreferences GetSharedPreferences(string prefName = "")
        {
            return _context.GetSharedPreferences(string.IsNullOrEmpty(prefName) ? SharedPrefName : prefName, FileCreationMode.Private);
        }

        private void PutValue(string key, string value)
        {
            var edit = GetSharedPreferences().Edit();
            edit.PutString(key, value);
            // Commit writes synchronously before returning.
            edit.Commit();
        }

        private void PutValue(string key, int value)
        {
            var edit = GetSharedPreferences().Edit();
            edit.PutInt(key, value);
            edit.Commit();
        }

        private void PutValue(string key, bool value)
        {
            var edit = GetSharedPreferences().Edit();
            edit.PutBoolean(key, value);
            edit.Commit();
        }

        /// <summary>
        /// Android throws if a key holds a value of another type, so each key must always be
        /// written through the same overload.
        /// </summary>
        private string GetValue(string key, string defaultValue)
        {
            return GetSharedPreferences().GetString(key, defaultValue);
        }

        private int GetValue(string key, int defaultValue)
        {
            return GetSharedPreferences().GetInt(key, defaultValue);
        }

        private bool GetValue(string key, bool defaultValue)
        {
            return GetSharedPreferences().GetBoolean(key, defaultValue);
        }
    }
}
