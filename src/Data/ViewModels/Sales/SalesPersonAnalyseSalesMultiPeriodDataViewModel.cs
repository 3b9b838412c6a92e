/*
 * Drives a sales-person report that shows sales across fiscal periods within one selected date
 * range, and filters its rows. The lazily built DateFilter holds the range. GetDataParameters
 * writes its From and To into the report parameters under FROMDATE and TODATE, and GetDataModels
 * reads them back to query the factory. StartPeriod and EndPeriod turn those dates into fiscal
 * period numbers. The filter properties class uses those numbers to decide which period values
 * count when zero balances are hidden. It keeps a back-reference to the view model for that
 * purpose and joins its conditions into one predicate with PredicateBuilder.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System;
using VALNEVIK.Huxley.Utilities;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class SalesPersonAnalyseSalesMultiPeriodDataViewModel : AnalyseSalesBaseDataViewModel<RFSalesPersonAnalyseSalesMultiPeriodDataModel>
    {
        private ReportFiscalPeriodRangeFilter _DateFilter;
        private SalesPersonAnalyseSalesBaseFilterRibbonView _primaryFilterView;
        private IAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
        private AnalyseSalesBaseAdditionalFilters<RFSalesPersonAnalyseSalesMultiPeriodDataModel> _AdditionalFiltersView;

    
        public SalesPersonAnalyseSalesMultiPeriodDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool precheckIfEvaluation = this.PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFSalesPersonAnalyseSalesMultiPeriodDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When either date is missing, GetDataParameters copies the filter's dates into the
            // report parameters. The dates below are then read from the report parameters, not
            // from the local collection.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // Falls back to the client's current date when no FROMDATE or TODATE has been stored.
            DateTime fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
            DateTime toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFSalesPersonAnalyseSalesMultiPeriodDataModel>(RFDataViewModelFactory.GetSalesPersonAnalyseSalesMultiPeriodViewModels(fromDate, toDate));
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Writes into the shared report parameters and returns that same DataParameters
            // collection. The dates therefore stay available to later reads in GetDataModels and
            // DateFilter.
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);

            return DataParameters;
        }

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                if (this._DateFilter == null)
                {
                    // The initial range comes from stored report parameters, defaulting to today;
                    // once the filter exists, these parameters no longer seed it.
                    DateTime fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
                    DateTime toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.NoRestriction);
                    dateRestrictions.Add(DateRestrictionType.YearNotBeforeLockPeriods);

                    this._DateFilter = new ReportFiscalPeriodRangeFilter(this, true, true, fromDate, toDate, this.PresumeReportIsSampling, true);
                    this._DateFilter.DateRestrictions = dateRestrictions;
                    this._DateFilter.OverridedFinacialYearText = "Analyse Sales for:";
                }

                return this._DateFilter;
            }
        }

        public DateTime StartDate
        {
            get { return this.DateFilter.From; }
        }

        public DateTime EndDate
        {
            get { return this.DateFilter.To; }
        }

        public int StartPeriod
        {
            get
            {
                // Only the period output is returned; the financial year computed alongside it is
                // discarded.
                int period, financialYear;
                DateUtility.GetFinancialYearAndPeriod((DateTime?)StartDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out financialYear, out period);
                return period;
            }
        }

        public int EndPeriod
        {
            get
            {
                int period, financialYear;
                DateUtility.GetFinancialYearAndPeriod((DateTime?)EndDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out financialYear, out period);
                return period;
            }
        }

        public int SelectedFinancialYear
        {
            get { return this.DateFilter.SelectedFinancialYear; }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (this._primaryFilterView == null)
                {
                    this._primaryFilterView = new SalesPersonAnalyseSalesBaseFilterRibbonView(this);
                }

                return this._primaryFilterView;
            }
        }

        public override IAnalyseSalesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._analyseSaleFilterProperties == null)
                {
                    // Passes this view model so the filter can read StartPeriod and EndPeriod when
                    // building predicates.
                    this._analyseSaleFilterProperties = new SalesPersonAnalyseSalesMultiPeriodFilterProperties(this);
                }

                return this._analyseSaleFilterProperties;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (this._AdditionalFiltersView == null)
                {
                    this._AdditionalFiltersView = new AnalyseSalesBaseAdditionalFilters<RFSalesPersonAnalyseSalesMultiPeriodDataModel>(this);
                }

                return this._AdditionalFiltersView;
            }
        }

        public string GetCustomListTitle(int customListIndex)
        {
            return RFDataViewModelFactory.GetCustomLabel(4, customListIndex).ListName;
        }

        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel(4, fieldIndex);
        }

    }

    [Serializable]
    public class SalesPersonAnalyseSalesMultiPeriodFilterProperties : AnalyseSalesBaseFilterProperties<RFSalesPersonAnalyseSalesMultiPeriodDataModel>
    {
        /// <summary>
        /// Excluded from serialization, so a serialized copy keeps only the filter values.
        /// BuildFilters needs this reference whenever zero balances are excluded.
        /// </summary>
        [NonSerialized]
        private SalesPersonAnalyseSalesMultiPeriodDataViewModel DataViewModel;

        public SalesPersonAnalyseSalesMultiPeriodFilterProperties(SalesPersonAnalyseSalesMultiPeriodDataViewModel dataViewModel)
        {
            this.DataViewModel = dataViewModel;
        }


        /// <summary>
        /// Starts from an always-true predicate and ANDs on each active condition, so when no
        /// filter is set every row passes.
        /// </summary>
        protected override Expression<Func<RFSalesPersonAnalyseSalesMultiPeriodDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFSalesPersonAnalyseSalesMultiPeriodDataModel>();

            if (!IncludeZeroBalance)
            {
                // Turns the one-based periods into a slice of Periods. With StartPeriod 3 and
                // EndPeriod 5, skipCount is 2 and takeLength is 3, so elements at indexes 2 to 4
                // are checked, and a row is kept when any of them is non-zero. If EndPeriod is
                // below StartPeriod, takeLength is zero or less, Take yields nothing and no row
                // passes.
                int skipCount = DataViewModel.StartPeriod - 1;
                int takeLength = DataViewModel.EndPeriod - DataViewModel.StartPeriod + 1;
                predicate = predicate.And(a => a.Periods.Skip(skipCount).Take(takeLength).Any(v => v != 0));
            }

            if (!string.IsNullOrEmpty(Identifier))
            {
                // Each character adds its own Contains condition, so a row matches when its
                // identifier contains every typed character anywhere and in any order; for example
                // "AB" matches "BXA".
                foreach (char myChar in Identifier.ToCharArray())
                {
                    // Declared inside the loop so that each lambda captures its own character
                    // rather than the last one.
                    string myAlphabet = myChar.ToString();
                    predicate = predicate.And(a => a.Card.Identifier.Contains(myAlphabet));
                }
            }

            if (CardFilters != null)
            {
                // Matches the row Id against the card list: an empty list removes every row, while
                // a null list skips this condition.
                predicate = predicate.And(t => CardFilters.Contains(t.Id));
            }

            if (CardFilterGroup != null)
            {
                // Each non-empty custom list description adds an exact match on the matching card
                // field. Once any of these applies, rows without a card are excluded.
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                {
                    predicate = predicate.And(t => t.Card != null && t.Card.CustomList1 == CardFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                {
                    predicate = predicate.And(t => t.Card != null && t.Card.CustomList2 == CardFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                {
                    predicate = predicate.And(t => t.Card != null && t.Card.CustomList3 == CardFilterGroup.CustomListDesc3);
                }
            }


            // Currency is the only filter taken from the sale group, and rows whose CurrencyId is
            // not in the list are removed.
            if (SaleFilterGroup != null)
            {
                if (SaleFilterGroup.CurrencyFilters != null)
                {
                    predicate = predicate.And(t => SaleFilterGroup.CurrencyFilters.Contains(t.CurrencyId));
                }
            }
            return predicate;

        }

    }




}
