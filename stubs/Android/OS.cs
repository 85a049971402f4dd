/* Stands in for Xamarin.Android's Android.OS: Bundle, Build, Handler/Looper (posting to the
   device's UI thread), IBinder and IParcelable. */
using System;
using System.Collections.Generic;
using AndroidHost;

namespace Android.OS
{
    public interface IBinder
    {
    }

    public interface IParcelable
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        public void PutInt(string key, int value) => _values[key] = value;

        public int GetInt(string key) => GetInt(key, 0);

        public int GetInt(string key, int defaultValue) => _values.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        O = 26,
        P = 28,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always P (28) in this stub, where Xamarin.Android reports the running device's API
            /// level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper)
        {
        }

        public bool Post(Java.Lang.IRunnable runnable) => Post(runnable.Run);

        public bool Post(Action action)
        {
            // The looper given to the constructor is ignored: every post goes through Device and
            // returns true.
            Device.Require().Post(action);
            return true;
        }
    }
}
