#region Usings

// Default
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities.Linq;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Filter properties shared by the purchase reports built on BasePurchaseDataViewModel. They
    /// hold the original currency choice and apply the purchase filter group (the additional
    /// filters window) to the rows; each report supplies its own group through
    /// PurchaseFilterGroup.
    /// </summary>
    [Serializable]
    public abstract class BasePurchaseFilterProperties<DM> : ReportFilterProperties<DM> where DM : class, IRFPurchasesBaseDataModel
    {
        #region Methods

        /// <summary>
        /// Clears the original currency choice and every filter of the purchase group.
        /// </summary>
        public override void ResetFilters()
        {
            IsUsingOriginalCurrency = false;
            PurchaseFilterGroup.Reset();
        }

        /// <summary>
        /// ANDs one condition per set filter of the purchase group onto an always-true start, so
        /// with nothing set every row passes. A null list means no restriction; a non-null empty
        /// list matches no row.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<DM>();
            var group = PurchaseFilterGroup;
            if (group == null)
            {
                return predicate;
            }

            if (!string.IsNullOrEmpty(group.IDFromFilter))
            {
                var idFrom = group.IDFromFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.PurchaseNo) && t.PurchaseNo.ToUpper().CompareTo(idFrom) >= 0);
            }

            if (!string.IsNullOrEmpty(group.IDToFilter))
            {
                var idTo = group.IDToFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.PurchaseNo) && t.PurchaseNo.ToUpper().CompareTo(idTo) <= 0);
            }

            if (group.AmountFromFilter.HasValue)
            {
                var amountFrom = group.AmountFromFilter.Value;
                predicate = predicate.And(t => t.PurchaseAmount >= amountFrom);
            }

            if (group.AmountToFilter.HasValue)
            {
                var amountTo = group.AmountToFilter.Value;
                predicate = predicate.And(t => t.PurchaseAmount <= amountTo);
            }

            if (group.CategoryFilters != null)
            {
                var categories = group.CategoryFilters;
                predicate = predicate.And(t => t.CategoryId.HasValue && categories.Contains(t.CategoryId.Value));
            }

            if (group.ShippingMethodFilters != null)
            {
                var shippingMethods = group.ShippingMethodFilters;
                predicate = predicate.And(t => t.ShippingMethodId.HasValue && shippingMethods.Contains(t.ShippingMethodId.Value));
            }

            if (group.PromisedDateFromFilter.HasValue)
            {
                var promisedFrom = group.PromisedDateFromFilter.Value;
                predicate = predicate.And(t => t.DatePromised.HasValue && t.DatePromised.Value >= promisedFrom);
            }

            if (group.PromisedDateToFilter.HasValue)
            {
                var promisedTo = group.PromisedDateToFilter.Value;
                predicate = predicate.And(t => t.DatePromised.HasValue && t.DatePromised.Value <= promisedTo);
            }

            // Supplier invoice numbers are compared as upper-cased text; rows without one are
            // left out whenever a bound is set.
            if (!string.IsNullOrEmpty(group.SupplierInvNoFromFilter))
            {
                var invFrom = group.SupplierInvNoFromFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.SupplierInvNo) && t.SupplierInvNo.ToUpper().CompareTo(invFrom) >= 0);
            }

            if (!string.IsNullOrEmpty(group.SupplierInvNoToFilter))
            {
                var invTo = group.SupplierInvNoToFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.SupplierInvNo) && t.SupplierInvNo.ToUpper().CompareTo(invTo) <= 0);
            }

            if (group.CurrencyFilters != null)
            {
                var currencies = group.CurrencyFilters;
                predicate = predicate.And(t => t.Currency != null && currencies.Contains(t.Currency.Id));
            }

            return predicate;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// True shows amounts in each purchase's own currency instead of the local currency.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IsUsingOriginalCurrency { get; set; }

        /// <summary>
        /// The purchase filter group the additional filters window writes into.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public abstract BasePurchaseFilterGroup<DM> PurchaseFilterGroup { get; }

        /// <summary>
        /// Original currency counts as a filter only when it is on, since off is the reset state.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return IsUsingOriginalCurrency
                    || (PurchaseFilterGroup != null && (PurchaseFilterGroup.HasFilters || PurchaseFilterGroup.CurrencyFilters != null));
            }
        }

        #endregion Properties
    }
}
