/*
 * Serves a cash transactions report for accounts over a date range, with a period 13 option (P13).
 * The constructor sets _fromDate, _toDate and P13 either to defaults, when the report is presumed
 * to be sampling, or from the FROMDATE, TODATE and PERIOD parameters. The lazily built date range
 * ribbon starts from those fields. GetDataParameters writes the ribbon's chosen dates and period
 * back into the same three keys, and GetDataModels reads them again to fetch rows. Sorting keeps
 * the formatted account number as the first key, and AccountTransactionsCashFilterProperties
 * narrows the rows by selected accounts and journal type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using System.Collections.ObjectModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class AccountTransactionsCashDataViewModel : ReportDataViewModel<RFAccountTransactionsCash>
    {
        #region Data
        private DateTime _fromDate;
        private DateTime _toDate;

        private const string AccountNumberField = "Account.FormattedAccountNumber";

        #endregion

        #region UI Elements

        private ReportDateRangeFilter _DateRangeFilter;
        private AccountTransactionsCashFilterRibbonView _FilterRibbon;
        private ReportDateRangeWithAccountCombo _preFilters;

        #endregion

        #region Constructor

        public AccountTransactionsCashDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            if (PresumeReportIsSampling)
            {
                DefaultDateRangeValues();
            }
            else
            {
                // P13 starts as Real and is replaced only if PERIOD is present; each key is
                // checked on its own, so a missing FROMDATE or TODATE leaves that field at
                // DateTime's default value.
                P13 = Period13Options.Real;
                if (dataParameters != null)
                {
                    if(dataParameters.ContainsKey("FROMDATE"))
                        _fromDate = GetReportParameter<DateTime>("FROMDATE");
                    if (dataParameters.ContainsKey("TODATE"))
                        _toDate = GetReportParameter<DateTime>("TODATE");
                    if (dataParameters.ContainsKey("PERIOD"))
                        P13 = GetReportParameter<Period13Options>("PERIOD");
                }
            }
        }

        private void DefaultDateRangeValues()
        {
            // The range ends one second before the day after TodayForClient's value. For example,
            // midnight on the 15th gives 23:59:59 on the 15th, and the range then starts on the
            // first day of that month.
            _toDate = DateUtility.TodayForClient().AddDays(1).AddSeconds(-1);
            _fromDate = DateUtility.GetFirstDayOfThisMonth(_toDate);  
        }

        #endregion

        #region Data Models


        protected override ObservableCollection<RFAccountTransactionsCash> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Reloads the fields from the parameters rather than trusting the constructor values,
            // so the dates and period chosen in the ribbon and stored by GetDataParameters are the
            // ones sent to the factory.
            _fromDate = GetReportParameter<DateTime>("FROMDATE");
            _toDate = GetReportParameter<DateTime>("TODATE");
            P13 = GetReportParameter<Period13Options>("PERIOD");
            return new ObservableCollection<RFAccountTransactionsCash>(RFDataViewModelFactory.GetAccountTransactionsCash(_fromDate, _toDate, P13));
        }

        #endregion

        #region Sorting
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
            {
                new SortDescription(AccountNumberField, ListSortDirection.Ascending),
                new SortDescription("IsP13", ListSortDirection.Ascending),
                new SortDescription("Date", ListSortDirection.Ascending),
                new SortDescription("JournalType", ListSortDirection.Ascending),
                new SortDescription("IDNumber", ListSortDirection.Ascending)
            };
        }

        protected override void OnSorting()
        {
            // Keeps the formatted account number as the primary key whatever the user sorts by.
            // For example, a sort on Date alone becomes account number ascending, then Date. If
            // the account number is already first, its direction is kept.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (DataCollectionView.SortDescriptions[0].PropertyName != AccountNumberField)
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription(AccountNumberField, ListSortDirection.Ascending));
                }
            }
            else
            {
                // With no sort keys at all, the base class decides the fallback order.
                DefaultSortingWhenNoSorting();
            }
        }

        #endregion

        #region Data Parameters

        public override RFDataParameterCollection GetDataParameters()
        {
            // Reading DateRangeFilter and FilterRibbon here builds them if they do not yet exist,
            // so this works even before either view has been shown.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("PERIOD", FilterRibbon.Period13Option);
            
            return DataParameters;
        }

        #endregion

        #region

        public DateTime StartDate
        {
            // From and To are nullable, so an unset end yields DateTime.MinValue.
            get { return DateRangeFilter.From.GetValueOrDefault(); }
        }

        public DateTime EndDate
        {
            get { return DateRangeFilter.To.GetValueOrDefault(); }
        }

        #endregion

        #region Filter Views

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_DateRangeFilter == null)
                {
                    // The sampling flag comes from the ReportSamplingOptimizerKey parameter,
                    // defaulting to true, and not from the PresumeReportIsSampling check used in
                    // the constructor.
                    bool presumeSampling = GetReportParameter("ReportSamplingOptimizerKey", true);
                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    _DateRangeFilter.DateRestrictions = GetDateRestrictions();
                    // Seeds the ribbon from the fields, so these must already hold the
                    // constructor's values on first access.
                    _DateRangeFilter.InitialiseDateRanges(_fromDate, _toDate, presumeSampling);
                }
                return _DateRangeFilter;
            }
        }

        private static IEnumerable<DateRestrictionType> GetDateRestrictions()
        {
            // Builds a new list on every call; both the ribbon date filter and the pre-filter view
            // restrict choices to the last three months and the period 13 month.
            List<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
            dateRestrictions.Add(DateRestrictionType.Last3Months);
            dateRestrictions.Add(DateRestrictionType.ThisP13Month);
            return dateRestrictions;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return FilterRibbon; }
        }

        private AccountTransactionsCashFilterRibbonView FilterRibbon
        {
            get
            {
                if (_FilterRibbon == null)
                {
                    _FilterRibbon = new AccountTransactionsCashFilterRibbonView(this);
                }
                return _FilterRibbon;
            }
        }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                if (_preFilters == null)
                {
                    _preFilters = new ReportDateRangeWithAccountCombo(this);
                    _preFilters.DateRestrictions = GetDateRestrictions();
                    // The pre-filter view uses the same date restrictions as the ribbon, and its
                    // accounts filter is added only once, when the view is created.
                    _preFilters.AddAccountsFilter("ExcludeCurrentYearEarningAccount", true);
                }
                return _preFilters;
            }
        }

        #endregion
        
        #region Filter Properties
        public override ReportFilterProperties<RFAccountTransactionsCash> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        private AccountTransactionsCashFilterProperties _FilterProperties;
        public AccountTransactionsCashFilterProperties FilterProperties
        {
            get
            {
                if (_FilterProperties == null)
                {
                    // The object initializer runs after the constructor's ResetFilters call, so
                    // the SELECTEDACCOUNTS value survives the reset. A missing parameter leaves
                    // AccountFilters null, which means all accounts.
                    _FilterProperties = new AccountTransactionsCashFilterProperties()
                    {
                        AccountFilters = GetReportParameter<IEnumerable<int>>("SELECTEDACCOUNTS", null)
                    };
                }
                return _FilterProperties;
            }
        }

        /// <summary>
        /// Set only in the constructor and in GetDataModels; outside code reads it.
        /// </summary>
        public Period13Options P13
        {
            get;
            private set;
        }

        
        #endregion
    }

    [Serializable()]
    public class AccountTransactionsCashFilterProperties : ReportFilterProperties<RFAccountTransactionsCash>
    {

        public AccountTransactionsCashFilterProperties()
            : base()
        {
            // Calling ResetFilters here gives a new instance the defaults of no account list, Cash
            // and Real.
            ResetFilters();
        }

        public override void ResetFilters()
        {
            AccountFilters = null;
            SourceJournalCodeType = SourceJournalTypes.Cash;
            Period13Option = Period13Options.Real;
        }

        #region Filters


        /// <summary>
        /// Filter by list of selected accounts
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ComplexValue)]
        public IEnumerable<int> AccountFilters { get; set; }

        /// <summary>
        /// Filter by source journal
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ComplexValue)]
        public SourceJournalTypes SourceJournalCodeType { get; set; }


        [ReportFilterProperty(ReportFilterType.ComplexValue)]
        public Period13Options Period13Option { get; set; }

        #endregion



        protected override Expression<Func<RFAccountTransactionsCash, bool>> BuildFilters()
        {
            Expression<Func<RFAccountTransactionsCash, bool>> predicate = PredicateBuilder.True<RFAccountTransactionsCash>();

            if (AccountFilters != null)
            {
                // The lambda captures the instance, so the AccountFilters value used is the one
                // current when the predicate is evaluated. An empty list matches no rows.
                predicate = predicate.And(a => AccountFilters.Contains(a.AccountId));
            }

            // Cash is the default and adds no condition. Any other type keeps only rows whose
            // JournalType equals the enum's integer value. Period13Option adds no condition to
            // this predicate.
            if (SourceJournalCodeType != SourceJournalTypes.Cash)
            {
                predicate = predicate.And(a => a.JournalType == (int)SourceJournalCodeType);
            }
            return predicate;
        }


        public override bool HasFilters
        {
            get
            {
                // True when any of the three properties differs from the value ResetFilters gives
                // it; base.HasFilters is not consulted here.
                return AccountFilters != null
                    || SourceJournalCodeType != SourceJournalTypes.Cash
                    || Period13Option != Period13Options.Real;
            }
        }
    }
}
