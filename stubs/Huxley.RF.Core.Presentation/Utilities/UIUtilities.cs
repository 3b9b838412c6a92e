// Stand-in for the host's UI utilities (VALNEVIK.Huxley.UI.Utilities): the message box front end and enum
// display texts.
using System;
using System.Reflection;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.UI.Utilities
{
    /// <summary>The message box service a workspace view model is given.</summary>
    public interface IMessageBoxAlert
    {
    }

    /// <summary>Host message boxes. The stand-in shows nothing.</summary>
    public static class MessageBoxAlert
    {
        public static void Show(MessageBoxAlertType alertType, string message)
        {
        }

        public static void ShowErrorMessage(Exception exception, bool showInnermost)
        {
        }

        public static void ShowErrorMessage(string message)
        {
        }
    }

    public static class EnumExtensions
    {
        /// <summary>
        /// The display text of an enum value for the product; the stand-in uses the value's name, the
        /// first declared where several names share the value.
        /// </summary>
        public static string GetLocalisedText(this Enum value, ProductProfile productProfile)
        {
            foreach (var field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
                if (value.Equals(field.GetValue(null))) return field.Name;
            return value.ToString();
        }
    }
}
