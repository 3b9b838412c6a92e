/*
 * Builds the jobs budget history report for the jobs listed in the SELECTEDJOBS parameter. That
 * list comes from the pre-filter view or the host and is joined into one string for the factory.
 * GetDataParameters hands back the stored parameters unchanged, so a refresh reloads the same
 * selection. The default sort is computed once and cached. The filter properties seen by the base
 * class are seeded from the same SELECTEDJOBS list, so the chosen jobs also act as a row filter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Jobs;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts.Jobs;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Reflection;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs
{
    public class JobsBudgetHistoryDataViewModel: ReportDataViewModel<RFJobsBudgetHistoryDataModel>, IJobsBudgetHistoryDataViewModel
    {
        /// <summary>
        /// Resolved on first GetDefaultSorting call and kept, so the member-name lookup runs only
        /// once.
        /// </summary>
        private string SortField01;
        private string SortField02;
        /// <summary>
        /// Cached and returned as the same instance on every call, so any change a caller makes to
        /// it is seen by later callers.
        /// </summary>
        private SortDescriptionCollection DefaultSorting;
        private IRibbonControl _primaryFilterView;
        /// <summary>
        /// _jobsFilterProperties backs FilterPropertyProvider, which the base class uses;
        /// _filterProps backs FilterProperties and is a separate instance, so values set on one do
        /// not reach the other.
        /// </summary>
        private JobsBudgetHistoryFilterProperties _jobsFilterProperties;
        private JobsBudgetHistoryFilterProperties _filterProps;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JobsBudgetHistoryDataViewModel"/> class.
        /// </summary>
        /// <param name="context">The RF service context.</param>
        /// <param name="accountParams">The account params.</param>
        public JobsBudgetHistoryDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
            bool pisOK = PresumeReportIsSampling;
        }

        #endregion

        #region Overrides of DataViewModel

        /// <summary>
        /// Gets the data models.
        /// </summary>
        /// <param name="dataParameters">The data parameters.</param>
        /// <returns></returns>
        protected override ObservableCollection<RFJobsBudgetHistoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Only the stored SELECTEDJOBS parameter is used; the dataParameters argument is not
            // consulted.
            var LIds = GetReportParameter<List<int>>("SELECTEDJOBS");

            // With no selection the factory gets null; otherwise the ids are passed through
            // StringUtility.ConvertToString with "," as separator and "{0}" as the item format.
            return new ObservableCollection<RFJobsBudgetHistoryDataModel>(
                RFDataViewModelFactory.GetJobsBudgetHistoryViewModels(LIds == null ? null : StringUtility.ConvertToString(LIds, ",", "{0}")));
        }

        /// <summary>
        /// SELECTEDJOBS comes from the pre-filter or the host, so Refresh loads with the report's own parameters.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            return DataParameters;
        }

        #endregion

        #region Overrides of ReportDataViewModel<RFJobsBudgetHistoryDataModel>

        public override SortDescriptionCollection GetDefaultSorting()
        {
            if (DefaultSorting == null)
            {
                if (SortField01 == null)
                {
                    // The sort field names come from member expressions on the data model rather
                    // than string literals.
                    SortField01 = ObjectDescriber.GetName<RFJobsBudgetHistoryDataModel, string>(dm => dm.JobNumber);
                }

                if (SortField02 == null)
                {
                    SortField02 = ObjectDescriber.GetName<RFJobsBudgetHistoryDataModel, string>(dm => dm.AccountNumber);
                }

                // create a new sort descriptor collection
                DefaultSorting = new SortDescriptionCollection();

                // define the sort properties and directions
                DefaultSorting.Add(new SortDescription(SortField01, ListSortDirection.Ascending));
                DefaultSorting.Add(new SortDescription(SortField02, ListSortDirection.Ascending));
            }

            return DefaultSorting;
        }

        /// <summary>
        /// Gets the primary filters ribbon view.
        /// </summary>
        /// <value>The primary filters ribbon view.</value>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new JobsBudgetHistoryFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        public override void ResetFilters()
        {
            // The job filter is cleared before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFJobsBudgetHistoryDataModel> BaseFilterProperties
        {
            get
            {
                return FilterPropertyProvider;
            }
        }

        public JobsBudgetHistoryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_jobsFilterProperties == null)
                {
                    // On first access the job filter starts as the stored SELECTEDJOBS list, or
                    // null when none is stored, so pre-selected jobs also filter the rows.
                    _jobsFilterProperties = new JobsBudgetHistoryFilterProperties { JobFilter = GetReportParameter("SELECTEDJOBS", default(IEnumerable<int>))};
                }
                return _jobsFilterProperties;
            }
            // A replaced instance is what BaseFilterProperties returns from then on.
            set { _jobsFilterProperties = value; }
        }

        public JobsBudgetHistoryFilterProperties FilterProperties
        {
            get { return _filterProps ?? (_filterProps = new JobsBudgetHistoryFilterProperties()); }
        }

        /// <summary>
        /// This constructor does not go through the context-and-parameters constructor, so no
        /// service context or parameter collection is supplied here.
        /// </summary>
        public JobsBudgetHistoryDataViewModel()
        {
            
        }
       

        /// <summary>
        /// This is the preFilter view model for the report.
        /// </summary>
        /// <value>The report pre filters view.</value>
        public override IReportPreFiltersView ReportPreFiltersView
        {
            // Builds the default job-combo pre-filter only when none has been set.
            get { return _preFilters ?? (_preFilters = new FilterViews.Common.ReportNoDateRangeWithJobCombo(this)); }
        }

        /// <summary>
        /// Setting null makes the next ReportPreFiltersView read create the default pre-filter
        /// again, because of the ?? in the getter.
        /// </summary>
        public void SetReportPreFiltersView(IReportPreFiltersView value)
        {
            _preFilters = value;
        }

        private IReportPreFiltersView _preFilters;
        #endregion

        public int FiscalYear
        {
            // Read from the factory on every access; no value is cached here.
            get { return RFDataViewModelFactory.CurrentFinancialYear; }
        }
    }
}
