/*
 * Backs the language list: LoadLanguages fills Languages from the server and raises NotifyChanged.
 * SetLanguage takes the row the user picked, stores its code, reloads the app's texts and
 * publishes CommonDI.Language on the event bus. SetLanguage indexes the list as last loaded, so a
 * load must come first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Languages;
using WELVORIO.Models;
using WELVORIO.Utilities.DeviceHelper;
using WELVORIO.Utilities.EventManagement;
using Ninject;

namespace WELVORIO.Shared.Views
{
    public class SelectLanguageView : BaseView
    {
        public event Delegates.NotifyChanges NotifyChanged;

        [Inject]
        public IHRBApiService WELVORIOApiService { get; set; }

        [Inject]
        public IAppPreferences Preferences { get; set; }

        [Inject]
        public AppConfiguration AppConfiguration { get; set; }

        [Inject]
        public IEventBus EventBus { get; set; }

        public List<LanguageListResource> Languages { get; set; }

        public SelectLanguageView()
        {
            Languages = new List<LanguageListResource>();
        }

        public async Task LoadLanguages()
        {
            await ExceptionHandler(async response =>
            {
                var languages = await WELVORIOApiService.GetLanguages();
                if (languages.IsSuccess)
                {
                    // Cleared and refilled in place rather than replaced, so whoever holds this
                    // list sees the new rows.
                    Languages.Clear();
                    Languages.AddRange(languages.Response);
                    NotifyChanged?.Invoke();
                }
                else
                {
                    ShowMessage(languages.ErrorMessage);
                }
                // True even when the server fails: the failure only shows its message, and the
                // list keeps its previous rows.
                return true;
            }, nameof(SelectLanguageView), nameof(LoadLanguages));
        }

        /// <summary>
        /// Stores the language at the given list position, loads its texts and tells every open
        /// screen through the event bus, so each relabels itself.
        /// </summary>
        public async Task<WELVORIOResponse<bool>> SetLanguage(int position)
        {
            return await ExceptionHandler(async response =>
            {
                // A position outside the loaded list throws here, before anything is stored.
                Preferences.Language = Languages[position].LanCd;
                await AppConfiguration.SetLanguage();
                // Published only after the texts have been reloaded.
                EventBus.Publish<ILanguage>(CommonDI.Language);
                return true;
            }, nameof(SelectLanguageView), nameof(SetLanguage));
        }
    }
}
