/*
 * Holds the activity log report's filter choices and turns them into one predicate over activity
 * log rows. Employee, activity type and activity status are primary filters kept on this object.
 * The job and identifier filters live in a group that is created the first time
 * TimeBillingFilterGroup is read. BuildFilters starts from the base predicate and ANDs a clause
 * for each active choice, while HasFilters and ResetFilters cover the same choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.RF.API.Reports.Data;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling {
	[Serializable]
	public class ActivityLogFilterProperties : BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel>, IActivityLogFilterProperties {
		#region Private Fields

		/// <summary>
		/// Stays null until TimeBillingFilterGroup is first read. BuildFilters tests this field
		/// rather than the property, so filtering never creates the group.
		/// </summary>
		public TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel> _activityLogFilterGroup;

		#endregion
		#region Constructor

		public ActivityLogFilterProperties(){
			ActivityType = ActivityType.All;
			ActivityStatus = ActivityStatus.All;
		}

		#endregion
		#region VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Filters.ReportFilterProperties

		public override void ResetFilters() {
			EmployeeSuppliersFilters = null;
			ActivityType = ActivityType.All;
			ActivityStatus = ActivityStatus.All;

			TimeBillingFilterGroup.Reset();
		}

		#endregion
		#region IActivityLogFilterProperties Members

		[ReportFilterProperty(ReportFilterType.Primary)]
		public IEnumerable<int> EmployeeSuppliersFilters {
			get;
			set;
		}
		[ReportFilterProperty(ReportFilterType.Primary)]
		public ActivityType ActivityType {
			get;
			set;
		}
		[ReportFilterProperty(ReportFilterType.Primary)]
		public ActivityStatus ActivityStatus {
			get;
			set;
		}


		[ReportFilterProperty(ReportFilterType.Additional)]
		public override BaseTimeBillingFilterGroup<RFActivityLogBaseDataModel> TimeBillingFilterGroup {
			get {
				// Created once and kept, so ResetFilters, which reads this property, builds the
				// group if it does not yet exist.
				return _activityLogFilterGroup ?? (_activityLogFilterGroup = new TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>());
			}
		}

		#endregion
		#region Overrides TimeBillingFilterProperties<RFActivityLogBaseDataModel>

		/// <summary>
		/// An empty staff list counts as no filter, here and in BuildFilters.
		/// </summary>
		public override bool HasFilters {
			get {
				return
					(
					    (EmployeeSuppliersFilters != null && EmployeeSuppliersFilters.Any())
					    || ActivityType != ActivityType.All
					    || ActivityStatus != ActivityStatus.All
					    || TimeBillingFilterGroup.HasFilters
					);
			}
		}
		protected override Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters() {
			//Base Filters
			Expression<Func<RFActivityLogBaseDataModel, bool>> combinedFilters = base.BuildFilters();

			//Primary
			if (EmployeeSuppliersFilters != null && EmployeeSuppliersFilters.Any()) {
				// A null or empty list means every employee.
				combinedFilters = combinedFilters.And(t => EmployeeSuppliersFilters.Contains(t.GroupEmpID));
			}
			// These two clauses are added every time, and with All the comparison is true for
			// every row. The lambdas capture this object rather than copying the current values.
			combinedFilters = combinedFilters
			                  .And(t => ActivityType == ActivityType.All || t.ActivityType == ActivityType)
			                  .And(t => ActivityStatus == ActivityStatus.All || t.ActivityStatus == ActivityStatus);
			//Additional
			if (_activityLogFilterGroup != null) {
				if (_activityLogFilterGroup.JobFilters != null) {
					// A row without a job is compared as job 0, so it passes only if 0 is in the
					// list; a non-null but empty list lets no row pass.
					combinedFilters = combinedFilters.And(t => _activityLogFilterGroup.JobFilters.Contains(t.JobId == null ? 0 : t.JobId.Value));
				}

				if (_activityLogFilterGroup.IdentifierFilter != null) {
					combinedFilters = combinedFilters.And(t => TimeBillingHelper.IsMatchIdentifier(_activityLogFilterGroup.IdentifierFilter, t.EmployeeDetails.Identifier));
				}
			}

			return combinedFilters;
		}

		#endregion
	}
}
