/*
 * Extends the base list of selections committed back from the report's selection windows, so the
 * job list picked in the jobs window is written into the time billing filter group's JobFilters.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	/// <summary>
	/// Employee slip detail additional filter
	/// </summary>
	public class EmployeeSlipDetailAdditionalFilters<TDVM> : BaseTimeBillingAdditionalFilters<TDVM, RFActivityLogBaseDataModel>
		where TDVM : BaseTimeBillingDataViewModel
	{
		#region Constructor
		
		public EmployeeSlipDetailAdditionalFilters(TDVM dvm)
			: base(dvm)
		{

		}

		#endregion

		#region Override Methods

		/// <summary>
		/// Define Selectable Record List (Donor & Target)
		/// </summary>
		protected override ResultCommittingList DefineResultCommittingList()
		{
			ResultCommittingList res = base.DefineResultCommittingList();
			// The cast assumes the provider's group is a TimeBillingAdditionalFilterGroup over
			// activity log rows; any other subtype throws InvalidCastException here.
			TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel> jobFilter = (TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>)DataViewModel.FilterPropertyProvider.TimeBillingFilterGroup;
			// Ties the group's JobFilters to the Jobs mapping key, on top of whatever the base
			// list already registers.
			res.Set<TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>, IEnumerable<int>>(jobFilter, obj => obj.JobFilters, FilterViews.Common.JobsSelectionWindow.MappingKeys.Jobs);
			return res;
		}

		#endregion
	}

}
