/*
 * Holds the categories history report's one filter, a set of category ids, and turns it into a
 * predicate over RFCategoriesHistoryDataModel rows for the base filter class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Categories;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;



namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Categories
{
    [Serializable]
    public class CategoriesHistoryFilterProperties : ReportFilterProperties<RFCategoriesHistoryDataModel>
    {
        public override void ResetFilters()
        {
            // Only CategoryFilter is cleared; the base class's ResetFilters is not called from
            // here.
            CategoryFilter = null;
        }

        #region Static Methods

        protected override Expression<Func<RFCategoriesHistoryDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFCategoriesHistoryDataModel, bool>> categoriesHistoryFilter =
                PredicateBuilder.True<RFCategoriesHistoryDataModel>();

            if (CategoryFilter != null)
            {
                // Starting from the always-true predicate, a non-null CategoryFilter keeps only
                // rows whose CategoryId it contains. For example, {3, 7} keeps ids 3 and 7, and an
                // empty but non-null set keeps no rows. A null filter lets every row pass.
                categoriesHistoryFilter = categoriesHistoryFilter.And(cb =>
                                    CategoryFilter.Contains(cb.CategoryId));
            }
            return categoriesHistoryFilter;
        }

        #endregion

        #region Public Properties

        public override bool HasFilters
        {
            get
            {
                // Any non-null CategoryFilter counts as a filter, even an empty one.
                return base.HasFilters || CategoryFilter != null;
            }
        }

        [ReportFilterProperty(ReportFilterType.Collection)]
        public IEnumerable<int> CategoryFilter { get; set; }

        #endregion
    }
}
