/*
 * Keys for intent extras, each equal to its own name, so ResultIntent is "ResultIntent".
 * AbsencesListAdapter uses it to pass a record id to ViewDocumentActivity.
 */
namespace WELVORIO.Droid.Infrastructure
{
    public class IntentContants
    {
        public const string ResultIntent = nameof(ResultIntent);
        public const string CountryCode = nameof(CountryCode);
        public const string PostCode = nameof(PostCode);
        public const string FilterYear = nameof(FilterYear);
        public const string PageData = nameof(PageData);
        public const string Documents = nameof(Documents);
        public const string SearchValue = nameof(SearchValue);
        public const string ImageBase = nameof(ImageBase);
        public const string RecordId = nameof(RecordId);
    }
}
