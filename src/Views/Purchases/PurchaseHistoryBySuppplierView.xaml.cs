/*
 * Labels the purchase-history-by-supplier report with the month-and-year span it covers. The span
 * is worked out from the last fiscal month and the selected fiscal year: it starts at the first
 * month of the fiscal year two years before the selected one and ends at the last fiscal month of
 * the selected year.
 */
using System.Windows.Controls;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for PurchaseHistoryBySupplierView.xaml
    /// </summary>
    public partial class PurchaseHistoryBySuppplierView : ReportView
    {
        /// <summary>
        /// Keys run from 1 to 13. Key 13 is for a thirteenth accounting period.
        /// </summary>
        private static readonly Dictionary<int, string> _monthTextMap = new Dictionary<int, string>
        {
            { 1, "January" },
            { 2, "February" },
            { 3, "March" },
            { 4, "April" },
            { 5, "May" },
            { 6, "June" },
            { 7, "July" },
            { 8, "August" },
            { 9, "September" },
            { 10, "October" },
            { 11, "November" },
            { 12, "December" },
            { 13, "13th Period" }
        };

        /// <summary>
        /// Returns null when the base view model is a different type, and SetBaseReportFields would
        /// then throw on FiscalYear.
        /// </summary>
        protected PurchaseHistoryBySupplierDataViewModel DataViewModel
        {
            get { return base.DataViewModel as PurchaseHistoryBySupplierDataViewModel; }
        }

        public PurchaseHistoryBySuppplierView()
        {
            InitializeComponent();
        }

        protected override void SetBaseReportFields()
        {
            // LastFiscalMonth must be 1 to 12 for both dictionary lookups below to find a key; any
            // other value makes the indexer throw KeyNotFoundException.
            var __firstFiscalMonth = RFDataViewModelFactory.LastFiscalMonth + 1;
            // Wraps a year-end of December back to January: 12 + 1 = 13 becomes 1, while a last
            // fiscal month of 6 gives 7, July.
            var __firstDisplayMonth = __firstFiscalMonth > 12 ? __firstFiscalMonth - 12 : __firstFiscalMonth;
            var __month = _monthTextMap[__firstDisplayMonth];
            // With LastFiscalMonth 6 and FiscalYear Y, the range runs from July of Y-2 to June of
            // Y, which is three fiscal years.
            var __startYear = __month + " " + (DataViewModel.FiscalYear - 2).ToString();
            // With a last fiscal month of 6 this ends in June; with 12 it ends in December.
            var __lastDisplayMonth = __firstFiscalMonth - 1;
            var __endmonth = _monthTextMap[__lastDisplayMonth];
            var __endYear = __endmonth + " " + DataViewModel.FiscalYear.ToString();

            SetReportYearRangeField(__startYear, __endYear);
        }
    }
}
