/*
 * Holds the unprocessed timesheet report's filter state and builds one predicate over
 * RFPayrollTimesheetUnprocessedDataModel rows. The constructor calls ResetFilters, so a new
 * instance starts with no employee list, frequency None, status Both and an empty custom list
 * group. BuildFilters starts from an always-true expression and ANDs one clause per active
 * setting. HasFilters reports whether the employee list has any ids or any other setting differs
 * from its reset value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	[Serializable]
	public class UnprocessedTimesheetFilterProperties : ReportFilterProperties<RFPayrollTimesheetUnprocessedDataModel>
	{
		#region Private fields

		private EmployeeActivityFilterGroup _employeeActivityFilterGroup;

		#endregion

		#region Constructors

		public UnprocessedTimesheetFilterProperties()
		{
			// Running ResetFilters here also forces CustomListFilterGroup to be created through
			// its getter.
			ResetFilters();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Resets all filters to their default empty value
		/// </summary>
		public override void ResetFilters()
		{
			// Null means no employee restriction, and None with Both means no frequency or status
			// restriction.
			EmployeesFilter = null;
			FrequencyType = PayFrequency.None;
			Status = ProcessedStatus.Both;

			CustomListFilterGroup.Reset();
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Builds the filter based on all the conditions contained in the report filter properties as a chained conjunctive statement.
		/// </summary>
		/// <returns></returns>
		protected override Expression<Func<RFPayrollTimesheetUnprocessedDataModel, bool>> BuildFilters()
		{
			Expression<Func<RFPayrollTimesheetUnprocessedDataModel, bool>> filterExpression = PredicateBuilder.True<RFPayrollTimesheetUnprocessedDataModel>();

			// Employees
			if (EmployeesFilter != null)
			{
				filterExpression = filterExpression.And(t => (EmployeesFilter.Contains(t.Employee.Id)));
			}

			// Payroll frequency
			if (FrequencyType != PayFrequency.None && FrequencyType != PayFrequency.All)
			{
				// Frequency values None and All both skip this clause; otherwise the row's and the
				// filter's frequencies are compared by their int values.
				filterExpression = filterExpression.And(t => ((int)t.PayFrequency == (int)FrequencyType));
			}

			// Processed Status
			if (Status != ProcessedStatus.Both)
			{
				// The local is computed before the lambda, so the expression holds a fixed bool.
				// Processed keeps rows with IsSelected true, and any other non-Both status keeps
				// rows with IsSelected false.
				bool isSelected = Status == ProcessedStatus.Processed;
				filterExpression = filterExpression.And(t => (t.IsSelected == isSelected));
			}

			// Custom List
			if (CustomListFilterGroup != null)
			{
				if (!string.IsNullOrEmpty(CustomListFilterGroup.Identifier))
				{
					// Every character of the filter must occur somewhere in the employee's
					// Identifier, in any order. For example, "AB" matches "B-A" but not "A-C".
					// Employees with a null or empty identifier are excluded.
					filterExpression = filterExpression.And(t => !string.IsNullOrEmpty(t.Employee.Identifier) && CustomListFilterGroup.Identifier.All(c => t.Employee.Identifier.Contains(c)));
				}
				if (!string.IsNullOrEmpty(CustomListFilterGroup.CustomListDesc1))
				{
					filterExpression = filterExpression.And(t => t.Employee.CustomListValue1 == CustomListFilterGroup.CustomListDesc1);
				}
				if (!string.IsNullOrEmpty(CustomListFilterGroup.CustomListDesc2))
				{
					filterExpression = filterExpression.And(t => t.Employee.CustomListValue2 == CustomListFilterGroup.CustomListDesc2);
				}
				if (!string.IsNullOrEmpty(CustomListFilterGroup.CustomListDesc3))
				{
					filterExpression = filterExpression.And(t => t.Employee.CustomListValue3 == CustomListFilterGroup.CustomListDesc3);
				}
			}

			return filterExpression;
		}

		/// <summary>
		/// Indicates whether or not the filter has any filters applied.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has filters; otherwise, <c>false</c>.
		/// </value>
		public override bool HasFilters
		{
			get
			{
				// True when the employee list holds at least one id, frequency is not None, status
				// is not Both, or the group reports filters of its own.
				return (!(EmployeesFilter == null || !EmployeesFilter.Any()) ||
					(FrequencyType != PayFrequency.None
						|| Status != ProcessedStatus.Both
						|| CustomListFilterGroup.HasFilters));
			}
		}

		#endregion

		#region Properties

		[ReportFilterProperty(ReportFilterType.Transformation)]
		public PayFrequency FrequencyType { get; set; }

		[ReportFilterProperty(ReportFilterType.Transformation)]
		public ProcessedStatus Status { get; set; }

		[ReportFilterProperty(ReportFilterType.Transformation)]
		public IEnumerable<int> EmployeesFilter { get; set; }

		[ReportFilterProperty(ReportFilterType.General)]
		public EmployeeActivityFilterGroup CustomListFilterGroup
		{
			get
			{
				// Created on first read and never replaced, so it is never null and every caller
				// shares one group.
				return _employeeActivityFilterGroup ?? (_employeeActivityFilterGroup = new EmployeeActivityFilterGroup());
			}
		}

		#endregion
	}
}
