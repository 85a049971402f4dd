/*
 * View model for changing the password. Setting NewPassword rates it with PasswordAdvisor and
 * raises PasswordStrengthChanged with a label and an RGB colour. ChangePassword checks both fields
 * locally before calling the API, showing a dialog for the first failed check. On success it shows
 * the server's message as a toast.
 */
using System.IO;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.Models;
using WELVORIO.Shared.Utilities;
using WELVORIO.Utilities;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class ChangePasswordView : BaseView
    {
        [Inject]
        public IHRBApiService WelvorioService { get; set; }

        [Inject]
        public IPathProvider PathProvider { get; set; }

        private string _newPassword;
        private string _confirmPassword;

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                Set(ref _newPassword, value);
                SetPasswordStrength();
            }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set { Set(ref _confirmPassword, value); }
        }

        public string LogoUrl { get; set; }

        public ChangePasswordView()
        {
            // LogoUrl stays null when logo.png is absent from the app image folder.
            var url = Path.Combine(PathProvider.AppImageFolderPath, "logo.png");
            if (File.Exists(url))
                LogoUrl = url;
        }
        /// <summary>
        /// Receives the label text and the red, green and blue components from 0 to 255; for
        /// example a Medium score sends (Medium, 250, 208, 84).
        /// </summary>
        public Delegates.PasswordStrengthChange PasswordStrengthChanged;

        public async Task<WELVORIOResponse<bool>> ChangePassword()
        {
            return await ExceptionHandler(async response =>
            {
                // When validation fails, no API call is made and Result is false, while the
                // wrapper's IsSuccess is still true.
                if (!IsValid())
                    return false;

                var resource = await WelvorioService.ChangePassword(_newPassword);

                if (!resource.IsSuccess)
                {
                    ShowMessage(resource.ErrorMessage);
                }
                else
                {
                    // On success the text in the response's ErrorMessage field is shown as a toast
                    // instead of a dialog.
                    DialogService.ToastMessage(resource.ErrorMessage);
                }
                return resource.IsSuccess;
            }, nameof(ChangePasswordView), nameof(ChangePassword));
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so only one message appears; for
        /// example, a filled new password with an empty confirmation shows
        /// PleaseEnterConfirmPassword.
        /// </summary>
        private bool IsValid()
        {
            if (string.IsNullOrEmpty(_newPassword))
            {
                ShowMessage(CommonDI.Language.PleaseEnterNewPassword);
                return false;
            }

            if (string.IsNullOrEmpty(_confirmPassword))
            {
                ShowMessage(CommonDI.Language.PleaseEnterConfirmPassword);
                return false;
            }

            if (_newPassword != _confirmPassword)
            {
                ShowMessage(CommonDI.Language.MismatchPassword);
                return false;
            }

            return true;
        }

        private void SetPasswordStrength()
        {
            var res = PasswordAdvisor.CheckStrength(_newPassword);
            switch (res)
            {
                // Blank sends empty text with all colour components zero.
                case PasswordScore.Blank:
                    PasswordStrengthChanged?.Invoke("", 0, 0, 0);
                    break;
                // VeryWeak and Weak share the same Weak label and red colour.
                case PasswordScore.VeryWeak:
                case PasswordScore.Weak:
                    PasswordStrengthChanged?.Invoke(CommonDI.Language.Weak, 255, 83, 83);
                    break;
                case PasswordScore.Medium:
                    PasswordStrengthChanged?.Invoke(CommonDI.Language.Medium, 250, 208, 84);
                    break;
                case PasswordScore.Strong:
                    PasswordStrengthChanged?.Invoke(CommonDI.Language.Strong, 4, 255, 23);
                    break;
                case PasswordScore.VeryStrong:
                    PasswordStrengthChanged?.Invoke(CommonDI.Language.VeryStrong, 0, 170, 13);
                    break;
            }

        }
    }
}
