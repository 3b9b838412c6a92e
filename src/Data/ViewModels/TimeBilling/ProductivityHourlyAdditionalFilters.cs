/*
 * Extends the shared time-billing filter mappings with a job selection for the hourly productivity
 * report, so committed job choices land in the activity-log filter group.
 */
using VALNEVIK.Huxley.Presentation.API.Resources.Properties; 
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog; 
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base; 
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common; 

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling 
{
	/// <summary>
	///     ProductivityHourlyAdditionalFilters
	/// </summary>
	public class ProductivityHourlyAdditionalFilters : BaseTimeBillingAdditionalFilters<ProductivityHourlyDetailDataViewModel, RFActivityLogBaseDataModel> 
	{
		#region Constructor

		/// <summary>
		/// ProductivityHourlyAdditionalFilters
		/// </summary>
		/// <param name="dvm"></param>
		public ProductivityHourlyAdditionalFilters(ProductivityHourlyDetailDataViewModel dvm) : base(dvm) { }

		#endregion Constructor
		/// <summary>
		/// Defines the result committing list.
		/// </summary>
		/// <returns>ResultCommittingList.</returns>
		protected override ResultCommittingList DefineResultCommittingList() 
		{
			// Starts from the base list so every time-billing mapping it defines is kept; this
			// override only adds to it.
			var list = base.DefineResultCommittingList();
			// The explicit cast is needed to reach JobFilters and throws InvalidCastException if
			// the provider's group is of another type.
			var filterGroup = (TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>)DataViewModel.FilterPropertyProvider.TimeBillingFilterGroup;

			list.Set(filterGroup, x => x.JobFilters,
				  JobsSelectionWindow.MappingKeys.Jobs);
			return list;
		}
	}
}
