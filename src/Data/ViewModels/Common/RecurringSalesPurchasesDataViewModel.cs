/*
 * Report view model that loads recurring transaction data models for a chosen transaction type and
 * status, carried as the REPORTTYPE and STATUS data parameters. If either key is missing, both are
 * rebuilt from FilterPropertyProvider. Each fetch then pushes both values into the ribbon view so
 * its controls match what was loaded. The ribbon view and the filter properties are created lazily
 * and cached. The REPORTTYPE report parameter read at construction becomes the default type that
 * the filter properties and ResetFilters fall back to.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Microsoft.Windows.Controls.Ribbon;

using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Recurring;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common
{
    public class RecurringSalesPurchasesDataViewModel : ReportDataViewModel<RFRecurringTransactionsDataModel>
    {
        private IRibbonControl _primaryFilterView = null;
        private RecurringSalesPurchasesFilterProperties _recurringTransactionsFilterProperties = null;

        /// <summary>
        /// FilterPropertyProvider copies this value when it first builds the filter properties, so
        /// that value becomes their default transaction type.
        /// </summary>
        private int initialTransType = -2;

        public RecurringSalesPurchasesDataViewModel(IRFServiceContext context, RFDataParameterCollection depositParams)
            : base(context, depositParams)
        {
            initialTransType = GetReportParameter<int>("REPORTTYPE");
            // The local is never read; only the property access itself happens here.
            var setFiltersForDesignTimeSampling = PresumeReportIsSampling;
        }

        // Fetch Data
        protected override ObservableCollection<RFRecurringTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var results = new ObservableCollection<RFRecurringTransactionsDataModel>();

            // A missing key makes the whole collection be replaced rather than merged, so any
            // other keys passed in are dropped for this fetch.
            if (dataParameters == null || !dataParameters.ContainsKey("REPORTTYPE") || !dataParameters.ContainsKey("STATUS"))
                dataParameters = GetDataParameters();

            // Convert.ToInt32 takes the boxed value; a null SelectedTxnType, boxed as null,
            // converts to 0.
            var txnType = Convert.ToInt32(dataParameters["REPORTTYPE"]);
            ((RecurringSalesPurchasesFilterRibbonView)PrimaryFiltersRibbonView).SelectedTxnType = txnType;
            var statusType = Convert.ToInt32(dataParameters["STATUS"]);
            ((RecurringSalesPurchasesFilterRibbonView)PrimaryFiltersRibbonView).SelectedStatusType = statusType;

            // The factory receives the same two numbers that were just written into the ribbon
            // view.
            return new ObservableCollection<RFRecurringTransactionsDataModel>(RFDataViewModelFactory
                .GetRecurringSalesPurchasesDataModels(txnType, statusType));
        }
        public override RFDataParameterCollection GetDataParameters()
        {
            var result = new RFDataParameterCollection();

            // The values come from the filter properties, not from the ribbon view;
            // SelectedTxnType is nullable and may be added as null.
            result.Add("REPORTTYPE", FilterPropertyProvider.SelectedTxnType);
            result.Add("STATUS", FilterPropertyProvider.SelectedStatusType);

            return result;
        }

        /// <summary>
        /// Sorting by name, then template type, then Id gives rows with equal names and types a
        /// fixed order.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var newSortDescCollection = new SortDescriptionCollection();

            var transactionsSortDescription = new SortDescription("TransactionName", ListSortDirection.Ascending);
            var templateTypeSortDescription = new SortDescription("TemplateType", ListSortDirection.Ascending);
            var idSortDescription = new SortDescription("Id", ListSortDirection.Ascending);

            newSortDescCollection.Add(transactionsSortDescription);
            newSortDescCollection.Add(templateTypeSortDescription);
            newSortDescCollection.Add(idSortDescription);

            return newSortDescCollection;
        }

        /// <summary>
        /// Built on first access with this view model passed in, and GetDataModels and ResetFilters
        /// cast it to RecurringSalesPurchasesFilterRibbonView.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new RecurringSalesPurchasesFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// The base reset runs first; then the ribbon view is set to the initial type and status 0,
        /// and the filter properties are reset to the same pair, so view and properties agree.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();

            ((RecurringSalesPurchasesFilterRibbonView)PrimaryFiltersRibbonView).SelectedTxnType = initialTransType;
            ((RecurringSalesPurchasesFilterRibbonView)PrimaryFiltersRibbonView).SelectedStatusType = 0;

            FilterPropertyProvider.ResetFilters();
        }

        public override ReportFilterProperties<RFRecurringTransactionsDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Created lazily with initialTransType, so the constructor must have set that field before
        /// the first read for the default to be the report's type.
        /// </summary>
        public RecurringSalesPurchasesFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._recurringTransactionsFilterProperties == null)
                    _recurringTransactionsFilterProperties = new RecurringSalesPurchasesFilterProperties(initialTransType);
                return this._recurringTransactionsFilterProperties;
            }
        }
    }
}
