/*
 * Supplies the rows for the company data auditor summary report over a date range held in two
 * fields. The range starts as the first of the current month through today, and it is pulled back
 * to the final fiscal month when today lies past the current financial year end. Unless the report
 * is sampling, incoming FROMDATE and TODATE parameters then replace it. GetDataModels makes sure
 * both parameters exist, reads them back, and asks RFDataViewModelFactory for the summary rows.
 */
using System;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.CompanyDataAuditor;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.CompanyDataAuditor
{
    public class CompanyDataAuditorSummaryDataViewModel : ReportDataViewModel<RFCompanyDataAuditorSummaryDataModel>
    {
        #region -  Constructors -
        /// <summary>
        /// Field initializers run before the base constructor, so these defaults are set before the
        /// constructor body adjusts them.
        /// </summary>
        private DateTime fromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient.Invoke());
        private DateTime toDate = DateUtility.TodayForClient.Invoke();

        public CompanyDataAuditorSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Past the year end, the range becomes day 1 of LastFiscalMonth in
            // CurrentFinancialYear through CurrentFinancialYearEndDate.
            if (toDate > RFDataViewModelFactory.CurrentFinancialYearEndDate)
            {
                fromDate = new DateTime(RFDataViewModelFactory.CurrentFinancialYear, RFDataViewModelFactory.LastFiscalMonth, 1);
                toDate = RFDataViewModelFactory.CurrentFinancialYearEndDate;
            }

            // A sampling report keeps the default range and ignores any supplied dates.
            if (PresumeReportIsSampling)
                return;

            // Both keys must be present; with only one, neither date is replaced.
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient.Invoke()));
                toDate = GetReportParameter("TODATE", DateUtility.TodayForClient.Invoke());
            }
        }

        #endregion

        #region -  Properties -

        public DateTime StartDate => fromDate;

        public DateTime EndDate => toDate;
        #endregion

        protected override ObservableCollection<RFCompanyDataAuditorSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Without both keys, the current StartDate and EndDate are first written as report
            // parameters, so the reads below find values.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
                dataParameters = GetDataParameters();

            fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient.Invoke()));
            toDate = GetReportParameter("TODATE", DateUtility.TodayForClient.Invoke());

            return new ObservableCollection<RFCompanyDataAuditorSummaryDataModel>(RFDataViewModelFactory.GetCompanyDataAuditorSummaryViewModels(fromDate, toDate, dataParameters));
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);

            return DataParameters;
        }
    }
}
