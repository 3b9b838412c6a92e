/*
 * Exposes the purchase filters as report filter properties that read and write straight through to
 * the wrapped filter properties object, so the group keeps no filter values of its own. Reset
 * clears every filter to its empty state, and HasFilters reports whether any of them is set. Every
 * property carries the Requery filter attribute.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public abstract class BaseItemPurchasesFilterGroup<DM, TFilterProperties>
        : ReportEnityFilterGroup<DM, TFilterProperties>
        where DM : class, IRFDataModel
        where TFilterProperties : class, IRfBasePurchaseFilterProperties
    {
        #region CTORs

        protected BaseItemPurchasesFilterGroup(TFilterProperties filterProperties) : base(filterProperties) { }

        #endregion

        #region IReportFilters methods

        public override IEnumerable<DM> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        public override void Reset()
        {
            // Strings go back to empty and nullable values to null; HasFilters uses IsNullOrEmpty
            // for the strings, so this reset state reports no filters.
            IDFromFilter = string.Empty;
            IDToFilter = string.Empty;
            AmountFromFilter = null;
            AmountToFilter = null;
            CategoryFilters = null;
            ShippingMethodFilters = null;
            PromisedDateFromFilter = null;
            PromisedDateToFilter = null;
            SupplierInvNoFromFilter = string.Empty;
            SupplierInvNoToFilter = string.Empty;

        }

        public virtual bool HasFilters
        {
            get
            {
                // Collections are tested only for null: an empty category list, such as new
                // int[0], still makes this true, while an empty IDFromFilter string does not.
                return CategoryFilters != null ||
                       ShippingMethodFilters != null ||
                       !string.IsNullOrEmpty(IDFromFilter) ||
                       !string.IsNullOrEmpty(IDToFilter) ||
                       AmountFromFilter != null ||
                       AmountToFilter != null ||
                       PromisedDateFromFilter != null ||
                       PromisedDateToFilter != null ||
                       !string.IsNullOrEmpty(SupplierInvNoFromFilter) ||
                       !string.IsNullOrEmpty(SupplierInvNoToFilter);
            }
        }

        #endregion

        #region Custom additional filtering properties

        /// <summary>
        /// The ID bounds read and write EventIdFrom and EventIdTo on the filter properties, so
        /// setting IDFromFilter to "100" stores "100" in EventIdFrom.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Requery)]
        public string IDFromFilter
        {
            get { return FilterProperties.EventIdFrom; }
            set { FilterProperties.EventIdFrom = value; }
        }

        [ReportFilterProperty(ReportFilterType.Requery)]
        public string IDToFilter
        {
            get { return FilterProperties.EventIdTo; }
            set { FilterProperties.EventIdTo = value; }
        }

        /// <summary>
        /// Amount bounds are nullable decimals; null means that bound is not set.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Requery)]
        public decimal? AmountFromFilter
        {
            get { return FilterProperties.PurchaseAmountFrom; }
            set { FilterProperties.PurchaseAmountFrom = value; }
        }

        [ReportFilterProperty(ReportFilterType.Requery)]
        public decimal? AmountToFilter
        {
            get { return FilterProperties.PurchaseAmountTo; }
            set { FilterProperties.PurchaseAmountTo = value; }
        }

        /// <summary>
        /// Category and shipping method filters expose the id collections held by the filter
        /// properties.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Requery)]
        public IEnumerable<int> CategoryFilters
        {
            get { return FilterProperties.CategoryIds; }
            set { FilterProperties.CategoryIds = value; }
        }

        [ReportFilterProperty(ReportFilterType.Requery)]
        public IEnumerable<int> ShippingMethodFilters
        {
            get { return FilterProperties.ShippingMethodIds; }
            set { FilterProperties.ShippingMethodIds = value; }
        }

        /// <summary>
        /// Promised date bounds map to PromisedDateFrom and PromisedDateTo.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Requery)]
        public DateTime? PromisedDateFromFilter
        {
            get { return FilterProperties.PromisedDateFrom; }
            set { FilterProperties.PromisedDateFrom = value; }
        }

        [ReportFilterProperty(ReportFilterType.Requery)]
        public DateTime? PromisedDateToFilter
        {
            get { return FilterProperties.PromisedDateTo; }
            set { FilterProperties.PromisedDateTo = value; }
        }

        /// <summary>
        /// Supplier invoice number bounds map to the item supplier invoice number properties and
        /// are strings, like the ID bounds.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Requery)]
        public string SupplierInvNoFromFilter
        {
            get { return FilterProperties.ItemSupplierInvoiceNumberFrom; }
            set { FilterProperties.ItemSupplierInvoiceNumberFrom = value; }
        }

        [ReportFilterProperty(ReportFilterType.Requery)]
        public string SupplierInvNoToFilter
        {
            get { return FilterProperties.ItemSupplierInvoiceNumberTo; }
            set { FilterProperties.ItemSupplierInvoiceNumberTo = value; }
        }
        #endregion
    }
}
