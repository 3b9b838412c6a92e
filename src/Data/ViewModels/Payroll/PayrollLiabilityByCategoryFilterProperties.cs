/*
 * Builds the row predicate for the liability by category report from a category type, an optional
 * set of category ids and an optional paid state. The category type is always applied and defaults
 * to Deductions. HasFilters and ResetFilters cover only the ids and the paid state, so a reset
 * leaves the chosen type in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    [Serializable]
    public class PayrollLiabilityByCategoryFilterProperties : ReportFilterProperties<RFPayrollLiabilityByCategoryDataModel>
    {
        public PayrollLiabilityByCategoryFilterProperties()
        {
            PayrollCategoryType = PayrollCategoryType.Deductions;
        }

        public override bool HasFilters
        {
            get
            {
                if (PayrollCategoryIds != null)
                {
                    return true;
                }
                
                return IsPaidEntry.HasValue;
            }
        }

        public override void ResetFilters()
        {
            PayrollCategoryIds = null;
            IsPaidEntry = null;
        }

        protected override Expression<Func<RFPayrollLiabilityByCategoryDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFPayrollLiabilityByCategoryDataModel, bool>> filter = PredicateBuilder.True<RFPayrollLiabilityByCategoryDataModel>();
            if(PayrollCategoryType == PayrollCategoryType.Superannuation)
            {
                // Superannuation also takes in the SuperannuationDeduction and
                // SuperannuationForArdtaxCalculation categories, while every other type matches
                // only itself.
                filter = filter.And(t => t.PayrollCategory.CategoryTypeId == (int)this.PayrollCategoryType || t.PayrollCategory.CategoryTypeId == (int)PayrollCategoryType.SuperannuationDeduction 
                || t.PayrollCategory.CategoryTypeId == (int)PayrollCategoryType.SuperannuationForArdtaxCalculation);
            }
            else
            {
                filter = filter.And(t => t.PayrollCategory.CategoryTypeId == (int)this.PayrollCategoryType);
            }

            if (PayrollCategoryIds != null)
            {
                // Rows without a category are tested as id 0, so with ids 5 and 7 they drop out. A
                // non-null but empty id list keeps no rows.
                filter = filter.And(t => PayrollCategoryIds.Contains(t.PayrollCategory == null ? 0 : t.PayrollCategory.Id));
            }

            if (IsPaidEntry.HasValue)
            {
                // The lambdas read the properties through this, so the values used are the ones
                // current when the expression is evaluated.
                filter = filter.And(t => IsPaidEntry.HasValue && (t.IsPaid == IsPaidEntry.Value));
            }

            return filter;
        }

        public IEnumerable<int> PayrollCategoryIds { get; set; }

        public PayrollCategoryType PayrollCategoryType { get; set; }

        public bool? IsPaidEntry { get; set; }

    }
}
