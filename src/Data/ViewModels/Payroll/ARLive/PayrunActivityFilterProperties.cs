/*
 * Filters payrun activity rows by payroll category type. HasFilters is true only while
 * CategoryType holds a value. BuildFilters adds the type condition only in that case.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive
{
	[Serializable]
	public class PayrunActivityFilterProperties : ReportFilterProperties<RFPayrunActivityDataModel>
	{
		public override bool HasFilters => CategoryType.HasValue;

		public PayrollCategoryType? CategoryType { get; set; }

		public override void ResetFilters()
		{
			CategoryType = null;
		}

		protected override Expression<Func<RFPayrunActivityDataModel, bool>> BuildFilters()
		{
			Expression<Func<RFPayrunActivityDataModel, bool>> predicate = PredicateBuilder.True<RFPayrunActivityDataModel>();
			
			if (CategoryType != null)
			{
				// The enum is compared by its integer value against the category's CategoryTypeId.
				// CategoryType is read when the predicate runs.
				predicate = predicate.And(t => t.PayrollCategory.CategoryTypeId == (int)CategoryType);
			}

			return predicate;
		}
	}
}
