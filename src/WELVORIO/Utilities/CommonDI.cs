/*
 * Bundles the shared logger, device utility and translation holder, and copies word and message
 * texts into the translation object's properties by reflection.
 */
using WELVORIO.ApiServices.Resources;
using WELVORIO.Languages;
using WELVORIO.Utilities.DeviceHelper;
using System.Collections.Generic;
using System.Reflection;

namespace WELVORIO.Utilities
{
    public class CommonDI
    {
        public ILog Log { get; }
        public IDeviceUtility DeviceUtility { get; }
        public ILanguage Language { get; }


        public CommonDI(ILog log
                       , IDeviceUtility deviceUtility
                       , ILanguage language)
        {
            this.Log = log;
            this.DeviceUtility = deviceUtility;
            this.Language = language;
        }

        /// <summary>
        /// Each entry's number is cast to an enum, and that member's name picks a property on
        /// Language's runtime type; the text is converted to the property's type and assigned. A
        /// number with no enum member becomes a digit string, matches no property and is skipped.
        /// Messages are applied after words, so a message wins when both name the same property.
        /// </summary>
        public void SetLanguage(List<TranslateWordResource> words, List<TranslateMessResource> messages)
        {
            foreach(var w in words)
            {
                var key = ((AppWords)w.WordNr).ToString();
                PropertyInfo info = this.Language.GetType().GetRuntimeProperty(key);
                if (info != null)
                {
                    info.SetValue(this.Language, System.Convert.ChangeType(w.WordDescr, info.PropertyType));
                }
            }

            foreach(var m in messages)
            {
                var key = ((Messages)m.MessNr).ToString();
                PropertyInfo info = this.Language.GetType().GetRuntimeProperty(key);
                if (info != null)
                {
                    info.SetValue(this.Language, System.Convert.ChangeType(m.Descr, info.PropertyType));
                }
            }
        }

    }
}
