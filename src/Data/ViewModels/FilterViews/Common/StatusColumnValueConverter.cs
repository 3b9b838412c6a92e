/*
 * Value converter for status columns that shows a bool as "Active" for true and "Inactive" for
 * false. Any other value, including null, passes through unchanged. ConvertBack returns its input
 * as it is.
 */
using System;
using System.Windows.Data;
using System.Globalization;

/// <summary>
/// Converts a boolean value to Active or Inactive
/// </summary>
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class StatusColumnValueConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType,
            Object parameter, CultureInfo culture)
        {
            // The exact type check means only a boxed bool is converted. A nullable bool that has
            // a value also boxes as bool.
            if (value != null && value.GetType() == typeof(bool))
            {
                if ((bool)value)
                {
                    return "Active";
                }
                else
                {
                    return "Inactive";
                }
            }
            else
                return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
