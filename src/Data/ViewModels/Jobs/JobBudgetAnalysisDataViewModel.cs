/*
 * Serves the job budget analysis report, which has no date range. It stores the consolidated flag
 * and selected job IDs from its JobsBudgetAnalysisFilterProperties as report parameters and passes
 * them to RFDataViewModelFactory.GetJobBudgetAnalysis. GetDataParameters writes CONSOLIDATED and
 * SELECTEDJOBS, and GetDataModels reads them back. A new filter object is seeded from
 * SELECTEDJOBS, so the job selection survives a rebuild of that object.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    public class JobBudgetAnalysisDataViewModel : ReportDataViewModel<RFJobBudgetAnalysisDataModel>
    {
        private IRibbonControl _primaryFiltersView;
        private JobsBudgetAnalysisFilterProperties _jobFilterBudgetAnalysisProperties;
        private IReportPreFiltersView _preFilters;

        public JobBudgetAnalysisDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
            var isSampling = PresumeReportIsSampling;
        }

        /// <summary>
        /// Values come from report parameters, not from the argument; with nothing stored, the
        /// query gets null for the jobs and false for consolidation.
        /// </summary>
        protected override ObservableCollection<RFJobBudgetAnalysisDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var isConsolidated = GetReportParameter<bool>("CONSOLIDATED", false);

            return new ObservableCollection<RFJobBudgetAnalysisDataModel>(RFDataViewModelFactory.GetJobBudgetAnalysis(
                        GetReportParameter<IEnumerable<int>>("SELECTEDJOBS", null), isConsolidated));
        }

        /// <summary>
        /// Rows group by job, then by account type, then by formatted account number.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                       {
                           new SortDescription("Job.Identifier", ListSortDirection.Ascending),
                           new SortDescription("Account.AccountType", ListSortDirection.Ascending),
                           new SortDescription("Account.FormattedAccountNumber", ListSortDirection.Ascending)
                       };
        }

        /// <summary>
        /// LevelFilter is not written as a parameter; it is used only by the filter object's
        /// BuildFilters predicate.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("CONSOLIDATED", FilterPropertyProvider.IsConsolidated);
            SetReportParameter("SELECTEDJOBS", FilterPropertyProvider.JobsFilters);

            return DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created once and cached; every later read returns the same ribbon view.
                return _primaryFiltersView ?? (_primaryFiltersView = new JobBudgetAnalysisFilterRibbonView(this));
            }
        }

        public override ReportFilterProperties<RFJobBudgetAnalysisDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public JobBudgetAnalysisDataViewModel()
        {
        }

        /// <summary>
        /// Built on first read with JobsFilters from SELECTEDJOBS and the other filters at
        /// ResetFilters defaults; setting null makes the next read rebuild it.
        /// </summary>
        public JobsBudgetAnalysisFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_jobFilterBudgetAnalysisProperties == null)
                {
                    _jobFilterBudgetAnalysisProperties = new JobsBudgetAnalysisFilterProperties
                                                             {
                                                                 JobsFilters =
                                                                     GetReportParameter<IEnumerable<int>>(
                                                                     "SELECTEDJOBS", null)
                                                             };
                }
                return _jobFilterBudgetAnalysisProperties;
            }
            set { _jobFilterBudgetAnalysisProperties = value; }
        }

        //No filters for date range needed
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get { return _preFilters ?? (_preFilters = new ReportNoDateRangeWithJobCombo(this)); }
        }

        /// <summary>
        /// Replaces the pre-filter view; null makes the next read create a new
        /// ReportNoDateRangeWithJobCombo.
        /// </summary>
        public void SetReportPreFiltersView(IReportPreFiltersView value)
        {
            _preFilters = value;
        }
    }
}
