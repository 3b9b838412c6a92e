/*
 * Date-range filter with a "Customers:" card selector, built by passing a new
 * SaleCustomersSelectionControl and false to the ReportDateRangeWithCardCombo constructor.
 */
using VALNEVIK.Huxley.RF.API.Presentation.Adapters;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Utilities;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ReportDateRangeWithCustomerCardsCombo : ReportDateRangeWithCardCombo
    {
        public ReportDateRangeWithCustomerCardsCombo(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel, new SaleCustomersSelectionControl(), "Customers:", 
            false)
        {
            
        }
    }
}
