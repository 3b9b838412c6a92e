using System;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// In the case there are additional properties required to express the current state of user's selected
    /// options on client side then need to derive from BaseFilterProperties and override certain properties
    /// </summary>
    [System.Serializable()]
    public class SalesPersonSaleDetailDataViewProperties : BaseSaleDataViewProperties<RFCustomerSaleDetailDataModel>
    {
        /// <summary>
        /// Adds no state of its own; all behaviour comes from the base properties.
        /// </summary>
        public SalesPersonSaleDetailDataViewProperties() : base()
        {
            
        }
    }
  
    public class SalesPersonSaleDetailAdditionalFilters : BaseSaleAdditionalFilters<SalesPersonSaleDetailDataViewModel, RFCustomerSaleDetailDataModel>
    {
        public SalesPersonSaleDetailAdditionalFilters(SalesPersonSaleDetailDataViewModel dvm ) : base(dvm) { }
       
        /// <summary>
        /// Sets the filter pairs (mapping keys and filter value)
        /// </summary>
        /// <returns></returns>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = base.DefineResultCommittingList();
             // The cast assumes the provider is a NewSalesPersonSaleFilterProperties, which is
             // what the view model's FilterPropertyProvider creates.
             var filter = (NewSalesPersonSaleFilterProperties<RFCustomerSaleDetailDataModel>)DataViewModel.FilterPropertyProvider;
            var filter2 = filter.SalesPersonFilterGroup;
           
            // Custom lists here filter salesperson cards rather than items, unlike the item sale
            // detail report.
            resultCommittingList.Set(filter2, cardF => cardF.CustomListDesc1, SaleAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set(filter2, cardF => cardF.CustomListDesc2, SaleAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set(filter2, cardF => cardF.CustomListDesc3, SaleAdditionalFilterView.MappingKeys.CustomList3);
            return resultCommittingList;
        }
    }
}
