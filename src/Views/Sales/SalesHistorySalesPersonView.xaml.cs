/*
 * Fills the header's year range for the sales person sales history report. It looks up the month
 * after LastFiscalMonth as the opening month and LastFiscalMonth as the closing month in a local
 * month-name map. It pairs them with FiscalYear minus two and FiscalYear.
 */
using System.Collections.Generic;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for SalesHistorySalesPersonView.xaml
    /// </summary>
    public partial class SalesHistorySalesPersonView
    {
        /// <summary>
        /// Kept separately from the customer view's identical map; key 13 is used only when a
        /// lookup key is 13, and any key outside 1 to 13 throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, string> _monthTextMap = new Dictionary<int, string>()
        {
            {1, "January"},
            {2, "February"},
            {3, "March"},
            {4, "April"},
            {5, "May"},
            {6, "June"},
            {7, "July"},
            {8, "August"},
            {9, "September"},
            {10, "October"},
            {11, "November"},
            {12, "December"},
            {13, "13th Period"}
        };

        /// <summary>
        /// SaleHistorySalesPersonDataViewModel for this report
        /// </summary>
        private SaleHistorySalesPersonDataViewModel SaleHistorySalesPersonDataViewModel
        {
            get
            {
                // Returns null if DataViewModel is not a SaleHistorySalesPersonDataViewModel;
                // FiscalYear is read through this result.
                return this.DataViewModel as SaleHistorySalesPersonDataViewModel;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SalesHistorySalesPersonView()
		{
			this.InitializeComponent();
		}


        protected override void SetBaseReportFields()
        {

            int fiscalYearMonthNo = RFDataViewModelFactory.LastFiscalMonth + 1;
            // A value above 12 is reduced by 12, so LastFiscalMonth 12 opens the range in January.
            string firstMonthName = _monthTextMap[fiscalYearMonthNo > 12 ? fiscalYearMonthNo - 12 : fiscalYearMonthNo];
            // With fiscalYearMonthNo 7 the last month is key 6, June. When the value is 13, key 12
            // (December) is used.
            string lastMonthName = _monthTextMap[fiscalYearMonthNo - 1];

            // For FiscalYear Y and LastFiscalMonth 6, the range reads July of Y - 2 through June
            // of Y.
            string startMonthYear = firstMonthName + " " + (SaleHistorySalesPersonDataViewModel.FiscalYear - 2).ToString();
            string endMonthYear = lastMonthName + " " + (SaleHistorySalesPersonDataViewModel.FiscalYear).ToString();

            SetReportYearRangeField(startMonthYear, endMonthYear);
        }
    }
}
