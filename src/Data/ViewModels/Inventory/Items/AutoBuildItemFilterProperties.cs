/*
 * Holds the auto build item report's filter values and turns them into one predicate over
 * RFAutoBuildItemDataModel rows. BuildFilters starts from PredicateBuilder.True. It adds a clause
 * for the list of built item ids when that list is set, plus one equality clause for each
 * non-empty custom-list description in ItemFilterGroup. HasFilters checks the same values, and
 * ResetFilters clears them, setting the id list to null and resetting the group's descriptions to
 * empty and its indexes to -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.Items
{
    /// <summary>
    /// Filter object. This decide's how auto build items are being filtered.
    /// </summary>
    [Serializable]
    public class AutoBuildItemFilterProperties : ReportFilterProperties<RFAutoBuildItemDataModel>
    {
        #region Constructors
        public AutoBuildItemFilterProperties()
            : base()
        {
            // The group is created here and has a private setter, so it exists for HasFilters and
            // for the additional filters window from construction on.
            this.ItemFilterGroup = new ItemFilterGroup();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Resets to original filters.
        /// </summary>
        public override void ResetFilters()
        {
            this.AutoBuildItemFilters = null;
            this.ItemFilterGroup.Reset();
        }
        /// <summary>
        /// Builds the filters.
        /// </summary>
        /// <returns></returns>
        protected override Expression<Func<RFAutoBuildItemDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFAutoBuildItemDataModel, bool>> predicate = PredicateBuilder.True<RFAutoBuildItemDataModel>();
            // Null means no id filter. A non-null empty list keeps no rows, because Contains is
            // false for every id. With ids {4, 9}, a row with BuiltItemId 9 passes and a row with
            // 5 is dropped.
            if (this.AutoBuildItemFilters != null)
                predicate = predicate.And(a => this.AutoBuildItemFilters.Contains(a.BuiltItemId));

            if (this.ItemFilterGroup != null)
            { // Make use of the inbuiltitem filter.
                // A null or empty description adds no clause. Otherwise a row passes only if its
                // BuiltCustomList1 equals the description exactly. The lambdas capture this, so
                // each description is read when the predicate runs, not when it is built.
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc1))
                {
                    predicate = predicate.And(t => t.BuiltCustomList1 == this.ItemFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc2))
                {
                    predicate = predicate.And(t => t.BuiltCustomList2 == this.ItemFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc3))
                {
                    predicate = predicate.And(t => t.BuiltCustomList3 == this.ItemFilterGroup.CustomListDesc3);
                }
            }
            return predicate;
        }
        #endregion

        #region Mandatory filters for this report.
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> AutoBuildItemFilters { get; set; }

        #endregion
        #region Entity Group Filters

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public ItemFilterGroup ItemFilterGroup { get; private set; }

        #endregion
        public override bool HasFilters
        {
            get
            {
                // Matches the checks in BuildFilters, so a non-null id list counts as a filter
                // even when it is empty.
                return this.AutoBuildItemFilters != null ||
                       HasContent(this.ItemFilterGroup.CustomListDesc1) ||
                       HasContent(this.ItemFilterGroup.CustomListDesc2) ||
                       HasContent(this.ItemFilterGroup.CustomListDesc3);
            }
        }

        private static bool HasContent(string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
