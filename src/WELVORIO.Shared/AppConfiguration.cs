/*
 * Loads translated words and messages from the API and hands both to CommonDI.SetLanguage,
 * skipping the load entirely when no IP address is stored in preferences. Messages are requested
 * only after the words request succeeds, and any exception is logged rather than thrown. Configure
 * awaits SetLanguage and then returns true, so its result does not show whether translations
 * arrived.
 */
using System;
using System.Threading.Tasks;
using WELVORIO.Utilities;
using WELVORIO.Utilities.DeviceHelper;

namespace WELVORIO.Shared
{
    public class AppConfiguration
    {
        private readonly CommonDI _commonDI;
        private readonly IAppPreferences _preferences;
        private readonly ApiServices.IHRBApiService _welvorioApiService;

        public AppConfiguration(CommonDI commonDI, ApiServices.IHRBApiService welvorioApiService, IAppPreferences preferences)
        {
            _commonDI = commonDI;
            _welvorioApiService = welvorioApiService;
            _preferences = preferences;
        }


        public async Task<bool> Configure()
        {
            await SetLanguage();
            return true;
        }

        public async Task SetLanguage()
        {
            try
            {
                if (string.IsNullOrEmpty(_preferences.IPAddress))
                    return;

                var words = await _welvorioApiService.TranslateWords();
                if (words.IsSuccess)
                {
                    var msg = await _welvorioApiService.TranslateMessages();
                    if (msg.IsSuccess)
                    {
                        // Applied only when both requests succeed, so this method never applies
                        // words without messages.
                        _commonDI.SetLanguage(words.Response, msg.Response);
                    }
                }
            }
            catch (Exception ex)
            {
                _commonDI.Log.Error(Common.GetErrorMessage("AppConfiguration", "SetLanguage"), ex);
            }
        }
    }
}
