/*
 * Holds the payroll timesheet report's filter state and turns it into one predicate over
 * RFPayrollTimesheetDataModel rows. BuildFilters starts from an always-true expression. It ANDs
 * one clause for the employee id list and one for each non-empty field of the lazily created
 * EmployeeActivityFilterGroup. ResetFilters clears both sources. HasFilters looks only at the
 * group's four fields, not at the employee list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	[Serializable]
	public class PayrollTimesheetFilterProperties : ReportFilterProperties<RFPayrollTimesheetDataModel>
	{
		#region Private fields

		private EmployeeActivityFilterGroup _employeeActivityFilterGroup;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a list of employees to be filtered on.
		/// </summary>
		[ReportFilterProperty(ReportFilterType.Transformation, "Employees")]
		public IEnumerable<int> Employees { get; set; }

		/// <summary>
		/// Gets the employee activity filter.
		/// </summary>
		[ReportFilterProperty(ReportFilterType.General)]
		public EmployeeActivityFilterGroup EmployeeActivityFilterGroup
		{
			// Created on first read and never replaced, so callers share one instance and it is
			// never null; the null check in BuildFilters therefore always passes.
			get { return _employeeActivityFilterGroup ?? (_employeeActivityFilterGroup = new EmployeeActivityFilterGroup()); }
		}

		#endregion
		#region Public Methods

		public override void ResetFilters()
		{
			// Null, not empty, means no employee restriction, because an empty list would make the
			// Contains clause match no rows.
			Employees = null;
			EmployeeActivityFilterGroup.Reset();
		}

		/// <summary>
		/// Builds the filter based on all the conditions contained in the report filter properties as a chained conjunctive statement.
		/// </summary>
		/// <returns></returns>
		protected override Expression<Func<RFPayrollTimesheetDataModel, bool>> BuildFilters()
		{
			Expression<Func<RFPayrollTimesheetDataModel, bool>> filterExpression = PredicateBuilder.True<RFPayrollTimesheetDataModel>();
			if (Employees != null)
			{
				// Employees is reached through this object inside the expression, so the list it
				// holds when the expression is evaluated is the one used.
				filterExpression = filterExpression.And(t => (Employees.Contains(t.EmpDtls.Id)));
			}

			if (EmployeeActivityFilterGroup != null)
			{
				if (!string.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc1))
				{
					filterExpression = filterExpression.And(t => t.CustomList1 == EmployeeActivityFilterGroup.CustomListDesc1);
				}

				if (!string.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc2))
				{
					filterExpression = filterExpression.And(t => t.CustomList2 == EmployeeActivityFilterGroup.CustomListDesc2);
				}

				if (!string.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc3))
				{
					filterExpression = filterExpression.And(t => t.CustomList3 == EmployeeActivityFilterGroup.CustomListDesc3);
				}

				if (!string.IsNullOrEmpty(EmployeeActivityFilterGroup.Identifier))
				{
					// This is a character-set match, not a substring match: every character of the
					// filter must appear somewhere in the row's Identifier, in any order. For
					// example, filter "AB" matches "BXA" but not "AXC". Rows with a null or empty
					// Identifier are excluded.
					filterExpression = filterExpression.And(t => !string.IsNullOrEmpty(t.Identifier) && EmployeeActivityFilterGroup.Identifier.All(c => t.Identifier.Contains(c)));
				}
			}

			return filterExpression;
		}

		public override bool HasFilters
		{
			get
			{
				// True when any of the four group strings is non-empty, the same four conditions
				// under which BuildFilters adds a group clause.
				return (EmployeeActivityFilterGroup != null &&
					(!string.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc1) ||
					!string.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc2) ||
					!string.IsNullOrEmpty(EmployeeActivityFilterGroup.CustomListDesc3) ||
					!string.IsNullOrEmpty(EmployeeActivityFilterGroup.Identifier)));
			}
		}
		 

		#endregion
	}
}
