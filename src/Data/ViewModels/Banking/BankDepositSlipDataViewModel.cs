/*
 * Loads the rows of a bank deposit slip report for a date range and narrows them with user
 * filters. GetDataModels reads the request parameters, copies the account, payment-method and
 * deposit-ID values onto the shared FilterPropertyProvider, fetches rows from the data factory and
 * notes whether any row belongs to the 13th period. BankDepositlFilterProperties turns its own
 * values and those of its nested BankDepositSlipFilterGroup into one predicate expression. The
 * ribbon views, date-range filter and pre-filter combo are each created lazily, once per view
 * model, with this view model as owner. OnSorting keeps the grouping keys at the front of any user
 * sort.
 */
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Security.Permissions;
using VALNEVIK.Huxley.RF.API.Constants;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Constants;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Report.API.Reporting;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    public class BankDepositSlipDataViewModel : ReportDataViewModel<RFBankDepositSlipDataModel>
    {

        /// <summary>
        /// Set on every GetDataModels call from the rows just fetched, so it stays false until the
        /// first load and then describes only the latest result.
        /// </summary>
        public bool Has13PeriodTransaction = false;

        public BankDepositSlipDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
#pragma warning disable 168
            var ss = this.PresumeReportIsSampling;
#pragma warning restore 168
        }

        protected override ObservableCollection<RFBankDepositSlipDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When the collection is missing or lacks either date key, it is replaced by the one
            // GetDataParameters fills from the date-range filter. Reading StartDate there may
            // create DateRangeFilter on the spot, seeded from FROMDATE/TODATE report parameters.
            // The key checks below then read whichever collection is in use.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }
            // Copied onto FilterPropertyProvider so BuildFilters sees them. The "as" cast yields
            // null when the value is not an IEnumerable<int>, and null means no account condition,
            // so a wrongly typed value clears the filter rather than failing.
            if (dataParameters.ContainsKey("ACCOUNTS"))
            {
                FilterPropertyProvider.AccountFilters = dataParameters["ACCOUNTS"] as System.Collections.Generic.IEnumerable<int>;
            }

            if (dataParameters.ContainsKey("PAYMENTMETHOD"))
            {
                FilterPropertyProvider.PaymentMethodFilter = dataParameters["PAYMENTMETHOD"] as System.Collections.Generic.IEnumerable<int>;
            }

            if (dataParameters.ContainsKey("IDFROMFILTER"))
            {
                // A direct cast, so a non-string value throws here while null passes through. The
                // IDFromFilter setter also rebuilds IDComparerFrom, keeping the comparer in step
                // with the string.
                FilterPropertyProvider.BankDepositFilterGroup.IDFromFilter = (string)dataParameters["IDFROMFILTER"];
            }

            if (dataParameters.ContainsKey("IDTOFILTER"))
            {
                FilterPropertyProvider.BankDepositFilterGroup.IDToFilter = (string)dataParameters["IDTOFILTER"];
            }

            // Falls back to the first day of the current month and today, both in client time,
            // when the report parameters are absent.
            DateTime startDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            DateTime endDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());


            // Only the date range and the 13th-period option reach the factory. The account,
            // payment-method and ID values set above take effect only through the filter
            // properties.
            var result = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetBankDepositSlipViewModels(startDate, endDate, Period13Options.IncludeIfTransactionExists);

            // Any over an empty result gives false.
            Has13PeriodTransaction = result.Any(a => a.Is13period);

            return new ObservableCollection<RFBankDepositSlipDataModel>(result);

        }

        /// <summary>
        /// Writes the date-range filter's current From and To, which may be null, into the report
        /// parameters and returns this.DataParameters, which GetDataModels uses when its own
        /// parameters are incomplete.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            this.SetReportParameter("FROMDATE", this.StartDate);
            this.SetReportParameter("TODATE", this.EndDate);
            return this.DataParameters;
        }

        /// <summary>
        /// Builds a new collection on every call. Rows are grouped by account first line, then
        /// deposit event date and description, then payment method, and lastly ordered by bank
        /// event date and description.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection {
                new SortDescription("BankDepositSlipAccountGroupingDataModel.FirstLine", ListSortDirection.Ascending),
                new SortDescription("DepositEventGroupingDataModel.DateOccured", ListSortDirection.Ascending),
                new SortDescription("DepositEventGroupingDataModel.Description", ListSortDirection.Ascending),
                new SortDescription("PMethod_Description", ListSortDirection.Ascending),
                new SortDescription("BEvent_DateOccured", ListSortDirection.Ascending),
                new SortDescription("BEvent_Description", ListSortDirection.Ascending),

            };
        }

        protected override void OnSorting()
        {
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!this.DataCollectionView.SortDescriptions.Equals(this.GetDefaultSorting()))
                {

                    // Any grouping key missing from the user's sort is inserted at its fixed slot,
                    // while keys already present stay where the user put them. Example: a sort of
                    // [BEvent_Description] becomes [FirstLine, BEvent_Description], then
                    // [FirstLine, DateOccured, BEvent_Description], then [FirstLine, DateOccured,
                    // Description, BEvent_Description], and finally [FirstLine, DateOccured,
                    // Description, PMethod_Description, BEvent_Description]. The insert index
                    // never exceeds the count, because each earlier key is either already there or
                    // was just inserted.
                    if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "BankDepositSlipAccountGroupingDataModel.FirstLine"))
                    {
                        this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("BankDepositSlipAccountGroupingDataModel.FirstLine", ListSortDirection.Ascending));
                    }
                    if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "DepositEventGroupingDataModel.DateOccured"))
                    {
                        this.DataCollectionView.SortDescriptions.Insert(1, new SortDescription("DepositEventGroupingDataModel.DateOccured", ListSortDirection.Ascending));
                    }

                    if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "DepositEventGroupingDataModel.Description"))
                    {
                        this.DataCollectionView.SortDescriptions.Insert(2, new SortDescription("DepositEventGroupingDataModel.Description", ListSortDirection.Ascending));
                    }
                    if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "PMethod_Description"))
                    {
                        this.DataCollectionView.SortDescriptions.Insert(3, new SortDescription("PMethod_Description", ListSortDirection.Ascending));
                    }

                }
            }
            else
            {
                // An empty sort is left to the base class default.
                this.DefaultSortingWhenNoSorting();
            }
        }

        IRibbonControl _primaryFilterView;
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first access and reused afterwards, so every caller gets the same
                // ribbon view bound to this view model.
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new BankDepositSlipFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        BankDepositSlipAdditionalFiltersViewModel _AdditionalFiltersView;
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {

                    _AdditionalFiltersView = new BankDepositSlipAdditionalFiltersViewModel(this);
                }
                return _AdditionalFiltersView;
            }
        }


        ReportDateRangeFilter _DateRangeFilter;
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Created once and seeded from the FROMDATE/TODATE report parameters, with the
                // same defaults as GetDataModels, plus the sampling flag. StartDate, EndDate and
                // DateRangeFilterView all go through this getter, so any of them can trigger the
                // creation.
                if (_DateRangeFilter == null)
                {

                    var startDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var endDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    _DateRangeFilter.InitialiseDateRanges(startDate, endDate, this.PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateRangeFilter; }
        }

        public DateTime? StartDate => DateRangeFilter.From;


        public DateTime? EndDate => DateRangeFilter.To;

        /// <summary>
        /// Exposes the same instance as FilterPropertyProvider, so the base class and GetDataModels
        /// work on one shared set of filter values.
        /// </summary>
        public override ReportFilterProperties<RFBankDepositSlipDataModel> BaseFilterProperties => this.FilterPropertyProvider;

        BankDepositlFilterProperties _bankDepositFilterProperties;
        public BankDepositlFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_bankDepositFilterProperties == null)
                {
                    // The constructor's ResetFilters runs first and sets AccountFilters to null.
                    // The initializer then applies SELECTEDACCOUNTS, and GetDataModels later
                    // overwrites it whenever ACCOUNTS is supplied.
                    _bankDepositFilterProperties = new BankDepositlFilterProperties
                    {
                        AccountFilters = this.GetReportParameter<System.Collections.Generic.IEnumerable<int>>("SELECTEDACCOUNTS")
                    };
                }
                return _bankDepositFilterProperties;
            }
        }
        ReportDateRangeWithAccountCombo _preFilters;

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                if (_preFilters == null)
                {
                    // Limits the pre-filter account combo to bank and credit card accounts, passed
                    // under the AccountTypeFilterIn key.
                    var accountTypes = new System.Collections.Generic.List<SubAccountType>{
                        SubAccountType.Bank, SubAccountType.CreditCard
                    };

                    _preFilters = new ReportDateRangeWithAccountCombo(this)
                    {
                        AccountsFilterParameters = new RFDataParameterCollection{
                            { "AccountTypeFilterIn", accountTypes }
                        }
                    };
                }
                return _preFilters;
            }
        }
    }

    /// <summary>
    /// Holds the primary filter values and compiles them, together with the nested custom-UI group,
    /// into one predicate over the report rows.
    /// </summary>
    [Serializable]
    public class BankDepositlFilterProperties : ReportFilterProperties<RFBankDepositSlipDataModel>
    {
        BankDepositSlipFilterGroup _bankFilterGroup;
        public BankDepositlFilterProperties()
        {
            // Runs ResetFilters at construction. The BankDepositFilterGroup getter creates the
            // group on demand, so its Reset call works on a fresh instance.
            this.ResetFilters();
        }
        public override void ResetFilters()
        {
            // The Banking value adds no journal condition in BuildFilters, which only filters
            // values from 0 up to just below Banking, and HasFilters does not count it as a
            // filter.
            this.SourceJournal = (int)SourceJournalID.Banking;
            this.AccountFilters = null;
            this.PaymentMethodFilter = null;
            this.BankDepositFilterGroup.Reset();
        }

        protected override System.Linq.Expressions.Expression<Func<RFBankDepositSlipDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate and ANDs in each active criterion, and a null
            // collection skips its criterion. The lambdas capture this, so filter values are read
            // when the predicate runs, not when it is built. A non-null but empty collection
            // matches no rows.
            System.Linq.Expressions.Expression<Func<RFBankDepositSlipDataModel, bool>> filterExpression = VALNEVIK.Huxley.RF.Data.Models.Utilities.PredicateBuilder.True<RFBankDepositSlipDataModel>();
            if (SourceJournal > -1 && SourceJournal < (int)SourceJournalID.Banking)
            {
                filterExpression = filterExpression.And(C => C.JournalType == SourceJournal);
            }
            if (this.AccountFilters != null)
            {
                filterExpression = filterExpression.And(a => this.AccountFilters.Contains(a.AccountID));
            }
            if (this.PaymentMethodFilter != null)
            {
                filterExpression = filterExpression.And(a => this.PaymentMethodFilter.Contains(a.PDetail_PaymentMethodId));
            }

            if (this.BankDepositFilterGroup != null)
            {
                if (this.BankDepositFilterGroup.IDFromFilter != null)
                {
                    // The comparer was rebuilt by the IDFromFilter setter, so it reflects the
                    // current bound. Rows pass when it compares at or above zero against the
                    // deposit event description.
                    filterExpression = filterExpression.And(a => this.BankDepositFilterGroup.IDComparerFrom.CompareTo(a.DepositEventGroupingDataModel.Description) >= 0);
                }
                if (this.BankDepositFilterGroup.IDToFilter != null)
                {
                    filterExpression = filterExpression.And(a => this.BankDepositFilterGroup.IDComparerTo.CompareTo(a.DepositEventGroupingDataModel.Description) <= 0);
                }
                // Added whenever the group exists, and its getter never returns null, so this
                // condition is always present. It needs BEvent_CachedAmount to have a value on
                // each row. How null bounds are treated is decided by AmountComparer.IsInRange.
                filterExpression = filterExpression.And(C => AmountComparer.Instance.IsInRange(C.BEvent_CachedAmount.Value, this.BankDepositFilterGroup.AmountFromFilter, this.BankDepositFilterGroup.AmountToFilter));

                if (!string.IsNullOrEmpty(this.BankDepositFilterGroup.Memo_PayeeFilter))
                {
                    // A case-insensitive substring match done by upper-casing both sides. When a
                    // memo filter is set, rows with a null or empty memo are excluded.
                    filterExpression = filterExpression.And(a => string.IsNullOrEmpty(a.BEvent_Memo) ? false : a.BEvent_Memo.ToUpper().Contains(this.BankDepositFilterGroup.Memo_PayeeFilter.ToUpper()));
                }
                if (this.BankDepositFilterGroup.SessionFromFilter.HasValue)
                {
                    // Session bounds are inclusive. Once either bound is set, rows without a
                    // session date are excluded.
                    filterExpression = filterExpression.And(C => C.SessionDate.HasValue && C.SessionDate.Value >= this.BankDepositFilterGroup.SessionFromFilter.Value);
                }
                if (this.BankDepositFilterGroup.SessionToFilter.HasValue)
                {
                    filterExpression = filterExpression.And(C => C.SessionDate.HasValue && C.SessionDate.Value <= this.BankDepositFilterGroup.SessionToFilter.Value);
                }


                if (this.BankDepositFilterGroup.CardsFilter != null)
                {
                    filterExpression = filterExpression.And(C => this.BankDepositFilterGroup.CardsFilter.Contains(C.CardID));
                }
                // Unlike the other collections, an empty job list adds no condition. Rows pass
                // when they share at least one job ID with the filter. Example: filter {4,7} keeps
                // a row with jobs {7,9} and drops a row with none.
                if (this.BankDepositFilterGroup.JobsFilter != null && this.BankDepositFilterGroup.JobsFilter.Count() > 0)
                {
                    filterExpression = filterExpression.And(a => (a.JobIds != null) && (a.JobIds.Count() > 0) && (this.BankDepositFilterGroup.JobsFilter.Intersect(a.JobIds).Count() > 0));
                }
                if (this.BankDepositFilterGroup.CategoriesFilter != null)
                {
                    filterExpression = filterExpression.And(C => this.BankDepositFilterGroup.CategoriesFilter.Contains(C.CategoryID));
                }
                if (this.BankDepositFilterGroup.CurrencyFilter != null)
                {
                    // A missing foreign currency is compared as 0, so including 0 in the filter
                    // keeps rows that have no foreign currency.
                    filterExpression = filterExpression.And(C => this.BankDepositFilterGroup.CurrencyFilter.Contains(C.ForeignCurrencyId ?? 0));
                }
            }

            return filterExpression;
        }

        /// <summary>
        /// The &amp;&amp; binds tighter than ||, so SourceJournal counts only when it has a value
        /// other than Banking. Any one of the other criteria being set makes the result true.
        /// </summary>
        public override bool HasFilters => this.SourceJournal.HasValue && this.SourceJournal.Value != (int)SourceJournalID.Banking
               || this.PaymentMethodFilter != null
               || this.AccountFilters != null
               || !string.IsNullOrEmpty(this.BankDepositFilterGroup.IDToFilter)
               || !string.IsNullOrEmpty(this.BankDepositFilterGroup.IDFromFilter)
               || this.BankDepositFilterGroup.AmountFromFilter.HasValue
               || this.BankDepositFilterGroup.AmountToFilter.HasValue
               || this.BankDepositFilterGroup.CardsFilter != null
               || this.BankDepositFilterGroup.JobsFilter != null
               || this.BankDepositFilterGroup.CategoriesFilter != null
               || this.BankDepositFilterGroup.Memo_PayeeFilter != null
               || this.BankDepositFilterGroup.SessionFromFilter.HasValue
               || this.BankDepositFilterGroup.SessionToFilter.HasValue
               || this.BankDepositFilterGroup.UserIDFilter != null
               || this.BankDepositFilterGroup.CurrencyFilter != null;


        [ReportFilterProperty(ReportFilterType.Primary, "Source")]
        public int? SourceJournal { get; set; }


        [ReportFilterProperty(ReportFilterType.Primary)]
        public System.Collections.Generic.IEnumerable<int> AccountFilters { get; set; }


        [ReportFilterProperty(ReportFilterType.Primary)]
        public System.Collections.Generic.IEnumerable<int> PaymentMethodFilter { get; set; }

        /// <summary>
        /// Created lazily and never returns null, which lets ResetFilters, BuildFilters and
        /// HasFilters use it without checks.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public BankDepositSlipFilterGroup BankDepositFilterGroup
        {
            get
            {
                if (_bankFilterGroup == null)
                {
                    _bankFilterGroup = new BankDepositSlipFilterGroup();
                }
                return _bankFilterGroup;
            }
        }
    }

    /// <summary>
    /// Holds the custom-UI criteria and keeps an IDComparer for each ID bound. Reset returns every
    /// criterion to null.
    /// </summary>
    [Serializable]
    public class BankDepositSlipFilterGroup : ReportEnityFilterGroup<RFBankDepositSlipDataModel>
    {
        /// <summary>
        /// Replaced by the IDFromFilter setter on every assignment, including null, and
        /// BuildFilters reads it only when IDFromFilter is non-null.
        /// </summary>
        public IDComparer IDComparerFrom;
        private string _IDFromFilter;

        public IDComparer IDComparerTo;
        private string _IDToFilter;

        public BankDepositSlipFilterGroup()
        {
        }

        /// <summary>
        /// Assigning through the ID properties rather than their fields also rebuilds both
        /// comparers.
        /// </summary>
        public override void Reset()
        {
            this.IDFromFilter = null;
            this.IDToFilter = null;
            this.AmountFromFilter = null;
            this.AmountToFilter = null;
            this.CardsFilter = null;
            this.JobsFilter = null;
            this.CategoriesFilter = null;
            this.Memo_PayeeFilter = null;
            this.SessionFromFilter = null;
            this.SessionToFilter = null;
            this.UserIDFilter = null;
            this.CurrencyFilter = null;
        }

        public override System.Collections.Generic.IEnumerable<RFBankDepositSlipDataModel> SearchEntities()
        {
            return null;
        }

        public override System.Collections.Generic.IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public string IDFromFilter
        {
            get { return this._IDFromFilter; }
            set
            {
                this._IDFromFilter = value;
                // Building the comparer here, and not in BuildFilters, keeps it tied to the string
                // it was made from, and the predicate reads it through this at run time.
                this.IDComparerFrom = new IDComparer(this._IDFromFilter);
            }

        }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public string IDToFilter
        {
            get { return this._IDToFilter; }
            set
            {
                this._IDToFilter = value;
                // Rebuilt on every assignment for the same reason as IDComparerFrom, so the
                // upper-bound check in BuildFilters uses the current value.
                this.IDComparerTo = new IDComparer(this._IDToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public System.Collections.Generic.IEnumerable<int> CardsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public System.Collections.Generic.IEnumerable<int> JobsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public System.Collections.Generic.IEnumerable<int> CategoriesFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public string Memo_PayeeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public DateTime? SessionToFilter { get; set; }

        /// <summary>
        /// Cleared by Reset and counted by HasFilters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public System.Collections.Generic.IEnumerable<int> UserIDFilter { get; set; }

        /// <summary>
        /// Compared in BuildFilters against each row's foreign currency ID, with no currency taken
        /// as 0.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.CustomFilterUI)]
        public System.Collections.Generic.IEnumerable<int> CurrencyFilter { get; set; }

    }
}
