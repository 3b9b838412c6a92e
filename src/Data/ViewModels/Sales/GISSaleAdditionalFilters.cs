/*
 * Adds the GIS sale report's extra mappings to the base sale additional filters. These are a
 * salesperson selection from the payroll employee window and the three custom-list descriptions of
 * the item filter group.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class GISSaleAdditionalFilters : BaseSaleAdditionalFilters<GISSaleDataViewModel, RFGISSaleDataModel>
    {
        #region Constructors

        public GISSaleAdditionalFilters(GISSaleDataViewModel dvm)
            : base(dvm)
        {
        }
        protected override ResultCommittingList DefineResultCommittingList()
        {
            // The list starts from the base list, so the base mappings stay and these entries are
            // added after them.
            var group = base.DefineResultCommittingList();
            // The cast throws InvalidCastException unless SaleFilterGroup is an
            // ItemSaleFilterGroup of this model type.
            var data = (ItemSaleFilterGroup<RFGISSaleDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            group.Set(data, obj => obj.SalesPersonFilters, PayrollEmployeeSelectionWindow.MappingKeys.Employees);

            // Despite its name, cardData holds the item filter group, so the custom lists below
            // filter on item fields. The cast throws InvalidCastException if the provider is not
            // an ItemSaleFilterProperties.
            var cardData = ((ItemSaleFilterProperties<RFGISSaleDataModel>) DataViewModel.FilterPropertyProvider).ItemFilterGroup;
            group.Set(cardData, obj => obj.CustomListDesc1, SaleAdditionalFilterView.MappingKeys.CustomList1);
            group.Set(cardData, obj => obj.CustomListDesc2, SaleAdditionalFilterView.MappingKeys.CustomList2);
            group.Set(cardData, obj => obj.CustomListDesc3, SaleAdditionalFilterView.MappingKeys.CustomList3);

            return group;
        }
       #endregion
    }

}
