/*
 * Configures the additional-filters window for the payroll journal report. The base class is given
 * the data view model, and DefineResultCommittingList maps filter view keys onto properties of
 * that view model's employee-activity filter group.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class PayrollJournalAdditionalFilters : AdditionalFiltersWindowViewModelBase<PayrollJournalDataViewModel, EmployeeActivityAdditionalFilterView>
    {
        public PayrollJournalAdditionalFilters(PayrollJournalDataViewModel dvm) : base(dvm)
        {
        }

        protected PayrollJournalDataViewModel DataViewModel => base.DataViewModel;

        protected override ResultCommittingList DefineResultCommittingList()
        {
            // Each Set pairs a property of the filter group with a mapping key of the additional
            // filter view. The three custom list descriptions and the identifier are the only
            // values mapped.
            ResultCommittingList resultCommittingList = new ResultCommittingList();
            var filterGroup = DataViewModel.FilterProperties.EmployeeActivityFilterGroup;

            resultCommittingList.Set(filterGroup, obj => obj.CustomListDesc1, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set(filterGroup, obj => obj.CustomListDesc2, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set(filterGroup, obj => obj.CustomListDesc3, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList3);

            resultCommittingList.Set(filterGroup, obj => obj.Identifier, EmployeeActivityAdditionalFilterView.MappingKeys.Identifier);

            return resultCommittingList;
        }
    }
}
