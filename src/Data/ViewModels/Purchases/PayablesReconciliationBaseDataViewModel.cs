/*
 * Base for payables reconciliation report view models, which take their filter properties and
 * display properties from abstract members that each report supplies. Reset goes to the report's
 * filter provider and then to the base class. The filter provider is also exposed as the base
 * filter properties, and supplier custom list and field titles plus the local currency format come
 * from RFDataViewModelFactory.
 */
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models.Interfaces;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.API.CustomizableFields;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public abstract class PayablesReconciliationBaseDataViewModel<DM>
        : ReportDataViewModel<DM>, IPayablesReconciliationDataViewModel where DM : RFPayablesReconciliationBaseDataModel
    {
        /// <summary>
        /// Its value matches the HideFooterTotal property name on
        /// PayablesReconciliationBaseDataViewProperties.
        /// </summary>
        public const string HIDE_FOOTER_TOTAL = "HideFooterTotal";

        #region CTORs

        public PayablesReconciliationBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var showSampleData = PresumeReportIsSampling;
        }

        #endregion
        
        #region Override properties
        /// <summary>Provides filter values to clients. </summary>
        public abstract IPayablesReconciliationBaseFilterProperties FilterPropertyProvider { get; }

        /// <summary>Provides basic presenter for data view. </summary>
        public abstract PayablesReconciliationBaseDataViewProperties<DM> DataViewProperties { get; }
        #endregion
        #region Override methods

        /// <summary>
        /// The report's own filter provider is reset first, then the base reset runs.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>Provides base filter values for UI rebinding and filter update events. </summary>
        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            // The as cast gives null when the provider does not derive from
            // ReportFilterProperties<DM>.
            get { return FilterPropertyProvider as ReportFilterProperties<DM>; }
        }
        #endregion

        #region Custom fields

        /// <summary>
        /// Custom list and field titles are always looked up for the Supplier entity type; the
        /// index is passed through unchanged.
        /// </summary>
        public string GetCustomListTitle(int customListIndex)
        {
            return RFDataViewModelFactory.GetCustomLabel(CustomFieldEntityType.Supplier, customListIndex).ListName;
        }

        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel(CustomFieldEntityType.Supplier, fieldIndex);
        }

        /// <summary>
        /// Hands the report's abstract DataViewProperties to the base class under its base type.
        /// </summary>
        public override ReportDataViewProperties<DM> BaseDataViewProperties { get { return DataViewProperties; } }

        public ICurrencyFormat LocalCurrencyFormat
        {
            get { return RFDataViewModelFactory.LocalCurrencyFormat; }
        }

        #endregion
    }
}
