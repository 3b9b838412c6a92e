/*
 * Code-behind for a jobs budget history report. After loading its XAML it sets the header's year
 * range from the fiscal calendar, running from a start month in FiscalYear minus 2 to an end month
 * in FiscalYear.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.API.FilterManagement;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts.Jobs
{
    /// <summary>
    /// Interaction logic for JobsBudgetHistoryView.xaml
    /// </summary>
    public partial class JobsBudgetHistoryView : ReportView
    {
        /// <summary>
        /// Keys 1 to 12 are calendar months and key 13 names the 13th period.
        /// </summary>
        private static readonly Dictionary<int, string> _monthTextMap = new Dictionary<int, string>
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

        private JobsBudgetHistoryDataViewModel JobBudgetHistoryDVM
        {
            get { return this.DataViewModel as JobsBudgetHistoryDataViewModel; }
        }

        public JobsBudgetHistoryView()
        {
            InitializeComponent();
        }

        protected override void SetBaseReportFields()
        {
            // The month after the last fiscal month opens the range: LastFiscalMonth 6 gives 7, so
            // the header runs July of FiscalYear minus 2 to June of FiscalYear. LastFiscalMonth 12
            // gives January to the 13th Period. The lookups succeed only for LastFiscalMonth 1 to
            // 12.
            int monthNumber = RFDataViewModelFactory.LastFiscalMonth + 1;
            string startMonth = _monthTextMap[monthNumber > 12 ?  monthNumber - 12 : monthNumber];
            string endMonth = _monthTextMap[monthNumber > 12 ? monthNumber  : monthNumber - 1];

            string startDate = startMonth + " " + (JobBudgetHistoryDVM.FiscalYear - 2);
            string endDate = endMonth + " " + JobBudgetHistoryDVM.FiscalYear;
            SetReportYearRangeField(startDate, endDate);
        }

    }
}
