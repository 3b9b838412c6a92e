using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Common base of the sale filter properties: the sale filter group every sale report edits
    /// through the additional filters window, and the choice between local and original currency.
    /// </summary>
    [Serializable]
    public abstract class BaseSaleFilterProperties<DM> : ReportFilterProperties<DM>
        where DM : class, IRFSalesBaseDataModel
    {
        /// <summary>
        /// Gets the sale filter group; each report supplies its own group type.
        /// </summary>
        public abstract BaseSaleFilterGroup<DM> SaleFilterGroup { get; }

        /// <summary>
        /// When true, amounts are shown in each sale's own currency instead of the local one.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Common)]
        public bool IsUsingOriginalCurrency { get; set; }

        public override void ResetFilters()
        {
            IsUsingOriginalCurrency = false;
            SaleFilterGroup.Reset();
        }

        /// <summary>
        /// ANDs one condition per set filter of the sale group onto an always-true start, so with
        /// nothing set every row passes; derived classes And their own conditions onto it. A null
        /// list means no restriction; a non-null empty list matches no row.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var predicate = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.True<DM>();
            var group = SaleFilterGroup;
            if (group == null)
            {
                return predicate;
            }

            if (!string.IsNullOrEmpty(group.IDFromFilter))
            {
                var idFrom = group.IDFromFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.EventId) && t.EventId.ToUpper().CompareTo(idFrom) >= 0);
            }

            if (!string.IsNullOrEmpty(group.IDToFilter))
            {
                var idTo = group.IDToFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.EventId) && t.EventId.ToUpper().CompareTo(idTo) <= 0);
            }

            if (group.AmountFromFilter.HasValue)
            {
                var amountFrom = group.AmountFromFilter.Value;
                predicate = predicate.And(t => t.SaleAmount >= amountFrom);
            }

            if (group.AmountToFilter.HasValue)
            {
                var amountTo = group.AmountToFilter.Value;
                predicate = predicate.And(t => t.SaleAmount <= amountTo);
            }

            if (group.CategoryFilters != null)
            {
                var categories = group.CategoryFilters;
                predicate = predicate.And(t => t.CategoryId.HasValue && categories.Contains(t.CategoryId.Value));
            }

            if (group.ReferralSourceFilters != null)
            {
                var referralSources = group.ReferralSourceFilters;
                predicate = predicate.And(t => t.ReferralSourceId.HasValue && referralSources.Contains(t.ReferralSourceId.Value));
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

            // Customer PO numbers are compared as upper-cased text; rows without one are left out
            // whenever a bound is set.
            if (!string.IsNullOrEmpty(group.ReferenceForCardFromFilter))
            {
                var poFrom = group.ReferenceForCardFromFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.ReferenceForCard) && t.ReferenceForCard.ToUpper().CompareTo(poFrom) >= 0);
            }

            if (!string.IsNullOrEmpty(group.ReferenceForCardToFilter))
            {
                var poTo = group.ReferenceForCardToFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.ReferenceForCard) && t.ReferenceForCard.ToUpper().CompareTo(poTo) <= 0);
            }

            // The group keeps currency ids as text; a sale without a foreign currency is currency 0.
            if (group.CurrencyFilters != null)
            {
                var currencies = group.CurrencyFilters;
                predicate = predicate.And(t => currencies.Contains((t.ForeignCurrencyId ?? 0).ToString()));
            }

            return predicate;
        }

        public override bool HasFilters
        {
            get { return SaleFilterGroup.HasFilters; }
        }
    }

    [Serializable]
    public abstract class BaseSaleFilterProperties<DM, TFilterProperties> : BaseSaleFilterProperties<DM>
        where DM : class, IRFSalesBaseDataModel
        where TFilterProperties : class, IRfFilterProperties, new()
    {
        private TFilterProperties _filterProperties;
        public TFilterProperties FilterProperties
        {
            // Created on first read, so this never returns null; TFilterProperties needs a
            // parameterless constructor for this.
            get { return _filterProperties ?? (_filterProperties = new TFilterProperties()); }
        }
    }
}
