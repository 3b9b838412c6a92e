/*
 * Serializable group of additional-filter values for the purchase register detail report, such as
 * ID, amount, promised date and supplier invoice ranges, along with category, shipping method and
 * currency ID sets, a memo and an identifier. Each value property is tagged as an additional
 * filter. Reset returns them to their cleared state. Neither search override produces entities or
 * IDs, because both return null.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Server.Purchases.Report;
using VALNEVIK.Huxley.RF.Server.Purchases.Report.Entities;
using VALNEVIK.Huxley.RF.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Marked serializable, so the values held in these properties are carried along when a group
    /// instance is serialized.
    /// </summary>
    [Serializable()]
    public class PurchasesFilterGroup : ReportEnityFilterGroup<RFPurchaseRegisterDetailDataModel>
    {
        #region ReportEnityFilterGroup override

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public string IDFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public string IDToFilter { get; set; }

        /// <summary>
        /// Returns null rather than a sequence, so callers get no entities from this group.
        /// </summary>
        public override IEnumerable<RFPurchaseRegisterDetailDataModel> SearchEntities()
        {
            return null;
        }

        /// <summary>
        /// Also returns null, the same as SearchEntities.
        /// </summary>
        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Amount bounds are nullable, so a missing bound is null rather than zero.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public decimal? AmountToFilter { get; set; }

        /// <summary>
        /// Category IDs chosen in the selection window, and null once Reset has run.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public IEnumerable<int> CategoryFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public IEnumerable<int> ShippingMethodFilters { get; set; }

        /// <summary>
        /// Nullable promised-date bounds, both set to null by Reset.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public DateTime? PromisedDateFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public DateTime? PromisedDateToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public string SupplierInvoiceNoFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public string SupplierInvoiceNoToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public string Memo { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public string Identifier { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        /// <summary>
        /// Text filters are reset to string.Empty and nullable or collection filters to null. After
        /// a reset, string properties are therefore never null, while amounts, dates and ID sets
        /// are.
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
            SupplierInvoiceNoFromFilter = string.Empty;
            SupplierInvoiceNoToFilter = string.Empty;
            Memo = string.Empty;
            Identifier = string.Empty;
            CurrencyFilters = null;
        }
    }
}
