/*
 * Report view model that loads recurring transaction data models by template type only, carried as
 * the REPORTTYPE data parameter. When that key is missing it is rebuilt from
 * FilterPropertyProvider, and each fetch writes the type into the ribbon view so the control shows
 * what was loaded. The status passed to the factory is fixed at 0. The ribbon view and filter
 * properties are created lazily, and the REPORTTYPE report parameter read at construction becomes
 * the default both reset to.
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
    public class RecurringTransactionsByTypeDataViewModel : ReportDataViewModel<RFRecurringTransactionsDataModel>
    {
        private IRibbonControl _primaryFilterView = null;
        private RecurringTransactionsByTypeFilterProperties _recurringTransactionsFilterProperties = null;

        /// <summary>
        /// Overwritten in the constructor; FilterPropertyProvider captures it as the default type
        /// when it first creates the filter properties.
        /// </summary>
        private int initialTransType = -1;

        public RecurringTransactionsByTypeDataViewModel(IRFServiceContext context, RFDataParameterCollection depositParams)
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

            // A missing REPORTTYPE replaces the whole collection, so any other keys passed in are
            // dropped.
            if (dataParameters == null || !dataParameters.ContainsKey("REPORTTYPE"))
                dataParameters = GetDataParameters();

            // A null SelectedTxnType reaches here as a null value, which Convert.ToInt32 turns
            // into 0.
            var txnTemplateType = Convert.ToInt32(dataParameters["REPORTTYPE"]);
            ((RecurringTransactionsByTypeFilterRibbonView)PrimaryFiltersRibbonView).SelectedTxnType = txnTemplateType;

            // The status argument is fixed at 0; this report filters by template type alone.
            return new ObservableCollection<RFRecurringTransactionsDataModel>(RFDataViewModelFactory
                .GetRecurringTransactionsDataModels(txnTemplateType, 0));
        }
        public override RFDataParameterCollection GetDataParameters()
        {
            var result = new RFDataParameterCollection();

            // The nullable SelectedTxnType is stored as is, so the value may be null.
            result.Add("REPORTTYPE", FilterPropertyProvider.SelectedTxnType);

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
        /// Created once with this view model; GetDataModels and ResetFilters depend on it being a
        /// RecurringTransactionsByTypeFilterRibbonView.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new RecurringTransactionsByTypeFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// The base reset runs first, then the ribbon view and the filter properties are both
        /// returned to initialTransType so they agree.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();

            ((RecurringTransactionsByTypeFilterRibbonView)PrimaryFiltersRibbonView).SelectedTxnType = initialTransType;

            FilterPropertyProvider.ResetFilters();
        }

        public override ReportFilterProperties<RFRecurringTransactionsDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        /// <summary>
        /// Lazily built with initialTransType as its DefaultTxnType.
        /// </summary>
        public RecurringTransactionsByTypeFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._recurringTransactionsFilterProperties == null)
                    _recurringTransactionsFilterProperties = new RecurringTransactionsByTypeFilterProperties(initialTransType);
                return this._recurringTransactionsFilterProperties;
            }
        }
    }
}
