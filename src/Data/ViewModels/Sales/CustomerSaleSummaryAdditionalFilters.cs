/*
 * Binds the customer sale summary report's additional filters in the same way as the detail report
 * does. Base bindings come first, then the sales-person employees and the three card custom-list
 * descriptions.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class CustomerSaleSummaryAdditionalFilters : BaseSaleAdditionalFilters<CustomerSaleSummaryDataViewModel, RFCustomerSaleSummaryDataModel>
    {
        public CustomerSaleSummaryAdditionalFilters(CustomerSaleSummaryDataViewModel dvm) : base(dvm) { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            // Starting from the base list keeps the shared sale bindings, and the entries below
            // are added on top of it.
            var list = base.DefineResultCommittingList();
            var saleFilters = (CustomerSaleFilterGroup<RFCustomerSaleSummaryDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            list.Set(saleFilters, obj => obj.SalesPersonFilters, FilterViews.Common.PayrollEmployeeSelectionWindow.MappingKeys.Employees);
   
            // Casts to CustomerSaleFilterProperties, the type that
            // CustomerSaleSummaryDataViewModel.FilterPropertyProvider creates, not the detail
            // report's NewCustomerSaleFilterProperties. A mismatch would throw
            // InvalidCastException.
            var cardFilters = ((CustomerSaleFilterProperties<RFCustomerSaleSummaryDataModel>)DataViewModel.FilterPropertyProvider).CardFilterGroup;
            list.Set(cardFilters, obj => obj.CustomListDesc1, SaleAdditionalFilterView.MappingKeys.CustomList1);
            list.Set(cardFilters, obj => obj.CustomListDesc2, SaleAdditionalFilterView.MappingKeys.CustomList2);
            list.Set(cardFilters, obj => obj.CustomListDesc3, SaleAdditionalFilterView.MappingKeys.CustomList3);
            return list;
        }
    }
}
