/*
 * Filters pay-verification rows by employee. BuildFilters starts from a predicate that is always
 * true and, when Employees is set, requires the row's EmployeeDetails.Id to be in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive
{
	[Serializable]
	public class PayVerificationFilterProperties : ReportFilterProperties<RFPayVerificationDataModel>
	{
		[ReportFilterProperty(ReportFilterType.None, "Employees")]
		public IEnumerable<int> Employees { get; set; }

		public override void ResetFilters()
		{
			// Null means no employee restriction. An empty list instead matches no rows.
			Employees = null;
		}

		protected override Expression<Func<RFPayVerificationDataModel, bool>> BuildFilters()
		{
			Expression<Func<RFPayVerificationDataModel, bool>> filters = PredicateBuilder.True<RFPayVerificationDataModel>();

			if (Employees != null)
			{
				// The lambda reads Employees when the predicate is evaluated, not when it is
				// built.
				filters = filters.And(t => Employees.Contains(t.EmployeeDetails.Id));
			}

			return filters;
		}
	}
}
