/*
 * Holds the group-level criteria for the tax code exceptions invoice report. These are ID and
 * card-reference ranges, amount and promised-date ranges, and lists of category, salesperson,
 * referral source, shipping method and currency IDs. Setting either ID bound also rebuilds its
 * IDComparer, which TaxCodeExceptionsInvoiceFilterProperties uses when it turns these criteria
 * into a predicate. Reset clears every criterion, and HasFilters reports whether any of them is
 * still set.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax
{
    [Serializable]
    public class TaxCodeExceptionsInvoiceFilterGroup : ReportEnityFilterGroup<RFTaxCodeExceptionsInvoiceDataModel>
    {
        private string _idFromFilter;
        /// <summary>
        /// Replaced by the IDFromFilter setter on each assignment, including the empty string that
        /// Reset assigns.
        /// </summary>
        public IDComparer IDComparerFrom;

        private string _idToFilter;
        public IDComparer IDComparerTo;

        public TaxCodeExceptionsInvoiceFilterGroup()
        {
        }

        public override IEnumerable<RFTaxCodeExceptionsInvoiceDataModel> SearchEntities()
        {
            return null;
        }
        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Strings go back to empty and everything else to null, which are the values HasFilters
        /// and the predicate builder treat as unset. Assigning the ID bounds through their
        /// properties also rebuilds both comparers.
        /// </summary>
        public override void Reset()
        {
            IDFromFilter = string.Empty;
            IDToFilter = string.Empty;
            AmountFromFilter = null;
            AmountToFilter = null;
            CategoryFilters = null;
            SalePersonFilters = null;
            ReferralSourceFilters = null;
            ShippingMethodFilters = null;
            PromisedDateFromFilter = null;
            PromisedDateToFilter = null;
            ReferenceForCardFromFilter = string.Empty;
            ReferenceForCardToFilter = string.Empty;
            CurrencyFilters = null;
        }

        /// <summary>
        /// Null and empty strings both count as unset, but an empty list is not null, so it counts
        /// as a filter. For example, after Reset this returns false, and setting AmountFromFilter
        /// to 100 makes it true.
        /// </summary>
        public bool HasFilters()
        {
            return !(string.IsNullOrEmpty(IDFromFilter) &&
                     string.IsNullOrEmpty(IDToFilter) &&
                     AmountFromFilter == null && AmountToFilter == null &&
                     CategoryFilters == null && SalePersonFilters == null &&
                     ReferralSourceFilters == null && ShippingMethodFilters == null &&
                     PromisedDateFromFilter == null && PromisedDateToFilter == null &&
                     string.IsNullOrEmpty(ReferenceForCardFromFilter) && string.IsNullOrEmpty(ReferenceForCardToFilter) && CurrencyFilters == null);
        }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string IDFromFilter
        {
            get { return _idFromFilter; }
            set
            {
                _idFromFilter = value;
                // A new comparer is built from the raw string on each assignment, so it matches
                // the bound just stored.
                IDComparerFrom = new IDComparer(_idFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string IDToFilter
        {
            get { return _idToFilter; }
            set
            {
                _idToFilter = value;
                // Reads back through the getter, which at this point returns the value just
                // stored.
                IDComparerTo = new IDComparer(IDToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Group)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public decimal? AmountToFilter { get; set; }

        /// <summary>
        /// Null means no restriction. A non-null list, even an empty one, limits rows to the IDs it
        /// contains, so an empty list matches nothing.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<int> CategoryFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<int> SalePersonFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<int> ReferralSourceFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<int> ShippingMethodFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public DateTime? PromisedDateFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public DateTime? PromisedDateToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string ReferenceForCardFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string ReferenceForCardToFilter { get; set; }

        /// <summary>
        /// Compared with each row's ForeignCurrencyId, with a missing currency treated as 0.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<int> CurrencyFilters { get; set; }
    }
}
