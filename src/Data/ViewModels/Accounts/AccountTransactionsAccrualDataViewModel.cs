/*
 * Supplies the rows for the accrual account transactions report by calling RFDataViewModelFactory
 * with a date range, a period-13 option and the current filter settings. It also exposes the views
 * that edit those inputs: the date/account pre-filter, the ribbon, the date range filter and the
 * additional filters window. GetDataParameters copies the date range and the ribbon's period
 * option into the report parameters. GetDataModels reads those parameters back, along with
 * optional filter values, writes the filter values into FilterPropertyProvider and then runs the
 * query. Every view and the filter provider is created on first access and cached, so later reads
 * return the same instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class AccountTransactionsAccrualDataViewModel : ReportDataViewModel<RFAccountTransactionsAccrualDataModel>
    {
        /// <summary>
        /// Nested property paths on the data model. They serve as the leading sort keys in both
        /// default and user sorting.
        /// </summary>
        private const string AccountTypeField = "Account.AccountType";
        private const string AccountNumberField = "Account.FormattedAccountNumber";
        #region Ctor
        public AccountTransactionsAccrualDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var _ = PresumeReportIsSampling;

        }
        #endregion
        #region Overrided Methods

        protected override ObservableCollection<RFAccountTransactionsAccrualDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Missing either date key makes it rebuild the parameters from the live views via
            // GetDataParameters. The dates below are read through GetReportParameter, not from
            // this local collection.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
                dataParameters = GetDataParameters();

            // The default range runs from the first day of the current client month to today. For
            // example, if today is the 17th, the range is the 1st to the 17th.
            var fromDate = GetReportParameter("FROMDATE",
                                              DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            // A missing PERIOD key falls back to StandardPeriods.
            var period = (Period13Options)(dataParameters.ContainsKey("PERIOD")
                                    ? dataParameters["PERIOD"] :
                                    Period13Options.StandardPeriods);
            // Each optional key overwrites provider state only when present. Absent keys leave
            // whatever an earlier run or the filter views set. IdFromFilter uses "as", which
            // yields null for a non-string value; the direct casts below throw
            // InvalidCastException instead.
            if (dataParameters.ContainsKey("SOURCEJOURNAL"))
                FilterPropertyProvider.SourceJournal = GetReportParameter<int>("SOURCEJOURNAL");
            if (dataParameters.ContainsKey("IdFromFilter"))
                FilterPropertyProvider.AtAccrualFilterGroup.IdFromFilter = dataParameters["IdFromFilter"] as string;
            if (dataParameters.ContainsKey("IdToFilter"))
                FilterPropertyProvider.AtAccrualFilterGroup.IdToFilter = (string)dataParameters["IdToFilter"];
            if (dataParameters.ContainsKey("AmountFromFilter"))
                FilterPropertyProvider.AtAccrualFilterGroup.AmountFromFilter = (decimal?)dataParameters["AmountFromFilter"];
            if (dataParameters.ContainsKey("AmountToFilter"))
                FilterPropertyProvider.AtAccrualFilterGroup.AmountToFilter = (decimal?)dataParameters["AmountToFilter"];
            if (dataParameters.ContainsKey("MemoPayee"))
                FilterPropertyProvider.AtAccrualFilterGroup.Memo_PayeeFilter = (string)dataParameters["MemoPayee"];
            // "as" gives null when the value is not an IEnumerable<int>, and that null replaces
            // the account list.
            if (dataParameters.ContainsKey("AccountID"))
                FilterPropertyProvider.AccountFilters = dataParameters["AccountID"] as IEnumerable<int>;

            return
                new ObservableCollection<RFAccountTransactionsAccrualDataModel>(RFDataViewModelFactory.
                    GetAccountTransactionsAccrualViewModels(fromDate,
                                                            toDate,
                                                            period,
                                                            FilterPropertyProvider.FilterProperties))
                    ;


        }

        /// <summary>
        /// All keys sort ascending. Because false sorts before true, rows with IsP13 false come
        /// before true ones, and IsCredit false rows come before credit rows within the same
        /// document.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {

            return new SortDescriptionCollection
            {
                new SortDescription(AccountTypeField,ListSortDirection.Ascending),
                new SortDescription(AccountNumberField, ListSortDirection.Ascending),
                //Status
               new SortDescription("IsP13",ListSortDirection.Ascending),
                          //Date
                new SortDescription("Date",ListSortDirection.Ascending),
                //Type
                new SortDescription("JournalType",ListSortDirection.Ascending),
                //DocumentNo
                new SortDescription("IdNumber",ListSortDirection.Ascending),
                 //DR,CR
                new SortDescription("IsCredit",ListSortDirection.Ascending),
            };
        }

        /// <summary>
        /// Forces account type and account number to the front of any user sort and IsCredit to the
        /// end. For example, a user sort on Date becomes AccountType, FormattedAccountNumber, Date,
        /// IsCredit. If the first key is already account type, nothing is inserted.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (DataCollectionView.SortDescriptions[0].PropertyName != AccountTypeField)
                {

                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription(AccountTypeField, ListSortDirection.Ascending));
                    DataCollectionView.SortDescriptions.Insert(1, new SortDescription(AccountNumberField, ListSortDirection.Ascending));
                }


                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "IsCredit"))
                    DataCollectionView.SortDescriptions.Add(new SortDescription("IsCredit", ListSortDirection.Ascending));
            }
            else
                DefaultSortingWhenNoSorting();
        }
        #endregion




        #region Filters' Views

        /// <summary>
        /// The window is created once and given this view model, so it commits into this instance's
        /// FilterPropertyProvider.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFilters == null)
                    _additionalFilters = new AccountTransactionsAccrualAdditionalFiltersViewModel(this);

                return _additionalFilters;
            }
        }

        private AccountTransactionsAccrualAdditionalFiltersViewModel _additionalFilters;


        AccountTransactionsAccrualFilterRibbonView FiltersRibbon
        {

            get
            {
                if (_filtersRibbon == null)
                {

                    _filtersRibbon = new AccountTransactionsAccrualFilterRibbonView(this);
                }
                return _filtersRibbon;
            }

        }

        AccountTransactionsAccrualFilterRibbonView _filtersRibbon;


        /// <summary>
        /// The accounts filter option is registered only when the pre-filter view is first created.
        /// </summary>
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                if (_preFilters == null)
                {
                    _preFilters = new ReportDateRangeWithAccountCombo(this);
                    _preFilters.AddAccountsFilter("ExcludeCurrentYearEarningAccount", true);
                }
                return _preFilters;
            }
        }

        ReportDateRangeWithAccountCombo _preFilters;



        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return FiltersRibbon; }
        }

        /// <summary>
        /// Reading this creates the ribbon if needed. The filter group's SearchEntities uses it as
        /// the period source.
        /// </summary>
        public Period13Options P13Option
        {
            get
            {
                return FiltersRibbon.Period13Option;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }



        /// <summary>
        /// Created once from the stored FROMDATE/TODATE values, using the same defaults as
        /// GetDataModels, an empty restriction list and the sampling flag. Later parameter changes
        /// do not re-initialise it.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {

            get
            {

                if (_dateRangeFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());



                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.DateRestrictions = dateRestrictions;
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }

        }

        #endregion

        private ReportDateRangeFilter _dateRangeFilter;

        #region Overridden Methods

        /// <summary>
        /// Writes the live date range and period option back into the report parameters and returns
        /// that same DataParameters collection. Calling it creates the date range filter and ribbon
        /// if they don't exist yet.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("PERIOD", FiltersRibbon.Period13Option);
            return DataParameters;
        }

        /// <summary>
        /// Both dates are nullable pass-throughs. SearchEntities in the filter group returns an
        /// empty list when either is null.
        /// </summary>
        public DateTime? StartDate
        {
            get { return DateRangeFilter.From; }
        }

        public DateTime? EndDate
        {
            get { return DateRangeFilter.To; }
        }

        public bool UseMultiCurrency
        {
            get { return RFDataViewModelFactory.UseMultiCurrency; }
        }
        #endregion
        #region Filter Properties

        public override ReportFilterProperties<RFAccountTransactionsAccrualDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// The object initializer runs after the parameterless constructor's ResetFilters. So
        /// SELECTEDACCOUNTS replaces the null that the reset set, and stays null when the parameter
        /// is absent.
        /// </summary>
        public AccountTransactionsAccrualFilterProperties FilterPropertyProvider
        {
            get
            {
                return _accountTransactionsAccrualFilterProperties ?? (_accountTransactionsAccrualFilterProperties = new AccountTransactionsAccrualFilterProperties
                {
                    AccountFilters = GetReportParameter<IEnumerable<int>>("SELECTEDACCOUNTS", null)
                }
                    );

            }
        }


        AccountTransactionsAccrualFilterProperties _accountTransactionsAccrualFilterProperties;
        #endregion
    }
}
