/*
 * Filter group for price analysis that combines two tax options kept on this object with three
 * custom-list descriptions. The descriptions are passed straight through to a wrapped item filter
 * group. Reset restores both tax options to tax-inclusive and clears the custom lists. The entity
 * search methods return null.
 */
using System;
using System.Collections.Generic;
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
    public class PriceAnalysisFilterGroup : ReportEnityFilterGroup<RFPriceAnalysisDataModel>
    {
        /// <summary>
        /// Read-only, so this group keeps forwarding to the same item filter group for its whole
        /// life.
        /// </summary>
        private readonly RfPriceListFilterItemFilterGroup _itemFilterGroup;

        /// <summary>
        /// The parameterless constructor wraps a new item filter group of its own.
        /// </summary>
        public PriceAnalysisFilterGroup() : this(new RfPriceListFilterItemFilterGroup())
        {
        }

        public PriceAnalysisFilterGroup(RfPriceListFilterItemFilterGroup itemFilterGroup)
        {
            _itemFilterGroup = itemFilterGroup;
        }

        /// <summary>
        /// The custom-list writes land on the wrapped item group, so anything sharing that group
        /// sees the cleared values.
        /// </summary>
        public override void Reset()
        {
            CostBasisTax = PriceCostBasisTax.TaxInclusive;
            CurrentPriceTax = PriceCurrentPriceTax.TaxInclusive;
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        /// <summary>
        /// Returns null rather than an empty sequence.
        /// </summary>
        public override IEnumerable<RFPriceAnalysisDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        [ReportFilterProperty(ReportFilterType.EntityFilter)]
        public PriceCostBasisTax CostBasisTax { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityFilter)]
        public PriceCurrentPriceTax CurrentPriceTax { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityFilter)]
        public string CustomListDesc1
        {
            get { return _itemFilterGroup.CustomListDesc1; }
            set {_itemFilterGroup.CustomListDesc1 = value;}
        }

        [ReportFilterProperty(ReportFilterType.EntityFilter)]
        public string CustomListDesc2
        {
            get { return _itemFilterGroup.CustomListDesc2; }
            set { _itemFilterGroup.CustomListDesc2 = value; }
        }

        [ReportFilterProperty(ReportFilterType.EntityFilter)]
        public string CustomListDesc3
        {
            get { return _itemFilterGroup.CustomListDesc3; }
            set { _itemFilterGroup.CustomListDesc3 = value; }
        }

        /// <summary>
        /// Reflects only the current-price tax option; CostBasisTax plays no part in it.
        /// </summary>
        public bool IsTaxInclusive 
        {
            get { return CurrentPriceTax == PriceCurrentPriceTax.TaxInclusive; }
        }
    }
}
