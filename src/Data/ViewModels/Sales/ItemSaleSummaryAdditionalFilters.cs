/*
 * Extends the sale filter mappings for the item sale summary report. It starts from the base list
 * and adds a salesperson mapping on the item sale filter group. It then maps the three custom
 * lists onto the item filter group of the same provider.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ItemSaleSummaryAdditionalFilters : BaseSaleAdditionalFilters<ItemSaleSummaryDataViewModel, NewRFItemSaleSummaryDataModel>
    {
        public ItemSaleSummaryAdditionalFilters(ItemSaleSummaryDataViewModel dvm) : base(dvm)
        { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = base.DefineResultCommittingList();
            // This cast requires SaleFilterGroup to be an ItemSaleFilterGroup of the summary
            // model; any other type throws InvalidCastException here.
            var vmToEdit = (ItemSaleFilterGroup<NewRFItemSaleSummaryDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            resultCommittingList.Set(vmToEdit, obj => obj.SalesPersonFilters,
                    PayrollEmployeeSelectionWindow.MappingKeys.Employees);
            // The provider itself is cast to IItemSaleFilterProperties. Its ItemFilterGroup is a
            // separate object from the sale group, so the custom list selections are stored there.
            var itemGroupFilter = ((IItemSaleFilterProperties)DataViewModel.FilterPropertyProvider).ItemFilterGroup;
            resultCommittingList.Set(itemGroupFilter, obj => obj.CustomListDesc1,
                    SaleAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set(itemGroupFilter, obj => obj.CustomListDesc2,
                    SaleAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set(itemGroupFilter, obj => obj.CustomListDesc3,
                    SaleAdditionalFilterView.MappingKeys.CustomList3);
            return resultCommittingList;
        }
    }
}
