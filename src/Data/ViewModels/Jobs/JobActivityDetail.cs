/*
 * Builds the Job Activity Detail report: a data view model loads rows for a date range and a set
 * of filters, and two serializable classes hold those filters. GetDataModels reads the dates and
 * the filter-properties object from the report parameters, with GetDataParameters as the fallback
 * that first writes them from the date range control and FilterPropertyProvider. It then hands
 * every selective and additional filter value to the job activity detail query. The ribbon views,
 * the additional-filters view, the pre-filters view, the date range filter and the filter
 * properties are each created on first access and cached. The filter classes reset to fixed
 * defaults, and HasFilters is true when any value differs from those defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    /// <summary>
    /// Data view model for Job Activity Detail Report
    /// </summary>
    public class JobActivityDetailDataViewModel : ReportDataViewModel<RFJobActivityDetailDataModel>
    {
        /// <summary>
        /// Gets a value whether there is 13 period transaction.
        /// </summary>
        public bool Has13PeriodTransaction { get; private set; }

        private IRibbonControl _primaryFiltersView;
        private IReportAdditionalFiltersView _additionalFilters;
        private ReportDateRangeFilter _dateRangeFilter;
        private JobActivityDetailFilterProperties _jobActivityDetailFilterProperties;
        private IReportPreFiltersView _preFilters;


        public JobActivityDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var presumeReportIsSampling = PresumeReportIsSampling;
        }

        public JobActivityDetailDataViewModel()
        {
        }

        /// <summary>
        /// Get Data Models
        /// </summary>
        protected override ObservableCollection<RFJobActivityDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // load data with empty data parameters, default date setting
            if (dataParameters is null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                // Reached when the parameters are null or lack either date key. GetDataParameters
                // stores FROMDATE, TODATE and FilterPropertyProvider through SetReportParameter,
                // so the reads below find values.
                dataParameters = GetDataParameters();
            }

            // With no stored value, the range runs from the first day of the client's current
            // month to today, with the time set by SetTimeForDateToFilter.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));

            var toDate = GetReportParameter("TODATE", DateUtility.SetTimeForDateToFilter(DateUtility.TodayForClient()));
            // Replaces the cached filter object with the one held in the parameters. If none is
            // stored, the field becomes null and the FilterPropertyProvider getter below builds a
            // fresh default, seeded from SELECTEDJOBS.
            _jobActivityDetailFilterProperties = GetReportParameter("FilterPropertyProvider", (JobActivityDetailFilterProperties)null);
            var activityFilters = FilterPropertyProvider.JobActivityDetailFilterGroup;
            // Row selection happens in this query rather than in BuildFilters. SourceJournal is
            // passed as its underlying int value.
            var result = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetJobActivityDetail(
                fromDate, toDate, FilterPropertyProvider.DisplayTransaction, FilterPropertyProvider.IncludeBalanceSheetAccounts,
                FilterPropertyProvider.JobsFilters, FilterPropertyProvider.AccountFilters, (int)FilterPropertyProvider.SourceJournal, activityFilters.AmountFromFilter,
                activityFilters.AmountToFilter, activityFilters.IdFromFilter, activityFilters.IdToFilter, activityFilters.MemoFilter,

                activityFilters.SessionFromFilter,
                activityFilters.SessionToFilter, activityFilters.CategoriesFilter, activityFilters.CardsFilter,
                activityFilters.LinkedCustomerFilter, activityFilters.CurrencyFilter,
                activityFilters.UserIdFilter);

            // Recomputed on every load. It is true when at least one returned row is a 13th-period
            // transaction.
            Has13PeriodTransaction = result.Any(a => a.Is13Period);

            return new ObservableCollection<RFJobActivityDetailDataModel>(result);
        }


        /// <summary>
        /// Set and return report data parameters
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("FilterPropertyProvider", FilterPropertyProvider);
            return DataParameters;
        }

        /// <summary>
        /// Get default sorting
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                {
                    new SortDescription("Account.FormattedAccountNumber", ListSortDirection.Ascending),
                    new SortDescription("Job.Identifier", ListSortDirection.Ascending),
                    new SortDescription("Date", ListSortDirection.Ascending),
                    new SortDescription("JournalType", ListSortDirection.Ascending),
                    new SortDescription("Identifier", ListSortDirection.Ascending),
                };
        }

        /// <summary>
        /// Called before sorting
        /// </summary>
        protected override void OnSorting()
        {
            // Account number must lead any user sort. For example, a sort by Date alone becomes
            // Account.FormattedAccountNumber then Date. If the account key is already present at
            // any position, the list is left as it is.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Account.FormattedAccountNumber"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Account.FormattedAccountNumber", ListSortDirection.Ascending));
                }
            }
            else
            {
                // With no sort at all, the base class default sorting is applied.
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Report Filters Primary View
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created once and bound to this view model, so every later access returns the
                // same ribbon.
                return _primaryFiltersView ?? (_primaryFiltersView = new JobActivityDetailFilterRibbonView(this));
            }
        }

        /// <summary>
        /// Report Filters additional View
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // Created once with this view model as its data source.
                return _additionalFilters ?? (_additionalFilters = new JobActivityDetailAdditionalFiltersViewModel(this));
            }
        }

        /// <summary>
        /// Date Range Filter Ribbon View
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            // Exposes the same cached filter that GetDataParameters reads From and To from.
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Report date range option
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built only once from the stored parameters, so later parameter changes do not
                // reach it. Unlike GetDataModels, the fallback end date here is today without
                // SetTimeForDateToFilter.
                if (_dateRangeFilter is null)
                {
                    var dateFrom = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var dateTo = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(dateFrom, dateTo, PresumeReportIsSampling);
                }

                return _dateRangeFilter;
            }
        }

        /// <summary>
        /// Base Filter Properties
        /// </summary>
        public override ReportFilterProperties<RFJobActivityDetailDataModel> BaseFilterProperties
        {
            // The base class sees the same instance as FilterPropertyProvider, including any
            // instance swapped in by the setter or by GetDataModels.
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Filter properties of the report
        /// </summary>
        public JobActivityDetailFilterProperties FilterPropertyProvider
        {
            get
            {
                // The constructor's ResetFilters sets JobsFilters to null first. The initializer
                // then overwrites it with the SELECTEDJOBS parameter, which may itself be null.
                return _jobActivityDetailFilterProperties ?? (_jobActivityDetailFilterProperties = new JobActivityDetailFilterProperties
                {
                    JobsFilters = GetReportParameter("SELECTEDJOBS", (IEnumerable<int>)null)
                });
            }
            set
            {
                // Accepts null; the next get then rebuilds a default instance.
                _jobActivityDetailFilterProperties = value;
            }
        }

        /// <summary>
        /// Report pre-filters view
        /// </summary>
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                // Defaults to a date range with job combo view unless SetReportPreFiltersView has
                // supplied one.
                return _preFilters ?? (_preFilters = new ReportDateRangeWithJobCombo(this));
            }
        }

        /// <summary>
        /// Set the report pre-filters view
        /// </summary>
        public void SetReportPreFiltersView(IReportPreFiltersView value)
        {
            // Passing null makes the getter build the default view again on its next access.
            _preFilters = value;
        }
    }

    /// <summary>
    /// Holds the report's selective filters and owns the additional filter group.
    /// </summary>
    [Serializable]
    public class JobActivityDetailFilterProperties : ReportFilterProperties<RFJobActivityDetailDataModel>
    {
        public JobActivityDetailFilterProperties()
        {
            // Starts every new instance at the defaults that HasFilters compares against.
            ResetFilters();
        }

        public override void ResetFilters()
        {
            IncludeBalanceSheetAccounts = false;
            JobsFilters = null;
            AccountFilters = null;
            DisplayTransaction = Period13Options.Hide;
            SourceJournal = SourceJournalTypes.CashSales;

            // Also creates the group on first use, because the property getter creates it lazily.
            JobActivityDetailFilterGroup.Reset();
        }

        protected override Expression<Func<RFJobActivityDetailDataModel, bool>> BuildFilters()
        {
            // Returns an always-true predicate, so no rows are filtered in memory.
            return PredicateBuilder.True<RFJobActivityDetailDataModel>();
        }

        /// <summary>
        /// get if filter contains anything differences from default value
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                // Any value other than the ResetFilters defaults counts as a filter. JobsFilters
                // and AccountFilters count as soon as they are non-null, even when empty, whereas
                // the group treats empty lists as no filter.
                return DisplayTransaction != Period13Options.Hide ||
                    IncludeBalanceSheetAccounts ||
                    SourceJournal != SourceJournalTypes.CashSales ||
                    JobsFilters != null ||
                    AccountFilters != null||
                    JobActivityDetailFilterGroup.HasFilters;

            }
        }
        #region Filter Selection

        /// <summary>
        /// Selective filters are shown in the primary filter area; "Source" is the label given for
        /// this one.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Selective, "Source")]
        public SourceJournalTypes SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.Selective)]
        public Period13Options DisplayTransaction { get; set; }

        [ReportFilterProperty(ReportFilterType.Selective)]
        public bool IncludeBalanceSheetAccounts { get; set; }

        [ReportFilterProperty(ReportFilterType.Selective)]
        public IEnumerable<int> JobsFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Selective)]
        public IEnumerable<int> AccountFilters { get; set; }

        #endregion

        #region Additional Filter

        /// <summary>
        /// Has no setter, so the same group instance lives for the whole life of these filter
        /// properties.
        /// </summary>
        private JobActivityDetailFilterGroup _jobActivityDetailFilterGroup;

        [ReportFilterProperty(ReportFilterType.Additional)]
        public JobActivityDetailFilterGroup JobActivityDetailFilterGroup
        {
            get
            {
                return _jobActivityDetailFilterGroup ?? (_jobActivityDetailFilterGroup = new JobActivityDetailFilterGroup());
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds the additional filters passed to the detail query: ID, amount and session ranges, memo
    /// text and the ID lists.
    /// </summary>
    [Serializable]
    public class JobActivityDetailFilterGroup : ReportEnityFilterGroup<RFJobActivityDetailDataModel>
    {
        private string _idFromFilter;

        /// <summary>
        /// Rebuilt by the IdFromFilter setter, so it always reflects the current string, including
        /// null.
        /// </summary>
        public IDComparer IdComparerFrom;

        private string _idToFilter;

        public IDComparer IdComparerTo;

        public JobActivityDetailFilterGroup()
        {

        }

        public override IEnumerable<RFJobActivityDetailDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Reset
        /// </summary>
        public override void Reset()
        {
            // Goes through the ID setters, so both comparers are rebuilt for a null ID.
            IdFromFilter = null;
            IdToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            CardsFilter = null;
            LinkedCustomerFilter = null;
            CategoriesFilter = null;
            MemoFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            UserIdFilter = null;
            CurrencyFilter = null;
        }

        #region Filter Selection

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string IdFromFilter
        {
            get
            {
                return _idFromFilter;
            }

            set
            {
                _idFromFilter = value;
                // A new comparer is made on every assignment, even when the value has not changed.
                IdComparerFrom = new IDComparer(_idFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string IdToFilter
        {
            get
            {
                return _idToFilter;
            }
            set
            {
                _idToFilter = value;
                // Paired with IdComparerFrom to bound the ID range at its upper end.
                IdComparerTo = new IDComparer(_idToFilter);
            }
        }



        /// <summary>
        /// A null amount bound means that side of the range is open.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public decimal? AmountToFilter { get; set; }


        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> CardsFilter { get; set; }

        /// <summary>
        /// SaleCustomer 
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> LinkedCustomerFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> CategoriesFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string MemoFilter { get; set; }

        /// <summary>
        /// Date Range filter of date
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> UserIdFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> CurrencyFilter { get; set; }

        /// <summary>
        /// False only when every value is at its empty state: null or empty strings, null amounts
        /// and dates, and null or empty lists. For example, CardsFilter = new int[0] with
        /// everything else null gives false, while MemoFilter = "x" gives true.
        /// </summary>
        public bool HasFilters
        {
            get
            {
                return
                    !(String.IsNullOrEmpty(IdToFilter) &&
                    String.IsNullOrEmpty(IdFromFilter) &&
                    AmountFromFilter == null &&
                    AmountToFilter == null &&
                    String.IsNullOrEmpty(MemoFilter) &&
                    SessionFromFilter == null &&
                    SessionToFilter == null &&
                    (CardsFilter == null || CardsFilter.Any() == false) &&
                    (LinkedCustomerFilter == null || LinkedCustomerFilter.Any() == false) &&
                    (CategoriesFilter == null || CategoriesFilter.Any() == false) &&
                    (UserIdFilter == null || UserIdFilter.Any() == false) &&
                    (CurrencyFilter == null || CurrencyFilter.Any() == false));
            }
        }
        #endregion
    }
}
