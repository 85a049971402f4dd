namespace WELVORIO.Utilities.DeviceHelper
{
    /// <summary>
    /// Settings kept on the device between runs: the server address, the signed-in user and the
    /// push token.
    /// </summary>
    public interface IAppPreferences
    {
        string IPAddress { get; set; }
        string Port { get; set; }
        string Language { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string CompanyCode { get; set; }
        bool RememberMe { get; set; }
        string DeviceIdentity { get; set; }
        string FCMToken { get; set; }
    }
}
