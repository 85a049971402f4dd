/*
 * Request codes of the screens the profile opens for a result (as in RequestCode).
 */
namespace WELVORIO.Droid.Infrastructure.Utilities
{
    public enum IntentEnum
    {
        Country = 4,
        Town = 5,
        SelectLanguage = 10
    }
}
