/*
 * Home screen view model. Logout asks the user to confirm through a Yes/No dialog and, only when
 * confirmed, clears the stored username, password and company code and turns off RememberMe. It
 * returns the user's choice so the caller can decide whether to leave the screen.
 */
using System.Threading.Tasks;
using WELVORIO.Utilities.DeviceHelper;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class HomeView : BaseView
    {
        #region Parameters
        [Inject]
        public IAppPreferences Preferences { get; set; }
        #endregion

        #region Constructor
        public HomeView()
        { }
        #endregion

        #region Methods
        public async Task<bool> Logout()
        {
            var result = await DialogService.ShowMessage(CommonDI.Language.LogoutMessage, "QUAVOVIK mobile HR",
                CommonDI.Language.Yes, CommonDI.Language.No, r => { });
            if (result)
            {
                Preferences.Username = null;
                Preferences.Password = null;
                Preferences.CompanyCode = null;
                Preferences.RememberMe = false;
            }
            return result;
        }
        #endregion
    }
}
