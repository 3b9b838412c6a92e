/*
 * Builds the data behind a job transactions report and the filters that narrow it. The constructor
 * picks a starting date range, clamped to the current financial year, and report parameters can
 * override it. GetDataModels reads the dates, period-13 option and balance-sheet flag from the
 * report parameters. It copies any ID, amount, memo and job filters into the filter provider,
 * loads the transactions and stamps each job group's net activity. JobTransactionsFilterProperties
 * turns those filter values into one predicate. Sorting keeps rows grouped by job unless the
 * report is consolidated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    public class JobTransactionsDataViewModel : ReportDataViewModel<RFJobTransactionsDataModel>
    {
        /// <summary>
        /// Each view and filter field below is created on first use by its property, so it stays
        /// null until that property is read.
        /// </summary>
        private ReportDateRangeFilter _dateRangeFilter;
        private JobTransactionsFilterRibbonView _jobTransactionsFilterRibbonView;
        private IReportPreFiltersView _preFilters;
        private JobTransactionsAdditionalFilters _additionalFiltersView;
        private JobTransactionsFilterProperties _jobFilterProperties;

        /// <summary>
        /// Defaults to the span from the first day of the current month up to today, on the
        /// client's clock.
        /// </summary>
        private DateTime fromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        private DateTime toDate = DateUtility.TodayForClient();

        public JobTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            // When today falls past the financial year end, the range becomes the first day of
            // LastFiscalMonth in CurrentFinancialYear through the year end.
            if (toDate > RFDataViewModelFactory.CurrentFinancialYearEndDate)
            {
                fromDate = new DateTime(RFDataViewModelFactory.CurrentFinancialYear, RFDataViewModelFactory.LastFiscalMonth, 1);
                toDate = RFDataViewModelFactory.CurrentFinancialYearEndDate;
            }

            // A sampling report keeps the default dates and ignores any passed parameters.
            if (PresumeReportIsSampling)
                return;

            // Both keys must be present; a single date parameter is ignored and the defaults
            // stand.
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                fromDate = GetReportParameter<DateTime>("FROMDATE");
                toDate = GetReportParameter<DateTime>("TODATE");
            }
        }

        /// <summary>
        /// If either date key is missing, GetDataParameters first writes them from the date range
        /// filter and the ribbon. The dates are then read back through GetReportParameter, so
        /// passed parameters and ribbon values go through one path.
        /// </summary>
        protected override ObservableCollection<RFJobTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When the dates are missing, GetDataParameters fills them in from the date range
            // filter and the ribbon before they are read below.
            if (dataParameters == null || dataParameters.ContainsKey("FROMDATE") == false ||
                dataParameters.ContainsKey("TODATE") == false)
                dataParameters = GetDataParameters();

            fromDate = GetReportParameter<DateTime>("FROMDATE");
            toDate = GetReportParameter<DateTime>("TODATE");
            var p13Option = GetReportParameter<Period13Options>("13OPTION");
            var includeBsAccts = GetReportParameter<bool>("INCLUDEBSACCTS");

            // IdFromFilter is read with "as", so a value that is not a string clears the filter.
            // The other keys below use direct casts and throw InvalidCastException on a value of
            // the wrong type.
            if (dataParameters.ContainsKey("IdFromFilter"))
            {
                FilterPropertyProvider.JobFilterGroup.IdFromFilter = dataParameters["IdFromFilter"] as string;
            }

            if (dataParameters.ContainsKey("IdToFilter"))
            {
                FilterPropertyProvider.JobFilterGroup.IdToFilter = (string)dataParameters["IdToFilter"];
            }

            if (dataParameters.ContainsKey("AmountFromFilter"))
            {
                FilterPropertyProvider.JobFilterGroup.AmountFromFilter = (decimal?)dataParameters["AmountFromFilter"];
            }

            if (dataParameters.ContainsKey("AmountToFilter"))
            {
                FilterPropertyProvider.JobFilterGroup.AmountToFilter = (decimal?)dataParameters["AmountToFilter"];
            }

            if (dataParameters.ContainsKey("MemoPayee"))
            {
                FilterPropertyProvider.JobFilterGroup.Memo = (string)dataParameters["MemoPayee"];
            }

            if (dataParameters.ContainsKey("JobID"))
            {
                // A value that is not an IEnumerable<int> sets JobIds to null, which removes the
                // job restriction.
                FilterPropertyProvider.JobIds = dataParameters["JobID"] as IEnumerable<int>;
            }

            // Transactions from before the current financial year start mean the report reaches
            // into last year. For example, a range starting in the prior year sets this to true.
            IncludeLastYearTransactions = fromDate.Date < RFDataViewModelFactory.CurrentFinancialYearStartDate;
            var models = RFDataViewModelFactory.GetJobTransactionsViewModels(fromDate, toDate, p13Option, includeBsAccts);

            PreSetModelNetActivity(models);

            return new ObservableCollection<RFJobTransactionsDataModel>(models);
        }

        /// <summary>
        /// Net activity is summed only over transactions that pass the current filter expression,
        /// but it is written onto every model's job group. When _jobFilterProperties was never
        /// created, no filtering happens.
        /// </summary>
        private void PreSetModelNetActivity(IEnumerable<RFJobTransactionsDataModel> models)
        {
            var filteredModels = models;

            if (_jobFilterProperties != null)
                filteredModels =  filteredModels.Where(_jobFilterProperties.FilterExpression.Compile());

            // In consolidated mode every row shares one total, credit minus debit over all
            // filtered rows. Rows of credit 100, debit 30 and of debit 20 give 50 for every group.
            if (GetReportParameter<bool>("CONSOLIDATED"))
            {
                var netActivity = filteredModels.Sum(m => m.Credit - m.Debit);
                models.ForEach(m =>
                    {
                        m.JobGroup.IsConsolidated = true;
                        m.JobGroup.NetActivity = netActivity;
                    }
                );
            }
            else
            {
                // Per-group totals, keyed by JobGroup.Id. Two filtered rows of group 7 with credit
                // 100 and debit 30, and debit 20, give group 7 a net activity of 50.
                var netActivities = filteredModels.GroupBy(j=>j.JobGroup.Id).ToDictionary(j => j.Key, j => j.Sum(t => t.Credit - t.Debit));

                models.ForEach(m =>
                    {
                        m.JobGroup.IsConsolidated = false;
                        // A group with no filtered rows has no entry here, so its NetActivity is
                        // left as it was.
                        if (netActivities.ContainsKey(m.JobGroup.Id))
                        {
                            m.JobGroup.NetActivity = netActivities[m.JobGroup.Id];
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Snapshots the current date range and ribbon choices into the shared DataParameters
        /// collection, which GetDataModels and OnSorting then read.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("13OPTION", JobTransactionsFilterRibbonView.SelectedPeriod13Option);
            SetReportParameter("INCLUDEBSACCTS", JobTransactionsFilterRibbonView.IncludeBalanceSheetAccounts);
            SetReportParameter("CONSOLIDATED", JobTransactionsFilterRibbonView.IsConsolidated);

            return DataParameters;
        }

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Created on first read with the fromDate and toDate held at that moment. Changing those
        /// fields later does not move an existing filter, and the LastYear restriction is applied
        /// here.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    _dateRangeFilter = new ReportDateRangeFilter(this)
                    {
                        DateRestrictions = new List<DateRestrictionType> { DateRestrictionType.LastYear }
                    };
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get { return JobTransactionsFilterRibbonView; }
        }

        public JobTransactionsFilterRibbonView JobTransactionsFilterRibbonView
        {
            get { return _jobTransactionsFilterRibbonView ?? (_jobTransactionsFilterRibbonView = new JobTransactionsFilterRibbonView(this)); }
        }

        /// <summary>
        /// Clears this report's filter provider before the base class resets its own filters.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// These are null when the date range filter has no From or To value.
        /// </summary>
        public DateTime? StartDate { get { return DateRangeFilter.From; } }
        public DateTime? EndDate { get { return DateRangeFilter.To; } }

        public bool IncludeLastYearTransactions { get; private set; }

        public Period13Options P13Option { get { return JobTransactionsFilterRibbonView.SelectedPeriod13Option; } }
        public bool IncludeBalanceSheetAccounts { get { return JobTransactionsFilterRibbonView.IncludeBalanceSheetAccounts; } }
        public bool IsConsolidated { get { return JobTransactionsFilterRibbonView.IsConsolidated; } }

        /// <summary>
        /// With no sort chosen, the default sort is applied. In a consolidated report the per-job
        /// grouping key is removed. Otherwise, JobGroup.Identifier is forced to be the primary key
        /// so rows stay grouped by job.
        /// </summary>
        protected override void OnSorting()
        {
            var isConsolidatedReport = GetReportParameter<bool>("CONSOLIDATED");

            if (DataCollectionView.SortDescriptions.Count == 0)
            {
                DefaultSortingWhenNoSorting();
                return;
            }

            if (isConsolidatedReport)
            {
                // SingleOrDefault throws if JobGroup.Identifier appears more than once. If it is
                // absent, the default description is passed to Remove, which removes nothing.
                var sortDescription = DataCollectionView.SortDescriptions.SingleOrDefault(s => s.PropertyName == "JobGroup.Identifier");
                DataCollectionView.SortDescriptions.Remove(sortDescription);
                return;
            }

            if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != "JobGroup.Identifier"))
            {
                // The job key goes in front at position 0 so that the user's chosen sorts order
                // rows only within each job.
                DataCollectionView.SortDescriptions.Insert(0, new SortDescription("JobGroup.Identifier", ListSortDirection.Ascending));
            }
        }

        /// <summary>
        /// Sorts rows by job, then date, journal type and event ID, all ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
            {
                new SortDescription("JobGroup.Identifier", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("JournalType", ListSortDirection.Ascending),
                new SortDescription("EventId", ListSortDirection.Ascending)
            };
        }

        public void JobsBudgetHistoryDataViewModel()
        {
        }

        /// <summary>
        /// The date-range-with-job-combo view is built only if SetReportPreFiltersView has not
        /// already supplied one.
        /// </summary>
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get { 
                return _preFilters ?? (_preFilters = new ReportDateRangeWithJobCombo(this)); 
            }
        }

        /// <summary>
        /// Replaces the pre-filter view. Called before the first read of ReportPreFiltersView, it
        /// stops the default view from ever being created.
        /// </summary>
        public void SetReportPreFiltersView(IReportPreFiltersView value)
        {
            _preFilters = value;
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _additionalFiltersView ?? (_additionalFiltersView = new JobTransactionsAdditionalFilters(this));
            }
        }

        public override ReportFilterProperties<RFJobTransactionsDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// This constructor runs no date clamping or parameter reading, so the field defaults are
        /// used as they are.
        /// </summary>
        public JobTransactionsDataViewModel()
        {
        }

        /// <summary>
        /// Created on first read, and seeds JobIds from the SELECTEDJOBS report parameter, which is
        /// null when absent.
        /// </summary>
        public JobTransactionsFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_jobFilterProperties == null)
                {
                    _jobFilterProperties = new JobTransactionsFilterProperties()
                    {
                        JobIds = GetReportParameter<IEnumerable<int>>("SELECTEDJOBS", null)
                    };

                }
                return _jobFilterProperties;
            }
            set { _jobFilterProperties = value; }
        }
    }

    /// <summary>
    /// Holds the report's filter values and builds them into one predicate over transaction rows.
    /// Unknown journal type, null values and empty strings each mean "no restriction".
    /// </summary>
    [Serializable]
    public class JobTransactionsFilterProperties : ReportFilterProperties<RFJobTransactionsDataModel>
    {
        private JobTransactionsFilterGroup _jobFilterGroup;
        public JobTransactionsFilterProperties()
        {
            JournalType = SourceJournalTypes.Unknown;
        }

        /// <summary>
        /// Returns the journal type, job list and filter group to their unfiltered state.
        /// JobFilterGroup is non-null through its getter, so Reset is always reachable.
        /// </summary>
        public override void ResetFilters()
        {
            JournalType = SourceJournalTypes.Unknown;
            JobIds = null;
            JobFilterGroup.Reset();
        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs in one clause per filter that is set. The
        /// lambdas read the filter group's values when the predicate runs, not when it is built.
        /// Which clauses exist is fixed at build time.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<RFJobTransactionsDataModel, bool>> BuildFilters()
        {
            var filters = PredicateBuilder.True<RFJobTransactionsDataModel>();

            if (!(JournalType == SourceJournalTypes.Unknown))
                filters = filters.And(t => t.JournalType == JournalType);

            // An empty job list adds no clause, so it matches all jobs.
            if (JobIds != null && JobIds.Any())
                filters = filters.And(t => JobIds.Contains(t.JobGroup.RecordId));

            if (JobFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(JobFilterGroup.IdFromFilter) && JobFilterGroup.IdComparerFrom != null)
                    filters = filters.And(t => JobFilterGroup.IdComparerFrom.CompareTo(t.EventId) >= 0);

                if (!string.IsNullOrEmpty(JobFilterGroup.IdToFilter) && JobFilterGroup.IdComparerTo != null)
                    filters = filters.And(t => JobFilterGroup.IdComparerTo.CompareTo(t.EventId) <= 0);

                if (JobFilterGroup.AmountFromFilter.HasValue)
                    filters = filters.And(t => t.Amount >= JobFilterGroup.AmountFromFilter);

                if (JobFilterGroup.AmountToFilter.HasValue)
                    filters = filters.And(t => t.Amount <= JobFilterGroup.AmountToFilter);

                if (JobFilterGroup.SessionDateFromFilter.HasValue)
                    filters = filters.And(t => t.SessionDate >= JobFilterGroup.SessionDateFromFilter);

                if (JobFilterGroup.SessionDateToFilter.HasValue)
                    filters = filters.And(t => t.SessionDate <= JobFilterGroup.SessionDateToFilter);

                // Memo must equal the filter text entirely, ignoring case; it is not a substring
                // match.
                if (!string.IsNullOrEmpty(JobFilterGroup.Memo))
                    filters = filters.And(t => string.Compare(t.Memo, JobFilterGroup.Memo, StringComparison.OrdinalIgnoreCase) == 0);

                // Once card IDs are chosen, rows without a card ID are excluded. The category and
                // currency clauses below treat missing IDs the same way.
                if (JobFilterGroup.CardFilters != null && JobFilterGroup.CardFilters.Any())
                    filters = filters.And(t => t.CardId.HasValue && JobFilterGroup.CardFilters.Contains(t.CardId.Value));

                if (JobFilterGroup.CategoryFilters != null && JobFilterGroup.CategoryFilters.Any())
                    filters = filters.And(t => t.CategoryId.HasValue && JobFilterGroup.CategoryFilters.Contains(t.CategoryId.Value));

                if (JobFilterGroup.CurrencyFilters != null && JobFilterGroup.CurrencyFilters.Any())
                    filters = filters.And(t => t.ForeignCurrencyId.HasValue && JobFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId.Value));
            }
            return filters;
        }

        [ReportFilterProperty]
        public SourceJournalTypes JournalType { get; set; }

        [ReportFilterProperty]
        public IEnumerable<int> JobIds { get; set; }

        [ReportFilterProperty(ReportFilterType.Complex)]
        public JobTransactionsFilterGroup JobFilterGroup
        {
            get { return _jobFilterGroup ?? (_jobFilterGroup = new JobTransactionsFilterGroup()); }
        }

        /// <summary>
        /// Reports whether any filter value is set, including user filters, which BuildFilters does
        /// not turn into a clause.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return JournalType != SourceJournalTypes.Unknown
                           || JobIds != null
                           || !string.IsNullOrEmpty(JobFilterGroup.IdFromFilter)
                           || !string.IsNullOrEmpty(JobFilterGroup.IdToFilter)
                           || JobFilterGroup.AmountFromFilter != null
                           || JobFilterGroup.AmountToFilter != null
                           || JobFilterGroup.SessionDateFromFilter != null
                           || JobFilterGroup.SessionDateToFilter != null
                           || !string.IsNullOrEmpty(JobFilterGroup.Memo)
                           || JobFilterGroup.CardFilters != null
                           || JobFilterGroup.CategoryFilters != null
                           || JobFilterGroup.UserFilters != null
                           || JobFilterGroup.CurrencyFilters != null;
            }
        }
    }
}
