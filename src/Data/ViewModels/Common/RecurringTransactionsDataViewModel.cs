/*
 * Report view model for recurring transactions whose type and status start from the SOURCEJOURNAL
 * and STATUS deposit parameters. The constructor copies these into the filter properties, and
 * fetches read type and status straight from there. GetDataParameters goes the other way and
 * writes the ribbon view's selections into the report parameters, setting STATUS only for types 5
 * and 6.
 */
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
    public class RecurringTransactionsDataViewModel : ReportDataViewModel<RFRecurringTransactionsDataModel>
    {
        private IRibbonControl _primaryFilterView = null;
        private RecurringTransactionsFilterProperties _recurringTransactionsFilterProperties = null;

        public RecurringTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection depositParams)
            : base(context, depositParams)
        {
            if (depositParams != null)
            {
                // int.Parse on the ToString text needs an integer-looking value; other text throws
                // FormatException, and a null value throws before parsing.
                if (depositParams.ContainsKey("SOURCEJOURNAL"))
                    FilterPropertyProvider.SelectedTxnType = int.Parse(depositParams["SOURCEJOURNAL"].ToString());
                if (depositParams.ContainsKey("STATUS"))
                    FilterPropertyProvider.SelectedStatusType = int.Parse(depositParams["STATUS"].ToString());
            }

            // The local is never read; only the property access itself happens here.
            var setFiltersForDesignTimeSampling = PresumeReportIsSampling;
        }

        // Fetch Data
        protected override ObservableCollection<RFRecurringTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var results = new ObservableCollection<RFRecurringTransactionsDataModel>();

            // With no parameters given, GetDataParameters still runs and writes the ribbon
            // selections into the report parameters; the query below takes its numbers from
            // FilterPropertyProvider either way.
            if (dataParameters == null)
                dataParameters = GetDataParameters();

            var txnType = FilterPropertyProvider.SelectedTxnType;
            var statusType = FilterPropertyProvider.SelectedStatusType;
            return new ObservableCollection<RFRecurringTransactionsDataModel>(RFDataViewModelFactory
                .GetRecurringTransactionsDataModels(txnType, statusType));
        }
        public override RFDataParameterCollection GetDataParameters()
        {
            // This reads the ribbon view, while GetDataModels reads the filter properties, so the
            // two sources are kept apart here.
            SetReportParameter("SOURCEJOURNAL", (((RecurringTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedTxnType));

            // For any type other than 5 or 6 this call sets no STATUS, leaving whatever
            // DataParameters already holds under that key.
            if (((RecurringTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedTxnType == 5 ||
                 ((RecurringTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedTxnType == 6)
                SetReportParameter("STATUS", (((RecurringTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedStatusType));

            // Returns the view model's own DataParameters collection rather than a new one, so
            // callers see later updates to it.
            return DataParameters;
        }

        /// <summary>
        /// Sorting by name, template type text, template type, then Id gives rows a fixed order
        /// even when the earlier keys tie.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var newSortDescCollection = new SortDescriptionCollection();

            var transactionsSortDescription = new SortDescription("TransactionName", ListSortDirection.Ascending);
            var templateTypeTextSortDescription = new SortDescription("TemplateTypeText", ListSortDirection.Ascending);
            var templateTypeSortDescription = new SortDescription("TemplateType", ListSortDirection.Ascending);
            var idSortDescription = new SortDescription("Id", ListSortDirection.Ascending);

            newSortDescCollection.Add(transactionsSortDescription);
            newSortDescCollection.Add(templateTypeTextSortDescription);
            newSortDescCollection.Add(templateTypeSortDescription);
            newSortDescCollection.Add(idSortDescription);
            return newSortDescCollection;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new RecurringTransactionsFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// The filter properties are reset to type 0 and status 0 before the base reset runs, the
        /// reverse of the order used by the sibling report view models.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFRecurringTransactionsDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public RecurringTransactionsFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._recurringTransactionsFilterProperties == null)
                    _recurringTransactionsFilterProperties = new RecurringTransactionsFilterProperties();
                return this._recurringTransactionsFilterProperties;
            }
        }
    }
}
