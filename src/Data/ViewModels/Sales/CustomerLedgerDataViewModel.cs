/*
 * Supplies the customer ledger report: it loads ledger rows for a date range and provides the
 * date, card, ribbon and additional filter views. The date range filter's From and To go into the
 * FROMDATE and TODATE report parameters, and the loader reads them back, falling back to the
 * current month so far. Views and filter properties are created on first access and then cached.
 * After each regeneration or sort, running balances are recomputed over the collection view, so
 * they follow the displayed row order. When a user sort lacks it, card name is put first.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
    using VALNEVIK.Huxley.Utilities;
    
    using Microsoft.Windows.Controls.Ribbon;

    public class CustomerLedgerDataViewModel : ReportDataViewModel<RFCustomerLedgerDataModel>, ICustomerLedgerDataViewModel
    {
        private ReportDateRangeFilter _DateRangeFilter;
        private ReportDateRangeWithCardCombo _preFilters;
        private CustomerLedgerFilterRibbonView _primaryFilterView;
        private CustomerLedgerAdditionalFilters _AdditionalFiltersView;
        private ICustomerLedgerFilterProperties _saleFilterProperties;

        public CustomerLedgerDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        protected override ObservableCollection<RFCustomerLedgerDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When either date is missing, GetDataParameters writes the filter's current dates
            // into the report parameters. The reads below then pick them up.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = this.GetDataParameters();
            }

            // If no value is stored, the range defaults to the first day of the client's current
            // month through the client's today.
            var fromDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFCustomerLedgerDataModel>(RFDataViewModelFactory.GetCustomerLedgerViewModels(fromDate, toDate));
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Reading DateRangeFilter may create it here, and creating it reads the stored
            // FROMDATE and TODATE first.
            this.SetReportParameter("FROMDATE", DateRangeFilter.From);
            this.SetReportParameter("TODATE", DateRangeFilter.To);

            return this.DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection 
                       {
                            new SortDescription("Card.CardName", ListSortDirection.Ascending),
                            new SortDescription("DateOccurred", ListSortDirection.Ascending),
                            new SortDescription("Id", ListSortDirection.Ascending),
                       };
        }

        protected override void OnSorting()
        {
            // Running balances depend on row order, so every change of sort has to be followed by
            // a recalculation.
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!this.DataCollectionView.SortDescriptions.Equals(this.GetDefaultSorting()))
                {
                    if (this.DataCollectionView.SortDescriptions[0].PropertyName != "Card.CardName")
                    {
                        // This keeps each card's rows grouped while the user's sort still orders
                        // rows within a card. For example, sorting by DateOccurred descending
                        // becomes CardName ascending then DateOccurred descending, so balances run
                        // from the latest entry back to the earliest.
                        this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Card.CardName", ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                this.DefaultSortingWhenNoSorting();
            }

            // This runs in every branch, so balances match whatever order the view now has.
            this.DoBalanceCalculations();
        }

        #region Filter Views

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateRangeFilter;
            }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (this._DateRangeFilter == null)
                {
                    var fromDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

                    // The list is empty, so no date restriction types are applied to the range
                    // filter.
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    this._DateRangeFilter = new ReportDateRangeFilter(this)
                                                {
                                                    DateRestrictions = dateRestrictions,
                                                };
                    this._DateRangeFilter.InitialiseDateRanges(fromDate, toDate, this.PresumeReportIsSampling);
                }

                return this._DateRangeFilter;
            }
        }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                // Built once on first access and reused for the life of this view model.
                return this._preFilters ?? (this._preFilters = new ReportDateRangeWithCustomerCardsCombo(this));
            }
        }

        #endregion FilterViews

        public override void ResetFilters()
        {
            // The card and other filter properties are cleared before the base reset runs.
            this.FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public DateTime? StartDate
        {
            get
            {
                return this.DateRangeFilter.From;
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return this.DateRangeFilter.To;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return this._primaryFilterView ??
                       (this._primaryFilterView = new CustomerLedgerFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return this._AdditionalFiltersView ??
                       (this._AdditionalFiltersView = new CustomerLedgerAdditionalFilters(this));
            }
        }

        public override Base.ReportFilterProperties<RFCustomerLedgerDataModel> BaseFilterProperties
        {
            // The as cast yields null when the provider is not a ReportFilterProperties of ledger
            // rows.
            get { return this.FilterPropertyProvider as Base.ReportFilterProperties<RFCustomerLedgerDataModel>; }
        }

        public ICustomerLedgerFilterProperties FilterPropertyProvider
        {
            get
            {
                // CardFilters is seeded from SELECTEDCARDS only when the provider is first
                // created, and null means no card list was stored. Because the provider is cached,
                // later changes to that parameter do not reach it.
                return this._saleFilterProperties ?? (this._saleFilterProperties = new CustomerLedgerFilterProperties
                                                                                       {
                                                                                           CardFilters =
                                                                                               this.
                                                                                               GetReportParameter<
                                                                                               IEnumerable<int>>(
                                                                                               "SELECTEDCARDS",
                                                                                               null),
                                                                                       });
            }
        }

        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();
            // The base regeneration runs first so that balances are computed over the new rows.
            this.DoBalanceCalculations();
        }

        private void DoBalanceCalculations()
        {
            // A new accumulator each time makes every card restart from its opening balance, not
            // from totals left by an earlier pass.
            var balanceAccumulator = new CustomerBalanceAccumulator();
            balanceAccumulator.CalculateBalance(this.DataCollectionView);
        }
    }
}
