/*
 * Adds the GIS customer report's extra mappings to the base sale additional filters. These are a
 * salesperson selection from the payroll employee window and the three custom-list descriptions of
 * the customer card filter group.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class GISCustomerAdditionalFilters : BaseSaleAdditionalFilters<GISCustomerDataViewModel, RFGISCustomerDataModel>
    {
        #region Constructors

        public GISCustomerAdditionalFilters(GISCustomerDataViewModel dvm)
            : base(dvm)
        {
        }
        protected override ResultCommittingList DefineResultCommittingList()
        {
            // The list starts from the base list, so the base mappings are kept and the entries
            // below are added to them.
            var group = base.DefineResultCommittingList();
            // The cast throws InvalidCastException if SaleFilterGroup is not a
            // CustomerSaleFilterGroup of this model type.
            var data = (CustomerSaleFilterGroup<RFGISCustomerDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            group.Set(data, obj => obj.SalesPersonFilters, PayrollEmployeeSelectionWindow.MappingKeys.Employees);

            // The cast holds because GISCustomerDataViewModel.FilterPropertyProvider creates a
            // CustomerSaleFilterProperties<RFGISCustomerDataModel>.
            var cardData = ((CustomerSaleFilterProperties<RFGISCustomerDataModel>)DataViewModel.FilterPropertyProvider).CardFilterGroup;
            group.Set(cardData, obj => obj.CustomListDesc1, SaleAdditionalFilterView.MappingKeys.CustomList1);
            group.Set(cardData, obj => obj.CustomListDesc2, SaleAdditionalFilterView.MappingKeys.CustomList2);
            group.Set(cardData, obj => obj.CustomListDesc3, SaleAdditionalFilterView.MappingKeys.CustomList3);

            return group;
        }
       #endregion
    }

}
