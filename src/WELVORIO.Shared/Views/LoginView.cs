using System;
using System.IO;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.Models;
using WELVORIO.Utilities;
using WELVORIO.Utilities.DeviceHelper;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class LoginView : BaseView
    {
        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        [Inject]
        public IAppPreferences Preferences { get; set; }

        [Inject]
        public IPathProvider PathProvider { get; set; }

        private string _username;
        private string _password;
        private bool _rememberMe;

        public string Username
        {
            get { return _username; }
            set { Set(ref _username, value); }
        }

        public string Password
        {
            get { return _password; }
            set { Set(ref _password, value); }
        }

        public bool RememberMe
        {
            get { return _rememberMe; }
            set { Set(ref _rememberMe, value); }
        }

        public string LogoUrl { get; set; }

        public event Delegates.NotifyChanges LogoChangedEvent;

        /// <summary>
        /// A remembered user finds the fields filled. The company logo is fetched in the
        /// background and announced through LogoChangedEvent.
        /// </summary>
        public LoginView()
        {
            _rememberMe = Preferences.RememberMe;
            if (_rememberMe)
            {
                _username = Preferences.Username;
                _password = Preferences.Password;
            }
            LoadLogo();
        }

        public async Task<WELVORIOResponse<bool>> Login()
        {
            return await ExceptionHandler(async response =>
            {
                var login = await WELVORIOApiService.Login(_username, _password);
                if (!login.IsSuccess)
                {
                    ShowMessage(login.ErrorMessage);
                    return false;
                }

                Preferences.Username = _username;
                Preferences.Password = _password;
                Preferences.CompanyCode = login.Response.LogonCoCd;
                Preferences.Language = login.Response.LanCd;
                Preferences.RememberMe = _rememberMe;

                // A push token that arrived before sign-in reaches the server now that a user is
                // stored.
                if (!string.IsNullOrEmpty(Preferences.FCMToken))
                {
                    await WELVORIOApiService.SendToken(CommonDI.DeviceUtility.DeviceIdentity, Preferences.FCMToken);
                }
                return true;
            }, nameof(LoginView), nameof(Login));
        }

        /// <summary>
        /// Shows the server's answer, whether the mail was sent or not.
        /// </summary>
        public async Task<WELVORIOResponse<bool>> ForgotPassword()
        {
            return await ExceptionHandler(async response =>
            {
                var forgot = await WELVORIOApiService.ForgotPassword(_username);
                ShowMessage(forgot.ErrorMessage);
                return forgot.IsSuccess;
            }, nameof(LoginView), nameof(ForgotPassword));
        }

        /// <summary>
        /// Saves the system data's logo as logo.png in the image folder, where the change password
        /// screen reads it too. It starts once the constructor's caller is done, so the screen has
        /// subscribed to LogoChangedEvent even when the server answers at once.
        /// </summary>
        private async void LoadLogo()
        {
            await Task.Yield();
            await ExceptionHandler(async response =>
            {
                var systemData = await WELVORIOApiService.GetSystemDataGet();
                if (string.IsNullOrEmpty(systemData.Response?.FileContent))
                    return false;

                Directory.CreateDirectory(PathProvider.AppImageFolderPath);
                LogoUrl = Path.Combine(PathProvider.AppImageFolderPath, "logo.png");
                File.WriteAllBytes(LogoUrl, Convert.FromBase64String(systemData.Response.FileContent));
                LogoChangedEvent?.Invoke();
                return true;
            }, nameof(LoginView), nameof(LoadLogo));
        }
    }
}
