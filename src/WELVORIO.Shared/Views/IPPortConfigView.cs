/*
 * Backs the server setup screen: IPAddress and Port hold what the user typed, and
 * ConnectWithService checks them in order. It stops with a message at the first empty field or
 * failed ping, and only after a successful ping stores both in the preferences and loads the
 * language texts.
 */
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.Utilities.DeviceHelper;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class IPPortConfigView : BaseView
    {
        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        [Inject]
        public IAppPreferences Preferences { get; set; }

        [Inject]
        public AppConfiguration AppConfiguration { get; set; }

        private string _ipAddress;
        private string _port;

        public string IPAddress
        {
            get { return _ipAddress; }
            set { Set(ref _ipAddress, value); }
        }

        public string Port
        {
            get { return _port; }
            set { Set(ref _port, value); }
        }

        /// <summary>
        /// Checks that both fields are filled and that the server answers its ping; only then are
        /// the address and port stored and the translations loaded from that server.
        /// </summary>
        public async Task<bool> ConnectWithService()
        {
            var response = await ExceptionHandler(async r =>
            {
                if (string.IsNullOrEmpty(_ipAddress))
                {
                    ShowMessage(CommonDI.Language.PleaseEnterIPAddress);
                    return false;
                }

                if (string.IsNullOrEmpty(_port))
                {
                    ShowMessage(CommonDI.Language.PleaseEnterPort);
                    return false;
                }

                // The ping gets the typed values directly, not the stored ones, so an unreachable
                // entry never replaces the saved address and port.
                if (!await WELVORIOApiService.CheckApi(_ipAddress, _port))
                {
                    ShowMessage(CommonDI.Language.ServerIsNotReachable);
                    return false;
                }

                Preferences.IPAddress = _ipAddress;
                Preferences.Port = _port;
                // Comes after the store, so the texts are loaded once the new address and port are
                // saved.
                await AppConfiguration.SetLanguage();
                return true;
            }, nameof(IPPortConfigView), nameof(ConnectWithService));

            // Unwraps the handler's response to a plain bool for the screen.
            return response.Result;
        }
    }
}
