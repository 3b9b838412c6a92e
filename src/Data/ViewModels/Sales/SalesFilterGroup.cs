/*
 * Serializable set of sale register filter values. It holds ID, amount, promised date and card
 * reference ranges, id lists for sales persons, categories, referral sources, shipping methods and
 * currencies, and a memo. Reset returns each of these to its unset state. Both search overrides
 * return null, so this group provides no entity or id search of its own.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class SalesFilterGroup : ReportEnityFilterGroup<RFSalesRegisterDetailDataModel>
    {
        public override IEnumerable<RFSalesRegisterDetailDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// String filters reset to empty strings, and all nullable and list filters to null.
        /// </summary>
        public override void Reset()
        {
            IDFromFilter = string.Empty;
            IDToFilter = string.Empty;
            AmountFromFilter = null;
            AmountToFilter = null;
            SalesPersonFilters = null;
            CategoryFilters = null;
            ReferralSourceFilters = null;
            ShippingMethodFilters = null;

            PromisedDateFromFilter = null;
            PromisedDateToFilter = null;
            ReferenceForCardFromFilter = string.Empty;
            ReferenceForCardToFilter = string.Empty;
            Memo = string.Empty;
            CurrencyFilters = null;
        }

        /// <summary>
        /// Lower and upper bounds of an ID range, kept as strings.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public string IDFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public string IDToFilter { get; set; }

        /// <summary>
        /// Amount range bounds, null when unset.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public decimal? AmountToFilter { get; set; }

        /// <summary>
        /// Id lists for the selected sales persons, categories, referral sources and shipping
        /// methods; null after Reset.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public IEnumerable<int> SalesPersonFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public IEnumerable<int> CategoryFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public IEnumerable<int> ReferralSourceFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public IEnumerable<int> ShippingMethodFilters { get; set; }

        /// <summary>
        /// Promised date range bounds, null when unset.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public DateTime? PromisedDateFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public DateTime? PromisedDateToFilter { get; set; }

        /// <summary>
        /// Card reference range bounds as strings, emptied by Reset.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public string ReferenceForCardFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public string ReferenceForCardToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public string Memo { get; set; }

        /// <summary>
        /// Currency id list, null after Reset.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public IEnumerable<int> CurrencyFilters { get; set; }
    }
}
