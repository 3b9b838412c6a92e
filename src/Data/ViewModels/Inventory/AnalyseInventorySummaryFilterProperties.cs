/*
 * Wraps the request filter object RfAnalyseInventorySummaryFilterProperties for the inventory
 * summary report. Item ids, the zero-quantity flag and the custom-list values are all stored in
 * that object, which the data view model hands to the data factory. BuildFilters returns an
 * always-true predicate, so filtering rests on the request object. HasFilters combines the base
 * state with these values, and ResetFilters restores the defaults set by the constructor.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Item;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class AnalyseInventorySummaryFilterProperties : ReportFilterProperties<RFAnalyseInventorySummaryDataModel, RfAnalyseInventorySummaryFilterProperties>
    {
        private AnalyseInventorySummaryFilterGroup _filterGroup;

        public AnalyseInventorySummaryFilterProperties()
        {
            // The product code is stamped onto the request once at construction; ResetFilters does
            // not change it.
            FilterProperties.Product = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode;
            

            IncludeZeroQuantities = false;
            // Null means no item selection. HasFilters counts any non-null list as a filter, even
            // an empty one.
            SelectedItemIds = null;
        }

        public override void ResetFilters()
        {
            ItemFilterGroup.Reset();
            IncludeZeroQuantities = false;
            SelectedItemIds = null;
        }

        protected override Expression<Func<RFAnalyseInventorySummaryDataModel, bool>> BuildFilters()
        {
            return PredicateBuilder.True<RFAnalyseInventorySummaryDataModel>();
        }

        public override bool HasFilters
        {
            get
            {
                // An empty custom-list string counts as unset. E.g. if only CustomListDesc2 holds
                // a non-empty value and the other values are at their defaults, the result is
                // true.
                return base.HasFilters 
                        || IncludeZeroQuantities 
                        || SelectedItemIds != null
                        || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)
                        || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)
                        || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3)
                        ;
            }
        }

        #region Data filters

        [ReportFilterProperty(ReportFilterType.Response)]
        public IEnumerable<int> SelectedItemIds
        {
            get { return FilterProperties.SelectedItemIds; }
            set { FilterProperties.SelectedItemIds = value; }
        }

        [ReportFilterProperty(ReportFilterType.Response)]
        public bool IncludeZeroQuantities
        {
            get { return FilterProperties.IncludeZeroQuantities; }
            set { FilterProperties.IncludeZeroQuantities = value; }
        }

        [ReportFilterProperty(ReportFilterType.Request)]
        public AnalyseInventorySummaryFilterGroup ItemFilterGroup
        {
            // Created once, it wraps the request's own RfItemFilterGroup, so CustomListDesc values
            // set through it are written straight into the request.
            get { return _filterGroup ?? (_filterGroup = new AnalyseInventorySummaryFilterGroup(FilterProperties.ItemFilterGroup)); }
        }

        #endregion
    }
}
