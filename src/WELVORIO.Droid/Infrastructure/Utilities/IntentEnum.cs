/*
 * Request codes of the screens the profile opens for a result.
 */
namespace WELVORIO.Droid.Infrastructure.Utilities
{
    public enum IntentEnum
    {
        Country = RequestCode.SelectCountryRequestCode,
        Town = RequestCode.SelectTownRequestCode,
        SelectLanguage = RequestCode.SelectLanguageRequestCode
    }
}
