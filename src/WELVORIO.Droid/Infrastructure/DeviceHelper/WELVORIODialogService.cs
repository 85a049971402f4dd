/*
 * Adds a short toast to the AppCompat dialog service. The toast is posted through
 * IDeviceUtility.RunOnUIThread, so code on any thread can call it, and it is shown with the
 * application context.
 */
using Android.Widget;
using WELVORIO.Shared.Utilities;
using WELVORIO.Utilities.DeviceHelper;
using JimBobBennett.MvvmLight.AppCompat;

namespace WELVORIO.Droid.Infrastructure.DeviceHelper
{
    public class WELVORIODialogService : AppCompatDialogService, IHRBDialogService
    {
        private readonly IDeviceUtility _deviceUtility;
        public WELVORIODialogService(IDeviceUtility deviceUtility)
        {
            _deviceUtility = deviceUtility;
        }

        public void ToastMessage(string message)
        {
            _deviceUtility.RunOnUIThread(() => Toast.MakeText(ApplicationStart.Current, message, ToastLength.Short).Show());
        }
    }
}
