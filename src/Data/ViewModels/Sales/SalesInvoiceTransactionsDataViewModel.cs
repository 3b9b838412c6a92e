/*
 * Provides the data, filter views and default sort for the sales invoice transactions report.
 * GetDataModels reads the date range and source journal from the report parameters and copies any
 * optional filter entries onto a filter-properties object. It then fetches the rows from
 * RFDataViewModelFactory using only the dates and journal. When a required key is missing it
 * rebuilds the parameters through GetDataParameters, which reads the date range filter and the
 * ribbon view. The filter views and the filter-properties object are each created on first access
 * and cached in a field, so every later access returns the same instance.
 */
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Windows.Controls.Ribbon;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class SalesInvoiceTransactionsDataViewModel :
               ReportDataViewModel<RFSalesInvoiceTransactionsDataModel>, ISalesInvoiceTransactionsDataViewModel
    {
        /// <summary>
        /// Each of these fields is filled lazily by its matching property and is never reassigned
        /// afterwards.
        /// </summary>
        private ReportDateRangeFilter _DateRangeFilter;
        private ReportDateRangeWithCardCombo _preFilters;
        private SalesInvoiceTransactionsFilterRibbonView _primaryFilterView;
        private SalesInvoiceTransactionsAdditionalFilters _additionalFiltersView;
        private ISalesInvoiceTransactionsFilterProperties _saleFilterProperties;

        public SalesInvoiceTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool samplingInTest = base.PresumeReportIsSampling;
        }

        /// <summary>Get the models for the report.</summary>
        /// <param name="dataParameters">Report data parameters.</param>
        /// <returns>The collection of data models.</returns>
        protected override ObservableCollection<RFSalesInvoiceTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If the collection is null or lacks any one of the three required keys, it is
            // replaced by GetDataParameters, which writes the current date range and ribbon
            // journal back into the base parameters.
            dataParameters = dataParameters != null && dataParameters.ContainsKey("SOURCEJOURNAL") && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE")
                                 ? dataParameters
                                 : GetDataParameters();

            // By default, the report covers the current month up until today.
            DateTime fromDate = base.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient.Invoke()));
            // With no stored range, a report run on the 15th of a month covers the 1st to the
            // 15th.
            DateTime toDate = base.GetReportParameter("TODATE", DateUtility.TodayForClient.Invoke());

            // Source Journal - please refer sales or import form enumeration for the journal code.
            int? sourceJournal = base.GetReportParameter<int>("SOURCEJOURNAL");

            // The following filters are passed in from Combo filter otherwise using the SaleFilterGroup defaults.
            // Here the filter rule is - If the criteria is passed to the service it should assume the parameters are filters for you else don't do any filtering.

            // Invoice filters         
            if (dataParameters.ContainsKey("IdFromFilter"))
            {
                // Here "as string" turns a non-string value into null. The direct casts below
                // throw InvalidCastException instead.
                FilterPropertyProvider.SaleFilterGroup.IDFromFilter = dataParameters["IdFromFilter"] as string;
            }

            if (dataParameters.ContainsKey("IdToFilter"))
            {
                FilterPropertyProvider.SaleFilterGroup.IDToFilter = (string)dataParameters["IdToFilter"];
            }

            if (dataParameters.ContainsKey("AmountFromFilter"))
            {
                // Unboxing to decimal? works for a boxed decimal or null. A boxed int or double
                // throws InvalidCastException.
                FilterPropertyProvider.SaleFilterGroup.AmountFromFilter = (decimal?)dataParameters["AmountFromFilter"];
            }

            if (dataParameters.ContainsKey("AmountToFilter"))
            {
                FilterPropertyProvider.SaleFilterGroup.AmountToFilter = (decimal?)dataParameters["AmountToFilter"];
            }

            if (dataParameters.ContainsKey("MemoPayee"))
            {
                FilterPropertyProvider.SaleFilterGroup.Memo = (string)dataParameters["MemoPayee"];
            }

            if (dataParameters.ContainsKey("InvoiceID"))
            {
                // Any IEnumerable<int>, such as a List<int> or int[], is accepted. Other types
                // leave SelectedInvoices null.
                FilterPropertyProvider.SelectedInvoices = dataParameters["InvoiceID"] as IEnumerable<int>;
            }


            if (dataParameters.ContainsKey("SaleOrderIDFrom"))
            {
                // Each filter is set only when its key is present, so a value set on an earlier
                // call stays on the cached filter object when the key is later absent.
                FilterPropertyProvider.SaleFilterGroup.ReferenceForCardFromFilter = (string)dataParameters["SaleOrderIDFrom"];
            }

            if (dataParameters.ContainsKey("SaleOrderIDTo"))
            {
                FilterPropertyProvider.SaleFilterGroup.ReferenceForCardToFilter = (string)dataParameters["SaleOrderIDTo"];
            }

            // The factory's result is copied into a new ObservableCollection. The invoice, amount,
            // memo and order filters set above are not passed to this call.
            return new ObservableCollection<RFSalesInvoiceTransactionsDataModel>(RFDataViewModelFactory.GetSalesInvoiceTransactionsViewModels(fromDate, toDate, sourceJournal));
        }

        /// <summary>Define the input parameters for the data models.</summary>
        /// <returns>Criteria data values.</returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // Set filter key value pairs for the report date range.
            base.SetReportParameter("FROMDATE", this.StartDate);
            // StartDate and EndDate go through DateRangeFilter, so this call creates the filter
            // from the saved dates if it does not exist yet.
            base.SetReportParameter("TODATE", this.EndDate);
            // The cast succeeds because PrimaryFiltersRibbonView creates a
            // SalesInvoiceTransactionsFilterRibbonView. It would throw if an override returned
            // another type.
            base.SetReportParameter("SOURCEJOURNAL", ((SalesInvoiceTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedSourceJournal);
            return base.DataParameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateRangeFilter; }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // The filter is built once. Later changes to FROMDATE or TODATE do not
                // reinitialise its ranges.
                if (_DateRangeFilter == null)
                {
                    // Recover values that were saved for the reuse.
                    DateTime startDateRangeFilter = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient.Invoke()));
                    DateTime endDateRangeFilter = GetReportParameter("TODATE", DateUtility.TodayForClient.Invoke());

                    _DateRangeFilter = new ReportDateRangeFilter(this);
                    // The sampling flag from the base class is passed through so the filter can
                    // set up its ranges for sampling runs.
                    _DateRangeFilter.InitialiseDateRanges(startDateRangeFilter, endDateRangeFilter, base.PresumeReportIsSampling);
                }
                return _DateRangeFilter;
            }
        }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                // The cached instance is created on the first read and reused on every read after
                // that.
                return _preFilters ?? (_preFilters = new ReportDateRangeWithCustomerCardsCombo(this));
            }
        }

        /// <summary>Reset the report filters back to the default values.</summary>
        public override void ResetFilters()
        {
            // Reading FilterPropertyProvider creates the filter object if needed, so the reset may
            // act on a newly built one before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public DateTime? StartDate
        {
            // Reading either date builds DateRangeFilter on first use. Both values are nullable,
            // because From and To may be unset.
            get { return DateRangeFilter.From;  }
        }
        public DateTime? EndDate
        {
            get { return DateRangeFilter.To; }
        }

        /// <summary>Get the default sorting pattern for the report.</summary>
        /// <returns>Dafault sorting patter.</returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            SortDescriptionCollection defaultSorting = new SortDescriptionCollection();

            // The order reflects primary and secondary sorting.
            SortDescription sortByInvoice = new SortDescription("InvoiceTransactionsGroup.InvoiceNo", ListSortDirection.Ascending);
            SortDescription sortByDate = new SortDescription("DateOccurred", ListSortDirection.Ascending);
            SortDescription sortByJournalType = new SortDescription("JournalType", ListSortDirection.Ascending);
            SortDescription sortByEventId = new SortDescription("EventId", ListSortDirection.Ascending);
            SortDescription sortByOrderLevel = new SortDescription("LineNumber", ListSortDirection.Ascending);
            
            // Entries are added in priority order: invoice number first, then date, journal type,
            // event and line number. This keeps an invoice's rows together and puts its lines in
            // line-number order within each event.
            defaultSorting.Add(sortByInvoice);
            defaultSorting.Add(sortByDate);
            defaultSorting.Add(sortByJournalType);
            defaultSorting.Add(sortByEventId);
            defaultSorting.Add(sortByOrderLevel);                       

            return defaultSorting;
        }

        /// <summary>Defines the primary filters for the report.</summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get { return _primaryFilterView ?? (_primaryFilterView = new SalesInvoiceTransactionsFilterRibbonView(this)); }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFiltersView ?? (_additionalFiltersView =new SalesInvoiceTransactionsAdditionalFilters(this)); }
        }

        public override ReportFilterProperties<RFSalesInvoiceTransactionsDataModel> BaseFilterProperties
        {
            // The "as" cast yields null when the provider does not derive from
            // ReportFilterProperties of this model.
            get { return FilterPropertyProvider as ReportFilterProperties<RFSalesInvoiceTransactionsDataModel>; }
        }

        public ISalesInvoiceTransactionsFilterProperties FilterPropertyProvider
        {
            get
            {
                // SelectedCards is read from SELECTEDCARDS only when the object is created. Later
                // changes to that parameter do not reach the cached instance.
                return _saleFilterProperties ?? (_saleFilterProperties = new SalesInvoiceTransactionsFilterProperties()
                {
                    SelectedCards = base.GetReportParameter<IEnumerable<int>> ("SELECTEDCARDS", null)
                }); 
            }
        }
    }
}
