// Stand-in for the host's data converters (VALNEVIK.Huxley.RF.Core.Services.Data).
using System;
using System.Globalization;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Core.Services.Data
{
    /// <summary>Value converter of report columns; the stand-ins show the value as plain text.</summary>
    public interface IBaseConverter : IValueConverter
    {
    }

    /// <summary>Shared text conversion of the stand-in converters.</summary>
    public abstract class BaseConverter : IBaseConverter
    {
        protected static string ToText(object value)
        {
            return value == null ? string.Empty : System.Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToText(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    public class CurrencyConverter : BaseConverter
    {
        public static string Convert(object value, object parameter = null)
        {
            return ToText(value);
        }
    }

    public class CrCurrencyConverter : BaseConverter
    {
        public static string Convert(object value, object parameter = null)
        {
            return ToText(value);
        }
    }

    public class QuantityConverter : BaseConverter
    {
        public static string Convert(object value, object parameter = null)
        {
            return ToText(value);
        }
    }

    public class PercentageConverter : BaseConverter
    {
        public static string Convert(object value, object parameter = null)
        {
            return ToText(value);
        }
    }

    public class DateConverter : BaseConverter
    {
    }

    public class EnumConverter : BaseConverter
    {
    }
}
