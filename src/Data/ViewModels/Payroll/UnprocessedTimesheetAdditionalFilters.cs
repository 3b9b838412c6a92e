/*
 * Connects the unprocessed timesheet report's additional-filters window to its data view model. It
 * pairs the three custom list mapping keys of EmployeeActivityAdditionalFilterView with the
 * matching properties of the view model's CustomListFilterGroup. No identifier key is set here.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	public class UnprocessedTimesheetAdditionalFilters : AdditionalFiltersWindowViewModelBase<PayrollTimesheetUnprocessedDataViewModel, EmployeeActivityAdditionalFilterView>
	{

		#region Constructors and Destructors

		public UnprocessedTimesheetAdditionalFilters(PayrollTimesheetUnprocessedDataViewModel dvm)
			: base(dvm)
		{
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var also = new ResultCommittingList();
			var filter = DataViewModel.FilterProperties.CustomListFilterGroup;
			also.Set(filter, x => x.CustomListDesc1, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList1);
			also.Set(filter, x => x.CustomListDesc2, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList2);
			also.Set(filter, x => x.CustomListDesc3, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList3);

			return also;
		}

		#endregion
	}
}
