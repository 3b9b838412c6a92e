/*
 * Maps the three custom-list description fields of the customer reimbursable expenses filter group
 * onto the matching CustomList keys of the additional filters view, so that values entered there
 * are written into the shared filter state.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class CustomerReimbursableExpensesAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<CustomerReimbursableExpensesDataViewModel, AnalyseSalesBaseAdditionalFilterView>
    {
        public CustomerReimbursableExpensesAdditionalFiltersViewModel(CustomerReimbursableExpensesDataViewModel dvm) : base(dvm)
        {
        }
        /// <summary>
        /// Returns the base DataViewModel under its concrete type, which gives access to
        /// FilterPropertyProvider and its filter group.
        /// </summary>
        protected CustomerReimbursableExpensesDataViewModel DataViewModel { get { return base.DataViewModel; } }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var group = new ResultCommittingList();
            // The group comes from the data view model's cached FilterPropertyProvider, so
            // committed values land in the same object that BuildFilters reads.
            var data = DataViewModel.FilterPropertyProvider.CustomerReimbursableExpensesFilterGroup;
            group.Set(data, obj => obj.CustomListDesc1, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList1);
            group.Set(data, obj => obj.CustomListDesc2, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList2);
            group.Set(data, obj => obj.CustomListDesc3, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList3);
            return group;
        }
    }
}
