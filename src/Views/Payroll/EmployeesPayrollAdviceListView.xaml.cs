/*
 * Shows the payroll advice report. The constructor gives the year-to-date column a path-less
 * binding, so its converter receives each whole row model and picks the number format from the
 * row's category. The base-fields hook shows the header date range text, bound to the view model's
 * Period.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    public partial class EmployeesPayrollAdviceListView : Base.ReportView
    {
        public EmployeesPayrollAdviceListView()
        {
            InitializeComponent();
            // With no Path, the binding's source is the row's data context itself. OneTime means
            // the text is computed once and is not refreshed if the model later changes.
            colYTD.Binding = new Binding { Converter = new YTDValueConverter(), Mode = BindingMode.OneTime };
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;
                ReportDateRangeField.SetBinding(TextBlock.TextProperty, new Binding("Period") { Source = DataViewModel });
            }
        }
    }

    public class YTDValueConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
	        var dataModel = value as RFEmployeesPayrollAdviceDataModel;
			
	        if (dataModel != null)
	        {
				// With no culture argument, ToString uses the current thread culture, not the
				// converter's culture parameter. N2 gives a plain two-decimal number, so 7.5 shows
				// as 7.50, while C2 adds the culture's currency symbol.
				if (dataModel.PayrollCategoryTypeId == 4)
					return dataModel.YearToDate.ToString("N2"); // Leave, treated as number of hours
		
				return dataModel.YearToDate.ToString("C2");
	        }

	        // A null value or a row that is not a payroll advice model shows blank text rather
	        // than failing.
	        return string.Empty;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
