/*
 * Drives the transaction journal security audit report. The constructor seeds the source journal,
 * the session and transaction date ranges and the operation type from the incoming parameter
 * collection. GetDataParameters writes the current ribbon and date-filter values back under the
 * same keys. GetDataModels reads them and asks RFDataViewModelFactory for the rows. The ribbon,
 * date filter, additional-filters window and filter properties are created lazily and then kept. A
 * companion properties class holds the source, the operation type and a user-id group and turns
 * the user ids into a predicate. A window class maps the user selection onto that group.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TransactionJournals;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals
{
    public class TransactionJournalSecurityAuditDataViewModel : ReportDataViewModel<RFTransactionJournalSecurityAuditDataModel>
    {
        private IRibbonControl _ribbonFilter;
        private ReportTransactionAndSessionDateRangeFilter _dateRangeFilter;
        private TransactionJournalSecurityAuditAdditionalFilters _additionalFilters;
        private TransactionJournalSecurityAuditFilterProperties _filterProps;

        /// <summary>
        /// Source journal given at creation. HasFilters compares against it, so the starting source
        /// does not count as a user-chosen filter.
        /// </summary>
        public int InitialSource { get; private set; }

        /// <summary>
        /// The default range runs from the first day of the current month through today, in client
        /// time. DateRangeFilter copies these fields on first access, so later changes to the
        /// fields do not move an already created filter.
        /// </summary>
        private DateTime _transactionFromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        private DateTime _transactionToDate = DateUtility.TodayForClient();
        private DateTime _sessionFromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        private DateTime _sessionToDate = DateUtility.TodayForClient();

        #region Constructor
        public TransactionJournalSecurityAuditDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // The value is parsed through ToString and int.Parse, so a non-numeric value throws.
            // This step runs before the sampling check, so sampled reports also get their source.
            if (dataParameters != null  && dataParameters.ContainsKey("SOURCEJOURNAL"))
            {
                InitialSource = int.Parse(dataParameters["SOURCEJOURNAL"].ToString());
                FilterProperties.SourceJournal = InitialSource;
            }
            
            // For a sampled report the dates stay at their defaults and the operation type is not
            // read.
            if (this.PresumeReportIsSampling)
                return;

            // Both keys must be present. If only one is given, both dates keep their defaults.
            if (dataParameters != null && dataParameters.ContainsKey("SESSIONFROMDATE") && dataParameters.ContainsKey("SESSIONTODATE"))
            {
                _sessionFromDate = GetReportParameter<DateTime>("SESSIONFROMDATE");
                _sessionToDate = GetReportParameter<DateTime>("SESSIONTODATE");
            }

            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                _transactionFromDate = GetReportParameter<DateTime>("FROMDATE");
                _transactionToDate = GetReportParameter<DateTime>("TODATE");
            }

            // The key string "RANSACTIONJOURNACHANGETYPE" must match exactly the one used in
            // GetDataParameters and GetDataModels.
            FilterProperties.SelectedOperationType = GetReportParameter<SecurityAuditJournalTransactionOperationType>("RANSACTIONJOURNACHANGETYPE");
        }
        #endregion
        
        /// <summary>
        /// The casts rely on PrimaryFiltersRibbonView returning a
        /// TransactionJournalSecurityAuditFilterRibbonView. The keys written here are the ones the
        /// constructor and GetDataModels read.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("SESSIONFROMDATE", DateRangeFilter.SessionDateFrom);
            SetReportParameter("SESSIONTODATE", DateRangeFilter.SessionDateTo);

            SetReportParameter("FROMDATE", DateRangeFilter.TransactionDateFrom);
            SetReportParameter("TODATE", DateRangeFilter.TransactionDateTo);
            SetReportParameter("SOURCEJOURNAL", ((TransactionJournalSecurityAuditFilterRibbonView)PrimaryFiltersRibbonView).SelectedSourceJournal);
            SetReportParameter("RANSACTIONJOURNACHANGETYPE", ((TransactionJournalSecurityAuditFilterRibbonView)PrimaryFiltersRibbonView).SelectedTransactionOperationType);

            return DataParameters;
        }

        protected override ObservableCollection<RFTransactionJournalSecurityAuditDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            int? initialSource = null;
            // If the transaction date keys are missing, the current UI values are written and that
            // collection is used instead.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // The four dates are read through GetReportParameter, while the source journal below
            // is read from the dataParameters argument.
            _sessionFromDate = GetReportParameter<DateTime>("SESSIONFROMDATE");
            _sessionToDate = GetReportParameter<DateTime>("SESSIONTODATE");

            _transactionFromDate = GetReportParameter<DateTime>("FROMDATE");
            _transactionToDate = GetReportParameter<DateTime>("TODATE");

            if (dataParameters.ContainsKey("SOURCEJOURNAL"))
            {
                initialSource = int.Parse(dataParameters["SOURCEJOURNAL"].ToString());
            }

            var optype = GetReportParameter<SecurityAuditJournalTransactionOperationType>("RANSACTIONJOURNACHANGETYPE");

            // Session dates are converted with ToUniversalTime, but transaction dates are passed
            // as they are. initialSource stays null when there is no SOURCEJOURNAL key.
            var reportModel = RFDataViewModelFactory.GetTransactionJournalSecurityAuditViewModels(
                _sessionFromDate.ToUniversalTime(),
                _sessionToDate.ToUniversalTime(),
                _transactionFromDate,
                _transactionToDate, initialSource,
                optype);
            return new ObservableCollection<RFTransactionJournalSecurityAuditDataModel>(reportModel);
        }

        #region Sorting

        /// <summary>
        /// When the user has sorted, SessionDate ascending is appended as a tiebreaker unless it is
        /// already present. For example, a sort on UserId becomes UserId, then SessionDate. With no
        /// sort, the base default sorting applies.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != "SessionDate"))
                {
                    DataCollectionView.SortDescriptions.Add(new SortDescription("SessionDate", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Returns an empty collection, so no columns are pre-sorted.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection();
        }

        #endregion

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            // Created once on first access and reused. The casts in GetDataParameters depend on
            // this type.
            get { return _ribbonFilter ?? (_ribbonFilter = new TransactionJournalSecurityAuditFilterRibbonView(this)); }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Built once, from the date fields as they are at that moment plus the sampling flag.
        /// </summary>
        public ReportTransactionAndSessionDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    _dateRangeFilter = new ReportTransactionAndSessionDateRangeFilter(
                        this);

                    _dateRangeFilter.InitialiseDateRanges(_sessionFromDate, _sessionToDate, _transactionFromDate, _transactionToDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _additionalFilters ?? (_additionalFilters = new TransactionJournalSecurityAuditAdditionalFilters(this));
            }
        }

        public override ReportFilterProperties<RFTransactionJournalSecurityAuditDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public TransactionJournalSecurityAuditFilterProperties FilterProperties
        {
            get { return _filterProps ?? (_filterProps = new TransactionJournalSecurityAuditFilterProperties(this)); }
        }

        /// <summary>
        /// These four read through DateRangeFilter, so the first call creates it.
        /// </summary>
        public DateTime? TransactionStartDate
        {
            get { return DateRangeFilter.TransactionDateFrom; }
        }

        public DateTime? TransactionEndDate
        {
            get { return DateRangeFilter.TransactionDateTo; }
        }

        public DateTime? SessionStartDate
        {
            get { return DateRangeFilter.SessionDateFrom; }
        }
        public DateTime? SessionEndDate
        {
            get { return DateRangeFilter.SessionDateTo; }
        }

        public bool UseMultiCurrency
        {
            get { return RFDataViewModelFactory.UseMultiCurrency; }
        }

        public int SourceJournal
        {
            get
            {
                // Returns -1 when the ribbon is not the security audit ribbon type.
                if (PrimaryFiltersRibbonView != null && PrimaryFiltersRibbonView is TransactionJournalSecurityAuditFilterRibbonView)
                {
                    return (this.PrimaryFiltersRibbonView as TransactionJournalSecurityAuditFilterRibbonView).SelectedSourceJournal;
                }
                return -1;
            }
        }

        public SecurityAuditJournalTransactionOperationType OperationType
        {
            get
            {
                // Falls back to All under the same type check.
                if (PrimaryFiltersRibbonView != null && PrimaryFiltersRibbonView is TransactionJournalSecurityAuditFilterRibbonView)
                {
                    return (this.PrimaryFiltersRibbonView as TransactionJournalSecurityAuditFilterRibbonView).SelectedTransactionOperationType;
                }
                return SecurityAuditJournalTransactionOperationType.All;
            }
        }
    }
    #region FilterProperties

    /// <summary>
    /// The back reference is NonSerialized, so after deserialization it is null and HasFilters
    /// takes its second branch.
    /// </summary>
    [Serializable]
    public sealed class TransactionJournalSecurityAuditFilterProperties : ReportFilterProperties<RFTransactionJournalSecurityAuditDataModel>
    {
        #region Fields

        private TransactionJournalSecurityAuditFilterGroup _journalFilterGroup;

        [NonSerialized]
        private readonly TransactionJournalSecurityAuditDataViewModel _dataViewModel;

        #endregion

        #region Constructor
        public TransactionJournalSecurityAuditFilterProperties(TransactionJournalSecurityAuditDataViewModel dataViewModel)
        {
            _dataViewModel = dataViewModel;
            ResetFilters();
        }

        /// <summary>
        /// Without a view model, ResetFilters sets SourceJournal to null.
        /// </summary>
        public TransactionJournalSecurityAuditFilterProperties()
        {
            ResetFilters();
        }

        #endregion

        /// <summary>
        /// Returns the source to the initial source (or null), the operation type to All, and
        /// clears the user ids.
        /// </summary>
        public override void ResetFilters()
        {
            SourceJournal = _dataViewModel?.InitialSource;
            SelectedOperationType = SecurityAuditJournalTransactionOperationType.All;
            JournalFilterGroup.Reset();
        }

        /// <summary>
        /// Starts from an always-true predicate and only adds the user-id test. Source journal and
        /// operation type are not in this predicate; GetDataModels passes both parameter values to
        /// the factory.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<RFTransactionJournalSecurityAuditDataModel, bool>> BuildFilters()
        {
            var expr = PredicateBuilder.True<RFTransactionJournalSecurityAuditDataModel>();
            if (JournalFilterGroup == null)
                return expr;

            if (JournalFilterGroup.UserIdFilter != null)
            {
                // Rows with no UserId are excluded once a user filter is set, and an empty id list
                // excludes every row.
                expr = expr.And(c => c.UserId.HasValue && JournalFilterGroup.UserIdFilter.Contains(c.UserId.Value));
            }

            return expr;
        }

        [ReportFilterProperty(ReportFilterType.PrimaryFilter, "Source")]
        public int? SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.PrimaryFilter, "Source")]
        public SecurityAuditJournalTransactionOperationType SelectedOperationType { get; set; }

        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public TransactionJournalSecurityAuditFilterGroup JournalFilterGroup
        {
            get { return _journalFilterGroup ?? (_journalFilterGroup = new TransactionJournalSecurityAuditFilterGroup()); }
        }

        /// <summary>
        /// Example: with InitialSource 3, SourceJournal 3, operation All and no users, the result
        /// is false; SourceJournal 5 makes it true. Without a view model, any non-null source
        /// counts as a filter.
        /// </summary>
        public override bool HasFilters => _dataViewModel != null ?
            (SourceJournal != null && SourceJournal != _dataViewModel.InitialSource) || SelectedOperationType != SecurityAuditJournalTransactionOperationType.All || JournalFilterGroup.UserIdFilter != null
            : SourceJournal != null || SelectedOperationType != SecurityAuditJournalTransactionOperationType.All || JournalFilterGroup.UserIdFilter != null;
    }
    #endregion

    #region Additional Filters

    /// <summary>
    /// Maps the user selection window's UserIDs key onto the JournalFilterGroup's UserIdFilter, the
    /// only value BuildFilters reads from that group.
    /// </summary>
    public class TransactionJournalSecurityAuditAdditionalFilters : AdditionalFiltersWindowViewModelBase<TransactionJournalSecurityAuditDataViewModel, TransactionJournalSecurityAuditAdditionalFiltersView>
    {
        public TransactionJournalSecurityAuditAdditionalFilters(TransactionJournalSecurityAuditDataViewModel dvm) : base(dvm) { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList rcl = new ResultCommittingList();

            var ugf = DataViewModel.FilterProperties.JournalFilterGroup;
            rcl.Set(ugf, p => p.UserIdFilter, UserSelectionWindow.MappingKeys.UserIDs);
            return rcl;
        }
    }
    #endregion
}
