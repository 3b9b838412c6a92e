/*
 * Holds the additional filter values for the purchase bill transactions report: ID, amount,
 * promised-date and supplier-invoice ranges, a memo, and id lists for categories, shipping methods
 * and currencies. Every filter property is marked ReportFilterProperty(Additional). Setting either
 * ID bound also rebuilds the matching public IDComparer field, so each comparer is built from the
 * latest string. Reset assigns through the properties, which returns the group to its empty state
 * and rebuilds both comparers as well.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public class PurchaseBillTransactionsFilterGroup : ReportEnityFilterGroup<RFPurchaseBillTransactionsDataModel>
    {
        private string _IDFromFilter;
        /// <summary>
        /// Replaced whenever IDFromFilter is set; callers read the public field directly.
        /// </summary>
        public IDComparer IDComparerFrom;
        private string _IDToFilter;
        public IDComparer IDComparerTo;

        public override IEnumerable<RFPurchaseBillTransactionsDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        public override void Reset()
        {
            // Assigning through the ID properties rather than the backing fields replaces both
            // comparers with ones built from null.
            IDFromFilter = null;
            IDToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            PromisedDateFromFilter = null;
            PromisedDateToFilter = null;
            // Text filters reset to string.Empty, while ranges and id lists reset to null.
            SupplierInvFromFilter = string.Empty;
            SupplierInvToFilter = string.Empty;
            Memo = string.Empty;
            CategoryFilters = null;
            ShippingMethodFilters = null;
            CurrencyFilters = null;
        }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string IDFromFilter
        {
            get { return _IDFromFilter; }
            set
            {
                _IDFromFilter = value;
                // The comparer is built even when value is null, so an assignment never leaves it
                // tied to the previous bound.
                IDComparerFrom = new IDComparer(_IDFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string IDToFilter
        {
            get { return _IDToFilter; }
            set
            {
                _IDToFilter = value;
                // Reading the property back returns the value just stored in _IDToFilter, so this
                // matches the From setter.
                IDComparerTo = new IDComparer(IDToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> CategoryFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> ShippingMethodFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public DateTime? PromisedDateFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public DateTime? PromisedDateToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string SupplierInvFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string SupplierInvToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public string Memo { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public IEnumerable<int> CurrencyFilters { get; set; }
    }
}
