/*
 * Connects the payroll timesheet report's additional-filters window to its data view model. The
 * result committing list pairs each EmployeeActivityAdditionalFilterView mapping key with the
 * matching property of the view model's EmployeeActivityFilterGroup. It covers the three custom
 * list descriptions and the identifier.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	public class PayrollTimesheetAdditionalFilters : AdditionalFiltersWindowViewModelBase<PayrollTimesheetDataViewModel, EmployeeActivityAdditionalFilterView>
	{

		#region Constructors and Destructors

		public PayrollTimesheetAdditionalFilters(PayrollTimesheetDataViewModel dvm)
			: base(dvm)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the same object held by the base class, typed as PayrollTimesheetDataViewModel
		/// so FilterProperties can be reached below.
		/// </summary>
		protected PayrollTimesheetDataViewModel DataViewModel
		{
			get { return base.DataViewModel; }
		}

		#endregion

		#region Protected Methods

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var also = new ResultCommittingList();
			// Every Set call below binds to this one group object, taken once from the data view
			// model's filter properties.
			var filter = DataViewModel.FilterProperties.EmployeeActivityFilterGroup;
			also.Set(filter, x => x.CustomListDesc1, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList1);
			also.Set(filter, x => x.CustomListDesc2, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList2);
			also.Set(filter, x => x.CustomListDesc3, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList3);
			also.Set(filter, x => x.Identifier, EmployeeActivityAdditionalFilterView.MappingKeys.Identifier);

			return also;
		}

		#endregion
	}
}
