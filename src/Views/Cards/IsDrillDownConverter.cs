/*
 * Turns any bound value into a boolean that is true only when its string form is non-empty.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
    /// <summary>
    /// Converter for determining if ToolItem is DrillDown
    /// </summary>
    public class IsDrillDownConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gives false, and so does any value whose ToString returns null or
            // empty.
            if (value != null)
            {
                string drillDown = value.ToString();
                return !string.IsNullOrEmpty(drillDown);
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
