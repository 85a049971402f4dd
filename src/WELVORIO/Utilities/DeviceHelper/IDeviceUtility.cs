using System;

namespace WELVORIO.Utilities.DeviceHelper
{
    /// <summary>
    /// What the device tells about itself, and its UI thread.
    /// </summary>
    public interface IDeviceUtility
    {
        string DeviceType { get; }
        string DeviceIdentity { get; }
        Action<Action> RunOnUIThread { get; set; }
        bool IsNetworkAvailable();
    }
}
