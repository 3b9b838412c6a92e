#region Usings

// Default
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Abstract group of purchase-level additional filters. Each filter is a plain auto-property
    /// tagged as an Additional report filter.
    /// </summary>
    [Serializable]
    public abstract class BasePurchaseFilterGroup<DM> : ReportEnityFilterGroup<DM> where DM : class, IRFPurchasesBaseDataModel
    {
        #region Constructor

        protected BasePurchaseFilterGroup()
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Returns null rather than an empty sequence, so callers of this implementation must
        /// handle null.
        /// </summary>
        public override IEnumerable<DM> SearchEntities()
        {
            return null;
        }

        /// <summary>
        /// Also returns null instead of an empty list of IDs.
        /// </summary>
        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Strings go back to empty and nullable values and collections go back to null. Those are
        /// exactly the states HasFilters treats as unset, so HasFilters is false right after a
        /// Reset.
        /// </summary>
        public override void Reset()
        {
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
            CurrencyFilters = null;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// True as soon as any one filter is set. A collection counts as set when it is non-null,
        /// even if it is empty: CategoryFilters = new int[0] alone makes this true. Strings count
        /// only when they are non-empty, and nullable values only when they have a value.
        /// </summary>
        public virtual bool HasFilters
        {
            get
            {
                return CategoryFilters != null
                    || ShippingMethodFilters != null
                    || !string.IsNullOrEmpty(IDFromFilter)
                    || !string.IsNullOrEmpty(IDToFilter)
                    || AmountFromFilter.HasValue
                    || AmountToFilter.HasValue
                    || PromisedDateFromFilter.HasValue
                    || PromisedDateToFilter.HasValue
                    || !string.IsNullOrEmpty(SupplierInvNoFromFilter)
                    || !string.IsNullOrEmpty(SupplierInvNoToFilter)
                    || CurrencyFilters != null;
            }
        }

        /// <summary>
        /// IDs are held as strings, so an empty string and null both mean no lower bound.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public string IDFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string IDToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public decimal? AmountToFilter { get; set; }

        /// <summary>
        /// Null means no category restriction. A non-null collection of category IDs, even an empty
        /// one, counts as a set filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> CategoryFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> ShippingMethodFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public DateTime? PromisedDateFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public DateTime? PromisedDateToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string SupplierInvNoFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string SupplierInvNoToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        #endregion Properties
    }
}
