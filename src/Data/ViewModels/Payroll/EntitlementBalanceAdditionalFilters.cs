/*
 * Connects the payroll card-based additional filter view to the card filter group of an
 * entitlement balance report. DefineResultCommittingList registers each of the group's four
 * properties against the matching mapping key of the view.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class EntitlementBalanceAdditionalFilters : AdditionalFiltersWindowViewModelBase<EntitlementBalanceDataViewModelBase, PayrollCardBasedAdditionalFilterView>
    {
        public EntitlementBalanceAdditionalFilters(EntitlementBalanceDataViewModelBase dvm) : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var filters = new ResultCommittingList();
            // The group is fetched once, and its getter creates it on first access, so all four
            // entries refer to the same instance that BuildFilters later reads.
            var filterGroup = DataViewModel.FilterProperties.CardFilterGroup;
            filters.Set(filterGroup, obj => obj.CustomListDesc1, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList1);
            filters.Set(filterGroup, obj => obj.CustomListDesc2, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList2);
            filters.Set(filterGroup, obj => obj.CustomListDesc3, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList3);
            filters.Set(filterGroup, obj => obj.Identifiers, PayrollCardBasedAdditionalFilterView.MappingKeys.Identifiers);
            return filters;
        }
    }
}
