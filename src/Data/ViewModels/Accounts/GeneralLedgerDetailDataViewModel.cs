/*
 * Drives the general ledger detail report. Ribbon filter views are created lazily and supply the
 * date range and period 13 option to the report parameters. GetDataModels reads those parameters
 * and passes them, with the account filter properties, to the factory. After every regeneration
 * and every sort, EndingBalanceAccumulator walks the collection view in its current order and
 * writes a running balance per account. OnSorting keeps account type and account number as the
 * leading sort keys.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class GeneralLedgerDetailDataViewModel : ReportDataViewModel<RFGeneralLedgerDetailDataModel>
    {
        /// <summary>
        /// These property paths are both the first two default sort keys and the keys OnSorting
        /// forces to the front.
        /// </summary>
        const string AccountTypeField = "Account.AccountType";
        const string AccountNumberField = "Account.FormattedAccountNumber";

        private GeneralLedgerDetailFilterRibbonView _filtersRibbon;
        private ReportDateRangeFilter _dateRangeFilter;
        private ReportDateRangeWithAccountCombo _preFilters;
        /// <summary>
        /// Built once from the SELECTEDACCOUNTS parameter; later changes to that parameter do not
        /// reach this instance.
        /// </summary>
        private GeneralLedgerDetailFilterProperties _generalLedgerSummaryFilterProperties;

        public GeneralLedgerDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();

            // Runs after the base handler, so the balances are computed against the collection
            // view as it stands after regeneration.
            DoEndingBalanceCalculations();
        }

        private void DoEndingBalanceCalculations()
        {
            // A fresh accumulator is used on each pass. A reused one would seed each account from
            // the previous pass's final total and count every debit and credit twice.
            var calculator = new EndingBalanceAccumulator();
            calculator.CalculateEndingBalance(DataCollectionView);
        }

        protected override ObservableCollection<RFGeneralLedgerDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If either date key is missing, GetDataParameters writes the date range and period 13
            // option from the filter views, and its return value is discarded. A missing 13OPTION
            // alone does not trigger this; it falls back to PeriodRange below.
            if (dataParameters == null ||
                !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE"))
            {
                GetDataParameters(); //Updates DataParemeters with default values
            }
            
            // With no stored dates, the range runs from the first of the client's current month to
            // today, for example the 1st through the 17th when today is the 17th.
            var startDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var endDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var option = GetReportParameter("13OPTION", Period13Options.PeriodRange);

            return new ObservableCollection<RFGeneralLedgerDetailDataModel>(
                 RFDataViewModelFactory.GetGeneralLedgerDetailViewModels(startDate, endDate, option, FilterPropertyProvider.FilterProperties));
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                       {
                        new SortDescription(AccountTypeField, ListSortDirection.Ascending),
                        new SortDescription(AccountNumberField, ListSortDirection.Ascending),
                        new SortDescription("IsP13", ListSortDirection.Ascending),
                        new SortDescription("Date", ListSortDirection.Ascending),
                        new SortDescription("JournalType", ListSortDirection.Ascending),
                        new SortDescription("IdNumber", ListSortDirection.Ascending)
                       };
        }

        /// <summary>
        /// With no sort, the default sorting is applied. If the user sorts by Date alone, the
        /// result is AccountType, FormattedAccountNumber, Date. If the first key is already
        /// AccountType, nothing is inserted.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count <= 0)
            {
                DefaultSortingWhenNoSorting();
            }
            else if (DataCollectionView.SortDescriptions[0].PropertyName != AccountTypeField)
            {
                DataCollectionView.SortDescriptions.Insert(0, new SortDescription(AccountTypeField, ListSortDirection.Ascending));
                DataCollectionView.SortDescriptions.Insert(1, new SortDescription(AccountNumberField, ListSortDirection.Ascending));
            }

            // The running balance follows row order, so every re-sort must recompute it.
            DoEndingBalanceCalculations();
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return FiltersRibbon; }
        }

        private GeneralLedgerDetailFilterRibbonView FiltersRibbon
        {
           get
           {
               return _filtersRibbon ?? (_filtersRibbon = new GeneralLedgerDetailFilterRibbonView(this));
           }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        private ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // On first access, the filter is seeded from stored FROMDATE/TODATE (or the
                // month-to-date defaults), restricted to month ends, and told whether the report
                // is sampling. Later calls return the same instance without re-reading parameters.
                if (_dateRangeFilter == null)
                {
                    var startDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var endDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    _dateRangeFilter = new ReportDateRangeFilter(this)
                        {
                            DateRestrictions = new List<DateRestrictionType> { DateRestrictionType.EndOfMonth }
                        };

                    _dateRangeFilter.InitialiseDateRanges(startDate, endDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                if (_preFilters == null)
                {
                    _preFilters = new ReportDateRangeWithAccountCombo(this)
                    {
                        DateRestrictions = new List<DateRestrictionType> { DateRestrictionType.EndOfMonth }
                    };
                    // Adds an accounts filter named ExcludeCurrentYearEarningAccount with the
                    // value true to the pre-filter combo.
                    _preFilters.AddAccountsFilter("ExcludeCurrentYearEarningAccount", true);
                }
                return _preFilters;
            }
        }

        /// <summary>
        /// Copies the filters' current selection into the parameters. On a first call this creates
        /// both filter views, and the date filter is seeded from the stored dates before they are
        /// overwritten.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            SetReportParameter("13OPTION", FiltersRibbon.Period13Option);

            return DataParameters;
        }

        public DateTime? StartDate
        {
            get { return DateRangeFilter.From; }
        }

        public DateTime? EndDate
        {
            get { return DateRangeFilter.To; }
        }

        public Period13Options P13Option
        {
            get { return FiltersRibbon.Period13Option; }
        }

        public override ReportFilterProperties<RFGeneralLedgerDetailDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public GeneralLedgerDetailFilterProperties FilterPropertyProvider
        {
            get {
                return _generalLedgerSummaryFilterProperties ??
                       (
                           _generalLedgerSummaryFilterProperties = new GeneralLedgerDetailFilterProperties
                                                                    {
                                                                      AccountFilters = GetReportParameter<IEnumerable<int>>("SELECTEDACCOUNTS")
                                                                    }
                       );
            }
        }
    }

    /// <summary>
    /// Keeps a running balance per account Id across the rows it is given, in the order given.
    /// </summary>
    public class EndingBalanceAccumulator
    {

        /// <summary>
        /// Account Id mapped to that account's balance after the last row seen.
        /// </summary>
        readonly Dictionary<int, decimal> _balanceCache;

        public EndingBalanceAccumulator()
        {
            _balanceCache = new Dictionary<int, decimal>();
        }

        public void CalculateEndingBalance(IEnumerable models)
        {
            // OfType skips items that are not detail rows, so group headers or other objects in
            // the view are ignored.
            foreach (RFGeneralLedgerDetailDataModel model in models.OfType<RFGeneralLedgerDetailDataModel>())
            {
                SetEndingBalance(model);
            }
        }

        private void SetEndingBalance(RFGeneralLedgerDetailDataModel model)
        {
            // An account's first row seeds the balance with Amount02, with null counted as 0.
            // Example: Amount02 100 and a row with debit 30, credit 10 gives 120; a next row with
            // credit 50 gives 70.
            if (!_balanceCache.ContainsKey(model.Account.Id))
            {
                _balanceCache.Add(model.Account.Id, model.Account.Amount02.GetValueOrDefault());
            }

            // A null debit or credit counts as 0.
            var endingBalance = _balanceCache[model.Account.Id] + model.Debit.GetValueOrDefault() - model.Credit.GetValueOrDefault();
            _balanceCache[model.Account.Id] = endingBalance;


            model.EndingBalance = endingBalance;
        }
    }
}
