using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using WELVORIO.Models;

namespace WELVORIO.Utilities
{
    /// <summary>
    /// Small helpers shared by the layers: enum lists and texts, error texts and date texts.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Every member of the enum with its number and its Description text.
        /// </summary>
        public static List<EnumItem> EnumToList<T>() where T : Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(i => new EnumItem
            {
                Value = Convert.ToInt32(i),
                Description = i.GetEnumDescription()
            }).ToList();
        }

        public static string GetErrorMessage(string className, string functionName)
        {
            return "Error in " + className + "." + functionName;
        }

        /// <summary>
        /// The member's Description attribute, or its name when it has none.
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            var field = value.GetType().GetRuntimeField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        public static string ToAppDateString(this DateTime date, DateTimeFormat format = DateTimeFormat.Short)
        {
            switch (format)
            {
                case DateTimeFormat.Long:
                    return date.ToString("dd MMMM yyyy", CultureInfo.InvariantCulture);
                case DateTimeFormat.DateTime:
                    return date.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                default:
                    return date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
            }
        }
    }
}
