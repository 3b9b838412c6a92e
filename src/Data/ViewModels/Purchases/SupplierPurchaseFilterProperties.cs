#region Usings

// Default
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Filter state of the supplier purchase detail and summary reports: the suppliers and
    /// currencies chosen on the ribbon, the supplier custom lists and the purchase filter group
    /// of the additional filters window.
    /// </summary>
    [Serializable]
    public class SupplierPurchaseFilterProperties<DM> : BasePurchaseFilterProperties<DM>, ISupplierPurchaseFilterProperties
        where DM : class, IRFPurchasesBaseDataModel
    {
        #region Members

        private CardSummaryCardFilterGroup _supplierFilterGroup;
        private SupplierPurchaseFilterGroup<DM> _purchaseFilterGroup;

        #endregion Members

        #region Constructor

        public SupplierPurchaseFilterProperties()
        {
            IsUsingOriginalCurrency = false;
        }

        #endregion Constructor

        #region Methods

        public override void ResetFilters()
        {
            SupplierFilters = null;
            CurrencyFilters = null;
            SupplierFilterGroup.Reset();
            base.ResetFilters();
        }

        /// <summary>
        /// Adds the supplier, currency, custom list and identifier conditions to the purchase
        /// group conditions of the base. A null list means no restriction.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var predicate = base.BuildFilters();

            if (SupplierFilters != null)
            {
                var suppliers = SupplierFilters;
                predicate = predicate.And(t => t.SupplierId.HasValue && suppliers.Contains(t.SupplierId.Value));
            }

            if (CurrencyFilters != null)
            {
                var currencies = CurrencyFilters;
                predicate = predicate.And(t => t.Currency != null && currencies.Contains(t.Currency.Id));
            }

            // Each custom list that is set must match; purchases without a supplier drop out.
            if (!string.IsNullOrEmpty(SupplierFilterGroup.CustomListDesc1))
            {
                var list1 = SupplierFilterGroup.CustomListDesc1;
                predicate = predicate.And(t => t.Supplier != null && t.Supplier.CustomListValue1 == list1);
            }

            if (!string.IsNullOrEmpty(SupplierFilterGroup.CustomListDesc2))
            {
                var list2 = SupplierFilterGroup.CustomListDesc2;
                predicate = predicate.And(t => t.Supplier != null && t.Supplier.CustomListValue2 == list2);
            }

            if (!string.IsNullOrEmpty(SupplierFilterGroup.CustomListDesc3))
            {
                var list3 = SupplierFilterGroup.CustomListDesc3;
                predicate = predicate.And(t => t.Supplier != null && t.Supplier.CustomListValue3 == list3);
            }

            // Every letter of the filter must appear in the supplier's identifier, in any order.
            if (_purchaseFilterGroup != null && !string.IsNullOrEmpty(_purchaseFilterGroup.IdentifierFilter))
            {
                var identifier = _purchaseFilterGroup.IdentifierFilter;
                predicate = predicate.And(t => t.Supplier != null && !string.IsNullOrEmpty(t.Supplier.Identifier)
                    && identifier.All(c => t.Supplier.Identifier.Contains(c)));
            }

            return predicate;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Suppliers chosen on the ribbon. Null means every supplier.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> SupplierFilters { get; set; }

        /// <summary>
        /// Currencies chosen on the ribbon. Null means every currency.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        /// <summary>
        /// Supplier custom list filters of the additional filters window.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public CardSummaryCardFilterGroup SupplierFilterGroup
        {
            get { return _supplierFilterGroup ?? (_supplierFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public override BasePurchaseFilterGroup<DM> PurchaseFilterGroup
        {
            get { return _purchaseFilterGroup ?? (_purchaseFilterGroup = new SupplierPurchaseFilterGroup<DM>()); }
        }

        /// <summary>
        /// True when exactly one currency (on the ribbon or in the purchase group) or exactly one
        /// supplier is chosen, so amounts can be added up into a grand total.
        /// </summary>
        public bool IsSingleCurrencyOrSingleCard
        {
            get
            {
                return (CurrencyFilters != null && CurrencyFilters.Count() == 1)
                    || (PurchaseFilterGroup.CurrencyFilters != null && PurchaseFilterGroup.CurrencyFilters.Count() == 1)
                    || (SupplierFilters != null && SupplierFilters.Count() == 1);
            }
        }

        public override bool HasFilters
        {
            get
            {
                return (SupplierFilters != null && SupplierFilters.Any())
                    || (CurrencyFilters != null && CurrencyFilters.Any())
                    || !string.IsNullOrEmpty(SupplierFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(SupplierFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(SupplierFilterGroup.CustomListDesc3)
                    || base.HasFilters;
            }
        }

        #endregion Properties
    }
}
