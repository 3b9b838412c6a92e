/*
 * Turns a bound value into Visible when it is an RFJobDataModel and into Collapsed for anything
 * else, null included. ConvertBack always throws, so bindings using this converter must be
 * one-way.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;


    public class VisibleConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is RFJobDataModel ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
