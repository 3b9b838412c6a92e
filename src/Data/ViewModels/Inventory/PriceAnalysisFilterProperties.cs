/*
 * Filter settings for the price analysis report. They compile into a LINQ predicate over price
 * analysis models and report whether any setting differs from its default. Item ids are stored on
 * the base class's FilterProperties object. The item filter group wraps that object's
 * ItemFilterGroup, so custom-list values written through this class end up in the same place. The
 * default state is zero prices excluded, no item id restriction, both tax options inclusive and
 * empty custom lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class PriceAnalysisFilterProperties : ReportFilterProperties<RFPriceAnalysisDataModel, RfPriceAnalysisFilterProperties>, IPriceAnalysisFilterProperties
    {
        private readonly PriceAnalysisFilterGroup _priceAnalysisFilterGroup;

        public PriceAnalysisFilterProperties()
        {
            IncludeZeroPrice = false;
            ItemsFilters = null;

            // The group is built after FilterProperties is available, and it wraps
            // FilterProperties.ItemFilterGroup instead of creating its own.
            _priceAnalysisFilterGroup = new PriceAnalysisFilterGroup(FilterProperties.ItemFilterGroup);
        }

        public override void ResetFilters()
        {
            // Resetting the group restores its tax options and clears the shared custom lists. The
            // zero-price flag and item ids are handled here.
            ItemFilterGroup.Reset();
            IncludeZeroPrice = false;
            ItemsFilters = null;
        }

        protected override Expression<Func<RFPriceAnalysisDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate and ANDs on one clause per active setting.
            Expression<Func<RFPriceAnalysisDataModel, bool>> exp = PredicateBuilder.True<RFPriceAnalysisDataModel>( );
            if (ItemsFilters != null)
            {
                // A null list leaves items unrestricted. A non-null empty list matches no rows,
                // because Contains is then always false.
                exp = PredicateBuilder.And(exp, a => ItemsFilters.Contains(a.Id));
            }

            if (!IncludeZeroPrice)
            {
                // The tax option is read once, when the expression is built. Changing it later has
                // no effect until BuildFilters runs again.
                var taxInclusive = (ItemFilterGroup.CurrentPriceTax == PriceCurrentPriceTax.TaxInclusive);
                exp = PredicateBuilder.And(exp, a => ((taxInclusive ? a.CurrentPriceTaxInclusive : a.CurrentPriceTaxExclusive) != 0.0m));
            }
            return exp;
        }

        public override bool HasFilters
        {
            get
            {
                // Each term compares a setting with the default that ResetFilters restores, so a
                // freshly reset object reports false here unless the base reports filters.
                return base.HasFilters || IncludeZeroPrice
                    || (ItemsFilters != null)
                    || (ItemFilterGroup.CostBasisTax != PriceCostBasisTax.TaxInclusive)
                    || (ItemFilterGroup.CurrentPriceTax != PriceCurrentPriceTax.TaxInclusive)
                    || (!String.IsNullOrEmpty( ItemFilterGroup.CustomListDesc1 ))
                    || (!String.IsNullOrEmpty( ItemFilterGroup.CustomListDesc2 ))
                    || (!String.IsNullOrEmpty( ItemFilterGroup.CustomListDesc3 ))
                    ;
            }
        }

        [ReportFilterProperty(ReportFilterType.Other)]
        public IEnumerable<int> ItemsFilters
        {
            // Stored on FilterProperties.ItemIds, so the data query sees the same list.
            get { return FilterProperties.ItemIds; }
            set { FilterProperties.ItemIds = value; }
        }

        [ReportFilterProperty(ReportFilterType.Other )]
        public bool IncludeZeroPrice
        {
            get; set;
        }

        [ReportFilterProperty(ReportFilterType.EntityFilter)]
        public PriceAnalysisFilterGroup ItemFilterGroup
        {
            get { return _priceAnalysisFilterGroup; }
        }
   }
}
