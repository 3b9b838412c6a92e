// Stand-in for the host's RF resources (VALNEVIK.Huxley.RF.Resources.Utilities): localised text lookup.
using System;
using System.Reflection;

namespace VALNEVIK.Huxley.RF.Resources.Utilities
{
    public static class RFLocalisationUtil
    {
        /// <summary>Label of the period-13 filter; set through x:Static in XAML.</summary>
        public static string Period13ByLabel { get; set; }

        /// <summary>Returns the text for a resource key; the stand-in holds no resources and answers the key.</summary>
        public static string GetRFLocalisedText(string resourceKey)
        {
            return resourceKey;
        }

        /// <summary>
        /// Returns the text for an enum value; the stand-in answers the value's name, the first
        /// declared where several names share the value.
        /// </summary>
        public static string GetRFLocalisedText(Enum value)
        {
            if (value == null) return null;
            foreach (var field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
                if (value.Equals(field.GetValue(null))) return field.Name;
            return value.ToString();
        }

        public static string ToRFLocalisedString(this string resourceKey)
        {
            return GetRFLocalisedText(resourceKey);
        }
    }
}
