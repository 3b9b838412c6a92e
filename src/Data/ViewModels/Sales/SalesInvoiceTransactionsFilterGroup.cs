/*
 * Holds the advanced filter values for the sales invoice transactions report. These are ID, amount
 * and promised-date ranges, customer reference bounds, a memo text and several id lists.
 * SalesInvoiceTransactionsFilterProperties.BuildFilters reads them as plain values. Only the two
 * ID bounds do work on assignment: each rebuilds an IDComparer that BuildFilters uses for the ID
 * range. Reset sets every value back to null, which HasFilters treats as no filter.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System;
    using System.Collections.Generic;

    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.Utilities;

    [Serializable]
    public class SalesInvoiceTransactionsFilterGroup : ReportEnityFilterGroup<RFSalesInvoiceTransactionsDataModel>
    {
        #region Fields

        private string _IDFromFilter;

        /// <summary>
        /// Replaced by the IDFromFilter setter on every assignment, including null. BuildFilters
        /// uses it only while IDFromFilter is non-null.
        /// </summary>
        public IDComparer IDComparerFrom;

        private string _IDToFilter;

        public IDComparer IDComparerTo;

        #endregion

        #region Overriden Methods

        public override IEnumerable<RFSalesInvoiceTransactionsDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Assigning null through the ID setters also replaces both comparers with new
        /// IDComparer(null) instances. After Reset, every value BuildFilters tests is null or
        /// empty, so this group adds no clause to the predicate.
        /// </summary>
        public override void Reset()
        {
            IDFromFilter = null;
            IDToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            PromisedDateFromFilter = null;
            PromisedDateToFilter = null;
            ReferenceForCardFromFilter = null;
            ReferenceForCardToFilter = null;
            Memo = null;
            EmployeeFilters = null;
            CategoryFilters = null;
            ReferralSourceFilters = null;
            ShippingMethodFilters = null;
            CurrencyFilters = null;
        }

        #endregion

        #region [ReportFilterProperty], Serialized

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string IDFromFilter
        {
            get
            {
                return this._IDFromFilter;
            }
            set
            {
                this._IDFromFilter = value;
                // The comparer is built from the text just stored, so the bound and its comparer
                // change together.
                this.IDComparerFrom = new IDComparer(this._IDFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string IDToFilter
        {
            get
            {
                return this._IDToFilter;
            }
            set
            {
                this._IDToFilter = value;
                // Reads back through the property, which returns the field just assigned, so this
                // gives the same result as the From setter.
                this.IDComparerTo = new IDComparer(this.IDToFilter);
            }
        }

        /// <summary>
        /// BuildFilters treats both amount bounds as inclusive: with From 100 and To 250, an
        /// invoice of 250.00 is kept and one of 250.01 is not.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public decimal? AmountFromFilter
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public decimal? AmountToFilter
        {
            get;
            set;
        }

        /// <summary>
        /// The promised-date bounds are compared as full DateTime values, time of day included, and
        /// both are inclusive.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public DateTime? PromisedDateFromFilter
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public DateTime? PromisedDateToFilter
        {
            get;
            set;
        }

        /// <summary>
        /// BuildFilters upper-cases both this bound and each row's CustomerPONo before comparing,
        /// so case does not matter. An empty string counts as unset there.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string ReferenceForCardFromFilter
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string ReferenceForCardToFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Matched with IndexOf as a substring of the row's Memo, so the case of the text must
        /// match.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string Memo
        {
            get;
            set;
        }

        /// <summary>
        /// Null means no filter. An empty list keeps no rows, since Contains is false for every id.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> EmployeeFilters
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> CategoryFilters
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> ReferralSourceFilters
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> ShippingMethodFilters
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> CurrencyFilters
        {
            get;
            set;
        }

        #endregion
    }
}
