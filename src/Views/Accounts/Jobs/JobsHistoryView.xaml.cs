/*
 * Code-behind for a jobs history report. It labels the header with a year range spanning
 * FiscalYear minus 2 to FiscalYear, with the months placed from the fiscal calendar.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.FilterManagement;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.API.FilterManagement;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts.Jobs
{
    public partial class JobsHistoryView : ReportView
    {
        /// <summary>
        /// Month names keyed 1 to 12, plus key 13 for the 13th period.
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

        /// <summary>
        /// Hides the base DataViewModel with a typed one, which is null when the base model is of
        /// another type.
        /// </summary>
        protected JobsHistoryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as JobsHistoryDataViewModel; }
        }

        public JobsHistoryView()
        {
            InitializeComponent();
        }

        protected override void SetBaseReportFields()
        {
            // For example, LastFiscalMonth 3 gives 4, so the header reads April of FiscalYear
            // minus 2 through March of FiscalYear. LastFiscalMonth 12 gives January through the
            // 13th Period. Only LastFiscalMonth 1 to 12 maps to existing keys.
            int monthNumber = RFDataViewModelFactory.LastFiscalMonth + 1;            
            string startMonth = _monthTextMap[monthNumber > 12 ? monthNumber - 12 : monthNumber];
            string endMonth = _monthTextMap[monthNumber > 12 ? monthNumber : monthNumber - 1];

            string startDate = startMonth + " " + (DataViewModel.FiscalYear - 2);
            string endDate = endMonth + " " + DataViewModel.FiscalYear;
            SetReportYearRangeField(startDate, endDate);
        }

    }
}
