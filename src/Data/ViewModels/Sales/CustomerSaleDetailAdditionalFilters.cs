/*
 * Extends the shared sale additional-filter bindings for the customer sale detail report. It takes
 * the base list of result bindings and adds the sales-person selection and three custom-list
 * descriptions, each tied to a mapping key of its filter window.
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
    public class CustomerSaleDetailAdditionalFilters : BaseSaleAdditionalFilters<CustomerSaleDetailDataViewModel, RFCustomerSaleDetailDataModel>
    {
        public CustomerSaleDetailAdditionalFilters(CustomerSaleDetailDataViewModel dvm) : base(dvm) { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = base.DefineResultCommittingList();
            // Both casts throw InvalidCastException unless the provider and its sale group are
            // these customer-specific types, so this class only works with such a provider.
            var saleFilters = (CustomerSaleFilterGroup<RFCustomerSaleDetailDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            list.Set(saleFilters, obj => obj.SalesPersonFilters, FilterViews.Common.PayrollEmployeeSelectionWindow.MappingKeys.Employees);
   
            var cardFilters = ((NewCustomerSaleFilterProperties<RFCustomerSaleDetailDataModel>)DataViewModel.FilterPropertyProvider).CardFilterGroup;
            // Custom lists 1 to 3 map one-to-one onto CustomListDesc1 to CustomListDesc3 of the
            // card filter group.
            list.Set(cardFilters, obj => obj.CustomListDesc1, SaleAdditionalFilterView.MappingKeys.CustomList1);
            list.Set(cardFilters, obj => obj.CustomListDesc2, SaleAdditionalFilterView.MappingKeys.CustomList2);
            list.Set(cardFilters, obj => obj.CustomListDesc3, SaleAdditionalFilterView.MappingKeys.CustomList3);
            return list;
        }
    }
}
