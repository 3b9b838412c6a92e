/*
 * Builds the job reimbursable expenses report: GetDataModels copies a reimburse status and the
 * selected jobs from report parameters into the filter properties, fetches the expenses and
 * rewrites each row's job and card grouping models. IsConsolidated and SelectedJobs read and write
 * report parameters directly, which is why GetDataParameters returns the collection unchanged. The
 * filter ribbon, filter properties and pre-filter view are each created on first access and kept.
 */
using VALNEVIK.Huxley.RF.API.Core.Exceptions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Decorators;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    public class JobReimbursableExpensesDataViewModel : ReportDataViewModel<RFJobReimbursableExpensesDataModel>
    {
        #region Private Fields

        private IRibbonControl _primaryFiltersView;
        /// <summary>
        /// Cached filter properties for this report; they are replaceable through the
        /// FilterPropertyProvider setter.
        /// </summary>
        private JobReimbursableExpensesFilterProperties _jobFilterProfitAndLossProperties;
        private IReportPreFiltersView _preFilters;

        #endregion

        #region Properties

        /// <summary>
        /// Consolidation lives only in the report parameters, defaults to false, and drives
        /// grouping rather than row filtering.
        /// </summary>
        public bool IsConsolidated
        {
            get { return GetReportParameter("IsConsolidated", false); }
            set { SetReportParameter("IsConsolidated", value); }
        }

        /// <summary>
        /// Null means no job selection has been stored.
        /// </summary>
        public IEnumerable<int> SelectedJobs
        {
            get { return GetReportParameter<IEnumerable<int>>("SELECTEDJOBS"); }
            set { SetReportParameter("SELECTEDJOBS", value); }
        }

        #endregion

        #region Constructor

        public JobReimbursableExpensesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) :
            base(context, dataParameters)
        {
            var presumIsSampling = PresumeReportIsSampling;
        }

        #endregion

        #region Override

        protected override ObservableCollection<RFJobReimbursableExpensesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The stored value is cast straight to ReimburseStatus, so a value that is neither
            // that enum nor its underlying integer makes the cast throw.
            if (dataParameters.ContainsKey("REIMBURSE_STATUS"))
            {
                FilterPropertyProvider.ReimburseStatusFilter = (ReimburseStatus) dataParameters["REIMBURSE_STATUS"];
            }

            // A null selection leaves the filter's current jobs as they are rather than clearing
            // them.
            if (SelectedJobs != null)
            {
                FilterPropertyProvider.JobsFilters = SelectedJobs;
            }

            var data = RFDataViewModelFactory.GetJobReimbursableExpenses();
            // Grouping is rewritten after the fetch so the rows match the current consolidation
            // flag before they are wrapped.
            ResetGrouping(data, IsConsolidated);
            return new ObservableCollection<RFJobReimbursableExpensesDataModel>(data);
        }

        /// <summary>
        /// No sync step is needed because the report's own properties already write to these
        /// parameters.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            return DataParameters;
        }

        /// <summary>
        /// Rows sort by job identifier, then by the DateInvoices property.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription("JobIdentifier", ListSortDirection.Ascending),
                new SortDescription("DateInvoices", ListSortDirection.Ascending)
            };
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFiltersView == null)
                {
                    _primaryFiltersView = new JobReimbursableExpensesFilterRibbonView(this);
                }

                return _primaryFiltersView;
            }
        }

        public override ReportFilterProperties<RFJobReimbursableExpensesDataModel> BaseFilterProperties => FilterPropertyProvider;

        public JobReimbursableExpensesFilterProperties FilterPropertyProvider
        {
            get
            {
                // SelectedJobs is copied only when the object is first created; later changes
                // reach it through GetDataModels.
                if (_jobFilterProfitAndLossProperties == null)
                {
                    _jobFilterProfitAndLossProperties = new JobReimbursableExpensesFilterProperties()
                    {
                        JobsFilters = SelectedJobs,
                    };
                }
                return _jobFilterProfitAndLossProperties;
            }
            // A replaced object is kept as is and is not re-seeded from SelectedJobs.
            set { _jobFilterProfitAndLossProperties = value; }
        }

        #endregion

        #region Override of ReportDataViewModel

        /// <summary>
        /// Consolidation counts as an active filter even though it changes grouping rather than
        /// which rows appear.
        /// </summary>
        public override bool HasFilters => base.HasFilters || IsConsolidated;

        #endregion Override of ReportDataViewModel

        /// <summary>
        /// When consolidated, every row gets job id -1, card id -1 and empty names, so all expenses
        /// fall into a single job group and a single card group.
        /// </summary>
        private void ResetGrouping(IEnumerable list, bool isConsolidated)
        {
            foreach (RFJobReimbursableExpensesDataModel expense in list)
            {
                if (isConsolidated)
                {
                    expense.JobReimbursableExpensesJobGroupingDataModel.JobId = -1;
                    expense.JobReimbursableExpensesJobGroupingDataModel.JobIdentifier = string.Empty;
                    expense.JobReimbursableExpensesJobGroupingDataModel.JobName = string.Empty;
                    expense.JobReimbursableExpensesCardGroupingDataModel.CardId = -1;
                    expense.JobReimbursableExpensesCardGroupingDataModel.CardName = string.Empty;
                }
                else
                {
                    // A row with no job id is grouped under -1, the same key the consolidated case
                    // uses.
                    expense.JobReimbursableExpensesJobGroupingDataModel.JobId = expense.JobID.GetValueOrDefault(-1);
                    expense.JobReimbursableExpensesJobGroupingDataModel.JobIdentifier = expense.JobIdentifier;
                    expense.JobReimbursableExpensesJobGroupingDataModel.JobName = expense.JobName;
                    expense.JobReimbursableExpensesCardGroupingDataModel.CardId = expense.CardID.GetValueOrDefault(-1);
                    expense.JobReimbursableExpensesCardGroupingDataModel.CardName = expense.JobCardName;
                }
            }
        }

        public JobReimbursableExpensesDataViewModel()
        {
        }

        /// <summary>
        /// Built lazily unless SetReportPreFiltersView has supplied a view first.
        /// </summary>
        public override IReportPreFiltersView ReportPreFiltersView => _preFilters ?? (_preFilters = new ReportNoDateRangeWithJobCombo(this));

        public void SetReportPreFiltersView(IReportPreFiltersView value)
        {
            _preFilters = value;
        }
    }
}
