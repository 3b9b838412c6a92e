/*
 * Adds job selection to the activity log detail report's additional-filters panel. It takes the
 * base committing list and maps the JobFilters property of the view model's time-billing filter
 * group to the jobs selection window's Jobs key, so a committed job selection lands in that
 * property.
 */
using System.Linq.Expressions;

using VALNEVIK.Huxley.RF.API.Reports.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Resources.Languages;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling{
	public class ActivityLogDetailAdditionalFilters : BaseTimeBillingAdditionalFilters<ActivityLogDetailDataViewModel, RFActivityLogBaseDataModel>{
		public ActivityLogDetailAdditionalFilters(ActivityLogDetailDataViewModel dvm)
			: base(dvm) {
		}

		protected override ResultCommittingList DefineResultCommittingList() {
			ResultCommittingList list = base.DefineResultCommittingList();

			// The cast is needed because JobFilters exists only on the additional group; any other
			// group type throws InvalidCastException here.
			TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel> filters = (TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>)DataViewModel.FilterPropertyProvider.TimeBillingFilterGroup;

			list.Set(filters, obj => obj.JobFilters, JobsSelectionWindow.MappingKeys.Jobs);

			return list;
		}
	}
}
