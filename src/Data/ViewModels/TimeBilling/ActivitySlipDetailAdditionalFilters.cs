/*
 * Adds the job selection of the time billing filter group to the base result-committing list, so
 * the chosen jobs are committed along with the base entries when the activity slip detail filters
 * are applied.
 */
using System.Linq.Expressions;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public class ActivitySlipDetailAdditionalFilters : BaseTimeBillingAdditionalFilters<ActivitySlipDetailDataViewModel, RFActivityLogBaseDataModel>
    {
        public ActivitySlipDetailAdditionalFilters(ActivitySlipDetailDataViewModel dvm)
            : base(dvm)
        { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = base.DefineResultCommittingList();

            // The cast throws InvalidCastException if the provider's group is any other
            // BaseTimeBillingFilterGroup type.
            var filterGroup = (TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>)DataViewModel.FilterPropertyProvider.TimeBillingFilterGroup;

            list.Set(filterGroup, obj => obj.JobFilters, JobsSelectionWindow.MappingKeys.Jobs);
            return list;
        }
    }
}
