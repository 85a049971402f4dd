/*
 * View model for the user's profile. LoadPageData fetches the profile and copies its fields into a
 * new ProfileViewModel, Save sends the edited fields back, and Logout clears the stored
 * credentials without asking. Replacing PageData goes through Set and notifies observers, but
 * edits to its fields bypass this class. After a successful save only ModificationSeqNr is taken
 * from the server reply.
 */
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Requests;
using WELVORIO.Models;
using WELVORIO.Utilities.DeviceHelper;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class ProfileView : BaseView
    {
        /// <summary>
        /// Starts as a new ProfileViewModel from the constructor, so Save before any load sends
        /// that object's default values rather than failing on null.
        /// </summary>
        private ProfileViewModel _pageData;

        [Inject]
        public IAppPreferences Preferences { get; set; }

        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        public ProfileViewModel PageData
        {
            get { return _pageData; }
            set { Set(ref _pageData, value); }
        }


        public ProfileView()
        {
            PageData = new ProfileViewModel();
        }

        /// <summary>
        /// Unlike HomeView.Logout there is no confirmation dialog here; the caller decides when to
        /// call it.
        /// </summary>
        public void Logout()
        {
            Preferences.Username = null;
            Preferences.Password = null;
            Preferences.CompanyCode = null;
            Preferences.RememberMe = false;
        }

        public async Task<WELVORIOResponse<bool>> LoadPageData()
        {
            return await ExceptionHandler(async response =>
            {
                var profileResponse = await WELVORIOApiService.GetProfile();

                if (!profileResponse.IsSuccess)
                {
                    ShowMessage(profileResponse.ErrorMessage);
                }
                else
                {
                    // A fresh object replaces PageData and raises the property change; on failure
                    // the previous PageData is kept.
                    PageData = new ProfileViewModel
                    {
                        LanCd = profileResponse.Response.LanCd,
                        Street = profileResponse.Response.Street,
                        UsrCd = profileResponse.Response.UsrCd,
                        Town = profileResponse.Response.Town,
                        Name = profileResponse.Response.Name,
                        CoCd = profileResponse.Response.CoCd,
                        CntryCd = profileResponse.Response.CntryCd,
                        Country = profileResponse.Response.Country,
                        Email = profileResponse.Response.Email,
                        HouseNr = profileResponse.Response.HouseNr,
                        ModificationSeqNr = profileResponse.Response.ModificationSeqNr,
                        NameExtra = profileResponse.Response.NameExtra,
                        Phone = profileResponse.Response.Phone,
                        PostCd = profileResponse.Response.PostCd,
                        RecordId = profileResponse.Response.RecordId,
                        StreetExtra = profileResponse.Response.StreetExtra
                    };
                }
                // A failed load shows the message and returns false, while the wrapper's IsSuccess
                // stays true.
                return profileResponse.IsSuccess;
            }, nameof(ProfileView), nameof(ProfileView.LoadPageData));
        }

        /// <summary>
        /// Sends the current PageData fields, including ModificationSeqNr and RecordId from the
        /// last load or save, so Save should follow a successful LoadPageData. Country is not sent;
        /// only CntryCd identifies the country.
        /// </summary>
        public async Task<WELVORIOResponse<bool>> Save()
        {
            return await ExceptionHandler(async response =>
             {
                 var request = new SetProfileRequest
                 {
                     Street = _pageData.Street,
                     Town = _pageData.Town,
                     Name = _pageData.Name,
                     CoCd = _pageData.CoCd,
                     CntryCd = _pageData.CntryCd,
                     Email = _pageData.Email,
                     HouseNr = _pageData.HouseNr,
                     ModificationSeqNr = _pageData.ModificationSeqNr,
                     NameExtra = _pageData.NameExtra,
                     Phone = _pageData.Phone,
                     PostCd = _pageData.PostCd,
                     RecordId = _pageData.RecordId,
                     StreetExtra = _pageData.StreetExtra,
                     LanCd = _pageData.LanCd,
                 };
                 var resource = await WELVORIOApiService.SetProfile(request);

                 if (!resource.IsSuccess)
                     ShowMessage(resource.ErrorMessage);
                 else
                     _pageData.ModificationSeqNr = resource.Response.ModificationSeqNr;

                 return resource.IsSuccess;

             }, nameof(ProfileView), nameof(ProfileView.Save));
        }

    }
}
