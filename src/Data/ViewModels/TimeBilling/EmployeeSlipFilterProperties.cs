/*
 * Holds the employee slip report's filter settings: activity type, slip status, chosen employee
 * and supplier ids, and a lazily created additional filter group. HasFilters reports whether any
 * setting differs from its default, ResetFilters restores those defaults, and BuildFilters extends
 * the base query expression with clauses for ids, identifier and jobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	/// <summary>
	/// Employee slip filter
	/// </summary>
	[Serializable()]
	public class EmployeeSlipFilterProperties : BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel>, IEmployeeSlipFilterProperties
	{
		#region Constructor

		/// <summary>
		/// Starting both enums at All means a fresh instance reports no filters through HasFilters.
		/// </summary>
		public EmployeeSlipFilterProperties()
		{
			ActivityType =
				Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All;
			SlipStatus =
				Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus.All;
		}

		#endregion

		#region Override Methods

		/// <summary>
		/// Reset all filters
		/// </summary>
		public override void ResetFilters()
		{
			this.ActivityType =
				Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All;
			this.SlipStatus =
				Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus.All;
			// Null counts as no selection in both HasFilters and BuildFilters.
			this.EmployeeSuppliers = null;

			// Going through the property creates the group first if it was never read, so Reset
			// always has an instance to act on.
			this.TimeBillingFilterGroup.Reset();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Activity type
		/// </summary>
		public Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType ActivityType { get; set; }

		/// <summary>
		/// Slip status
		/// </summary>
		public Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus SlipStatus { get; set; }
		/// <summary>
		/// Selected employees and suppliers
		/// </summary>
		[ReportFilterProperty(ReportFilterType.Job)]
		public IEnumerable<int> EmployeeSuppliers { get; set; }

		/// <summary>
		/// Employee slip additional filter group
		/// </summary>
		public TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel> EmployeeFilterGroup { get; private set; }

		/// <summary>
		/// time billing additional filter group
		/// </summary>
		[ReportFilterProperty(ReportFilterType.FilterGroup)]
		public override BaseTimeBillingFilterGroup<RFActivityLogBaseDataModel> TimeBillingFilterGroup
		{
			// Created on first read and kept in EmployeeFilterGroup, so later reads and
			// BuildFilters see the same instance.
			get { return EmployeeFilterGroup ?? (EmployeeFilterGroup = new TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>()); }
		}


		#endregion

		#region Override Methods

		public override bool HasFilters
		{
			get
			{
				// Returns false only when all four settings are at their defaults: no employees or
				// suppliers, no group filters, and All for both enums. Reading
				// TimeBillingFilterGroup here may create the group.
				if (
					(EmployeeSuppliers == null || !EmployeeSuppliers.Any())
					&& TimeBillingFilterGroup.HasFilters == false
					&& ActivityType == Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All
					&& SlipStatus == Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus.All
					)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Build EntityFramework filters
		/// </summary>
		protected override Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters()
		{
			Expression<Func<RFActivityLogBaseDataModel, bool>> filters = base.BuildFilters();
			
			// A null or empty list adds no clause, matching how HasFilters treats it.
			if (EmployeeSuppliers != null && EmployeeSuppliers.Any())
			{
				filters = filters.And(t => EmployeeSuppliers.Contains(t.GroupEmpID));
			}

			// Reads the backing property, not TimeBillingFilterGroup, so if the group was never
			// created no group clauses are added and none is created.
			if (EmployeeFilterGroup != null)
			{
				if (EmployeeFilterGroup.IdentifierFilter != null)
				{
					filters = filters.And(C =>
						TimeBillingHelper.IsMatchIdentifier(EmployeeFilterGroup.IdentifierFilter, C.Identifier));
				}

				if (EmployeeFilterGroup.JobFilters != null)
				{
					// Rows without a job are compared as job 0; with JobFilters {0, 5}, a null
					// JobId and JobId 5 both match, JobId 7 does not.
					filters = filters.And(t => EmployeeFilterGroup.JobFilters.Contains(t.JobId.HasValue ? t.JobId.Value : 0));
				}
			}

			return filters;
		}

		#endregion

	}

}
