/*
 * Filters category summary rows by an optional payroll category type. When no type is set, the
 * filter keeps every row and HasFilters reports false.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    [Serializable]
    public class PayrollCategorySummaryFilterProperties : ReportFilterProperties<RFPayrollCategorySummaryDataModel>
    {
        public override bool HasFilters
        {
            get { return CategoryType != null; }
        }

        /// <summary>
        /// A null value means no category filter is applied.
        /// </summary>
        public PayrollCategoryType? CategoryType { get; set; }

        public override void ResetFilters()
        {
            this.CategoryType = null;
        }

        protected override Expression<Func<RFPayrollCategorySummaryDataModel, bool>> BuildFilters()
        {
            // Starts from a predicate that is always true, so with no category type set, every row
            // passes.
            Expression<Func<RFPayrollCategorySummaryDataModel, bool>> predicate = PredicateBuilder.True<RFPayrollCategorySummaryDataModel>();
            if (CategoryType != null)
            {
                // The lambda captures this, so CategoryType is read when the predicate runs, not
                // when it is built. Example: a type whose underlying value is 3 keeps only rows
                // whose PayrollCategory.CategoryTypeId equals 3.
                predicate = predicate.And(t => t.PayrollCategory.CategoryTypeId == (int)CategoryType);
            }
            return predicate;
        }
    }
}
