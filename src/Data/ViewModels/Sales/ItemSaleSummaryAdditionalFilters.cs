using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Adds the salesperson and three custom list filters on top of the base sale mappings.
    /// </summary>
    public class ItemSaleSummaryAdditionalFilters : BaseSaleAdditionalFilters<ItemSaleSummaryDataViewModel, NewRFItemSaleSummaryDataModel>
    {
        public ItemSaleSummaryAdditionalFilters(ItemSaleSummaryDataViewModel dvm) : base(dvm)
        { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var targetPatternSet = base.DefineResultCommittingList();
            // The cast assumes this report's filter provider always supplies an
            // ItemSaleFilterGroup; any other type throws.
            var vmToEdit = (ItemSaleFilterGroup<NewRFItemSaleSummaryDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            targetPatternSet.Set(vmToEdit, obj => obj.SalesPersonFilters,
                    PayrollEmployeeSelectionWindow.MappingKeys.Employees);
            // Custom list values go to the provider's ItemFilterGroup, not to the sale filter
            // group.
            var itemGroupFilter = ((IItemSaleFilterProperties)DataViewModel.FilterPropertyProvider).ItemFilterGroup;
            targetPatternSet.Set(itemGroupFilter, obj => obj.CustomListDesc1,
                    SaleAdditionalFilterView.MappingKeys.CustomList1);
            targetPatternSet.Set(itemGroupFilter, obj => obj.CustomListDesc2,
                    SaleAdditionalFilterView.MappingKeys.CustomList2);
            targetPatternSet.Set(itemGroupFilter, obj => obj.CustomListDesc3,
                    SaleAdditionalFilterView.MappingKeys.CustomList3);
            return targetPatternSet;
        }
    }
}
