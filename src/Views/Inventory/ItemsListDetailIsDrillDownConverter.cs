/*
 * One-way WPF converter that yields a caption prefix for a drill-down row: "Location: " when the
 * value is an RFLocationDataModel, "Item: " for any other non-null value, and boolean false for
 * null. ConvertBack throws, so bindings that use it must not write back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public class ItemsListDetailIsDrillDownConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value != null)
            {
                if(value is RFLocationDataModel)
                    return "Location: ";
                
                return "Item: ";
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
