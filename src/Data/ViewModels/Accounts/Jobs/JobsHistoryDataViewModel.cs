/*
 * Supplies the jobs history report. It loads every job history row from RFDataViewModelFactory,
 * sorts the rows by job number by default, and narrows them with a job-number filter held in a
 * JobsHistoryFilterProperties instance. The view model creates the filter object, its ribbon
 * filter view and its sort description lazily, and keeps each one for its lifetime. ResetFilters
 * and BaseFilterProperties both go through FilterPropertyProvider, so the base class and callers
 * of that property share one filter object.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Jobs;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts.Jobs;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities.Reflection;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs
{
    public class JobsHistoryDataViewModel : ReportDataViewModel<RFJobsHistoryDataModel>, IJobsHistoryDataViewModel
    {
        #region Fields

        private string _sortField01;
        private SortDescriptionCollection _defaultSorting;

        private IRibbonControl _primaryFilterView;
        private JobsHistoryFilterProperties _jobsFilterProperties = null;

        private JobsHistoryFilterProperties _filterProps = null;

        #endregion

        #region Constructors

        #region Default Constructor

        public JobsHistoryDataViewModel()
            : base()
        {
        }

        #endregion

        #region Overloaded Constructor

        public JobsHistoryDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams) { bool presumeSampling = PresumeReportIsSampling; }

        #endregion

        #endregion


        #region Overrides

        /// <summary>
        /// The passed parameters are not used. The full set of job history rows is fetched on every
        /// call, and any narrowing is left to the filter properties.
        /// </summary>
        protected override ObservableCollection<RFJobsHistoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return new ObservableCollection<RFJobsHistoryDataModel>(RFDataViewModelFactory.GetJobsHistoryViewModels());
        }

        /// <summary>
        /// Built on the first call and cached, so later calls return the same collection. The sort
        /// field name is resolved once from a JobNumber property expression through ObjectDescriber
        /// and kept in _sortField01.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            if (_defaultSorting == null)
            {
                if (_sortField01 == null)
                {
                    _sortField01 = ObjectDescriber.GetName<RFJobsBudgetHistoryDataModel, string>(dm => dm.JobNumber);
                }

                _defaultSorting = new SortDescriptionCollection();
                _defaultSorting.Add(new SortDescription(_sortField01, ListSortDirection.Ascending));
            }
            return _defaultSorting;
        }

        /// <summary>
        /// Created lazily on the first read with this view model passed in; every later read
        /// returns that same instance.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                    _primaryFilterView = new JobsHistoryFilterRibbonView(this);

                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Clears the job-number selection on FilterPropertyProvider, then lets the base reset run.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// Returns the same lazily created instance as FilterPropertyProvider, so the base class
        /// and callers of that property share one filter object.
        /// </summary>
        public override ReportFilterProperties<RFJobsHistoryDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        #endregion

        #region Public Properties

        public JobsHistoryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_jobsFilterProperties == null)
                {
                    _jobsFilterProperties = new JobsHistoryFilterProperties();
                }
                return _jobsFilterProperties;
            }
        }

        /// <summary>
        /// A separate lazily created instance from FilterPropertyProvider. Values set here are not
        /// seen by BaseFilterProperties or ResetFilters.
        /// </summary>
        public JobsHistoryFilterProperties FilterProperties
        {
            get
            {
                if (_filterProps == null)
                {
                    _filterProps = new JobsHistoryFilterProperties();
                }

                return _filterProps;
            }
        }




        #endregion


        /// <summary>
        /// Read from RFDataViewModelFactory on every access; the value is not cached.
        /// </summary>
        public int FiscalYear
        {
            get { return RFDataViewModelFactory.CurrentFinancialYear; }
        }
    }

    /// <summary>
    /// Holds the report's job-number filter and turns it into a predicate over
    /// RFJobsHistoryDataModel rows.
    /// </summary>
    [Serializable]
    public class JobsHistoryFilterProperties : ReportFilterProperties<RFJobsHistoryDataModel>
    {
        #region Overridden Methods

        /// <summary>
        /// Only the job-number selection is cleared. A null JobNumber means no job filter applies.
        /// </summary>
        public override void ResetFilters()
        {
            JobNumber = null;
          
        }

        /// <summary>
        /// Starts from an always-true predicate, so every row passes while JobNumber is null. Once
        /// JobNumber is set, a row is kept only if its JobId is in the collection: JobNumber {101,
        /// 205} keeps jobs 101 and 205, and an empty but non-null collection matches no rows.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<RFJobsHistoryDataModel,bool>> BuildFilters()
        {
            var filter = PredicateBuilder.True<RFJobsHistoryDataModel>();

            if (JobNumber != null)
            {
                filter = filter.And<RFJobsHistoryDataModel>(c => JobNumber.Contains(c.JobId));               
            }

            return filter;
        }

        /// <summary>
        /// A non-null JobNumber counts as a filter even when the collection is empty.
        /// </summary>
        public override bool HasFilters
        {
            get { return base.HasFilters || JobNumber != null; }
        }
        #endregion
        #region Public Filter Properties

        [ReportFilterProperty(ReportFilterType.Search)]
        public IEnumerable<int> JobNumber { get; set; }

        #endregion
    }

}
