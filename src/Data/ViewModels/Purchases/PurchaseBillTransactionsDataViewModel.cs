/*
 * Builds the data set and filter state for a purchase bill transactions report and supplies the
 * ribbon, date-range and additional-filter views that drive it. GetDataModels reads the date
 * range, source journal and selected cards from the report parameters and passes them to the data
 * factory. It also copies optional bill criteria into the shared filter provider. When the date
 * keys are missing, GetDataParameters first writes them back from the lazily built date-range
 * filter and the ribbon view. The views and the filter provider are each created on first access
 * and reused for the view model's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// The data view model for the "Purchase Bill Transactions" report.  
    /// Containes: 
    /// 1. Full access to the Report Data
    /// 2. Access to General Filter
    /// 3. Access to Additional Filter Window
    /// 4. Filter that alters the report data
    ///    
    /// Note: Cascade data is passed to the report via the filter viewModel and not directtly to the viewModel payload.
    /// 
    /// </summary>
    public class PurchaseBillTransactionsDataViewModel : ReportDataViewModel<RFPurchaseBillTransactionsDataModel>, IPurchaseBillTransactionsDataViewModel
    {
        #region << Private Variables >>
        private ReportDateRangeFilter _DateRangeFilter;
        private PurchaseBillTransactionsFilterRibbonView _primaryFilterView;
        private PurchaseBillTransactionsAdditionalFilters _AdditionalFiltersView;
        private IPurchaseBillTransactionsFilterProperties _billFilterProperties;
        #endregion

        /// <summary>
        /// The base constructor receives the parameters before the sampling flag is read, so the
        /// flag is evaluated against them.
        /// </summary>
        public PurchaseBillTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Call this property to determine if the report is being sampled based on dataParameters. 
            bool reportIsSampling = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFPurchaseBillTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // With no usable dates, the parameters are rebuilt from the current filter views; that
            // call also creates the date-range filter and the ribbon view if they do not exist
            // yet.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // Missing dates default to the current month so far; on the 15th of a month the range
            // is the 1st to the 15th.
            DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            // Only these four values reach the factory call below; the bill criteria copied
            // afterwards change filter state only.
            int sourceJournalFrom = GetReportParameter<int>("SOURCEJOURNAL");
            IEnumerable<int> selectedCards = GetReportParameter<IEnumerable<int>>("SELECTEDCARDS");

            // The `as` cast leaves the filter null when the stored value is not a string, while
            // the direct casts below throw InvalidCastException on a value of another type.
            if (dataParameters.ContainsKey("IdFromFilter"))
                this.FilterPropertyProvider.BillFilterGroup.IDFromFilter = dataParameters["IdFromFilter"] as string;

            if (dataParameters.ContainsKey("IdToFilter"))
                this.FilterPropertyProvider.BillFilterGroup.IDToFilter = (string)dataParameters["IdToFilter"];

            if (dataParameters.ContainsKey("AmountFromFilter"))
                this.FilterPropertyProvider.BillFilterGroup.AmountFromFilter = (decimal?)dataParameters["AmountFromFilter"];

            if (dataParameters.ContainsKey("AmountToFilter"))
                this.FilterPropertyProvider.BillFilterGroup.AmountToFilter = (decimal?)dataParameters["AmountToFilter"];

            if (dataParameters.ContainsKey("MemoPayee"))
                this.FilterPropertyProvider.BillFilterGroup.Memo = (string)dataParameters["MemoPayee"];

            // Replaces the selected bill list outright, and yields null if the value is not an
            // integer sequence.
            if (dataParameters.ContainsKey("BillID"))
                FilterPropertyProvider.SelectedBills = dataParameters["BillID"] as IEnumerable<int>;

            if (dataParameters.ContainsKey("PurchaseOrderIDFrom"))
                this.FilterPropertyProvider.BillFilterGroup.SupplierInvFromFilter = (string)dataParameters["PurchaseOrderIDFrom"];

            if (dataParameters.ContainsKey("PurchaseOrderIDTo"))
                this.FilterPropertyProvider.BillFilterGroup.SupplierInvToFilter = (string)dataParameters["PurchaseOrderIDTo"];

            return new ObservableCollection<RFPurchaseBillTransactionsDataModel>(
                RFDataViewModelFactory.GetPurchaseBillTransactionsViewModels(fromDate, toDate, sourceJournalFrom, selectedCards));
        }

        /// <summary>
        /// Writes the current view selections into the shared parameter collection and returns that
        /// same collection, so callers see later writes to it.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            // The cast holds for the getter in this class, which only ever creates this ribbon
            // type.
            SetReportParameter("SOURCEJOURNAL", ((PurchaseBillTransactionsFilterRibbonView)this.PrimaryFiltersRibbonView).SelectedSourceJournal);
            // A null card selection is written as well, so any earlier selection is overwritten.
            SetReportParameter("SELECTEDCARDS", FilterPropertyProvider.SelectedCards);

            return DataParameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateRangeFilter; }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Created once; the initial range comes from the parameters at first access, so
                // later parameter changes do not move it.
                if (_DateRangeFilter == null)
                {
                    DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    // The sampling flag is passed on so the filter can set up its ranges for
                    // sampled runs.
                    _DateRangeFilter.InitialiseDateRanges(fromDate, toDate, this.PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }

        public override void ResetFilters()
        {
            // Report-specific filters are cleared before the base class resets its own state.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public DateTime? StartDate
        {
            // Reading this creates the date-range filter if needed, so it never throws on first
            // use.
            get { return this.DateRangeFilter.From; }
        }

        public DateTime? EndDate
        {
            get { return this.DateRangeFilter.To; }
        }

        /// <summary>
        /// Define the Default Report Sorting - Required because default data sorting in ListCollectionview and Report designer don't work
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Sorts apply in the order added: purchase number first, then date, journal, event and
            // line, with the charges text descending as the last tie-breaker.
            SortDescriptionCollection defaultSorting = new SortDescriptionCollection();
            SortDescription purchaseNoSort = new SortDescription("BillTransactionsGroup.PurchaseNo", ListSortDirection.Ascending);
            SortDescription dateSort = new SortDescription("DateOccurred", ListSortDirection.Ascending);
            SortDescription sourceJournalSort = new SortDescription("JournalType", ListSortDirection.Ascending);
            SortDescription eventIDSort = new SortDescription("EventId", ListSortDirection.Ascending);
            SortDescription lineNoSort = new SortDescription("LineNumber", ListSortDirection.Ascending);
            SortDescription billChargesSort = new SortDescription("ChargesString", ListSortDirection.Descending);

            defaultSorting.Add(purchaseNoSort);
            defaultSorting.Add(dateSort);
            defaultSorting.Add(sourceJournalSort);
            defaultSorting.Add(eventIDSort);
            defaultSorting.Add(lineNoSort);
            defaultSorting.Add(billChargesSort);

            return defaultSorting;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new PurchaseBillTransactionsFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new PurchaseBillTransactionsAdditionalFilters(this);
                }

                return _AdditionalFiltersView;
            }
        }

        public override ReportFilterProperties<RFPurchaseBillTransactionsDataModel> BaseFilterProperties
        {
            // Yields null if the provider does not derive from ReportFilterProperties for this
            // data model.
            get { return this.FilterPropertyProvider as ReportFilterProperties<RFPurchaseBillTransactionsDataModel>; }
        }

        /// <summary>
        /// Property for holding data on Ribbon Filter values and custom lists
        /// </summary>
        public IPurchaseBillTransactionsFilterProperties FilterPropertyProvider
        {
            // Created on first read and kept, so the ribbon, the additional-filter window and
            // GetDataModels all share one instance.
            get { return _billFilterProperties ?? (_billFilterProperties = new PurchaseBillTransactionsFilterProperties()); }
        }
    }
}
