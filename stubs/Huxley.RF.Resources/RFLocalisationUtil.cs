// Stand-in for the host's RF resources (VALNEVIK.Huxley.RF.Resources.Utilities): localised text lookup.
using System;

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

        /// <summary>Returns the text for an enum value; the stand-in answers the value's name.</summary>
        public static string GetRFLocalisedText(Enum value)
        {
            return value == null ? null : value.ToString();
        }

        public static string ToRFLocalisedString(this string resourceKey)
        {
            return GetRFLocalisedText(resourceKey);
        }
    }
}
