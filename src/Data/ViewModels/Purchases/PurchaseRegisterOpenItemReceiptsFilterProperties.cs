#region Usings

// Default
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;
using ModelService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Filter state of the purchase register open item receipts report: the suppliers and the
    /// currency choice of the ribbon, the supplier custom lists and the purchase filter group of
    /// the additional filters window.
    /// </summary>
    [Serializable]
    public class PurchaseRegisterOpenItemReceiptsFilterProperties
        : ReportFilterProperties<RFPurchaseRegisterOpenItemReceiptsDataModel>, IPurchaseRegisterOpenItemReceiptsFilterProperties
    {
        #region Members

        private CardSummaryCardFilterGroup _cardFilterGroup;
        private PurchasesFilterGroup _purchaseFilterGroup;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Originating currency is the default, the same state the ribbon returns to on reset.
        /// </summary>
        public PurchaseRegisterOpenItemReceiptsFilterProperties()
        {
            IsUsingOriginalCurrency = true;
        }

        #endregion Constructor

        #region Methods

        public override void ResetFilters()
        {
            CardFilters = null;
            IsUsingOriginalCurrency = true;
            CardFilterGroup.Reset();
            PurchaseFilterGroup.Reset();
        }

        /// <summary>
        /// ANDs one condition per set filter onto an always-true start. A null list means no
        /// restriction; a non-null empty list matches no row.
        /// </summary>
        protected override Expression<Func<RFPurchaseRegisterOpenItemReceiptsDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFPurchaseRegisterOpenItemReceiptsDataModel>();

            if (CardFilters != null)
            {
                var cards = CardFilters;
                predicate = predicate.And(t => cards.Contains(t.CardId));
            }

            // Each custom list that is set must match; rows without a supplier drop out.
            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
            {
                var list1 = CardFilterGroup.CustomListDesc1;
                predicate = predicate.And(t => t.Supplier != null && t.Supplier.CustomListValue1 == list1);
            }

            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
            {
                var list2 = CardFilterGroup.CustomListDesc2;
                predicate = predicate.And(t => t.Supplier != null && t.Supplier.CustomListValue2 == list2);
            }

            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
            {
                var list3 = CardFilterGroup.CustomListDesc3;
                predicate = predicate.And(t => t.Supplier != null && t.Supplier.CustomListValue3 == list3);
            }

            var group = PurchaseFilterGroup;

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
                predicate = predicate.And(t => t.ReceivedValue >= amountFrom);
            }

            if (group.AmountToFilter.HasValue)
            {
                var amountTo = group.AmountToFilter.Value;
                predicate = predicate.And(t => t.ReceivedValue <= amountTo);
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
            if (!string.IsNullOrEmpty(group.SupplierInvoiceNoFromFilter))
            {
                var invFrom = group.SupplierInvoiceNoFromFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.SupplierInvoiceNo) && t.SupplierInvoiceNo.ToUpper().CompareTo(invFrom) >= 0);
            }

            if (!string.IsNullOrEmpty(group.SupplierInvoiceNoToFilter))
            {
                var invTo = group.SupplierInvoiceNoToFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.SupplierInvoiceNo) && t.SupplierInvoiceNo.ToUpper().CompareTo(invTo) <= 0);
            }

            if (!string.IsNullOrEmpty(group.Memo))
            {
                var memo = group.Memo;
                predicate = predicate.And(t => t.Memo != null && t.Memo.IndexOf(memo, StringComparison.CurrentCultureIgnoreCase) > -1);
            }

            // Every letter of the identifier must appear in the supplier's identifier, in any
            // order.
            if (!string.IsNullOrEmpty(group.Identifier))
            {
                var identifier = group.Identifier;
                predicate = predicate.And(t => t.Supplier != null && !string.IsNullOrEmpty(t.Supplier.Identifier)
                    && identifier.All(c => t.Supplier.Identifier.Contains(c)));
            }

            if (group.CurrencyFilters != null && group.CurrencyFilters.Any())
            {
                var currencies = group.CurrencyFilters;
                predicate = predicate.And(t => t.Currency != null && currencies.Contains(t.Currency.Id));
            }

            return predicate;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Suppliers chosen on the ribbon. Null means every supplier.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// True shows amounts in each purchase's own currency instead of the local currency.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IsUsingOriginalCurrency { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            get { return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public PurchasesFilterGroup PurchaseFilterGroup
        {
            get { return _purchaseFilterGroup ?? (_purchaseFilterGroup = new PurchasesFilterGroup()); }
        }

        /// <summary>
        /// True when any value differs from its reset state. Local currency counts as a filter
        /// only while multi-currency is in use, since otherwise it is the only choice.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                var group = PurchaseFilterGroup;
                return !(CardFilters == null
                         && (!ModelService.UseMultiCurrency || IsUsingOriginalCurrency)
                         && string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)
                         && string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)
                         && string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3)
                         && string.IsNullOrEmpty(group.IDFromFilter)
                         && string.IsNullOrEmpty(group.IDToFilter)
                         && !group.AmountFromFilter.HasValue
                         && !group.AmountToFilter.HasValue
                         && group.CategoryFilters == null
                         && group.ShippingMethodFilters == null
                         && !group.PromisedDateFromFilter.HasValue
                         && !group.PromisedDateToFilter.HasValue
                         && string.IsNullOrEmpty(group.SupplierInvoiceNoFromFilter)
                         && string.IsNullOrEmpty(group.SupplierInvoiceNoToFilter)
                         && string.IsNullOrEmpty(group.Memo)
                         && string.IsNullOrEmpty(group.Identifier)
                         && group.CurrencyFilters == null);
            }
        }

        #endregion Properties
    }
}
