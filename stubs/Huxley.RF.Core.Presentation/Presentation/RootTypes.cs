// Stand-in for host types under the root namespace VALNEVIK.Huxley.RF.
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF
{
    /// <summary>Marks a data model row that holds a subtotal.</summary>
    public interface ISubTotal
    {
    }

    /// <summary>Formats decimal values (hours, units) for report text; the stand-in shows the plain value.</summary>
    public static class DecimalConverter
    {
        public static string Convert(object value, object parameter = null)
        {
            return value == null ? string.Empty : System.Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Helpers for the visual tree.</summary>
    public static class VisualUtility
    {
        /// <summary>The first descendant of the given type, searched depth first, or null.</summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? FindVisualChild<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
