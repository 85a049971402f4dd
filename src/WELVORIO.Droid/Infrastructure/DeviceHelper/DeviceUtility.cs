/*
 * Gives shared code facts about the device: a fixed "android" type, the Android ID read lazily and
 * kept, a network check, and a RunOnUIThread delegate that posts work to the main thread.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using WELVORIO.Utilities.DeviceHelper;
using System;

namespace WELVORIO.Droid.Infrastructure.DeviceHelper
{
    public class DeviceUtility : IDeviceUtility
    {
        private string _deviceIdentity;

        public DeviceUtility()
        {
            RunOnUIThread = UIThread;
        }

        public string DeviceType => "android";
        public string DeviceIdentity
        {
            get
            {
                // A null or empty value triggers a read, so a failed or empty read is tried again
                // on the next access.
                if(string.IsNullOrEmpty(_deviceIdentity))
                {
                    SetDeviceIdentity();
                }
                return _deviceIdentity;
            }
        }

        /// <summary>
        /// The constructor sets this to UIThread, and callers may replace it.
        /// </summary>
        public Action<Action> RunOnUIThread { get; set; }

        private void SetDeviceIdentity()
        {
            try
            {
                // If the lookup throws, the field keeps its old value, which is null on first use.
                _deviceIdentity = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
            }
            catch (Java.Lang.Exception)
            {
            }
            catch (Exception)
            {
            }
        }

        private void UIThread(Action action)
        {
            // Post queues the action on the main looper, so it runs later even when called from
            // the main thread.
            var handler = new Handler(ApplicationStart.Current.MainLooper);
            var runnable = new Java.Lang.Runnable(action);

            handler.Post(runnable);
        }

        public bool IsNetworkAvailable()
        {
            var connectivityManager = (ConnectivityManager)ApplicationStart.Current.GetSystemService(Context.ConnectivityService);
            NetworkInfo activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
            // Returns false when there is no active network as well as when the active one is not
            // connected.
            return activeNetworkInfo != null && activeNetworkInfo.IsConnected;
        }
    }
}
