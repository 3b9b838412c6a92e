/*
 * Holds the filter window options of the categories profit and loss report. The data view model
 * passes them to the data load as report parameters, so BuildFilters adds no row conditions of its
 * own. HasFilters reports whether any option differs from the defaults set by ResetFilters.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using Entities = VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;

    using Base;

    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;

    [Serializable]
    public class CategoriesProfitAndLossFilterProperties : ReportFilterProperties<Entities.RFCategoriesProfitAndLossDataModel>
    {
        public CategoriesProfitAndLossFilterProperties()
        {
            // Applies the defaults at construction, so HasFilters is false for a new instance.
            this.ResetFilters();
        }

        public override void ResetFilters()
        {
            this.DisplayTransaction = Period13Options.Include;
            this.CategoriesFilters = null;
            this.IsConsolidated = false;
        }

        public override Boolean HasFilters
        {
            get
            {
                // Any non-null category list counts, even an empty one; Exclude or consolidation
                // alone also make this true.
                return this.DisplayTransaction != Period13Options.Include || this.CategoriesFilters != null || this.IsConsolidated;
            }
        }

        protected override Expression<Func<Entities.RFCategoriesProfitAndLossDataModel, bool>> BuildFilters()
        {
            // Always true, so rows loaded with these options pass unchanged.
            Expression<Func<Entities.RFCategoriesProfitAndLossDataModel, bool>> predicate = PredicateBuilder.True<Entities.RFCategoriesProfitAndLossDataModel>();

            // No need to apply the 13 Transactions filter here because this is passed in as a parameter.

            return predicate;
        }

        #region ReportFilterProperties Implementation

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public Period13Options DisplayTransaction { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public bool IsConsolidated { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public IEnumerable<int> CategoriesFilters { get; set; }

        #endregion
    }
}
