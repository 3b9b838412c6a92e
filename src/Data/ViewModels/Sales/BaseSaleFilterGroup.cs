/*
 * Serves as the filter group for sale reports, exposing each sale filter as a public property that
 * reads and writes one RfItemSaleFilterGroup held in a field. Because every property forwards to
 * that single object, Reset or the FilterProperties setter swaps all filter values at once. Each
 * public filter carries the ApplyButton filter attribute. HasFilters reports whether any of the
 * values it checks is set. The search overrides return null instead of results.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public abstract class BaseSaleFilterGroup<DM> : ReportEnityFilterGroup<DM>
        where DM : class, IRFSalesBaseDataModel
    {
        /// <summary>
        /// Created with the instance, so the forwarding getters have an object to read unless
        /// FilterProperties is later set to null.
        /// </summary>
        private RfItemSaleFilterGroup _filterProperties = new RfItemSaleFilterGroup();

        protected RfItemSaleFilterGroup FilterProperties
        {
            get => _filterProperties;
            set => _filterProperties = value;
        }
        #region ISalesFilterProperties Members
        /// <summary>
        /// Both search overrides return null, not an empty sequence, so callers must handle null.
        /// </summary>
        public override IEnumerable<DM> SearchEntities() => null;

        public override IEnumerable<int> SearchEntityIds() => null;

        /// <summary>
        /// Reset replaces the object instead of clearing its fields. A reference to the old object
        /// obtained earlier keeps the old values.
        /// </summary>
        public override void Reset() => _filterProperties = new RfItemSaleFilterGroup();

        public virtual bool HasFilters
        {
            get
            {
                // A collection counts as set whenever it is non-null, even when empty; strings use
                // IsNullOrEmpty, so "" counts as unset. For example, an empty CategoryFilters list
                // with everything else unset still yields true.
                if (CategoryFilters == null
                    && ShippingMethodFilters == null
                    && ReferralSourceFilters == null
                    && string.IsNullOrEmpty(IDFromFilter)
                    && string.IsNullOrEmpty(IDToFilter)
                    && AmountFromFilter == null
                    && AmountToFilter == null
                    && PromisedDateFromFilter == null
                    && PromisedDateToFilter == null
                    && string.IsNullOrEmpty(ReferenceForCardFromFilter)
                    && string.IsNullOrEmpty(ReferenceForCardToFilter)
                    && string.IsNullOrEmpty(IdentifierFilter))
                    return false;
                return true;
            }
        }

        #region Filtering properties
        /// <summary>
        /// Each filter property stores its value on whatever object FilterProperties holds at the
        /// moment of the call.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public string IDFromFilter
        {
            get => FilterProperties.IDFromFilter;
            set => FilterProperties.IDFromFilter = value;
        }

        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public string IDToFilter
        {
            get => FilterProperties.IDToFilter;
            set => FilterProperties.IDToFilter = value;
        }

        /// <summary>
        /// A null amount bound means no bound, and HasFilters treats it as unset.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public decimal? AmountFromFilter
        {
            get => FilterProperties.AmountFromFilter;
            set => FilterProperties.AmountFromFilter = value;
        }

        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public decimal? AmountToFilter
        {
            get => FilterProperties.AmountToFilter;
            set => FilterProperties.AmountToFilter = value;
        }

        /// <summary>
        /// Category, referral source and shipping method filters hold integer ids. Null means no
        /// selection.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public IEnumerable<int> CategoryFilters
        {
            get => FilterProperties.CategoryFilters;
            set => FilterProperties.CategoryFilters = value;
        }

        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public IEnumerable<int> ReferralSourceFilters
        {
            get => FilterProperties.ReferralSourceFilters;
            set => FilterProperties.ReferralSourceFilters = value;
        }


        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public IEnumerable<int> ShippingMethodFilters
        {
            get => FilterProperties.ShippingMethodFilters;
            set => FilterProperties.ShippingMethodFilters = value;
        }

        /// <summary>
        /// The promised-date bounds are nullable. Null leaves that side of the range open.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public DateTime? PromisedDateFromFilter
        {
            get => FilterProperties.PromisedDateFromFilter;
            set => FilterProperties.PromisedDateFromFilter = value;
        }

        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public DateTime? PromisedDateToFilter
        {
            get => FilterProperties.PromisedDateToFilter;
            set => FilterProperties.PromisedDateToFilter = value;
        }

        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public string ReferenceForCardFromFilter
        {
            get => FilterProperties.ReferenceForCardFromFilter;
            set => FilterProperties.ReferenceForCardFromFilter = value;
        }

        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public string ReferenceForCardToFilter
        {
            get => FilterProperties.ReferenceForCardToFilter;
            set => FilterProperties.ReferenceForCardToFilter = value;
        }

        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public string IdentifierFilter
        {
            get => FilterProperties.IdentifierFilter;
            set => FilterProperties.IdentifierFilter = value;
        }

        /// <summary>
        /// Currencies are held as strings, unlike the integer ids of the other selection filters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ApplyButton)]
        public IEnumerable<string> CurrencyFilters
        {
            get => FilterProperties.CurrencyFilters;
            set => FilterProperties.CurrencyFilters = value;
        }
        #endregion
        #endregion
    }
}
